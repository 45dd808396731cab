#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
#endregion

namespace YEngine
{
    /// <summary>
    /// The game's audio: one background song (played by the game through
    /// MediaPlayer) and the sound effects named by SoundName.
    /// </summary>
    public class Sound
    {
        #region Fields
        string name;
        string backGroundSound;
        string soundName;
        bool playBackgroundInLoop;
        bool playSimultaniously;
        bool isDisposable = true;
        List<SoundEffectInstance> instances = new List<SoundEffectInstance>();

        /// <summary>
        /// The song loaded by BackGroundSound.
        /// </summary>
        public Song mBackgroundMusic;
        #endregion

        #region Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool IsDisposable
        {
            get { return isDisposable; }
            set { isDisposable = value; }
        }

        /// <summary>
        /// Repeat the background song (MediaPlayer.IsRepeating).
        /// </summary>
        public bool PlayBackgroundInLoop
        {
            get { return playBackgroundInLoop; }
            set
            {
                playBackgroundInLoop = value;
                // MediaPlayer.IsRepeating is global, so this also affects any other song
                // MediaPlayer plays.
                MediaPlayer.IsRepeating = value;
            }
        }

        /// <summary>
        /// Let effects overlap; when false a new effect stops the ones still playing.
        /// </summary>
        public bool PlaySimultaniously
        {
            get { return playSimultaniously; }
            set { playSimultaniously = value; }
        }

        /// <summary>
        /// Asset name of the background song under Content/; setting it loads the song.
        /// </summary>
        public string BackGroundSound
        {
            get { return backGroundSound; }
            set
            {
                backGroundSound = value;
                // The value is relative to Content/, so "Music/Theme" loads "Content/Music/Theme".
                // Repeat is re-applied after every load.
                mBackgroundMusic = Engine.Content.Load<Song>("Content/" + value);
                MediaPlayer.IsRepeating = playBackgroundInLoop;
            }
        }

        /// <summary>
        /// Name of the effect (in Content/Audio/SoundEffects) that PlaySound plays.
        /// </summary>
        public string SoundName
        {
            get { return soundName; }
            set { soundName = value; }
        }
        #endregion

        /// <summary>
        /// The screen argument is not stored.
        /// </summary>
        public Sound(string name, GameScreen screen)
        {
            this.name = name;
        }

        /// <summary>
        /// Plays the effect named by SoundName.
        /// </summary>
        public void PlaySound()
        {
            // With no effect name nothing plays, and earlier instances are left untouched.
            if (string.IsNullOrEmpty(soundName))
                return;

            // Runs backwards so RemoveAt does not skip elements. When overlap is off, every
            // earlier instance is disposed, so the list holds at most one. When it is on, only
            // stopped ones are removed.
            for (int i = instances.Count - 1; i >= 0; i--)
            {
                if (!playSimultaniously || instances[i].State == SoundState.Stopped)
                {
                    instances[i].Dispose();
                    instances.RemoveAt(i);
                }
            }

            // ContentManager caches loaded assets, so repeated plays reuse the same SoundEffect.
            SoundEffect effect = Engine.Content.Load<SoundEffect>("Content/Audio/SoundEffects/" + soundName);
            SoundEffectInstance instance = effect.CreateInstance();
            instance.Play();
            instances.Add(instance);
        }

        /// <summary>
        /// Pauses the background song and the effects still playing.
        /// </summary>
        public void PauseSound()
        {
            // Only playing items are paused, so ResumeSound resumes exactly those and nothing that
            // had already stopped.
            if (MediaPlayer.State == MediaState.Playing)
                MediaPlayer.Pause();
            foreach (SoundEffectInstance instance in instances)
            {
                if (instance.State == SoundState.Playing)
                    instance.Pause();
            }
        }

        /// <summary>
        /// Resumes what PauseSound paused.
        /// </summary>
        public void ResumeSound()
        {
            if (MediaPlayer.State == MediaState.Paused)
                MediaPlayer.Resume();
            foreach (SoundEffectInstance instance in instances)
            {
                if (instance.State == SoundState.Paused)
                    instance.Resume();
            }
        }
    }
}
