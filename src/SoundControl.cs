using UnityEngine;

public class SoundControl : MonoBehaviour
{
    public AudioClip slide, click, jump, hit, hit2, go;
    static AudioSource audioSrc;
    static AudioClip[] clips;

    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        clips = new AudioClip[] { slide, click, jump, hit, hit2, go };
    }

    /// <summary>
    /// Plays the clip of that name once, over whatever else plays.
    /// </summary>
    public static void PlaySound(string clip)
    {
        audioSrc.PlayOneShot(System.Array.Find(clips, c => c.name == clip));
    }
}
