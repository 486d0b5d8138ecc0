// A plain stand-in for the Unity engine: saved data, loaded art and sound, with no sound device.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath = Environment.CurrentDirectory;
    }

    public static class Resources
    {
        // Resources/<path>.png beside the build
        public static T Load<T>(string path) where T : Object, new()
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    // plays nothing, but writes the clip's name when it plays
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Debug.Log("♪ " + clip.name);
        }

        public void PlayOneShot(AudioClip sound)
        {
            Debug.Log("♪ " + sound.name);
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (paused)
                Play();
        }

        public void Stop()
        {
            isPlaying = paused = false;
        }
    }
}
