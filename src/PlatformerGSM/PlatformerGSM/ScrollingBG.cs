using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// Backgrounds laid side by side, each a viewport wide, that scroll
    /// sideways and wrap round to the other end of the row.
    /// </summary>
    class ScrollingBG
    {
        public enum HorizontalScrollDirection
        {
            Left,
            Right
        }

        private Viewport viewport;
        private List<string> assetNames = new List<string>();
        private List<Texture2D> textures = new List<Texture2D>();
        private List<Vector2> positions = new List<Vector2>();

        public ScrollingBG(Viewport viewport)
        {
            this.viewport = viewport;
        }

        /// <summary>
        /// Adds a background at the right end of the row.
        /// </summary>
        public void AddBackground(string assetName)
        {
            assetNames.Add(assetName);
            positions.Add(new Vector2(viewport.Width * positions.Count, 0));
        }

        public void LoadContent(ContentManager content)
        {
            foreach (string assetName in assetNames)
                textures.Add(content.Load<Texture2D>(assetName));
        }

        /// <summary>
        /// Scrolls the backgrounds by speed pixels a second; one that leaves
        /// the row at one end comes back in at the other.
        /// </summary>
        public void Update(GameTime gameTime, float speed, HorizontalScrollDirection direction)
        {
            float distance = speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (direction == HorizontalScrollDirection.Left)
                distance = -distance;

            float rowWidth = viewport.Width * positions.Count;
            for (int i = 0; i < positions.Count; i++)
            {
                float x = positions[i].X + distance;
                if (x <= -viewport.Width)
                    x += rowWidth;
                else if (x > rowWidth - viewport.Width)
                    x -= rowWidth;
                positions[i] = new Vector2(x, 0);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < textures.Count; i++)
                spriteBatch.Draw(textures[i], positions[i], Color.White);
        }
    }
}
