/*
 * Keeps one AudioSource and one clip array for each game or interface event; each play method
 * assigns a random clip from its array to its source and plays it. The score counter sound also
 * changes pitch along m_ScoreCounterCurve through a repeating EvaluateCounter call until
 * StopScoreCounterSound cancels it. Each array used by a play method needs at least one clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource m_ObjectSpawnButtonAudio;
	public AudioClip[] m_ObjectSpawnButtonAudioClip;

	public AudioSource m_ObjectSpawnPlaceAudio;
	public AudioClip[] m_ObjectSpawnPlaceAudioClip;

	public AudioSource m_ObjectDeleteButtonAudio;
	public AudioClip[] m_ObjectDeleteButtonAudioClip;

	public AudioSource m_ObjectDeletePlaceAudio;
	public AudioClip[] m_ObjectDeletePlaceAudioClip;

	public AudioSource m_ButtonClickAudio;
	public AudioClip[] m_ButtonClickAudioClip;


	public AudioSource m_GameOverAudio;
	public AudioClip[] m_GameOverAudioClip;

	public AudioSource m_LevelComplateAudio;
	public AudioClip[] m_LevelComplateAudioClip;

	public AudioSource m_ScoreCounterAudio;
	public AudioClip[] m_ScoreCounterAudioClip;

	public AudioSource m_ScoreCounterEndAudio;
	public AudioClip[] m_ScoreCounterEndAudioClip;
	public AnimationCurve m_ScoreCounterCurve;
	/// <summary>
	/// Time summed since PlayScoreCounterSound, which resets it to 0; it is the point at which the
	/// pitch curve is read.
	/// </summary>
	private float m_ScoreCounterDelta;

	public AudioSource m_LevelSelectAudio;
	public AudioClip[] m_LevelSelectAudioClip;

	public AudioClip[] m_EmotionPopUpSound;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ObjectSpawnPlaceClick()
	{
		// The integer Random.Range excludes its upper bound, so the index always falls within the
		// array.
		m_ObjectSpawnPlaceAudio.clip = m_ObjectSpawnPlaceAudioClip[Random.Range(0,m_ObjectSpawnPlaceAudioClip.Length)];
		m_ObjectSpawnPlaceAudio.Play();
	}

	public void ObjectSpawnButtonClick()
	{
		m_ObjectSpawnButtonAudio.clip = m_ObjectSpawnButtonAudioClip[Random.Range(0,m_ObjectSpawnButtonAudioClip.Length)];
		m_ObjectSpawnButtonAudio.Play();
	}

	public void ObjectDeletePlaceClick()
	{
		m_ObjectDeletePlaceAudio.clip = m_ObjectDeletePlaceAudioClip[Random.Range(0,m_ObjectDeletePlaceAudioClip.Length)];
		m_ObjectDeletePlaceAudio.Play();
	}
	
	public void ObjectDeleteButtonClick()
	{
		m_ObjectDeleteButtonAudio.clip = m_ObjectDeleteButtonAudioClip[Random.Range(0,m_ObjectDeleteButtonAudioClip.Length)];
		m_ObjectDeleteButtonAudio.Play();
	}

	public void ButtonClick()
	{
		m_ButtonClickAudio.clip = m_ButtonClickAudioClip[Random.Range(0,m_ButtonClickAudioClip.Length)];
		m_ButtonClickAudio.Play();
	}

	public void PlayGameOverSound()
	{
		m_GameOverAudio.clip = m_GameOverAudioClip[Random.Range(0,m_GameOverAudioClip.Length)];
		m_GameOverAudio.Play();
	}

	public void PlayLevelComplateSound()
	{
		m_LevelComplateAudio.clip = m_LevelComplateAudioClip[Random.Range(0,m_LevelComplateAudioClip.Length)];
		m_LevelComplateAudio.Play();
	}

	public void PlayScoreCounterSound()
	{
		m_ScoreCounterAudio.clip = m_ScoreCounterAudioClip[Random.Range(0,m_ScoreCounterAudioClip.Length)];
		m_ScoreCounterAudio.Play();
		m_ScoreCounterDelta = 0;

		// The first call runs at once, and the repeat rate is the frame time at the moment of the
		// call, so the pitch updates about once per frame.
		InvokeRepeating("EvaluateCounter", 0,Time.deltaTime);
	}



	public void StopScoreCounterSound()
	{
		// The pitch keeps the last value read from the curve after the sound stops.
		CancelInvoke("EvaluateCounter");
		m_ScoreCounterAudio.Stop();
	}

	public void PlayLevelSelectSound()
	{
		m_LevelSelectAudio.clip = m_LevelSelectAudioClip[Random.Range(0,m_LevelSelectAudioClip.Length)];
		m_LevelSelectAudio.Play();
	}

	public void PlayScoreCounterEndSound()
	{
		m_ScoreCounterEndAudio.clip = m_ScoreCounterEndAudioClip[Random.Range(0,m_ScoreCounterEndAudioClip.Length)];
		m_ScoreCounterEndAudio.Play();
	}



	void EvaluateCounter()
	{
		// The pitch is the curve sampled at the time summed over the EvaluateCounter calls since
		// the sound started. For example, after 30 calls at 0.033 s the curve is read at about 1.0.
		m_ScoreCounterDelta += Time.deltaTime;
		m_ScoreCounterAudio.pitch = m_ScoreCounterCurve.Evaluate(m_ScoreCounterDelta);
	}
}
