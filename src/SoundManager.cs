/*
 * Plays one-shot effect clips through the object's AudioSource, which Awake finds; other scripts
 * reach it through the static instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    public AudioClip startClip;
    public AudioClip gameOverClip;
    public AudioClip freezeClip;
    public AudioClip[] drumClips;  // 드럼 하나에 소리 2개 : 12개 드럼 

    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void StartGameSound()
    {
        audioSource.PlayOneShot(startClip);
    }

    public void GameOverSound()
    {
        audioSource.PlayOneShot(gameOverClip);
    }

    public void Freeze()
    {
        audioSource.PlayOneShot(freezeClip);
    }

    public void HitDrum(int index)
    {
        // The index goes straight into drumClips, which hold two sounds per drum, so an index
        // outside the array throws.
        audioSource.PlayOneShot(drumClips[index]);
    }
}
