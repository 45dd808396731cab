// Stand-in for XNA 4.0's Video and VideoPlayer (Microsoft.Xna.Framework.Media), which MonoGame 3.8.1 DesktopGL
// lacks: a video is only its duration; the player keeps time and shows a black frame.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// A video (loaded as content).
    /// </summary>
    public class Video
    {
        public TimeSpan Duration { get; internal set; }

        internal GraphicsDevice GraphicsDevice;
    }

    /// <summary>
    /// Reads a Video .xnb: Int64 Duration ticks.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = existingInstance ?? new Video();
            video.Duration = TimeSpan.FromTicks(input.ReadInt64());
            IGraphicsDeviceService service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider
                .GetService(typeof(IGraphicsDeviceService));
            video.GraphicsDevice = service != null ? service.GraphicsDevice : null;
            return video;
        }
    }

    /// <summary>
    /// Plays a video: Playing until Stop(), or until its duration has passed unless looped.
    /// </summary>
    public class VideoPlayer
    {
        Video video;
        Texture2D frame;
        readonly Stopwatch clock = new Stopwatch();

        public bool IsLooped { get; set; }

        public MediaState State
        {
            get
            {
                if (video == null || !clock.IsRunning)
                {
                    return MediaState.Stopped;
                }
                if (!IsLooped && clock.Elapsed >= video.Duration)
                {
                    return MediaState.Stopped;
                }
                return MediaState.Playing;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
        }

        /// <summary>
        /// The current frame: black.
        /// </summary>
        public Texture2D GetTexture()
        {
            if (frame == null && video != null && video.GraphicsDevice != null)
            {
                frame = new Texture2D(video.GraphicsDevice, 1, 1);
                frame.SetData(new[] { Color.Black });
            }
            return frame;
        }
    }
}
