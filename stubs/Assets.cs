// A plain stand-in for the Unity engine: sounds, text assets and UI text. Sounds are not heard:
// each one that plays writes its clip's name to the console.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        float endTime;
        bool paused;

        public bool isPlaying => !paused && Time.time < endTime;

        public void Play()
        {
            Debug.Log("sound: " + clip.name);
            endTime = loop ? float.PositiveInfinity : Time.time + clip.length;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
                return;
            Debug.Log("sound: " + clip.name);
            endTime = Math.Max(endTime, Time.time + clip.length);
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset of the file of that name, any extension, in the Resources folder beside the
        /// program; null if there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
