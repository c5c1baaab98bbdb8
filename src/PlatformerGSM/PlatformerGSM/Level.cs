/*
 * Builds a side-scrolling level from a text grid of tile characters and then runs it frame by
 * frame. Update advances the clock, scrolls the backgrounds and moving platforms, and spawns a new
 * column of platforms, enemies and hints from the LevelGen rows at a fixed interval per
 * difficulty. It also resolves contact between the player and enemies. DifficultyCheck runs every
 * frame and moves play from Easy up to Insane as elapsed time or combo grows, refilling the
 * generator and restarting the spawn index and timer. When the player is killed, OnPlayerKilled
 * turns combo, extra lives and seconds played into a score, inserts it into the shared HighScores
 * table and writes that table through the EasyStorage save device. Draw paints backgrounds, tiles,
 * entities, hints and a tinted full-screen overlay from back to front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// A uniform grid of tiles with collections of gems and enemies.
    /// The level owns the player and controls the game's win and lose
    /// conditions as well as scoring.
    /// </summary>
    class Level : IDisposable
    {
        /// <summary>
        /// Physical structure of the level.
        /// </summary>
        private Tile[,] tiles;
        private Texture2D[] layers;
        /// <summary>
        /// Holds one candidate high-score entry; SaveHighScores fills all three fields and copies
        /// them into matching slots of the HighScores arrays.
        /// </summary>
        public struct HighScoreData
        {
            public string hsPlayerName;
            public int hsScores;
            public string hsDifficulty;
        }
                
        // The layer which entities are drawn on top of.
        private const int EntityLayer = 2;

        private const int PointsPerSecond = 5;

        // Entities in the level.
        public Player Player
        {
            get { return player; }
        }
        private Player player;
        /// <summary>
        /// Difficulty names, in the same order used to index the mode branches in Update, the
        /// multiplier arrays and the speed arrays; index 0 is the first mode entered after the
        /// tutorial and index 3 the last.
        /// </summary>
        public string[] Difficulty = { "Easy", "Normal", "Hard", "Insane" };
        /// <summary>
        /// Starts as a value outside the Difficulty array, so no Easy-to-Insane branch in Update or
        /// DifficultyCheck runs, and no score formula in OnPlayerKilled applies, until the tutorial
        /// ends by setting it to Difficulty[0].
        /// </summary>
        public string CurrentDifficulty = "Tutorial";
        /// <summary>
        /// X position in pixels; at or left of it, Update clears the player's climbing flag.
        /// </summary>
        public int DeathEdge = 120;
        /// <summary>
        /// Horizontal scroll speed shared by backgrounds, cells, enemies and hint tiles; the
        /// Normal, Hard and Insane branches raise it to MoveSpeed[1], [2] and [3].
        /// </summary>
        public float CurrentMoveSpeed = Level.MoveSpeed[0];
        public float CurrentDeathSpeedY = Level.DeathSpeedY[0];

        /// <summary>
        /// Static, so one value serves every Level instance; the constructor copies it into
        /// CurrentLives.
        /// </summary>
        public static int TotalLives = 3;
        /// <summary>
        /// Set to 0 when the player is dead or falls below the screen, raised by one per collected
        /// gem, and compared with 1 to choose between a hit and a kill when an enemy attack lands.
        /// </summary>
        public int CurrentLives = TotalLives;
        /// <summary>
        /// CurrentCombo counts enemies killed since the player was last hit. Whenever it is reset
        /// or the run ends, the larger value is kept in BiggestCombo, which both DifficultyCheck
        /// and the score formula read.
        /// </summary>
        public int BiggestCombo = 0;
        public int CurrentCombo = 0;
        /// <summary>
        /// Index into the current LevelGen row arrays. It goes up by one after each spawned column
        /// and back to 0 once it reaches 99 or the difficulty changes, so rows are read at indices
        /// 0 through 98.
        /// </summary>
        public int counter;
        /// <summary>
        /// One flag per first-time hint: an index is set to 1 once its hint tiles are spawned, and
        /// nothing in this class clears it, so each hint appears once per level whatever the mode.
        /// Indices in use: 0 Grunt, 1 Crasher, 2 Striker, 3 Flyer, 4 HighFlyer, 5 LowFlyer, 6
        /// Spike, 7 Fire, 9 grabber ladder.
        /// </summary>
        public int[] FirstCheck = new int[10];
        /// <summary>
        /// Score weights, indexed like Difficulty. Example: dying on Normal with a BiggestCombo of
        /// 4, one extra life and 95 seconds gives 1000 + 4 * 1000 + 1 * 10000 + 95 * 100 = 24500.
        /// </summary>
        public int[] multiplierDifficulty = new int[4] { 100, 1000, 10000, 100000 };
        public int[] multiplierCombo = new int[4] { 1000, 1000, 1000, 1000 };
        public int[] multiplierLives = new int[4] { 10000, 10000, 10000, 10000 };
        public int[] multiplierTime = new int[4] { 100, 100, 100, 100 };

        /// <summary>
        /// Score computed by OnPlayerKilled and then handed to SaveHighScores for insertion into
        /// the table.
        /// </summary>
        public int CurrentHighScore = 0; // counter for high level stuff
        

        // Physics constants
        public static float[] MoveSpeed = new float[4] { 50f, 67.5f, 100f, 150f };
        public static float[] EnemyMoveSpeed = new float[4] { 0f, 2f, 4f, 8f };
        public static float[] DeathSpeedY = new float[4] { 5f, 7.5f, 10f, 12.5f };

        /// <summary>
        /// Counts the bonus gems spawned by UpdateCells; each one is worth the multiplierLives
        /// weight in the final score.
        /// </summary>
        public int ExtraLives = 0;
        /// <summary>
        /// Number of the tutorial card on screen. Draw renders tutTiles[tutNums - 1], so while
        /// GameStart is false the list must hold at least tutNums cards.
        /// </summary>
        public int tutNums = 1;

        private List<Gem> gems = new List<Gem>();
        private List<Enemy> enemies = new List<Enemy>();
        /// <summary>
        /// Moving platforms and ladders; UpdatemovableTiles moves them every frame and drops each
        /// one once it leaves the screen.
        /// </summary>
        public List<MovableTile> movableTiles = new List<MovableTile>();
        public List<HintTile> hintTiles = new List<HintTile>();
        public List<TutTile> tutTiles = new List<TutTile>();

        private ScrollingBG scrollingCastle;
        private ScrollingBG scrollingSky;
        private Sprite energyField;
        private Sprite prisoncell;
        private Sprite princesscell;
        private SoundEffect princessSound;

        /// <summary>
        /// Milliseconds since the last spawned column. Each mode subtracts its interval instead of
        /// zeroing this value, so leftover time carries into the next interval.
        /// </summary>
        private float spawnTime = 0;
        /// <summary>
        /// Milliseconds toward the next egg drop, checked against 2000 in Update.
        /// </summary>
        private float eggTimer = 0;
        /// <summary>
        /// Milliseconds since the last difficulty change, capped at 4000. isDone turns true at that
        /// cap, and Draw then stops using the animated ColorChanger tint and switches to a fixed
        /// color.
        /// </summary>
        private float colorTime = 0;
        private bool isDone;

        public LevelGen Generator = new LevelGen();
        public Sprite FullScreen;
        public ColorChanger colorChanger;
        public ColorChanger colorChanger2;
        public ColorChanger colorChanger3;
        /// <summary>
        /// Latch flags that make each DifficultyCheck promotion run only once per level.
        /// </summary>
        private bool isNormal;
        private bool isHard;
        private bool isInsane;
        /// <summary>
        /// False during the tutorial. While it stays false, the elapsed-time clock stands still,
        /// cooldown accumulates and Draw shows the current tutorial card.
        /// </summary>
        public bool GameStart = false;
        /// <summary>
        /// Milliseconds since the last RightShoulder tutorial advance; a press only counts once
        /// this reaches 1000.
        /// </summary>
        private float cooldown = 0;

        // Key locations in the level.        
        private Vector2 start;
        /// <summary>
        /// Starts as InvalidPosition. That field is static, so it is initialized before any
        /// instance field even though it is declared below. LoadTiles checks exit afterwards to
        /// prove that an 'X' tile was read.
        /// </summary>
        private Point exit = InvalidPosition;
        private static readonly Point InvalidPosition = new Point(-1, -1);

        /// <summary>
        /// The pcounter value at which UpdateCells spawns the bonus gem. It is 0 until the first
        /// promotion, then drawn from 1..25, 1..20 or 1..15 on entering Normal, Hard or Insane.
        /// </summary>
        private int RandHolder = 0;
        /// <summary>
        /// True from a bonus-gem spawn until the princess cell scrolls past X -200; while it is
        /// set, Draw shows the princess cell instead of the empty cell.
        /// </summary>
        private bool SpawnPotion = false;

        // Level game state.
        private Random random = new Random(354668); // Arbitrary, but constant seed
        /// <summary>
        /// Unseeded, so the bonus-gem timing picked in DifficultyCheck varies between runs. The
        /// generator above has a constant seed, so LoadVarietyTile picks the same variants on every
        /// load.
        /// </summary>
        private Random randPotion = new Random();
        private int score;
        private bool reachedExit;
        /// <summary>
        /// Despite its name, this value counts up. Once GameStart is true, Update adds each frame's
        /// elapsed time to it, starting from the value passed to the constructor.
        /// </summary>
        private TimeSpan timeRemaining;
        /// <summary>
        /// Counts how many times the empty cell has wrapped around the screen; it starts at 1 and
        /// returns to 0 after reaching 27.
        /// </summary>
        private int pcounter = 1;
        /// <summary>
        /// Whole seconds of timeRemaining, plus the three weighted score parts from the last
        /// OnPlayerKilled call, exposed as public fields.
        /// </summary>
        public int timeSec;
        public int comboCombined;
        public int timeCombined;
        public int livesCombined;

        public ContentManager Content
        {
            get { return content; }
        }
        /// <summary>
        /// ContentManager for this level, rooted at Content; everything the level loads goes
        /// through it, so Dispose frees it all at once.
        /// </summary>
        private ContentManager content;

        #region Loading
        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that will be used to construct a ContentManager.
        /// </param>
        /// <param name="fileStream">
        /// A stream containing the tile data.
        /// </param>
        public Level(IServiceProvider serviceProvider, Stream fileStream, int levelIndex, TimeSpan time)
        {
            // Create a new content manager to load content used just by this level.
            content = new ContentManager(serviceProvider, "Content");
            // The starting clock value; Update only adds to it, so a nonzero time continues an
            // earlier count.
            timeRemaining = time;

            // Player Defaults
            CurrentMoveSpeed = Level.MoveSpeed[0];   // initializing movespeed
            CurrentDeathSpeedY = Level.DeathSpeedY[0]; // initializing fall speed
            CurrentLives = TotalLives; // 3 total (1 taken out instantly)
            CurrentCombo = 0; // default combo of 0
            CurrentHighScore = 0;

            // Both scrollers size themselves from the current viewport and receive the same
            // texture twice; Update moves the sky 20 units slower than the castle wall.
            scrollingSky = new ScrollingBG(GameStateManagementGame.graphics.GraphicsDevice.Viewport);
            scrollingSky.AddBackground("Backgrounds/SkyBG");
            scrollingSky.AddBackground("Backgrounds/SkyBG");
            scrollingSky.LoadContent(content);

            scrollingCastle = new ScrollingBG(GameStateManagementGame.graphics.GraphicsDevice.Viewport);
            scrollingCastle.AddBackground("Backgrounds/CastleWall00");
            scrollingCastle.AddBackground("Backgrounds/CastleWall00");
            scrollingCastle.LoadContent(content);

            // Must run before the code below: it creates the player, gems and enemies, and it
            // throws if the map lacks a start or an exit.
            LoadTiles(fileStream);

            // Adds the first tutorial card, so tutTiles[0] exists for Draw while tutNums is 1.
            LoadTutTile(1);

            // Eleven floor platforms at Y 550, from X 128 to 1408 in 128-pixel steps. 1408 (128 *
            // 11) is also the X where Update spawns every new column, so later spawns line up with
            // this row.
            LoadMovableTile(128 * 1, 550, TileCollision.Platform);
            LoadMovableTile(128 * 2, 550, TileCollision.Platform);
            LoadMovableTile(128 * 3, 550, TileCollision.Platform);
            LoadMovableTile(128 * 4, 550, TileCollision.Platform);
            LoadMovableTile(128 * 5, 550, TileCollision.Platform);
            LoadMovableTile(128 * 6, 550, TileCollision.Platform);
            LoadMovableTile(128 * 7, 550, TileCollision.Platform);
            LoadMovableTile(128 * 8, 550, TileCollision.Platform);
            LoadMovableTile(128 * 9, 550, TileCollision.Platform);
            LoadMovableTile(128 * 10, 550, TileCollision.Platform);
            LoadMovableTile(128 * 11, 550, TileCollision.Platform);

            // The energy field sits at X 768, the same X that Update uses to stop a player above
            // the screen top from moving further right.
            energyField = new Sprite();
            energyField.LoadContent(content, "Sprites/EnergyField");
            energyField.Position = new Vector2(768, 0);

            // The empty and occupied cells share one start position; UpdateCells moves both at
            // CurrentMoveSpeed, and Draw shows only one of them depending on SpawnPotion.
            prisoncell = new Sprite();
            prisoncell.LoadContent(content, "Sprites/Princess/KeepAwayCell_sans");
            prisoncell.Position = new Vector2(128 * 11, 150);

            princesscell = new Sprite();
            princesscell.LoadContent(content, "Sprites/Princess/KeepAwayCell");
            princesscell.Position = new Vector2(128 * 11, 150);
            
            // Full-screen overlay drawn last in Draw. Its tint starts at the Easy color, and Draw
            // changes it for each difficulty.
            FullScreen = new Sprite();
            FullScreen.LoadContent(content, "Overlays/FullScreen");
            FullScreen.Position = new Vector2(0, 0);
            FullScreen.currentColor = Color.LightSteelBlue;

            // One color fader per promotion: DifficultyCheck activates colorChanger on entering
            // Normal, colorChanger2 on Hard and colorChanger3 on Insane. Draw reads the active
            // fader's current color for 4000 ms after each promotion.
            colorChanger = new ColorChanger(2.0f, false, 
                new Color[]{ Color.LightGoldenrodYellow, Color.LightSteelBlue});

            colorChanger2 = new ColorChanger(2.0f, false,
                new Color[] { Color.LavenderBlush, Color.LightGoldenrodYellow});

            colorChanger3 = new ColorChanger(2.0f, false,
                new Color[] { Color.IndianRed, Color.LavenderBlush});

            // Played by UpdateCells each time a bonus gem spawns.
            princessSound = Content.Load<SoundEffect>("Sounds/keepaway_allalor");

        }

        /// <summary>
        /// Iterates over every tile in the structure file and loads its
        /// appearance and behavior. This method also validates that the
        /// file is well-formed with a player start point, exit, etc.
        /// </summary>
        /// <param name="fileStream">
        /// A stream containing the tile data.
        /// </param>
        private void LoadTiles(Stream fileStream)
        {
            // Load the level and ensure all of the lines are the same length.
            int width;
            List<string> lines = new List<string>(); //just for creating the level
            using (StreamReader reader = new StreamReader(fileStream))
            {
                // The first line fixes the width that every later line must match. Because
                // lines.Count is read after the Add, the error message gives the 1-based number of
                // the line that broke the rule.
                string line = reader.ReadLine();
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    if (line.Length != width)
                    {
                        throw new Exception(String.Format("The length of line {0} is different from all preceeding lines.", lines.Count));
                    }
                    line = reader.ReadLine();
                }
            }

            // Allocate the tile grid.
            tiles = new Tile[width, lines.Count]; //the tiles are fed into the tileList: LITERALLY creates the level from text 

            // Loop over every tile position
            for (int y = 0; y < Height; ++y)
            {
                // The grid is indexed [x, y], column first, so lines[y][x] puts the character at
                // row y, column x into cell (x, y).
                for (int x = 0; x < Width; ++x)
                {
                    // Load the tile.
                    char tileType = lines[y][x];
                    // LoadTile may also append to gems, enemies or movableTiles, so those lists
                    // fill in row-major order: left to right, then top to bottom.
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }

            // Verify that the level has a beginning and an end.
            if (Player == null)
                throw new NotSupportedException("A level must have a starting point.");
            // The loaders for '1' and 'X' each throw on a second occurrence, so passing these two
            // checks means the map has exactly one start and exactly one exit.
            if (exit == InvalidPosition)
                throw new NotSupportedException("A level must have an exit.");
        }

        /// <summary>
        /// Loads an individual tile's appearance and behavior.
        /// </summary>
        /// <param name="tileType">
        /// The character loaded from the structure file which
        /// indicates what should be loaded.
        /// </param>
        /// <param name="x">
        /// The X location of this tile in tile space.
        /// </param>
        /// <param name="y">
        /// The Y location of this tile in tile space.
        /// </param>
        /// <returns>The loaded tile.</returns>
        private Tile LoadTile(char tileType, int x, int y)
        {
            // Maps one map character to a Tile. Characters that create entities ('G', 'A' to 'D',
            // '1', 'M', 'S') register the entity in its list and return a passable cell with no
            // texture. Any character not listed here aborts loading with its grid position.
            switch (tileType)
            {
                // Blank space
                case '.':
                    return new Tile(null, TileCollision.Passable);

                // Exit
                case 'X':
                    return LoadExitTile(x, y);

                // Gem
                case 'G':
                    return LoadGemTile(x, y);

                // Floating platform
                case '-':                    
                    return LoadTile("Platform", TileCollision.Platform);

                // Enemy A
                case 'A':
                    return LoadEnemyTile(x, y, "Grunt");

                // Enemy B
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");

                // Enemy C
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");

                // Enemy D
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                //Ground Top
                case '~':
                    // '~' and ':' both draw from the same two BlockB variants; only the collision
                    // differs, Platform for the top row and Passable for the fill beneath it.
                    return LoadVarietyTile("BlockB", 2, TileCollision.Platform);
                
                //Ground
                case ':':
                    return LoadVarietyTile("BlockB", 2, TileCollision.Passable);

                // Player 1 start point
                case '1':
                    return LoadStartTile(x, y);

                // Impassable block
                case '#':
                   // BlockA has seven variants, picked by the constant-seed generator so the
                   // choice repeats on every load.
                   return LoadVarietyTile("BlockA", 7, TileCollision.Impassable);

                case 'M':
                    // 'M' and 'S' both add a platform MovableTile at the cell's tile indices and
                    // leave the grid cell itself passable.
                    return LoadMovableTile(x, y, TileCollision.Platform);

                case 'L':
                    // 'L' and 'J' give ladder and grabber collision to fixed cells of the static
                    // grid.
                    return LoadTile("BlockA0", TileCollision.Ladder);

                case 'J':
                    return LoadTile("BlockB", TileCollision.Grabber);

                case 'S':
                    return LoadSpawnerTile(x, y, TileCollision.Platform);

                // Unknown tile type character
                default:
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Behaves exactly like LoadMovableTile; the collision argument is passed through
        /// unchanged.
        /// </summary>
        private Tile LoadSpawnerTile(int x, int y, TileCollision collision)
        {
            return LoadMovableTile(x, y, collision);
        }

        private Tile LoadTriggerTile(int x, int y, TileCollision collision)
        {
            return new Tile(null, TileCollision.Impassable);
        }

        /// <summary>
        /// Adds a moving tile at the given position with the given collision, and returns a
        /// passable grid cell with no texture. Update also calls this with pixel positions to spawn
        /// new columns and ignores the returned tile.
        /// </summary>
        private Tile LoadMovableTile(int x, int y, TileCollision collision)
        {
            movableTiles.Add(new MovableTile(this, new Vector2(x, y), collision));
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Adds an on-screen button hint, passing the xtra flag to HintTile. Update moves hints
        /// whose ExtraMove is true 20 units faster, matching the faster enemy types.
        /// </summary>
        private Tile LoadHintTile(int x, int y, string button, bool xtra)
        {
            hintTiles.Add(new HintTile(this, new Vector2(x, y), button, xtra));
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Adds the card for the given tutorial step. Cards must be added in step order so that
        /// card N sits at index N - 1, which is the index Draw uses.
        /// </summary>
        private Tile LoadTutTile(int button)
        {
            tutTiles.Add(new TutTile(this, button));
            return new Tile(null, TileCollision.Passable);
        }
        /// <summary>
        /// Loads a tile with a texture determined by the given name.
        /// </summary>
        private Tile LoadTile(string name, TileCollision collision)
        {
            return new Tile(Content.Load<Texture2D>("blank"), collision);
        }

        /// <summary>
        /// Loads a tile with a random appearance.
        /// </summary>
        /// <param name="baseName">
        /// The content name prefix for this group of tile variations. Tile groups are
        /// name LikeThis0.png and LikeThis1.png and LikeThis2.png.
        /// </param>
        /// <param name="variationCount">
        /// The number of variations in this group.
        /// </param>
        private Tile LoadVarietyTile(string baseName, int variationCount, TileCollision collision)
        {
            // Next(variationCount) returns 0 through variationCount - 1, so BlockA gets suffixes 0
            // to 6 and BlockB gets suffixes 0 or 1.
            int index = random.Next(variationCount);
            return LoadTile(baseName + index, collision);
        }

        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        private Tile LoadStartTile(int x, int y)
        {
            // player is only assigned here, so a non-null Player means the map has a second '1'.
            if (Player != null)
                throw new NotSupportedException("A level may only have one starting point.");

            // The spawn point is the bottom center of the tile, where the player's feet rest;
            // StartNewLife reuses this point.
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player = new Player(this, start);

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Remembers the location of the level's exit.
        /// </summary>
        private Tile LoadExitTile(int x, int y)
        {
            if (exit != InvalidPosition)
                throw new NotSupportedException("A level may only have one exit.");

            // Stored as the tile's center pixel. Update ends the level when the bounds of a
            // grounded, living player contain this point.
            exit = GetBounds(x, y).Center;

            return LoadTile("Exit", TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates an enemy and puts him in the level.
        /// </summary>
        private Tile LoadEnemyTile(int x, int y, string spriteSet)
        {
            // Adds an enemy using the named sprite set; Update also calls this to spawn enemies
            // and eggs during play.
            enemies.Add(new Enemy(this, new Vector2(x, y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates a gem and puts it in the level.
        /// </summary>
        private Tile LoadGemTile(int x, int y)
        {
            // UpdateCells also calls this, with a pixel position, to place the bonus gem.
            gems.Add(new Gem(this, new Vector2(x, y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Unloads the level content.
        /// </summary>
        public void Dispose()
        {
            // Frees every asset loaded through this level's ContentManager, including the
            // backgrounds, sprites and sound loaded in the constructor.
            Content.Unload();
        }
        #endregion

        #region Bounds and collision

        /// <summary>
        /// Gets the collision mode of the tile at a particular location.
        /// This method handles tiles outside of the levels boundries by making it
        /// impossible to escape past the left or right edges, but allowing things
        /// to jump beyond the top of the level and fall off the bottom.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            // Prevent escaping past the level ends.
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;
            // Allow jumping past the level top and falling through the bottom.
            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            // Example: in a grid 20 wide, x = 20 or x = -1 returns Impassable and y = -3 returns
            // Passable; only in-range cells are read from the grid.
            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Finds the grid cell holding the player's feet. Subtracting 1 pixel from Y maps a player
        /// standing exactly on a tile boundary to the tile above it. With tile height h and Y = 2h,
        /// this gives row 1, while GetTileCollisionBelowPlayer gives row 2. Only the exact values x
        /// == Width and y == Height are mapped specially; every other result indexes the grid
        /// directly.
        /// </summary>
        public TileCollision GetTileCollisionBehindPlayer(Vector2 playerPosition)
        {
            // Calculate our position offset in tiles
            int x = (int)playerPosition.X / Tile.Width;
            int y = ((int)playerPosition.Y - 1) / Tile.Height;

            // This will prevent crashes if the player is behind the right edge of the level
            if (x == Width)
                return TileCollision.Impassable;

            // This will prevent crashes if the player is fallen off the bottom
            // of the level and continues to fall
            if (y == Height)
                return TileCollision.Passable;

            // Otherwise, return the tile we're in
            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Same mapping without the 1-pixel offset, so a position lying on a tile boundary reads
        /// the tile just below it, the one underfoot.
        /// </summary>
        public TileCollision GetTileCollisionBelowPlayer(Vector2 playerPosition)
        {
            // Calculate our position offset in tiles
            int x = (int)playerPosition.X / Tile.Width;
            int y = (int)playerPosition.Y / Tile.Height;

            // This will prevent crashes if the player is behind the right edge of the level
            if (x == Width)
                return TileCollision.Impassable;

            // This will prevent crashes if the player is fallen off the bottom
            // of the level and continues to fall
            if (y == Height)
                return TileCollision.Passable;

            // Otherwise, return the tile we're in
            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Gets the bounding rectangle of a tile in world space.
        /// </summary>        
        public Rectangle GetBounds(int x, int y)
        {
            // Converts tile indices to pixels; for example, cell (3, 2) starts at (3 * Tile.Width,
            // 2 * Tile.Height) and spans one tile.
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }

        /// <summary>
        /// Width of level measured in tiles.
        /// </summary>
        public int Width
        {
            // GetLength(0) is the x dimension because the grid was allocated as [width, number of
            // lines].
            get { return tiles.GetLength(0); }
        }

        /// <summary>
        /// Height of the level measured in tiles.
        /// </summary>
        public int Height
        {
            get { return tiles.GetLength(1); }
        }

        #endregion

        #region Update

        public int Score
        {
            get { return score; }
        }

        /// <summary>
        /// Returns true if the player reached the goal and the level is finished.
        /// </summary>
        public bool ReachedExit
        {
            get { return reachedExit; }
        }

        public TimeSpan TimeRemaining
        {
            get { return timeRemaining; }
        }

        /// <summary>
        /// Updates all objects in the world, performs collision between them,
        /// and handles the time limit with scoring.
        /// </summary>
        public void Update(
            GameTime gameTime, 
            KeyboardState keyboardState, 
            GamePadState gamePadState, 
            TouchCollection touchState, 
            AccelerometerState accelState,
            DisplayOrientation orientation)
        {
            // The color faders run every frame, even while the player is dead, so a fade already
            // in progress keeps advancing.
            colorChanger.Update(gameTime);
            colorChanger2.Update(gameTime);
            colorChanger3.Update(gameTime);
            // Pause while the player is dead or time is expired.
            if (!Player.IsAlive)
            {
                // While the player is dead, only the player's physics run; timers, spawns,
                // scrolling and enemies all stop, and CurrentLives is held at 0.
                CurrentLives = 0;
                // Still want to perform physics on the player.
                Player.ApplyPhysics(gameTime);
            }
            else
            {
                 // Animate the time being added to timer
                if (GameStart == true)
                {
                    timeRemaining += gameTime.ElapsedGameTime; //THIS IS THE TIMER UPDATING

                    // Convert.ToInt32 rounds to the nearest whole second, with halves going to the
                    // even number, so 30.5 s gives 30 and 31.5 s gives 32.
                    timeSec = Convert.ToInt32(timeRemaining.TotalSeconds);
                }

                if (GameStart == false)
                {
                    // Accumulates only before the game starts; it spaces out the tutorial's
                    // RightShoulder advances.
                    cooldown += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                }

                // Runs before the tiles are moved, so the platform carry and ladder alignment
                // applied by UpdatemovableTiles are added on top of the player's own movement this
                // frame.
                Player.Update(gameTime, keyboardState, gamePadState, touchState, accelState, orientation); //this is necessary for the player animations

                // Tiles, gems, cells and hints update before the spawn logic below, so a column
                // spawned this frame first moves on the next frame. Enemies are updated after the
                // spawns.
                UpdatemovableTiles(gameTime);
                UpdateGems(gameTime);
                UpdateCells(gameTime);
                UpdateHints(gameTime);

                colorTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                // Once 4000 ms have passed since the last promotion, isDone is set and colorTime
                // is pinned at 4000; DifficultyCheck resets both on the next promotion.
                if (colorTime >= 4000.00f)
                {
                    isDone = true;
                    colorTime = 4000.00f;

                }
                else
                    isDone = false;

                spawnTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                eggTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                // These are the "Secondary Updates" for gameModes, etc.
                DifficultyCheck();

                // The sky moves at CurrentMoveSpeed - 20, so at the Easy speed of 50 the sky
                // scrolls at 30 while the castle wall scrolls at 50.
                scrollingCastle.Update(gameTime, CurrentMoveSpeed, ScrollingBG.HorizontalScrollDirection.Left);
                scrollingSky.Update(gameTime, CurrentMoveSpeed - 20, ScrollingBG.HorizontalScrollDirection.Left); //delayed effect

                // When lives have reached 0, the running combo is banked into BiggestCombo before
                // anything else can reset it.
                if (CurrentLives == 0)
                {
                    if (CurrentCombo > BiggestCombo)
                    {
                        BiggestCombo = CurrentCombo;
                    }
                }//end if

                // Every 2000 ms, each living HighFlyer drops an Egg enemy at its X and 125 pixels
                // lower in Y. The loop rereads enemies.Count, so eggs added during it are also
                // visited, but they are not HighFlyers and add nothing more.
                if (eggTimer >= 2000.00)
                {
                    eggTimer -= 2000f;
                    for (int i = 0; i < enemies.Count; i++)
                    {
                        if (enemies[i].cEnemyType == "HighFlyer" && enemies[i].IsAlive == true)
                        {
                            LoadEnemyTile(
                                (int)enemies[i].Position.X, (int)enemies[i].Position.Y - 125, "Egg");                            
                        }
                    }
                }


                // The check runs before any spawn this frame, so row index 99 is never read.
                // Normal, Hard and Insane refill their rows when the index wraps; Easy and the
                // tutorial start again from index 0 on the same rows.
                if (counter >= 99) //this checks to see if counter is where the generator resets
                {
                    counter = 0;
                    if (CurrentDifficulty == Difficulty[1])
                    {
                        Generator.NormalFiller();
                    }

                    if (CurrentDifficulty == Difficulty[2])
                    {
                        Generator.HardFiller();
                    }
                    if (CurrentDifficulty == Difficulty[3])
                    {
                        Generator.InsaneFiller();
                    }
                }

                // Tutorial phase: the player steps through cards with RightShoulder or skips
                // straight to Easy with RightTrigger, while a floor platform spawns every 2500 ms.
                if (CurrentDifficulty == "Tutorial")
                {
                    // Once cooldown reaches 1000 ms, a held button advances only once, because the
                    // reset to 0 makes the next advance wait another second. tutNums starts at 1
                    // and is incremented before the checks, so the first press adds card 2 and the
                    // press after card 10 starts Easy.
                    if (gamePadState.IsButtonDown(Buttons.RightShoulder) && cooldown >= 1000)
                    {
                        cooldown = 0;
                        tutNums++;
                        if (tutNums == 1)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 2)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 3)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 4)
                        {
                            LoadTutTile(tutNums);

                        }
                        if (tutNums == 5)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 6)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 7)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 8)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 9)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums == 10)
                        {
                            LoadTutTile(tutNums);
                        }
                        if (tutNums >= 11)
                        {
                            // Leaving the tutorial sets CurrentDifficulty to Easy, so the Easy
                            // branch below runs in this same frame.
                            GameStart = true;
                            CurrentDifficulty = Difficulty[0];
                            counter = 0;
                        }


                    }

                    // Skips the remaining cards; setting GameStart also stops Draw from reading
                    // tutTiles.
                    if (gamePadState.IsButtonDown(Buttons.RightTrigger) && GameStart == false)
                    {
                        GameStart = true;
                        CurrentDifficulty = Difficulty[0];
                        counter = 0;
                    }


                    // This runs after the exits above in the same frame, so counter can already be
                    // 1 when Easy starts.
                    if (spawnTime >= 2500)
                    {
                        spawnTime -= 2500;
                  
                        LoadMovableTile(128 * 11, 550, TileCollision.Platform);    //right most block layer 1
                        counter++;
                    }
                }





                // Easy: enemy and hint speeds follow CurrentMoveSpeed, with Flyer, HighFlyer,
                // Crasher and LowFlyer getting 20 more, and one column spawns every 2500 ms.
                // Moving tiles keep the speed they already have.
                if (CurrentDifficulty == Difficulty[0]) //Easy Mode
                {
                    for (int i = 0; i < enemies.Count; ++i)
                    {
                        if (enemies[i].cEnemyType == "Flyer" || enemies[i].cEnemyType == "HighFlyer" ||
                            enemies[i].cEnemyType == "Crasher" || enemies[i].cEnemyType == "LowFlyer")
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed;
                        }
                    }
                    for (int i = 0; i < hintTiles.Count; i++)
                    {
                        if (hintTiles[i].ExtraMove == true)
                        {
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed;
                    }

                    // Subtracting the interval keeps the remainder: a frame landing at 2516 ms
                    // leaves 16 ms toward the next column. Each spawn reads the top, middle and
                    // low rows at the same counter index and builds at X 1408.
                    if (spawnTime >= 2500) //this is our challenge timer
                    {
                        spawnTime -= 2500;
                 
                        // The top row is built at Y 300, the middle at 422 and the low row at 550;
                        // each first-time hint is placed 95 pixels above the thing it explains.
                        if (Generator.EasyTopRow[counter] == "Grabber")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Ladder);
                            if (FirstCheck[9] == 0)
                            {
                                LoadHintTile(128 * 11, 205, "B", false);
                                FirstCheck[9] = 1;
                            }
                        }
                        if (Generator.EasyTopRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Platform);
                        }

                        if (Generator.EasyMidRow[counter] == "Spike")
                        {
                            LoadEnemyTile(128 * 11, 422, "Spike");
                            if (FirstCheck[6] == 0)
                            {
                                 
                                LoadHintTile(1300, 327, "A", false); 
                                FirstCheck[6] = 1;
                            }
                            
                        }

                        if (Generator.EasyMidRow[counter] == "Grunt")
                        {
                            LoadEnemyTile(128 * 11, 422, "Grunt");
                            if (FirstCheck[0] == 0)
                            {                               
                                LoadHintTile(128 * 11, 327, "B", false);
                                // Two-button hints sit side by side, the second one 60 pixels to
                                // the right of the first.
                                LoadHintTile(128 * 11 + 60, 327, "X", false);                               
                                FirstCheck[0] = 1;
                            }
                        }
                        if (Generator.EasyMidRow[counter] == "Crasher")
                        {
                            LoadEnemyTile(128 * 11, 422, "Crasher");
                            if (FirstCheck[1] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", true);
                                FirstCheck[1] = 1;
                            }
                        }

                        if (Generator.EasyMidRow[counter] == "Flyer")
                        {
                            // Flyers spawn at Y 375, with their hint at 280, again 95 pixels
                            // above.
                            LoadEnemyTile(128 * 11, 375, "Flyer");
                            if (FirstCheck[3] == 0)
                            {
                                LoadHintTile(128 * 11, 280, "Y", true); 
                                FirstCheck[3] = 1;
                            }
                        }

                        if (Generator.EasyLowRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 550, TileCollision.Platform);
                        }
                        counter++;
                    }
                }//end Easy Mode





                else if (CurrentDifficulty == Difficulty[1]) //Normal Mode! Default Harder Stuff Goes Here
                {
                    // Normal: enemy and hint speeds are set from CurrentMoveSpeed before it is
                    // raised to MoveSpeed[1], so on the first Normal frame they still get the Easy
                    // speed and catch up on the next frame. A column spawns every 1875 ms, and the
                    // middle row can also hold blocks and Fire.
                    for (int i = 0; i < enemies.Count; ++i)
                    {
                        if (enemies[i].cEnemyType == "Flyer" || enemies[i].cEnemyType == "HighFlyer" ||
                            enemies[i].cEnemyType == "Crasher" || enemies[i].cEnemyType == "LowFlyer")
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed;
                        }
                    }
                    for (int i = 0; i < hintTiles.Count; i++)
                    {
                        if (hintTiles[i].ExtraMove == true)
                        {
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed;
                    }
                    for (int i = 0; i < movableTiles.Count; i++)
                    {
                        // Every moving tile, including those spawned earlier, is set to 67.5 on
                        // each Normal frame.
                        movableTiles[i].MoveSpeed = MoveSpeed[1];
                    }
                    CurrentMoveSpeed = MoveSpeed[1];

                    if (spawnTime >= 1875) //this is our challenge timer
                    {
                        spawnTime -= 1875;

                        if (Generator.NormalTopRow[counter] == "Grabber")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Ladder);
                            if (FirstCheck[9] == 0)
                            {
                                LoadHintTile(128 * 11, 205, "B", false);
                                FirstCheck[9] = 1;
                            }
                        }
                        if (Generator.NormalTopRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Platform);
                        }
                        if (Generator.NormalTopRow[counter] == "HighFlyer")
                        {
                            // HighFlyers spawn at Y 150 with their hints at 55; they are the
                            // enemies whose egg drops Update schedules every 2000 ms.
                            LoadEnemyTile(128 * 11, 150, "HighFlyer");
                            if (FirstCheck[4] == 0)
                            {
                                LoadHintTile(128 * 11, 55, "A", false);
                                LoadHintTile(128 * 11 + 60, 55, "Y", false);       
                                FirstCheck[4] = 1;
                            }
                        }

                        if (Generator.NormalMidRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 422, TileCollision.Platform);
                        }
   
                        if (Generator.NormalMidRow[counter] == "Spike")
                        {
                            LoadEnemyTile(128 * 11, 422, "Spike");
                            if (FirstCheck[6] == 0)
                            {                               
                                LoadHintTile(128 * 11, 327, "A", false); 
                                FirstCheck[6] = 1;
                            }
                        }
                        if (Generator.NormalMidRow[counter] == "Fire")
                        {
                            LoadEnemyTile(128 * 11, 422, "Fire");
                            if (FirstCheck[7] == 0)
                            {                                
                                LoadHintTile(128 * 11, 327, "A", false);
                                FirstCheck[7] = 1;
                            }
                        }
                        if (Generator.NormalMidRow[counter] == "Grunt")
                        {
                            LoadEnemyTile(128 * 11, 422, "Grunt");
                            if (FirstCheck[0] == 0)
                            {                               
                                LoadHintTile(128 * 11, 327, "B", false);
                                LoadHintTile(128 * 11 + 60, 327, "X", false);
                                FirstCheck[0] = 1;
                            }
                        }
                        if (Generator.NormalMidRow[counter] == "Crasher")
                        {
                            LoadEnemyTile(128 * 11, 422, "Crasher");
                            if (FirstCheck[1] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", true); 
                                FirstCheck[1] = 1;
                            }
                        }
                        if (Generator.NormalMidRow[counter] == "Flyer")
                        {
                            LoadEnemyTile(128 * 11, 375, "Flyer");
                            if (FirstCheck[3] == 0)
                            {
                                LoadHintTile(128 * 11, 280, "Y", true); 
                                FirstCheck[3] = 1;
                            }
                        }
                        if (Generator.NormalLowRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 550, TileCollision.Platform);
                        }
                        counter++;
                    }
                }//end Normal Mode





                else if (CurrentDifficulty == Difficulty[2]) //Hard Mode; Faster; More cycle vars activated; Edge Cases
                {
                    // Hard: the same pattern at MoveSpeed[2], which is 100, with a column every
                    // 1250 ms. The top row has no HighFlyer here, and the middle row adds LowFlyer
                    // and Striker.
                    for (int i = 0; i < enemies.Count; ++i)
                    {
                        if (enemies[i].cEnemyType == "Flyer" || enemies[i].cEnemyType == "HighFlyer" ||
                            enemies[i].cEnemyType == "Crasher" || enemies[i].cEnemyType == "LowFlyer")
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed;
                        }
                    }
                    for (int i = 0; i < hintTiles.Count; i++)
                    {
                        if (hintTiles[i].ExtraMove == true)
                        {
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed;
                    }
                    for (int i = 0; i < movableTiles.Count; i++)
                    {
                        // Moving tiles switch to 100 on every Hard frame.
                        movableTiles[i].MoveSpeed = MoveSpeed[2];
                    }
                    CurrentMoveSpeed = MoveSpeed[2];

                    if (spawnTime >= 1250) //this is our challenge timer
                    {
                        spawnTime -= 1250;

                        if (Generator.HardTopRow[counter] == "Grabber")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Ladder);
                            if (FirstCheck[9] == 0)
                            {
                                LoadHintTile(128 * 11, 205, "B", false);
                                FirstCheck[9] = 1;
                            }
                        }
                        if (Generator.HardTopRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Platform);
                        }

                        if (Generator.HardMidRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 422, TileCollision.Platform);
                        }
                        if (Generator.HardMidRow[counter] == "Spike")
                        {
                            LoadEnemyTile(128 * 11, 422, "Spike");
                            if (FirstCheck[6] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "A", false);
                                FirstCheck[6] = 1;
                            }
                        }
                        if (Generator.HardMidRow[counter] == "Fire")
                        {
                            LoadEnemyTile(128 * 11, 422, "Fire");
                            if (FirstCheck[7] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "A", false);
                                FirstCheck[7] = 1;
                            }
                        }
                        if (Generator.HardMidRow[counter] == "Grunt")
                        {
                            LoadEnemyTile(128 * 11, 422, "Grunt");
                            if (FirstCheck[0] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", false);
                                LoadHintTile(128 * 11 + 60, 327, "X", false);                           
                                FirstCheck[0] = 1;
                            }
                        }
                        if (Generator.HardMidRow[counter] == "Crasher")
                        {
                            LoadEnemyTile(128 * 11, 422, "Crasher");
                            if (FirstCheck[1] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", true);
                                FirstCheck[1] = 1;
                            }
                        }
                        if (Generator.HardMidRow[counter] == "LowFlyer")
                        {
                            // LowFlyers spawn at Y 400, with hints at 302, 98 pixels above.
                            LoadEnemyTile(128 * 11, 400, "LowFlyer");
                            if (FirstCheck[5] == 0)
                            {
                                LoadHintTile(128 * 11, 302, "A", false);
                                LoadHintTile(128 * 11 + 60, 302, "?", false);
                                FirstCheck[5] = 1;
                            }
                        }
                        if (Generator.HardMidRow[counter] == "Striker")
                        {
                            LoadEnemyTile(128 * 11, 422, "Striker");
                            if (FirstCheck[2] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", false);
                                LoadHintTile(128 * 11 + 60, 327, "?", false);
                                FirstCheck[2] = 1;
                            }
                        }
                        if (Generator.HardLowRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 550, TileCollision.Platform);
                        }
                        counter++;
                    }
                }//end Hard Mode





                else if (CurrentDifficulty == Difficulty[3]) //Insane 
                {
                    // Insane: CurrentMoveSpeed is set to 150 before anything else, so enemies,
                    // hints and moving tiles all get the new speed on the very first Insane frame.
                    // A column spawns every 850 ms.
                    CurrentMoveSpeed = MoveSpeed[3];


                    for (int i = 0; i < enemies.Count; ++i)
                    {
                        if (enemies[i].cEnemyType == "Flyer" || enemies[i].cEnemyType == "HighFlyer" ||
                            enemies[i].cEnemyType == "Crasher" || enemies[i].cEnemyType == "LowFlyer")
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                        {
                            enemies[i].MoveSpeed = CurrentMoveSpeed;
                        }
                    }
                    for (int i = 0; i < hintTiles.Count; i++)
                    {
                        if (hintTiles[i].ExtraMove == true)
                        {
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed + 20;
                        }
                        else
                            hintTiles[i].MoveSpeed = CurrentMoveSpeed;
                    }
                    for (int i = 0; i < movableTiles.Count; i++)
                    {
                        movableTiles[i].MoveSpeed = CurrentMoveSpeed;
                    }

                    if (spawnTime >= 850) //this is our challenge timer
                    {
                        spawnTime -= 850;

                        if (Generator.InsaneTopRow[counter] == "Grabber")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Ladder);
                            if (FirstCheck[9] == 0)
                            {
                                LoadHintTile(128 * 11, 205, "B", false);
                                FirstCheck[9] = 1;
                            }
                        }
                        if (Generator.InsaneTopRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 300, TileCollision.Platform);
                        }
                        if (Generator.InsaneTopRow[counter] == "HighFlyer")
                        {
                            LoadEnemyTile(128 * 11, 150, "HighFlyer");
                            if (FirstCheck[4] == 0)
                            {
                                // These HighFlyer hints are created with xtra set to true, unlike
                                // the Normal ones.
                                LoadHintTile(128 * 11, 55, "A", true);
                                LoadHintTile(128 * 11 + 60, 55, "Y", true);
                                FirstCheck[4] = 1;
                            }
                        }

                        if (Generator.InsaneMidRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 422, TileCollision.Platform);
                        }
                        if (Generator.InsaneMidRow[counter] == "Spike")
                        {
                            LoadEnemyTile(128 * 11, 422, "Spike");
                            if (FirstCheck[6] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "A", false);
                                FirstCheck[6] = 1;
                            }
                        }
                        if (Generator.InsaneMidRow[counter] == "Fire")
                        {
                            LoadEnemyTile(128 * 11, 422, "Fire");
                            if (FirstCheck[7] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "A", false);
                                FirstCheck[7] = 1;
                            }
                        }
                        if (Generator.InsaneMidRow[counter] == "Grunt")
                        {
                            LoadEnemyTile(128 * 11, 422, "Grunt");
                            if (FirstCheck[0] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", false);
                                LoadHintTile(128 * 11 + 60, 327, "X", false);

                                FirstCheck[0] = 1;
                            }
                        }
                        if (Generator.InsaneMidRow[counter] == "Striker")
                        {
                            LoadEnemyTile(128 * 11, 422, "Striker");
                            if (FirstCheck[2] == 0)
                            {
                                LoadHintTile(128 * 11, 327, "B", false);
                                LoadHintTile(128 * 11 + 60, 327, "?", false);
                                FirstCheck[2] = 1;
                            }
                        }

                        if (Generator.InsaneMidRow[counter] == "LowFlyer")
                        {
                            LoadEnemyTile(128 * 11, 400, "LowFlyer");
                            if (FirstCheck[5] == 0)
                            {
                                LoadHintTile(128 * 11, 302, "A", false);
                                LoadHintTile(128 * 11 + 60, 302, "?", false);
                                FirstCheck[5] = 1;
                            }
                        }

                        if (Generator.InsaneLowRow[counter] == "Block")
                        {
                            LoadMovableTile(128 * 11, 550, TileCollision.Platform);
                        }
                        counter++;
                    }
                }//end Insane Mode
                 //Code for ending level.                
                if (Player.BoundingRectangle.Top >= 720)
                {
                    // The player's top edge is compared with 720, so the player only counts as
                    // fallen once entirely below that line; the death has no killer and lives drop
                    // to 0. OnPlayerKilled has already folded the combo into BiggestCombo before
                    // the comparison below.
                    OnPlayerKilled(null);
                    CurrentLives = 0;

                    if (CurrentCombo > BiggestCombo)
                    {
                        BiggestCombo = CurrentCombo;
                        CurrentCombo = 0;
                    }
                }

                // A player whose top is above -10 and who has reached the energy field at X 768,
                // minus the player's width, has horizontal velocity and movement zeroed, so they
                // cannot cross over it.
                if (Player.BoundingRectangle.Top < (-10) && player.Position.X >= 768 - Player.BoundingRectangle.Width)
                {
                    player.velocity.X = 0;
                    player.movement.X = 0;
                }

                // At or left of DeathEdge (120 pixels), the player is forced off any ladder.
                if (player.Position.X <= DeathEdge)
                {
                    player.isClimbing = false;                    
                }
               
                

                // Enemies update after all spawns, so an enemy spawned this frame moves and can
                // collide right away.
                UpdateEnemies(gameTime);               

                // The player has reached the exit if they are standing on the ground and
                // his bounding rectangle contains the center of the exit tile.

                if (Player.IsAlive && Player.IsOnGround)
                {
                    if (Player.BoundingRectangle.Contains(exit))
                    {
                        OnExitReached();
                    }
                }
            }
        }

        /// <summary>
        /// Moves each platform or ladder and carries the player along by the tile's velocity when
        /// PlayerIsOn is set. It also sets IsAligned when the player's grab area touches a ladder;
        /// this method never clears that flag. Tiles that fall below the viewport or pass one tile
        /// width left of the screen are made passable and dropped. RemoveAt(i--) steps back so the
        /// tile shifted into slot i is not skipped.
        /// </summary>
        private void UpdatemovableTiles(GameTime gameTime)
        {
            for (int i = 0; i < movableTiles.Count; ++i)
            {
                MovableTile mt = movableTiles[i];

                // Update each movable tile.
                mt.Update(gameTime);

                if (player.GrabRectangle.Intersects(mt.BoundingRectangle) && mt.Collision == TileCollision.Ladder)
                {
                    player.IsAligned = true;
                }

                // If player is on tile, move with it.
                if (mt.PlayerIsOn == true)
                    player.Position += mt.Velocity;

                if (movableTiles[i].Position.Y > GameStateManagementGame.graphics.GraphicsDevice.Viewport.Height || 
                    movableTiles[i].Position.X < 0 - Tile.Width)
                {
                    movableTiles[i].Collision = TileCollision.Passable;
                    movableTiles.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Animates each gem and checks to allows the player to collect them.
        /// </summary>
        private void UpdateGems(GameTime gameTime)
        {
            for (int i = 0; i < gems.Count; ++i)
            {
                Gem gem = gems[i];

                // Update each gem and collect it if the player touches it.
                gem.Update(gameTime);
                if (gem.BoundingCircle.Intersects(Player.BoundingRectangle))
                {
                    // The gem is removed before OnGemCollected runs, so it is neither drawn nor
                    // collected a second time; each collection adds one life.
                    gems.RemoveAt(i--);
                    OnGemCollected(gem, Player);                    
                }

                // Gems that drift to X -60 or further left are discarded without being collected.
                if (gem.Position.X <= -60)
                {
                    gems.RemoveAt(i);
                    i--;
                }

            }
        }

        /// <summary>
        /// Hints disappear once they fall off the bottom, pass one tile width off the left edge, or
        /// move left of the player's X. A hint therefore vanishes as soon as the player reaches it.
        /// </summary>
        private void UpdateHints(GameTime gameTime)
        {
            for (int i = 0; i < hintTiles.Count; ++i)
            {
                HintTile ht = hintTiles[i];

                // Update each hint tile.
                ht.Update(gameTime);

                if (hintTiles[i].Position.Y > GameStateManagementGame.graphics.GraphicsDevice.Viewport.Height ||
                    hintTiles[i].Position.X < 0 - Tile.Width || hintTiles[i].Position.X < player.Position.X)
                {
                    hintTiles[i].Collision = TileCollision.Passable;
                    hintTiles.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Updates each enemy, then resolves contact for living ones in three steps: stopping the
        /// player on body overlap, damaging the player from the enemy's attack area, and checking
        /// whether the player's current attack kills the enemy. The rule that applies is chosen by
        /// comparing cEnemyType with entries of enemy.EnemyType. Enemies that are off screen, alive
        /// or not, are removed at the end.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            // Update the sprites within enemies
            for (int i = 0; i < enemies.Count; ++i)
            {
                Enemy enemy = enemies[i];

                enemy.Update(gameTime); //this runs each enemy's update function

                if (enemy.IsAlive)
                {
                    #region Collisions with Player
                    // Body contact zeroes the player's horizontal input, except for EnemyType 1, 7
                    // and 8, which do not stop the player on contact.
                    if (enemy.BoundingRectangle.Intersects(player.BoundingRectangle)
                        && enemy.cEnemyType != enemy.EnemyType[7]
                        && enemy.cEnemyType != enemy.EnemyType[1]
                        && enemy.cEnemyType != enemy.EnemyType[8])
                    {
                        player.movement.X = 0;
                    }

                    // A hit needs the player alive, not invincible and not blocking, and the enemy
                    // attacking. With more than one life left it counts as a hit; with one or
                    // fewer it kills. Either way the combo is banked into BiggestCombo and reset
                    // to 0, and an EnemyType 1 enemy is destroyed as well.
                    if (enemy.AttackBounds.Intersects(player.BoundingRectangle)
                        && enemy.cEnemyType != (enemy.EnemyType[6]))
                    {
                        if (player.IsAlive && !player.IsInvincible && enemy.IsAttacking
                            && !player.IsBlocking)
                        {
                            if (CurrentLives > 1)
                            {
                                OnPlayerHit(enemy);
                            }
                            else
                            {
                                OnPlayerKilled(enemy);
                            }

                            if (CurrentCombo > BiggestCombo)
                            {
                                BiggestCombo = CurrentCombo;
                            }
                            CurrentCombo = 0;
                            //this has to be tagged for only certain enemy types:
                            if (enemy.cEnemyType == enemy.EnemyType[1])
                            {
                                OnEnemyKilled(enemy, player);
                            }
                        }
                    }
                    else if (enemy.AttackBounds.Intersects(player.BoundingRectangle) &&
                            enemy.cEnemyType == enemy.EnemyType[6] &&
                            player.Velocity.Y >= 0 &&
                            player.IsAlive && !player.IsInvincible && enemy.IsAttacking
                            && !player.IsBlocking)
                    {
                        // EnemyType 6 uses the same damage rule but only while the player's
                        // vertical velocity is zero or positive; a player with negative vertical
                        // velocity passes through its attack area unharmed.
                        if (CurrentLives > 1)
                        {
                            OnPlayerHit(enemy);
                        }
                        else
                        {
                            OnPlayerKilled(enemy);

                        }

                        if (CurrentCombo > BiggestCombo)
                        {
                            BiggestCombo = CurrentCombo;
                        }
                        CurrentCombo = 0;



                    }

                    #endregion
                    
                    // Kill checks for every type except 6, 7 and 1; each kill adds one to the
                    // combo. Types 0 and 2 die to the forward melee area while isAttacking, and
                    // type 2 only when it is neither attacking nor striking. Types 3, 4 and 8 die
                    // to the upward melee area while isUpAttacking. Type 5 dies to forward melee
                    // only while the player is airborne. A blocking enemy survives all of these
                    // checks.
                    if (enemy.cEnemyType != enemy.EnemyType[6])
                    {
                        if (enemy.cEnemyType != enemy.EnemyType[7])
                        {
                            if (enemy.cEnemyType != enemy.EnemyType[1])
                            {
                                if (enemy.cEnemyType == enemy.EnemyType[0]
                                        && enemy.IsAlive == true)
                                {
                                    if (enemy.BoundingRectangle.Intersects(player.MeleeRectangle) &&
                                            player.isAttacking && !enemy.IsBlocking)
                                    {
                                        OnEnemyKilled(enemy, player);
                                        CurrentCombo++;
                                    }
                                }//end of Grunt type

                                if (enemy.cEnemyType == enemy.EnemyType[2] &&
                                        enemy.IsAlive == true)
                                {
                                    if (enemy.BoundingRectangle.Intersects(player.MeleeRectangle) && !enemy.IsAttacking
                                        && !enemy.IsStriking && player.isAttacking && !enemy.IsBlocking)
                                    {
                                        OnEnemyKilled(enemy, player);
                                        CurrentCombo++;

                                    }
                                } //end of Striker type

                                if (enemy.cEnemyType == enemy.EnemyType[3]
                                        || enemy.cEnemyType == enemy.EnemyType[4]
                                        || enemy.cEnemyType == enemy.EnemyType[8])
                                {
                                    if (enemy.IsAlive == true)
                                    {
                                        if (enemy.BoundingRectangle.Intersects(player.UpMeleeRectangle)
                                            && player.isUpAttacking && !enemy.IsBlocking)
                                        {
                                            OnEnemyKilled(enemy, player);
                                            CurrentCombo++;
                                        }
                                    }
                                }
                                if (enemy.cEnemyType == enemy.EnemyType[5]
                                    && enemy.IsAlive == true)
                                {
                                    if (enemy.BoundingRectangle.Intersects(player.MeleeRectangle) &&
                                            player.isAttacking && !enemy.IsBlocking && !player.IsOnGround)
                                    {
                                        OnEnemyKilled(enemy, player);
                                        CurrentCombo++;
                                    }
                                }
                            } //end of not crasher
                        }
                    }
                    // EnemyType 1 is destroyed by blocking instead of attacking. The overlap test
                    // widens the player's bounds by 30 pixels to the right, so the block succeeds
                    // a little before the two actually touch.
                    if (enemy.cEnemyType == enemy.EnemyType[1]
                        && enemy.IsAlive == true)
                    {
                        if (enemy.BoundingRectangle.Intersects(new Rectangle(player.BoundingRectangle.X, player.BoundingRectangle.Y, player.BoundingRectangle.Width + 30, player.BoundingRectangle.Height))
                            && player.IsBlocking)
                        {
                            OnEnemyKilled(enemy, player);
                            CurrentCombo++;
                        }
                    }
                }
                // Enemies are dropped once they are 128 pixels below the viewport or 256 pixels
                // left of 0, alive or not; Draw only shows them while alive or while deathTime is
                // positive.
                if (enemy.Position.Y > GameStateManagementGame.graphics.GraphicsDevice.Viewport.Height + 128 ||
                    enemy.Position.X < 0 - 256)
                {
                    enemies.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Scrolls both cells and decides when a bonus gem appears. Each time the empty cell passes
        /// X -200, it jumps back to X 1408 and pcounter goes up by one. When pcounter equals
        /// RandHolder, a gem spawns at (1488, 210), ExtraLives goes up, the sound plays, and
        /// pcounter is bumped so the match does not repeat. Example: on Normal with RandHolder 3
        /// and pcounter at 1, the gem appears after the cell's second wrap.
        /// </summary>
        private void UpdateCells(GameTime gameTime)
        {
            prisoncell.Update(gameTime, CurrentMoveSpeed, 1);
            princesscell.Update(gameTime, CurrentMoveSpeed, 1);

            if (pcounter == RandHolder)
            {
                SpawnPotion = true;
                LoadGemTile(128 * 11 + 80, 210);
                ExtraLives++;
                princessSound.Play();
                pcounter++;
            }
            // After reaching 27 the count restarts at 0; while RandHolder is still 0, before any
            // promotion, that restart is what produces a match.
            if (pcounter >= 27)
            {
                pcounter = 0;
            }
            if (prisoncell.Position.X < -200)
            {
                prisoncell.Position.X = 128 * 11;
                pcounter++;
            }
                
            // The princess cell is shown only while SpawnPotion is set; when it scrolls off, it
            // clears the flag, so the next pass shows the empty cell again.
            if (princesscell.Position.X < -200)
            {
                SpawnPotion = false;
                princesscell.Position.X = 128 * 11;
            }

            
        }

        private void OnEnemyKilled(Enemy enemy, Player killedBy)
        {
            // The enemy handles its own death; it stays in the list until UpdateEnemies removes it
            // once it is off screen.
            enemy.OnKilled(killedBy);
        }

        private void OnGemCollected(Gem gem, Player collectedBy)
        {
            // Every collected gem is worth exactly one life, with no upper limit applied here.
            CurrentLives++;
            gem.OnCollected(collectedBy);
        }

        /// <summary>
        /// Called when the player is killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This is null if the player was not killed by an
        /// enemy, such as when a player falls into a hole.
        /// </param>
        public void OnPlayerKilled(Enemy killedBy)
        {
            // The combo is banked first, so the score uses the best streak, including the one
            // still in progress.
            if (CurrentCombo > BiggestCombo)
            {
                BiggestCombo = CurrentCombo;
            }
            // Only the branch matching CurrentDifficulty runs, and a death during the tutorial
            // matches none of them, leaving CurrentHighScore unchanged. timeSec rounds elapsed
            // seconds to the nearest integer, with ties going to even, so 120.5 s counts as 120.
            if (CurrentDifficulty == Difficulty[0])
            {
                comboCombined = BiggestCombo * multiplierCombo[0];
                livesCombined = ExtraLives * multiplierLives[0];
                timeSec = Convert.ToInt32(timeRemaining.TotalSeconds);
                timeCombined = timeSec * multiplierTime[0];
                CurrentHighScore = multiplierDifficulty[0] + comboCombined + livesCombined + timeCombined;
            }
            if (CurrentDifficulty == Difficulty[1])
            {
                comboCombined = BiggestCombo * multiplierCombo[1];
                livesCombined = ExtraLives * multiplierLives[1];
                timeSec = Convert.ToInt32(timeRemaining.TotalSeconds);
                timeCombined = timeSec * multiplierTime[1];
                CurrentHighScore = multiplierDifficulty[1] + comboCombined + livesCombined + timeCombined;
            }
            if (CurrentDifficulty == Difficulty[2])
            {
                comboCombined = BiggestCombo * multiplierCombo[2];
                livesCombined = ExtraLives * multiplierLives[2];
                timeSec = Convert.ToInt32(timeRemaining.TotalSeconds);
                timeCombined = timeSec * multiplierTime[2];
                CurrentHighScore = multiplierDifficulty[2] + comboCombined + livesCombined + timeCombined;
            }
            if (CurrentDifficulty == Difficulty[3])
            {
                comboCombined = BiggestCombo * multiplierCombo[3];
                livesCombined = ExtraLives * multiplierLives[3];
                timeSec = Convert.ToInt32(timeRemaining.TotalSeconds);
                timeCombined = timeSec * multiplierTime[3];
                CurrentHighScore = multiplierDifficulty[3] + comboCombined + livesCombined + timeCombined;
            }
            // The score is fixed before the player is notified of the death and before the table
            // is saved.
            Player.OnKilled(killedBy);
            SaveHighScores();
        }

        private void OnPlayerHit(Enemy hitby)
        {
            Player.OnHit(hitby);
        }

        /// <summary>
        /// Inserts CurrentHighScore into the shared HighScores arrays, which are parallel columns
        /// of names, scores and difficulties, then writes all three columns out. The scan stops at
        /// the first slot where the new score is higher and the slot's difficulty matches. Example:
        /// Normal in slots 5–9 scoring 900, 800, 700, 600, 500 and a new 750: slots 7 and 8 shift
        /// to 8 and 9, 500 is lost, and 750 goes into slot 7.
        /// </summary>
        private void SaveHighScores()
        {
            HighScoreData newHighScoreData = new HighScoreData();

            // Add Gamertag of Player for which player has the current high score            
            newHighScoreData.hsPlayerName = gamertag(LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One));
            newHighScoreData.hsDifficulty = CurrentDifficulty;
            newHighScoreData.hsScores = CurrentHighScore;

            for (int i = 0; i < 20; i++)
            {
                if (newHighScoreData.hsScores > HighScores.Scores[i])
                {
                    if (newHighScoreData.hsDifficulty == HighScores.Difficulty[i])
                    {
                        for (int j = Array.LastIndexOf(HighScores.Difficulty, newHighScoreData.hsDifficulty) - 1; j >= i; j--)
                        {
                            HighScores.PlayerNames[j + 1] = HighScores.PlayerNames[j];
                            HighScores.Scores[j + 1] = HighScores.Scores[j];
                            HighScores.Difficulty[j + 1] = HighScores.Difficulty[j];
                        }

                        // A missing gamertag is replaced with Guest only when the entry is
                        // actually stored.
                        if (newHighScoreData.hsPlayerName == null)
                            newHighScoreData.hsPlayerName = "Guest";

                        HighScores.PlayerNames[i] = newHighScoreData.hsPlayerName;
                        HighScores.Scores[i] = newHighScoreData.hsScores;
                        HighScores.Difficulty[i] = newHighScoreData.hsDifficulty;

                        // Setting i to 20 ends the scan, so the score is inserted at most once.
                        i = 20;
                    }
                }
            }

            // The write happens only when the storage device is ready; otherwise the updated table
            // stays in memory. The file holds three blocks, one value per line: all names, then
            // all scores, then all difficulties.
            if (Global.SaveDevice.IsReady)
            {
                Global.SaveDevice.SaveAsync(
                    Global.endlessPrincessContainer,
                    Global.endlessPrincess_highscores,
                    stream =>
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            foreach (string name in HighScores.PlayerNames)
                                writer.WriteLine(name);
                            foreach (int score in HighScores.Scores)
                                writer.WriteLine(score);
                            foreach (string difficulty in HighScores.Difficulty)
                                writer.WriteLine(difficulty);
                        }
                    });
            }
        }

        /// <summary>
        /// Called when the player reaches the level's exit.
        /// </summary>
        private void OnExitReached()
        {
            // ReachedExit becomes true only after the player has been notified.
            Player.OnReachedExit();
            reachedExit = true;
        }

        /// <summary>
        /// Restores the player to the starting point to try the level again.
        /// </summary>
        public void StartNewLife()
        {
            // Puts the player back at the bottom-center point of the '1' tile recorded during
            // loading.
            Player.Reset(start);
        }

        /// <summary>
        /// Returns the gamertag of the signed-in gamer at that player index, or null when no
        /// signed-in gamer uses that index.
        /// </summary>
        private string gamertag(PlayerIndex player)
        {
            foreach (Microsoft.Xna.Framework.GamerServices.SignedInGamer gamer in Microsoft.Xna.Framework.GamerServices.SignedInGamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == player)
                {
                    return gamer.Gamertag;
                }
            }
            return null;
        }

        /// <summary>
        /// Promotes at most one step per call: Easy to Normal after 30 s or a combo above 1, Normal
        /// to Hard after 85 s or above 3, Hard to Insane after 120 s or above 7. Each promotion
        /// starts its color fade, refills the generator rows, restarts counter and spawnTime, and
        /// draws a new RandHolder. The timer counts total play, so a player who reaches Normal at
        /// 35 s becomes Hard at 85 s of total play.
        /// </summary>
        public void DifficultyCheck()
        {
            if (CurrentDifficulty == Difficulty[0]) //if is Lowest Difficulty
            {
                if (timeRemaining.TotalSeconds > 30 ||
                    CurrentCombo > 1 || BiggestCombo > 1)
                {
                    // The latch keeps this promotion from repeating; because the branches are
                    // else-if, a player who meets several thresholds at once climbs one level per
                    // frame.
                    if (isNormal != true)
                    {
                        colorTime = 0;
                        isDone = false;
                        colorChanger.IsActive = true;
                        isNormal = true;

                        Generator.NormalFiller();
                        CurrentDifficulty = Difficulty[1];
                        counter = 0;
                        spawnTime = 0;

                        // Next(25) yields 0 to 24, so RandHolder ends up between 1 and 25.
                        RandHolder = randPotion.Next(25) + 1;
                    }
                }//end if
            }//end if


            else if (CurrentDifficulty == Difficulty[1]) //if is Medium Difficulty
            {
                if (timeRemaining.TotalSeconds > 85 ||
                    CurrentCombo > 3 || BiggestCombo > 3)
                {
                    if (isHard != true)
                    {
                        colorTime = 0;
                        isDone = false;
                        colorChanger2.IsActive = true;
                        isHard = true;

                        Generator.HardFiller();
                        CurrentDifficulty = Difficulty[2];
                        counter = 0;
                        spawnTime = 0;
                        RandHolder = randPotion.Next(20) + 1;
                    }
                }
            }//end if

            else if (CurrentDifficulty == Difficulty[2]) //if Hardest Difficulty
            {
                if (timeRemaining.TotalSeconds > 120 ||
                    CurrentCombo > 7 || BiggestCombo > 7)
                {
                    if (isInsane != true)
                    {
                        colorTime = 0;
                        isDone = false;
                        colorChanger3.IsActive = true;
                        isInsane = true;
                        Generator.InsaneFiller();
                        CurrentDifficulty = Difficulty[3];
                        counter = 0;
                        spawnTime = 0;
                        RandHolder = randPotion.Next(15) + 1;
                    }
                }
            }//end if
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draw everything in the level from background to foreground.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            scrollingSky.Draw(spriteBatch);
            scrollingCastle.Draw(spriteBatch);

            // Only one cell is drawn each frame, and both occupy the same position.
            if (SpawnPotion)
                princesscell.Draw(spriteBatch);
            else
                prisoncell.Draw(spriteBatch);

            // Static grid tiles draw over the backgrounds but under every moving object.
            DrawTiles(spriteBatch);

            foreach (MovableTile mt in movableTiles)
                mt.Draw(gameTime, spriteBatch);

            foreach (Gem gem in gems)
                gem.Draw(gameTime, spriteBatch);

            Player.Draw(gameTime, spriteBatch);

            foreach (Enemy enemy in enemies)
            {
                // Dead enemies stay visible while deathTime is positive, and vanish after that
                // even if still in the list.
                if (enemy.IsAlive || enemy.deathTime > 0)
                {
                    enemy.Draw(gameTime, spriteBatch);
                }

            }
            
            foreach (HintTile ht in hintTiles)
            {
                ht.Draw(gameTime, spriteBatch);
            }

            energyField.Draw(spriteBatch);

            // tutTiles[tutNums - 1] relies on exactly one card having been added per step,
            // starting with card 1 in the constructor.
            if (!GameStart)
            {
                if (tutNums >= 1)
                {
                    tutTiles[tutNums - 1].Draw(gameTime, spriteBatch);                    
                }
            }
            
            // During the tutorial no branch matches, so the overlay keeps the color set in the
            // constructor. In each later mode, the tint follows that mode's ColorChanger for the
            // first 4000 ms after promotion and then locks to a fixed color.
            if (CurrentDifficulty == Difficulty[0])
            {
                FullScreen.currentColor = Color.LightSteelBlue;
            }

            if (CurrentDifficulty == Difficulty[1] && isDone == false)
            {
                FullScreen.currentColor = colorChanger.CurrentColor;
            }
            else if ((CurrentDifficulty == Difficulty[1]) && isDone == true)
                FullScreen.currentColor = Color.LightGoldenrodYellow;

            if (CurrentDifficulty == Difficulty[2] && isDone == false)
            {
                FullScreen.currentColor = colorChanger2.CurrentColor;
            }
            else if ((CurrentDifficulty == Difficulty[2]) && isDone == true)
                FullScreen.currentColor = Color.LavenderBlush;

            if (CurrentDifficulty == Difficulty[3] && isDone == false)
            {
                FullScreen.currentColor = colorChanger3.CurrentColor;
            }
            else if ((CurrentDifficulty == Difficulty[3]) && isDone == true)
                FullScreen.currentColor = Color.IndianRed;

            // Drawn last, so its tint covers everything else, including the tutorial card.
            FullScreen.Draw(spriteBatch);
        }
        

        /// <summary>
        /// Draws each tile in the level.
        /// </summary>
        private void DrawTiles(SpriteBatch spriteBatch)
        {
            // For each tile position
            for (int y = 0; y < Height; ++y)
            {
                // Cells with no texture, such as entity placeholders, are skipped; every other
                // cell is drawn at its tile index times Tile.Size with no tint.
                for (int x = 0; x < Width; ++x)
                {
                    // If there is a visible tile in that position
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        // Draw it in screen space.
                        Vector2 position = new Vector2(x, y) * Tile.Size;
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }

        #endregion
    }

}
