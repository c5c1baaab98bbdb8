using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// One of the ten tutorial cards, shown on the screen while the tutorial runs.
    /// </summary>
    class TutTile
    {
        private Texture2D texture;
        private Vector2 position;

        public TutTile(Level level, int number)
        {
            texture = level.Content.Load<Texture2D>("Tutorial/Tut" + number);
            position = new Vector2((GameStateManagementGame.graphics.GraphicsDevice.Viewport.Width - texture.Width) / 2, 40);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, Color.White);
        }
    }
}
