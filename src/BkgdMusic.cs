/*
 * Keeps the background music reachable through a static instance set in Awake, so other scripts
 * can change its pitch or switch it between playing, paused and stopped.
 */
using UnityEngine;

public class BkgdMusic : MonoBehaviour {

    public static BkgdMusic instance;

    AudioSource music;  // 배경 음악 

    void Awake()
    {
        instance = this;
        music = GetComponent<AudioSource>();
    }

    public void setPitch(float pitch)
    {
        music.pitch = pitch;
    }

    public void setMode(string mode)
    {
        switch (mode)
        {
            case "play":
                music.UnPause();  // 일시정지였으면 이어서 
                // A paused track is playing again after UnPause, so Play runs only when nothing
                // resumed, as after a stop or on the first call, and does not restart the track.
                if (!music.isPlaying)
                {
                    music.Play();
                }
                break;
            case "pause":
                music.Pause();
                break;
            case "stop":
                music.Stop();
                break;
        }
    }
}
