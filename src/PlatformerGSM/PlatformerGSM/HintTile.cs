using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// The picture of a button, shown ahead of the first enemy of a kind,
    /// that moves left with it.
    /// </summary>
    class HintTile
    {
        private Texture2D texture;

        public Vector2 Position { get; private set; }
        public TileCollision Collision { get; set; }

        /// <summary>
        /// Keeps pace with the enemies that move faster than the platforms.
        /// </summary>
        public bool ExtraMove { get; private set; }
        public float MoveSpeed;

        /// <param name="button">"A", "B", "X", "Y" or "?".</param>
        public HintTile(Level level, Vector2 position, string button, bool xtra)
        {
            Position = position;
            ExtraMove = xtra;
            MoveSpeed = level.CurrentMoveSpeed;
            Collision = TileCollision.Passable;
            texture = level.Content.Load<Texture2D>("Hints/" + (button == "?" ? "Question" : button));
        }

        public void Update(GameTime gameTime)
        {
            Position -= new Vector2(MoveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds, 0);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }
    }
}
