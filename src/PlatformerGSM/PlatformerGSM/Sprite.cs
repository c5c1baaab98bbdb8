using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// A still picture at a position, tinted by a colour, that can slide sideways.
    /// </summary>
    class Sprite
    {
        public Vector2 Position = Vector2.Zero;
        public Color currentColor = Color.White;
        private Texture2D texture;

        /// <summary>
        /// Loads the sprite's picture.
        /// </summary>
        public void LoadContent(ContentManager content, string assetName)
        {
            texture = content.Load<Texture2D>(assetName);
        }

        /// <summary>
        /// Moves the sprite left by speed pixels a second, times the direction.
        /// </summary>
        public void Update(GameTime gameTime, float speed, int direction)
        {
            Position.X -= speed * direction * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// <summary>
        /// Draws the sprite tinted by its current colour.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, currentColor);
        }
    }
}
