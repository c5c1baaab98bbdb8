using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// Represents an animated texture: a strip of frames of the same width,
    /// laid side by side, each as tall as the texture.
    /// </summary>
    class Animation
    {
        /// <summary>
        /// All frames in the animation arranged horizontally.
        /// </summary>
        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Duration of time to show each frame.
        /// </summary>
        public float FrameTime { get; private set; }

        /// <summary>
        /// When the end of the animation is reached, should it
        /// continue playing from the beginning?
        /// </summary>
        public bool IsLooping { get; private set; }

        /// <summary>
        /// Gets the width of a frame in the animation.
        /// </summary>
        public int FrameWidth { get; private set; }

        /// <summary>
        /// Gets the number of frames in the animation.
        /// </summary>
        public int FrameCount { get; private set; }

        /// <summary>
        /// Gets the height of a frame in the animation.
        /// </summary>
        public int FrameHeight
        {
            get { return Texture.Height; }
        }

        /// <summary>
        /// Constructs a new animation.
        /// </summary>
        public Animation(Texture2D texture, float frameTime, bool isLooping, int frameWidth, int frameCount)
        {
            Texture = texture;
            FrameTime = frameTime;
            IsLooping = isLooping;
            FrameWidth = frameWidth;
            FrameCount = frameCount;
        }
    }
}
