/*
 * Nightstand that the player can open and close. Execute shows the shared action button while the
 * stand is targeted. Interact switches between the open and closed animation, playing a matching
 * clip on each switch, and a bool records which state it is in.
 */
using Unity.ActionObjects;
using UnityEngine;
using Zenject;

public class NigthStandScript : ActionObject
{
    [SerializeField] AnimationClip _openAnimation;
    [SerializeField] AnimationClip _closeAnimation;
    [SerializeField] Animator _animator;
    [SerializeField] AudioSource au_source;
    [SerializeField] AudioClip open;
    [SerializeField] AudioClip close;
    /// <summary>
    /// Read from the InGameUi singleton on every access, not cached.
    /// </summary>
    private ActionBtn _actionBtn => InGameUi.inst.actionBtn;

    private bool _isOpen;
    public override void Execute()
    {
        _actionBtn.Enable();
    }

    /// <summary>
    /// Each call switches the state, so two calls in a row open the stand and then close it again.
    /// </summary>
    public override void Interact()
    {
        if (_isOpen)
        {
            CloseNightStand();
        }
        else
        {
            OpenNighStand();
        }
    }

    private void OpenNighStand()
    {
        OpenSound();
        // The animation state is looked up by the clip's name, so the Animator needs a state with
        // that same name.
        _animator.Play(_openAnimation.name);
        
        _isOpen = true;
    }

    private void CloseNightStand()
    {
        CloseSound();
        _animator.Play(_closeAnimation.name);
        _isOpen = false;
    }

    public void OpenSound()
    {
        PlaySound(open);
    }

    public void CloseSound()
    {
        PlaySound(close);
    }

    /// <summary>
    /// Replaces the source's clip before playing it, so a new sound cuts off the one still playing.
    /// If no source is assigned, nothing plays.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (au_source != null)
        {
            au_source.clip = clip;
            au_source.Play();
        }
    }

}
