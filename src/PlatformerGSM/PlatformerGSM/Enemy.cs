/*
 * Models one enemy in a level. The constructor stores the type string and calls LoadContent, which
 * loads that type's animations, death sound and two hit boxes. Update then moves the enemy each
 * frame and runs an attack cycle that is driven by animation frames. Every branch in LoadContent,
 * Update and OnKilled compares cEnemyType against entries of EnemyType, so the array indices act
 * as the type codes throughout. BoundingRectangle and AttackBounds turn the type's local boxes
 * into world space from Position and the sprite origin. OnKilled and the edge check in Update both
 * clear IsAlive; after that Update moves the body off screen in a way that depends on the type,
 * and Draw switches to the death animation.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

#endregion

namespace PlatformerGSM
{
    /// <summary>
    /// Holds one enemy's position, type, animations and state flags. IsPrepped, IsAttacking,
    /// IsBlocking and IsStriking together form the state of the attack cycle, and most of their
    /// changes in Update wait for the current animation to reach its second-to-last frame.
    /// </summary>
    class Enemy
    {
        // Physics state
        private Level level;

        /// <summary>
        /// Passed to sprite.Draw as the draw position. Minus sprite.Origin, it is also the base
        /// point of both hit boxes.
        /// </summary>
        private Vector2 position; 

        /// <summary>
        /// Body box, stored as an offset and size relative to the sprite's top-left (Position minus
        /// sprite.Origin). LoadContent sets it once; BoundingRectangle uses it for collision, and
        /// Update uses its width to look ahead.
        /// </summary>
        private Rectangle localBounds;

        /// <summary>
        /// Damage box, in the same sprite-relative coordinates as localBounds. HighFlyer gets a
        /// zero-size box, and Crasher and Flyer copy their body box into it.
        /// </summary>
        private Rectangle attackBounds;


        /// <summary>
        /// Index order matters: 0 Grunt, 1 Crasher, 2 Striker, 3 Flyer, 4 HighFlyer, 5 LowFlyer, 6
        /// Spike, 7 Fire, 8 Egg. Every type check in the class refers to these indices.
        /// </summary>
        public string[] EnemyType = new string[9] { "Grunt", "Crasher", "Striker", "Flyer", "HighFlyer",
            "LowFlyer", "Spike", "Fire", "Egg" };
        /// <summary>
        /// Compared with == against EnemyType entries, which is content equality for strings.
        /// Spelling and case must therefore match exactly, and a value that matches no entry loads
        /// nothing in LoadContent.
        /// </summary>
        public string cEnemyType;

        private const float deathTimeMax = 1.0f;
        public float deathTime = 1.0f;
        /// <summary>
        /// Horizontal speed in world units per second, because Update multiplies it by elapsed
        /// seconds. It is copied from level.CurrentMoveSpeed at construction, so a later change to
        /// the level's speed reaches an existing enemy only if this public field is set.
        /// </summary>
        public float MoveSpeed;

        private const float MaxWaitTime = 0.5f;

        #region GruntSprites
        Animation blockAnimation;
        Animation idleAnimation;
        Animation attackAnimation;
        Animation prepAnimation;
        Animation strikingAnimation;
        /// <summary>
        /// One player shared by all of this enemy's animations. PlayAnimation swaps which animation
        /// it runs, and the attack logic reads its Animation and FrameIndex to decide when to
        /// change state.
        /// </summary>
        AnimationPlayer sprite;
        Animation dieAnimation;
        #endregion

        #region SoundEffects
        /// <summary>
        /// Loaded only for Grunt, Crasher, Striker, Flyer, HighFlyer and LowFlyer. OnKilled skips
        /// playing it for the other three types.
        /// </summary>
        SoundEffect killedSound;
        #endregion

        // Animations
        public bool wasAttacking = false;
        public bool deathFinished = false;

        /// <summary>
        /// No member of this class reassigns it. Its integer value is the sign used for walking,
        /// looking ahead and flipping the sprite.
        /// </summary>
        private FaceDirection direction = FaceDirection.Left;
        //Attack direction is enemies' direcion
        #region Properties

        /// <summary>
        /// Gets the level which this enemy belongs to.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets the position of this enemy in the world.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        
        /// <summary>
        /// Gets a rectangle which bounds this enemy in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                // The sprite's top-left is Position minus the origin, rounded to whole pixels,
                // then shifted by the local offset. For example, Position.X 500.4, Origin.X 64 and
                // localBounds.X 42 give left = round(436.4) + 42 = 436 + 42 = 478.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public Rectangle AttackBounds
        {
            get
            {
                // Same conversion as BoundingRectangle but using the attack box, so both boxes
                // always move together with Position.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + attackBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + attackBounds.Y;

                return new Rectangle(left, top, attackBounds.Width, attackBounds.Height);
            }
        }

        /// <summary>
        /// Set false by OnKilled or by the DeathEdge check in Update. Nothing in this class sets it
        /// back to true once it is false.
        /// </summary>
        public bool IsAlive { get; private set; }

        public bool IsPrepped { get; private set; }

        public bool IsAttacking { get; private set; }

        public bool IsBlocking { get; private set; }

        /// <summary>
        /// True only when the enemy was still alive on reaching DeathEdge. It selects the edge-kill
        /// fall and the combo handling in Update.
        /// </summary>
        public bool IsEdgeKilled { get; private set; }

        /// <summary>
        /// Used only by the Striker cycle. It starts false because the constructor leaves it at its
        /// default.
        /// </summary>
        public bool IsStriking { get; private set; }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new enemy.
        /// </summary>
        public Enemy(Level level, Vector2 position, string inEnemyType)
        {
            this.level = level;
            this.position.X = position.X;
            // The spawn Y is shifted down by 77. The draw position and both hit boxes follow from
            // this shifted value.
            this.position.Y = position.Y + 77;

            IsAlive = true;
            IsPrepped = false;
            IsBlocking = false;
            IsEdgeKilled = false;
            cEnemyType = inEnemyType;
            MoveSpeed = level.CurrentMoveSpeed;
            IsAttacking = false;

            // LoadContent must run after level is assigned, because it loads through
            // Level.Content. Its per-type branch also overrides the flag values set just above:
            // Crasher, Spike, Fire and Egg set IsAttacking, and Striker sets IsBlocking.
            LoadContent();
        }

        /// <summary>
        /// Loads a particular enemy sprite sheet and sounds.
        /// </summary>
        public void LoadContent()
        {

            // All eight values stay zero if cEnemyType matches no entry. That leaves both boxes
            // empty at the sprite's top-left, with no animation or sound loaded.
            int attackBoundX = 0;
            int attackBoundY = 0;
            int attackBoundWidth = 0;
            int attackBoundHeight = 0;
            int localBoundX = 0;
            int localBoundY = 0;
            int localBoundWidth = 0;
            int localBoundHeight = 0;
            
            // Each branch loads the type's animations, starts one of them on sprite, sets the
            // starting flags and fills the eight bound values. Only the first matching branch
            // runs.
            if (cEnemyType == EnemyType[0]) //Grunt
            {

                // Load animations.
               
                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/grunt_idle"), 0.1f, true, 128, 35);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/grunt_prep"), 0.05f, false, 128, 38);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/grunt_attack"), 0.1f, false, 128, 4);
                blockAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/grunt_idle"), 0.1f, true, 128, 35);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/grunt_death"), 0.01f, false, 128, 2);

                sprite.PlayAnimation(idleAnimation);

                IsBlocking = false;
                IsAttacking = false;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/grunt_death");


                //Set the bounds
                localBoundWidth = (int)(idleAnimation.FrameWidth * 0.35);
                // Centres the body box horizontally in the frame. Note that the height on the next
                // line is taken from FrameWidth, not FrameHeight. For a 128-wide frame: width =
                // (int)44.8 = 44, X = (128 - 44) / 2 = 42, height = (int)89.6 = 89.
                localBoundX = (idleAnimation.FrameWidth - localBoundWidth)/2;
                localBoundHeight = (int)(idleAnimation.FrameWidth * 0.7);
                // FrameHeight minus the box height puts the box's bottom edge on the bottom edge
                // of the frame.
                localBoundY = (idleAnimation.FrameHeight - localBoundHeight);

                attackBoundWidth =100;
                attackBoundX = 20;
                attackBoundHeight = 30;
                attackBoundY = 80;
            }

            else if (cEnemyType == EnemyType[1]) //Crasher
            {

                // Load animations. The X is the frame number on the sprite sheet.
                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/crasher_idle"), 0.06f, true, 128, 5);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/crasher_idle"), 0.06f, false, 128, 5);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/crasher_idle"), 0.06f, true, 128, 5);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/crasher_death"), 0.1f, false, 128, 5);

                // Crasher starts straight in its looping attack animation with IsAttacking true.
                // Update excludes it from both the prep branch and the attack-end reset, so it
                // stays in this state while alive.
                sprite.PlayAnimation(attackAnimation);

                IsBlocking = false;
                IsAttacking = true;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/crasher_death");

                //Set the bounds
                localBoundWidth = 80;
                localBoundX = 20;
                localBoundHeight = 70;
                localBoundY = (idleAnimation.FrameHeight - localBoundHeight);

                // Crasher's attack box is identical to its body box.
                attackBoundWidth = localBoundWidth;
                attackBoundX = localBoundX;
                attackBoundHeight = localBoundHeight;
                attackBoundY = localBoundY;
            }

            else if (cEnemyType == EnemyType[2]) //Striker
            {

                // Load animations. The X is the frame number on the sprite sheet.

                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/striker_idle"), 0.1f, true, 128, 35);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/striker_prep"), 0.1f, false, 128, 38);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/striker_attack"), 0.1f, false, 128, 4);
                // Only Striker loads strikingAnimation, and only the Striker branch of Update
                // plays it.
                strikingAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/striker_strike"), 0.1f, false, 128, 4);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/striker_death"), 0.1f, false, 128, 3);

                sprite.PlayAnimation(idleAnimation);

                // Striker begins blocking in its idle animation, which is the entry point of its
                // blocking, striking, prep and attack loop in Update.
                IsBlocking = true;
                IsAttacking = false;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/striker_death");

                //Set the bounds
                localBoundWidth = 93;
                localBoundX = 35;
                localBoundHeight = 100;
                localBoundY = 28;

                attackBoundWidth = 32;
                attackBoundX = 0;
                attackBoundHeight = 128;
                attackBoundY = 0;
            }

            else if (cEnemyType == EnemyType[3]) //Flyer
            {
                // Load animations.
                
                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/flyer_idle"), 0.05f, true,128,8);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/flyer_idle"), 0.1f, false, 128, 8);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/flyer_attack"), 0.1f, false, 128, 4);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/flyer_death"), 0.1f, false, 128, 4);

                sprite.PlayAnimation(idleAnimation);

                IsBlocking = false;
                IsAttacking = false;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/flyer_death");

                //Set the bounds
                localBoundWidth = (int)(idleAnimation.FrameWidth * 0.35);
                localBoundX = (idleAnimation.FrameWidth - localBoundWidth) / 2;
                localBoundHeight = (int)(idleAnimation.FrameWidth * 0.7);
                localBoundY = (idleAnimation.FrameHeight - localBoundHeight);

                attackBoundWidth = localBoundWidth;
                attackBoundX = localBoundX;
                attackBoundHeight = localBoundHeight;
                attackBoundY = localBoundY;
            }

            else if (cEnemyType == EnemyType[4]) //HighFlyer
            {
                // Load animations.

                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/highflyer_idle"), 0.01f, true, 128, 19);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/highflyer_idle"), 0.1f, false, 128, 19);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/highflyer_idle"), 0.1f, false, 128, 19);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/highflyer_death"), 1.0f, false, 128, 1);

                sprite.PlayAnimation(idleAnimation);

                IsBlocking = false;
                IsAttacking = false;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/highflyer_death");

                //Set the bounds
                localBoundWidth = 128;
                localBoundX = 0;
                localBoundHeight = 128;
                localBoundY = 0;
                // HighFlyer has a zero-size attack box and never enters the attack logic in
                // Update.
                attackBoundWidth = 0;
                attackBoundX = 0;
                attackBoundHeight = 0;
                attackBoundY = 0;
            }

            else if (cEnemyType == EnemyType[5]) //LowFlyer
            {
                // Load animations.

                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/lowflyer_idle"), 0.1f, true, 128, 19);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/lowflyer_prep"), 0.1f, false, 128, 34);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/lowflyer_attack"), 0.1f, false, 128, 3);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/lowflyer_death"), 0.1f, false, 128, 5);

                sprite.PlayAnimation(idleAnimation);

                IsBlocking = false;
                IsAttacking = false;
                IsPrepped = false;

                // Load sounds.            
                killedSound = Level.Content.Load<SoundEffect>("Sounds/dragonrider_ahhh");


                localBoundWidth = 110;
                localBoundX = 9;
                localBoundHeight = 128;
                localBoundY = 0;

                attackBoundWidth = 40;
                attackBoundX = 0;
                attackBoundHeight = 128;
                attackBoundY = 0;
            }

            else if (cEnemyType == EnemyType[6]) //Spike
            {
                // Load animations.



                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Spikes"), 0.1f, true, 128, 1);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Spikes"), 0.1f, false, 128, 1);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Spikes"), 0.1f, true, 128, 1);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Spikes"), 0.1f, true, 128, 1);

                // Spike, Fire and Egg load no killedSound, which matches the type check in
                // OnKilled.
                sprite.PlayAnimation(attackAnimation);

                IsBlocking = false;
                IsAttacking = true;
                IsPrepped = false;


                //Set the bounds
                localBoundWidth = 120;
                localBoundX = 0;
                localBoundHeight = 120;
                localBoundY = 8;

                attackBoundWidth = 120;
                attackBoundX = 8;
                attackBoundHeight = 2;
                attackBoundY = 3;
            }

            else if (cEnemyType == EnemyType[7]) //Fire
            {
            // Load animations.



                idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/fire_idle"), 0.1f, true, 128, 2);
                prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/fire_idle"),0.1f, false, 128, 2);
                attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/fire_idle"), 0.1f, true, 128, 2);
                dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/fire_death"), 0.1f, false, 128, 3);

                sprite.PlayAnimation(idleAnimation);
                
                IsBlocking = false;
                IsAttacking = true;
                IsPrepped = false;


                //Set the bounds
                localBoundWidth = 80;
                localBoundX = 24;
                localBoundHeight = 110;
                localBoundY = 18;

                // Fire's attack box reaches 20 further right than its body and starts at Y 0. The
                // two boxes share a bottom edge: 18 + 110 = 128 = 0 + 128.
                attackBoundWidth = localBoundWidth + 20;
                attackBoundX = localBoundX;
                attackBoundHeight = localBoundHeight + 18;
                attackBoundY = 0;
            }

            else if (cEnemyType == EnemyType[8]) //Egg
            {
            // Load animations.

            idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Egg"), 0.1f, true, 16, 1);
            prepAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Egg"), 0.1f, false, 16, 1);
            attackAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Egg"), 0.1f, true, 16, 1);
            dieAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Enemies/Egg"), 2.0f, false, 16, 1);

            sprite.PlayAnimation(attackAnimation);

            IsBlocking = false;
            IsAttacking = true;
            IsPrepped = false;


            //Set the bounds
            localBoundWidth = 14;
            localBoundX = 1;
            localBoundHeight = 14;
            localBoundY = 1;

            attackBoundWidth = 16;
            attackBoundX = 0;
            attackBoundHeight = 16;
            attackBoundY = 0;
            }

            //Local bounding box for crash detection
            attackBounds = new Rectangle(attackBoundX, attackBoundY, attackBoundWidth, attackBoundHeight);
            localBounds = new Rectangle(localBoundX, localBoundY, localBoundWidth, localBoundHeight);
        }

        #endregion

        
        /// <summary>
        /// Handles updating the enemy positions
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Frame time in seconds. Only the sideways movements use it; the vertical steps below
            // are fixed amounts per call.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Looks ahead by half the body width in the facing direction. The integer division
            // happens before the multiply, so a width of 44 puts the look-ahead point 22 units
            // out.
            float upcomingWorldX = Position.X + (localBounds.Width / 2 * (int)direction);
            // Subtracting direction here and adding it back in the GetCollision call cancel out.
            // The check therefore reads the tile that contains upcomingWorldX.
            int upcomingTileX = (int)Math.Floor(upcomingWorldX / Tile.Width) - (int)direction;
            // Row of the tile that contains Position.Y. The look-ahead checks only this row.
            int tileY = (int)Math.Floor(Position.Y / Tile.Height);

            //Check if an edge killed enemy is off the screen
            //Destroy it so it doesn't effect game
            if (Position.X <= level.DeathEdge && IsAlive)
            {
                // The check uses the position from before this frame's movement, so an enemy that
                // walks past DeathEdge is caught on the next Update. An enemy marked here already
                // falls in the !IsAlive block later in this same call.
                IsAlive = false;
                IsEdgeKilled = true;
            }

            // Walk
            if (IsAlive)
            {
                // Egg ignores MoveSpeed and direction. It falls 3.75 units per Update call, not
                // scaled by elapsed time.
                if (cEnemyType != EnemyType[8])
                {
                    // Move in the current direction.
                    Vector2 velocity = new Vector2((int)direction * MoveSpeed * elapsed, 0.0f);

                    position = position + velocity;
                }
                else
                {
                    // Move Down the Screen
                    Vector2 velocity = new Vector2(0, 3.75f);

                    position = position + velocity;
                }

                // Grunt, Crasher, Striker, Flyer and LowFlyer run the attack logic. Spike, Fire,
                // HighFlyer and Egg go to the else branch.
                if (cEnemyType != EnemyType[6] && cEnemyType != EnemyType[7] && cEnemyType != EnemyType[4] && cEnemyType != EnemyType[8])
                {
                    // An attack starts when an impassable tile lies ahead while X is below 1024,
                    // when X drops below 768, or while wasAttacking is set. wasAttacking stays
                    // true from the end of an attack until the next prep finishes. So a Grunt,
                    // Flyer or LowFlyer that has attacked keeps cycling prep and attack whatever
                    // its position.
                    if ((Level.GetCollision(upcomingTileX + (int)direction, tileY) == TileCollision.Impassable &&
                         Position.X < 1024) || wasAttacking || Position.X < 768)
                    {   
                        //All enemies who get prepped and attack (switch to attack loop after attacking)
                        if (cEnemyType != EnemyType[2] && cEnemyType != EnemyType[1])
                        {
                            // Entering prep happens at once, with no frame check. The state then
                            // stays in prep until the prep animation reaches its second-to-last
                            // frame.
                            if (!IsPrepped && !IsAttacking)
                            {
                                IsPrepped = true;
                                sprite.PlayAnimation(prepAnimation);
                            }

                            // Prep ends at the second-to-last frame, not the last. Clearing
                            // wasAttacking here makes the trigger above depend on position again
                            // until this attack ends.
                            if (IsPrepped && sprite.Animation.FrameCount - 2 == sprite.FrameIndex)
                            {
                                IsPrepped = false;
                                IsAttacking = true;
                                wasAttacking = false;
                                sprite.PlayAnimation(attackAnimation);
                            }
                        }

                        // Striker cycles from blocking (idle animation) to striking, to prep, to
                        // attack, then back to blocking through wasAttacking. Each step fires at
                        // the second-to-last frame of the animation currently on sprite. The
                        // checks run in sequence, so a check that follows a PlayAnimation compares
                        // the new animation's frame count with the frame index the sprite then
                        // reports.
                        if (cEnemyType == EnemyType[2]) //Attack Loop
                        {
                            if (IsBlocking && sprite.Animation.FrameCount - 2 == sprite.FrameIndex)
                            {
                                IsStriking = true;
                                IsBlocking = false;

                                sprite.PlayAnimation(strikingAnimation);
                            }

                            if (IsStriking && sprite.Animation.FrameCount - 2 == sprite.FrameIndex)
                            {
                                IsStriking = false;
                                IsPrepped = true;
                                sprite.PlayAnimation(prepAnimation);
                            }

                            if (IsPrepped && sprite.Animation.FrameCount - 2 == sprite.FrameIndex)
                            {
                                IsPrepped = false;
                                IsAttacking = true;
                                wasAttacking = false;

                                sprite.PlayAnimation(attackAnimation);
                            }

                            // wasAttacking is set by the attack-end block below on an earlier
                            // call. The return to blocking therefore happens on the Update after
                            // the attack ends.
                            if (wasAttacking)
                            {
                                sprite.PlayAnimation(idleAnimation);
                                IsBlocking = true;
                                wasAttacking = false;
                            }
                        }
                    }

                    // Ends the attack at its second-to-last frame for every type in this branch
                    // except Crasher. It also sets wasAttacking, so the next call restarts the
                    // cycle.
                    if (IsAttacking && cEnemyType != EnemyType[1])
                    {
                        if (sprite.FrameIndex == sprite.Animation.FrameCount - 2)
                        {
                            IsAttacking = false;
                            wasAttacking = true;
                        }
                    }
                } //End if SPIKE

                // Special case Spikes --- they don't prepare, and they stay attacking
                //also egg and highflyer
                else if (cEnemyType != EnemyType[4])
                {
                    // Reached by Spike, Fire and Egg, since HighFlyer is filtered out in the
                    // condition above. These three re-assert the attack state and request the
                    // attack animation on every call; HighFlyer stays in its idle animation.
                    IsAttacking = true;
                    wasAttacking = false;
                    sprite.PlayAnimation(attackAnimation);
                }
                
            } // End if alive

            // If the enemy is dead
            if (!IsAlive)
            {

                // Drop down screen
                if (IsEdgeKilled)
                {
                    // Keeps moving sideways at walking speed and adds the level's
                    // CurrentDeathSpeedY per call, not scaled by elapsed time, so the body falls.
                    Vector2 velocity = new Vector2(((int)direction) * MoveSpeed * elapsed, level.CurrentDeathSpeedY);

                    position = position + velocity;

                    if (cEnemyType != EnemyType[6] && cEnemyType != EnemyType[7] && cEnemyType != EnemyType[8])
                    {
                        // For types other than Spike, Fire and Egg, an edge kill ends the combo.
                        // The current count is kept as BiggestCombo if it is higher, then zeroed.
                        // This runs on every Update of such an enemy, so each call zeroes
                        // CurrentCombo again.
                        if (level.CurrentCombo > level.BiggestCombo)
                        {
                            level.BiggestCombo = level.CurrentCombo;
                            level.CurrentCombo = 0;
                        }
                        else
                        {
                            level.CurrentCombo = 0;
                        }
                    }
                }

                // Jump out of the way if the player walked into us
                else if (cEnemyType == EnemyType[0] || cEnemyType == EnemyType[3] || cEnemyType == EnemyType[8])
                {
                    // Reached only by enemies killed through OnKilled, because the edge check runs
                    // only while alive and so leaves IsEdgeKilled false. Grunt, Flyer and Egg move
                    // against their facing direction while dropping 7.5 units per call.
                    Vector2 velocity = new Vector2(-(int)direction * MoveSpeed * elapsed, 7.5f);

                    position = position + velocity;
                }

                else if (cEnemyType == EnemyType[4])
                {
                    // HighFlyer drops straight down 7.5 units per call, with no sideways motion.
                    Vector2 velocity = new Vector2(0, 7.5f);

                    position = position + velocity;
                }

                else if (cEnemyType == EnemyType[2] || cEnemyType == EnemyType[5] || cEnemyType == EnemyType[1])
                {
                    // Drift off the side of the screen
                    if (position.X > Level.DeathEdge)
                    {
                        // Striker, LowFlyer and Crasher killed right of DeathEdge only drift
                        // sideways. Once they are at or past DeathEdge, the else below also adds
                        // CurrentDeathSpeedY. Spike and Fire match none of these branches and stay
                        // where they were killed.
                        Vector2 velocity = new Vector2((int)direction * MoveSpeed * elapsed, 0);

                        position = position + velocity;
                    }

                    else // Drift straight down off the edge of the screen
                    {
                        Vector2 velocity = new Vector2((int)direction * MoveSpeed * elapsed, level.CurrentDeathSpeedY);

                        position = position + velocity;
                    }
                }

                
            }
               
        }

        /// <summary>
        /// Draws the animated enemy.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw facing the way the enemy is moving.
            if (!IsAlive)
            {
                // A dead enemy has dieAnimation requested on every Draw call, however it died.
                sprite.PlayAnimation(dieAnimation);
            }

            // The sprite is flipped horizontally only when the direction value is positive.
            SpriteEffects flip = (int)direction > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            sprite.Draw(gameTime, spriteBatch, Position, flip, Color.White);
        }

        public void OnKilled(Player killedBy)
        {
            // Clears IsAlive without setting IsEdgeKilled. This routes the body to the
            // type-specific death movement in Update.
            IsAlive = false;

            // Spike, Fire and Egg never load killedSound in LoadContent, so they are excluded from
            // playing it here.
            if(cEnemyType != EnemyType[6] && cEnemyType != EnemyType[7] && cEnemyType != EnemyType[8])
            killedSound.Play();
        }

    }
}
