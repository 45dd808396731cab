#region Using Directives
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// Counts the frames drawn each second and writes the count with the FPS font.
    /// Draw is called between the caller's SpriteBatch.Begin and End.
    /// </summary>
    public class FrameRateCounter
    {
        #region Fields
        SpriteFont font;
        Stopwatch stopwatch = Stopwatch.StartNew();
        int frameCounter;
        int frameRate;
        bool isDisposable = true;
        #endregion

        public bool IsDisposable
        {
            get { return isDisposable; }
            set { isDisposable = value; }
        }

        public void Draw()
        {
            frameCounter++;
            // The shown rate is the previous whole second's count. It reads 0 until the first
            // second has passed.
            if (stopwatch.Elapsed >= TimeSpan.FromSeconds(1))
            {
                frameRate = frameCounter;
                frameCounter = 0;
                stopwatch.Restart();
            }

            // The font loads on the first Draw, not when the counter is built.
            if (font == null)
                font = Engine.Content.Load<SpriteFont>("Content/Fonts/FPSFont");
            Engine.SpriteBatch.DrawString(font, "FPS: " + frameRate,
                new Vector2(Engine.SafeArea.Right - 120, Engine.SafeArea.Top + 10), Color.White);
        }
    }
}
