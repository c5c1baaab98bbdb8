using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// A platform, or a grabber bar, that comes in at the right and moves left.
    /// </summary>
    class MovableTile
    {
        private Texture2D texture;

        /// <summary>
        /// The top left corner of the tile.
        /// </summary>
        public Vector2 Position { get; private set; }

        /// <summary>
        /// How far the tile moved this frame: the player standing on it moves as far.
        /// </summary>
        public Vector2 Velocity { get; private set; }

        public float MoveSpeed;
        public TileCollision Collision { get; set; }
        public bool PlayerIsOn { get; set; }

        public Rectangle BoundingRectangle
        {
            get { return new Rectangle((int)Position.X, (int)Position.Y, Tile.Width, Tile.Height); }
        }

        public MovableTile(Level level, Vector2 position, TileCollision collision)
        {
            Position = position;
            Collision = collision;
            MoveSpeed = level.CurrentMoveSpeed;

            if (collision == TileCollision.Ladder)
                texture = level.Content.Load<Texture2D>("Tiles/Grabber");
            else
                texture = level.Content.Load<Texture2D>("Tiles/Platform");
        }

        public void Update(GameTime gameTime)
        {
            Velocity = new Vector2(-MoveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds, 0);
            Position += Velocity;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }
    }
}
