using UnityEngine;

/// <summary>
/// Persistent music player; switches the clip when the mode changes.
/// </summary>
public class Music : MonoBehaviour, PersistGameObject.IPersistAwake
{
	public enum MusicMode
	{
		Menu,
		Game,
		Gameover
	}

	public static Music inst;
	public AudioSource source;
	public AudioClip menu, game, gameover;
	private MusicMode? _mode;

	public void OnPersistInit(PersistGameObject persist)
	{
		inst = this;
	}

	public void SetMusic(MusicMode mode)
	{
		if (_mode == mode)
		{
			return;
		}
		_mode = mode;
		source.clip = mode == MusicMode.Menu ? menu : mode == MusicMode.Game ? game : gameover;
		source.Play();
	}
}
