/*
 * Keeps this audio source at the injected stepmother's position every frame and forwards play,
 * stop and mute calls to it. Each call does nothing until Start has fetched the AudioSource
 * component.
 */
using UnityEngine;
using Zenject;
public class AudioSourceController : MonoBehaviour
{
    [Inject] StepmotherController _stepmotherController;

    AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Copying the position every frame makes sounds played here come from wherever the
        // stepmother is now.
        transform.position = _stepmotherController.transform.position;
    }


    public void PlayOneShot(AudioClip audioClip)
    {
        _audioSource?.PlayOneShot(audioClip);
    }

    public void Stop()
    {
        _audioSource?.Stop();
    }

    public void Play()
    {
        _audioSource?.Play();
    }

    public void Mute()
    {   
        if (_audioSource != null) _audioSource.mute = true;
    }

    public void UnMute()
    {
        if (_audioSource != null) _audioSource.mute = false;
    }
}
