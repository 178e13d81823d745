using UnityEngine;

/// <summary>
/// Class - Менеджер звуков. Для бекграунд цикла песни и части песни
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class SoundLooper : MonoBehaviour
{

    public float LoopStartTime;
    public AudioClip GameMusicAudioSources;

    private AudioSource m_audio;

    void Start()
    {
        m_audio = GetComponent<AudioSource>();
        m_audio.clip = GameMusicAudioSources;
        m_audio.Play();
    }

    void Update()
    {
        // Jumps back to LoopStartTime when less than one frame of audio is left, so the intro
        // before that point plays only once.
        if (m_audio.clip.length - m_audio.time < Time.deltaTime)
        {
            m_audio.time = LoopStartTime;
            m_audio.Play();
        }
    }
}
