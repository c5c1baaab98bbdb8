/*
 * Blends through a ring of colours while active: Update adds elapsed time, steps to the next
 * colour each whole period and blends toward the one after.
 */
using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// While active, blends from each colour to the next over a number of
    /// seconds, going round the array.
    /// </summary>
    class ColorChanger
    {
        public bool IsActive { get; set; }
        public Color CurrentColor { get; private set; }

        private float seconds;
        private Color[] colors;
        private int index = 0;
        private float time = 0;

        public ColorChanger(float seconds, bool isActive, Color[] colors)
        {
            this.seconds = seconds;
            this.colors = colors;
            IsActive = isActive;
            // Needs at least one colour, and the blend starts from the first.
            CurrentColor = colors[0];
        }

        public void Update(GameTime gameTime)
        {
            if (!IsActive)
                return;

            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            while (time >= seconds)
            {
                time -= seconds;
                index = (index + 1) % colors.Length;
            }

            // With seconds 2 and time 0.5, the colour is a quarter of the way to the next one.
            CurrentColor = Color.Lerp(colors[index], colors[(index + 1) % colors.Length], time / seconds);
        }
    }
}
