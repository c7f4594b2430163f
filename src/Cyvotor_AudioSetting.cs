/*
 * A clip and its volume; Cyvotor_AudioManager.Play skips it without a clip.
 */
using UnityEngine;

[System.Serializable]
public class Cyvotor_AudioSetting
{
    public AudioClip clip;
    public float volume = 1f;
}
