using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformerGSM
{
    /// <summary>
    /// The potion that the princess drops beside her cell: it moves left with
    /// the cells, and the player who touches it gets a life.
    /// </summary>
    class Gem
    {
        private Texture2D texture;
        private SoundEffect collectedSound;
        private Level level;

        /// <summary>
        /// The centre of the potion.
        /// </summary>
        public Vector2 Position { get; private set; }

        public Circle BoundingCircle
        {
            get { return new Circle(Position, texture.Width / 2.0f); }
        }

        public Gem(Level level, Vector2 position)
        {
            this.level = level;
            Position = position;
            texture = level.Content.Load<Texture2D>("Sprites/Potion");
            collectedSound = level.Content.Load<SoundEffect>("Sounds/PotionCollected");
        }

        public void Update(GameTime gameTime)
        {
            Position -= new Vector2(level.CurrentMoveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds, 0);
        }

        /// <summary>
        /// Called when the player collects the potion; the level adds the life.
        /// </summary>
        public void OnCollected(Player collectedBy)
        {
            collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 origin = new Vector2(texture.Width, texture.Height) / 2.0f;
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
