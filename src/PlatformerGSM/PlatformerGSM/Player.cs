using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace PlatformerGSM
{
    /// <summary>
    /// The princess: she runs, jumps, blocks, attacks ahead and above,
    /// and holds on to ladders and grabber bars.
    /// </summary>
    class Player
    {
        #region Animations
        private Animation idleAnimation;
        private Animation runAnimation;
        private Animation jumpAnimation;
        private Animation blockAnimation;
        private Animation attackAnimation;
        private Animation upAttackAnimation;
        private Animation climbAnimation;
        private Animation celebrateAnimation;
        private Animation dieAnimation;
        private AnimationPlayer sprite;
        #endregion

        #region SoundEffects
        private SoundEffect killedSound;
        private SoundEffect fallSound;
        private SoundEffect hurtSound;
        #endregion

        #region Constants
        // Speeds in pixels per second, and the pull down in pixels per second per second.
        private const float MoveSpeed = 300.0f;
        private const float ClimbSpeed = 150.0f;
        private const float JumpLaunchVelocity = -1250.0f;
        private const float GravityAcceleration = 2500.0f;
        private const float MaxFallSpeed = 900.0f;

        // How long an attack plays, and how long a hit player can't be hit again, in seconds.
        private const float AttackTime = 0.3f;
        private const float InvincibleTime = 2.0f;

        // The player's size, how far the attacks reach and how far above the head the hands reach, in pixels.
        private const int Width = 50;
        private const int Height = 100;
        private const int Reach = 60;
        private const int GrabReach = 20;
        #endregion

        private Level level;
        private Vector2 position;
        private FaceDirection direction = FaceDirection.Right;
        private GamePadState previousGamePadState;

        // Physics state
        public Vector2 velocity;
        public Vector2 movement;
        public bool isClimbing;
        public bool isAttacking;
        public bool isUpAttacking;
        private bool isJumping;
        private bool onLadder;
        private float previousBottom;
        private float attackTime;
        private float upAttackTime;
        private float invincibleTime;

        #region Properties

        /// <summary>
        /// The position of the player's feet.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
        }

        public bool IsAlive { get; private set; }

        public bool IsOnGround { get; private set; }

        public bool IsBlocking { get; private set; }

        public bool IsInvincible
        {
            get { return invincibleTime > 0; }
        }

        /// <summary>
        /// Set by the level while the hands reach a grabber bar.
        /// </summary>
        public bool IsAligned { get; set; }

        public Rectangle BoundingRectangle
        {
            get { return new Rectangle((int)Math.Round(position.X) - Width / 2, (int)Math.Round(position.Y) - Height, Width, Height); }
        }

        /// <summary>
        /// The reach of the attack, in front of the side the player faces.
        /// </summary>
        public Rectangle MeleeRectangle
        {
            get
            {
                Rectangle bounds = BoundingRectangle;
                int left = direction == FaceDirection.Right ? bounds.Right : bounds.Left - Reach;
                return new Rectangle(left, bounds.Top, Reach, bounds.Height);
            }
        }

        /// <summary>
        /// The reach of the up-attack, above the head.
        /// </summary>
        public Rectangle UpMeleeRectangle
        {
            get
            {
                Rectangle bounds = BoundingRectangle;
                return new Rectangle(bounds.Left, bounds.Top - Reach, bounds.Width, Reach);
            }
        }

        /// <summary>
        /// The reach of the hands above the head.
        /// </summary>
        public Rectangle GrabRectangle
        {
            get
            {
                Rectangle bounds = BoundingRectangle;
                return new Rectangle(bounds.Left, bounds.Top - GrabReach, bounds.Width, GrabReach);
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Constructs a new player.
        /// </summary>
        public Player(Level level, Vector2 position)
        {
            this.level = level;

            idleAnimation = LoadAnimation("Idle", 0.1f, true);
            runAnimation = LoadAnimation("Run", 0.1f, true);
            jumpAnimation = LoadAnimation("Jump", 0.1f, false);
            blockAnimation = LoadAnimation("Block", 0.1f, false);
            attackAnimation = LoadAnimation("Attack", 0.1f, false);
            upAttackAnimation = LoadAnimation("UpAttack", 0.1f, false);
            climbAnimation = LoadAnimation("Climb", 0.1f, true);
            celebrateAnimation = LoadAnimation("Celebrate", 0.1f, false);
            dieAnimation = LoadAnimation("Die", 0.1f, false);

            killedSound = level.Content.Load<SoundEffect>("Sounds/PlayerKilled");
            fallSound = level.Content.Load<SoundEffect>("Sounds/PlayerFall");
            hurtSound = level.Content.Load<SoundEffect>("Sounds/PlayerHurt");

            Reset(position);
        }

        /// <summary>
        /// Loads a strip of square frames.
        /// </summary>
        private Animation LoadAnimation(string name, float frameTime, bool isLooping)
        {
            Texture2D texture = level.Content.Load<Texture2D>("Sprites/Player/" + name);
            return new Animation(texture, frameTime, isLooping, texture.Height, texture.Width / texture.Height);
        }

        /// <summary>
        /// Brings the player back to life, still, at the given position.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            previousBottom = position.Y;
            velocity = Vector2.Zero;
            movement = Vector2.Zero;
            isClimbing = false;
            attackTime = upAttackTime = invincibleTime = 0;
            isAttacking = isUpAttacking = false;
            IsAlive = true;
            sprite.PlayAnimation(idleAnimation);
        }

        #endregion

        #region Update

        /// <summary>
        /// Handles input, performs physics, and animates the player sprite.
        /// </summary>
        public void Update(
            GameTime gameTime,
            KeyboardState keyboardState,
            GamePadState gamePadState,
            TouchCollection touchState,
            AccelerometerState accelState,
            DisplayOrientation orientation)
        {
            GetInput(gamePadState);

            ApplyPhysics(gameTime);

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            attackTime -= elapsed;
            upAttackTime -= elapsed;
            invincibleTime -= elapsed;
            isAttacking = attackTime > 0;
            isUpAttacking = upAttackTime > 0;

            if (isAttacking)
                sprite.PlayAnimation(attackAnimation);
            else if (isUpAttacking)
                sprite.PlayAnimation(upAttackAnimation);
            else if (IsBlocking)
                sprite.PlayAnimation(blockAnimation);
            else if (isClimbing)
                sprite.PlayAnimation(climbAnimation);
            else if (!IsOnGround)
                sprite.PlayAnimation(jumpAnimation);
            else if (velocity.X != 0)
                sprite.PlayAnimation(runAnimation);
            else
                sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        /// Reads the controller: the left stick or the D-pad runs and climbs,
        /// A jumps, B blocks while held, X attacks and Y attacks upwards.
        /// </summary>
        private void GetInput(GamePadState gamePadState)
        {
            movement = new Vector2(gamePadState.ThumbSticks.Left.X, -gamePadState.ThumbSticks.Left.Y);
            if (Math.Abs(movement.X) < 0.5f)
                movement.X = 0.0f;
            if (Math.Abs(movement.Y) < 0.5f)
                movement.Y = 0.0f;

            if (gamePadState.IsButtonDown(Buttons.DPadLeft))
                movement.X = -1.0f;
            else if (gamePadState.IsButtonDown(Buttons.DPadRight))
                movement.X = 1.0f;
            if (gamePadState.IsButtonDown(Buttons.DPadUp))
                movement.Y = -1.0f;
            else if (gamePadState.IsButtonDown(Buttons.DPadDown))
                movement.Y = 1.0f;

            if (movement.X > 0)
                direction = FaceDirection.Right;
            else if (movement.X < 0)
                direction = FaceDirection.Left;

            isJumping = IsNewlyPressed(gamePadState, Buttons.A);
            IsBlocking = gamePadState.IsButtonDown(Buttons.B);
            if (IsNewlyPressed(gamePadState, Buttons.X))
                attackTime = AttackTime;
            if (IsNewlyPressed(gamePadState, Buttons.Y))
                upAttackTime = AttackTime;

            // Up takes hold of a ladder, or of a grabber bar that the hands reach;
            // down lets go of the bar, and so does a bar that has gone.
            Point center = BoundingRectangle.Center;
            onLadder = level.GetCollision(
                (int)Math.Floor((float)center.X / Tile.Width),
                (int)Math.Floor((float)center.Y / Tile.Height)) == TileCollision.Ladder;
            if (movement.Y < 0 && (IsAligned || onLadder))
                isClimbing = true;
            else if (isClimbing && !onLadder && (!IsAligned || movement.Y > 0))
                isClimbing = false;

            // The level sets it again while the hands touch a bar.
            IsAligned = false;
            previousGamePadState = gamePadState;
        }

        private bool IsNewlyPressed(GamePadState gamePadState, Buttons button)
        {
            return gamePadState.IsButtonDown(button) && previousGamePadState.IsButtonUp(button);
        }

        /// <summary>
        /// Runs, climbs, jumps and falls, then takes the player out of what she ran into.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            velocity.X = movement.X * MoveSpeed;
            if (isClimbing)
                velocity.Y = onLadder ? movement.Y * ClimbSpeed : 0.0f;
            else
                velocity.Y = Math.Min(velocity.Y + GravityAcceleration * elapsed, MaxFallSpeed);

            if (isJumping && (IsOnGround || isClimbing))
            {
                velocity.Y = JumpLaunchVelocity;
                isClimbing = false;
            }
            isJumping = false;

            position += velocity * elapsed;

            HandleCollisions();
        }

        /// <summary>
        /// An impassable tile pushes the player out the shallower way; a platform, or
        /// the top of an impassable tile, holds her when she comes down onto it.
        /// A moving platform she stands on carries her, and so does the grabber bar she holds.
        /// </summary>
        private void HandleCollisions()
        {
            IsOnGround = false;
            Rectangle bounds = BoundingRectangle;

            int left = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int right = (int)Math.Ceiling((float)bounds.Right / Tile.Width) - 1;
            int top = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottom = (int)Math.Floor(position.Y / Tile.Height);
            for (int y = top; y <= bottom; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    TileCollision collision = level.GetCollision(x, y);
                    Rectangle tileBounds = level.GetBounds(x, y);
                    if ((collision == TileCollision.Platform || collision == TileCollision.Impassable) && LandsOn(tileBounds))
                    {
                        Land(tileBounds.Top);
                    }
                    else if (collision == TileCollision.Impassable && bounds.Intersects(tileBounds))
                    {
                        Vector2 depth = bounds.GetIntersectionDepth(tileBounds);
                        if (Math.Abs(depth.X) < Math.Abs(depth.Y))
                        {
                            position.X += depth.X;
                        }
                        else
                        {
                            position.Y += depth.Y;
                            velocity.Y = 0;
                        }
                    }
                    bounds = BoundingRectangle;
                }
            }

            bool carried = false;
            foreach (MovableTile tile in level.movableTiles)
            {
                tile.PlayerIsOn = false;
                if (carried)
                    continue;

                if (tile.Collision == TileCollision.Platform && LandsOn(tile.BoundingRectangle))
                {
                    Land(tile.BoundingRectangle.Top);
                    carried = tile.PlayerIsOn = true;
                }
                else if (tile.Collision == TileCollision.Ladder && isClimbing && GrabRectangle.Intersects(tile.BoundingRectangle))
                {
                    carried = tile.PlayerIsOn = true;
                }
            }

            previousBottom = position.Y;
        }

        /// <summary>
        /// Whether the player, coming down, reached the top of these bounds this frame.
        /// </summary>
        private bool LandsOn(Rectangle tileBounds)
        {
            Rectangle bounds = BoundingRectangle;
            return velocity.Y >= 0 && previousBottom <= tileBounds.Top && position.Y >= tileBounds.Top &&
                bounds.Right > tileBounds.Left && bounds.Left < tileBounds.Right;
        }

        private void Land(int top)
        {
            position.Y = top;
            velocity.Y = 0;
            IsOnGround = true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when the player is hit by an enemy while she has a life to spare:
        /// costs one life, and no other hit lands for a while.
        /// </summary>
        public void OnHit(Enemy hitBy)
        {
            level.CurrentLives--;
            invincibleTime = InvincibleTime;
            hurtSound.Play();
        }

        /// <summary>
        /// Called when the player has been killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This parameter is null if the player was
        /// not killed by an enemy (fell below the screen).
        /// </param>
        public void OnKilled(Enemy killedBy)
        {
            IsAlive = false;
            movement = Vector2.Zero;
            isClimbing = false;

            if (killedBy != null)
                killedSound.Play();
            else
                fallSound.Play();

            sprite.PlayAnimation(dieAnimation);
        }

        /// <summary>
        /// Called when this player reaches the level's exit.
        /// </summary>
        public void OnReachedExit()
        {
            sprite.PlayAnimation(celebrateAnimation);
        }

        #endregion

        /// <summary>
        /// Draws the animated player, facing the way she last ran.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            SpriteEffects flip = direction == FaceDirection.Left ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            sprite.Draw(gameTime, spriteBatch, Position, flip, Color.White);
        }
    }
}
