// Stand-in for the asset store's sound manager, which the scripts call both as
// ArbazTools.SoundManager.SoundManager and as AllevanTools.SoundManager.SoundManager: one class and
// one state. There is no audio output: it keeps the music playing (its clip, paused or stopped) and
// prints a line for each sound or music change, with the clip's name and the volume it plays at.
using System;
using UnityEngine;

namespace ArbazTools.SoundManager
{
    public class SoundManager
    {
        public static float globalVolume = 1;
        static AudioClip music;
        static bool musicPaused;

        public static void PlayMusic(AudioClip clip)
        {
            music = clip;
            musicPaused = false;
            Print("music", clip);
        }

        public static void PlaySound(AudioClip clip) => Print("sound", clip);

        public static void PlayUISound(AudioClip clip) => Print("ui sound", clip);

        public static void PauseAllMusic()
        {
            musicPaused = music != null;
            Console.WriteLine("[music paused]");
        }

        public static void ResumeAllMusic()
        {
            if (musicPaused)
            {
                musicPaused = false;
                Print("music", music);
            }
        }

        public static void StopAllMusic()
        {
            music = null;
            musicPaused = false;
            Console.WriteLine("[music stopped]");
        }

        public static void StopAllSounds() => Console.WriteLine("[sounds stopped]");

        static void Print(string kind, AudioClip clip) => Console.WriteLine("[" + kind + "] " + clip.name + " at volume " + globalVolume);
    }
}

namespace AllevanTools.SoundManager
{
    public class SoundManager : ArbazTools.SoundManager.SoundManager { }
}
