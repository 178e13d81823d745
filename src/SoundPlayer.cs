/*
 * Plays a random clip from SoundsToPlay at a volume picked once in Start. When looping, it waits
 * the clip's length plus a random delay, then picks again.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioSource SourceForPlaying;
	public AudioClip[] SoundsToPlay;
	public Vector2 DelayBetweenEachSounds;
	public Vector2 VolumeValue;
	public bool m_ShouldLoop;

	// Use this for initialization
	void Start ()
	{
		SourceForPlaying.volume = Random.Range(VolumeValue.x, VolumeValue.y);
		PlaySound();
	}

	void PlaySound()
	{
		int rand = Random.Range(0, SoundsToPlay.Length);
		float _delay = SoundsToPlay[rand].length;

		SourceForPlaying.clip = SoundsToPlay[rand];
		SourceForPlaying.Play();

		if(m_ShouldLoop)
		{
			Invoke("RePlaySound", _delay);
		}
	}

	void RePlaySound()
	{
		// The pause is drawn fresh for each repeat, between the x and y bounds.
		Invoke("PlaySound", Random.Range(DelayBetweenEachSounds.x, DelayBetweenEachSounds.y));
	}
}
