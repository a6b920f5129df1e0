/*
 * Plays one clip picked by Random.Range, whose int upper bound is exclusive, so every clip can
 * come up.
 */
using UnityEngine;

/// <summary>
/// Plays the harvest sounds.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [SerializeField]
    private AudioSource _source;

    [SerializeField]
    private AudioClip[] _clips;

    public void RandomPlay()
    {
        _source.clip = _clips[Random.Range(0, _clips.Length)];
        _source.Play();
    }
}
