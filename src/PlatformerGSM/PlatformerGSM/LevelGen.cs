/*
 * Builds four random three-row layouts, one per difficulty, each row a string array of 99 columns
 * held in the public row fields. Small three-cell piece arrays hold one row's text for three
 * adjacent columns. Each filler rolls a number, picks a branch, copies pieces into the top, middle
 * and low rows at the same column offset, then advances that offset by the branch width of 3, 6 or
 * 9. The constructor runs LoadContent, which calls the four fillers in order, so every row is
 * filled by the time the constructor returns. All fillers share one Random instance and the
 * RandHolder field, and the difficulty arrays are read only for their Length.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace PlatformerGSM
{
    /// <summary>
    /// Holds the piece templates, the four difficulty pick lists and the twelve generated rows. The
    /// rows are plain public arrays, so a reader indexes the top, middle and low rows of one
    /// difficulty with the same column number.
    /// </summary>
    class LevelGen
    {

        /// <summary>
        /// Holds the current roll between the draw and the branch tests of one filler pass. All
        /// four fillers reuse it, so its value only means something inside the pass that set it.
        /// </summary>
        int RandHolder; //our holder for the random.
        /// <summary>
        /// One generator serves all four fillers in turn. The Easy rows take the first draws, then
        /// Normal, Hard and Insane, so the calls in LoadContent decide which draws each level gets.
        /// </summary>
        System.Random rand = new System.Random();

        #region All of the building components.
        
        #region Blocks

        /// <summary>
        /// All three cells are "X". The wider branches use it to pad columns where a row has
        /// nothing, and most three-column branches use it for an empty top row.
        /// </summary>
        string[] NoBlock = new string[] { "X", "X", "X" };

        /// <summary>
        /// Each piece array is one row's content for three consecutive columns: index 0, 1 and 2
        /// are copied to columns i, i+1 and i+2. This one puts "Block" only at index 0, the next
        /// only at index 1, and the next only at index 2.
        /// </summary>
        string[] Block1f = new string[] { "Block", "X", "X" };
        string[] Block1m = new string[] { "X", "Block", "X" };
        string[] Block1e = new string[] { "X", "X", "Block" };

        /// <summary>
        /// Two-block pieces: "Block" at 0 and 1, then at 1 and 2, then at 0 and 2 with a gap in the
        /// middle. The fillers place these in the top row of the wider branches.
        /// </summary>
        string[] Block2f = new string[] { "Block", "Block", "X" };
        string[] Block2m = new string[] { "X", "Block", "Block" };
        string[] Block2s = new string[] { "Block", "X", "Block" };

        /// <summary>
        /// Solid across all three cells. It is the low row under every three-column branch, so
        /// those spans always have a full floor.
        /// </summary>
        string[] Block3 = new string[] { "Block", "Block", "Block" };

        /// <summary>
        /// Enemy pieces for the middle row. Grunt is used by the Easy and Normal fillers, Grunt2 by
        /// Normal, Hard and Insane, Crasher by Easy and Normal, and Crasher2 by Hard.
        /// </summary>
        string[] Grunt = new string[] { "X", "Grunt", "X" };
        string[] Grunt2 = new string[] { "X", "Grunt", "Grunt" };
        string[] Crasher = new string[] { "X", "Crasher", "X" };
        string[] Crasher2 = new string[] { "Crasher", "Crasher", "X" };

        #endregion
        #region Hazards
        /// <summary>
        /// Spike pieces go in the middle row. Spikes3 covers all three cells and is the one the
        /// Hard and Insane fillers use beside their blocks.
        /// </summary>
        string[] Spikes = new string[] { "X", "Spike", "X" };
        string[] Spikes2 = new string[] { "Spike", "Spike", "X" };
        string[] Spikes3 = new string[] { "Spike", "Spike", "Spike" };

        /// <summary>
        /// Fire3 fills all three cells. It is the fire piece the Hard and Insane fillers place in
        /// the middle row, over a Block3 floor.
        /// </summary>
        string[] Fire = new string[] { "X", "Fire", "X" };
        string[] Fire2 = new string[] { "Fire", "X", "Fire" };
        string[] Fire3 = new string[] { "Fire", "Fire", "Fire" };

        /// <summary>
        /// Placed in the middle row by the Hard and Insane fillers, over a Block3 floor and under
        /// an empty top.
        /// </summary>
        string[] Striker = new string[] { "X", "Striker", "X" };
        

        /// <summary>
        /// Middle-row piece that the Easy and Normal fillers put over a Block3 floor.
        /// </summary>
        string[] Flyer = new string[] { "X", "Flyer", "X" };

        /// <summary>
        /// LowFlyer goes in the middle row in the Hard filler. LowFlyer2 puts one at each end with
        /// an empty centre and is used by the Insane filler.
        /// </summary>
        string[] LowFlyer = new string[] { "X", "LowFlyer", "X" };
        string[] LowFlyer2 = new string[] { "LowFlyer", "X", "LowFlyer" };
        /// <summary>
        /// Unlike the other enemy pieces, the fillers place this one in the top row and leave the
        /// middle row empty beneath it.
        /// </summary>
        string[] HighFlyer = new string[] { "X", "HighFlyer", "X" };

        /// <summary>
        /// Grabber pieces always go in the top row, usually above spikes or nothing. Grabber2 has
        /// one at each end and appears only in the nine-column Insane branch, between two plain
        /// Grabbers.
        /// </summary>
        string[] Grabber = new string[] { "X", "Grabber", "X" };
        string[] Grabber2 = new string[] { "Grabber", "X", "Grabber" };
        #endregion
                
        #region Combos of hazards
        // I needed some combos of hazards for the high level, and tough spacing stuff.
        string[] HazardCombos = new string[] 
        {
                "Grabber+Spikes", "Grabber+Spikes2+Block1f", "Grabber+Spikes3+Block2s", "Grabber+Spikes3", 
                "Grabber+Grabber2+Grabber", 
                "Block2s+Block1m+Block2s", 
                "Block2s+Block1m+Fire3+Fire3", 
                "Blocks1m+Block1e+Fire", 
                "Blocks1f+Blocks1f+Spikes", 
                "Blocks1f+Block1m+Block2f", 
                "Block2m+Spikes3+Grabber+Spikes3"
        
        };
                 
        #endregion
        #region Render Levels with Hazards

        //Easy level would have 5 different possibilities.
        string[] EasyLevel = new string[] 
        {
                "Grabber+Spikes", 
                "Grabber+Spikes2+Block1f", 
                "Grunt", "Flyer", "Crasher"

        };


        //Normal level would have 7 different possibilities.
        string[] NormalLevel = new string[]
        {
                "Grabber+Spikes2+Block1f",                
                "Grabber+Spikes3+Block2s", 
                "Grunt", "Flyer", "HighFlyer", 
                "Grunt2", 
                "Crasher"

        };

        //Hard level would have 8 different possibilities.
        string[] HardLevel = new string[]
        {
        "Grabber+Spikes3+Block2s", 
                "Grabber+Spikes3", 
                "Block2s+Block1m+Block2s", 
                "Blocks1m+Block1e+Fire3", 
                "Grunt2", 
                "Striker", "Crasher2",  "LowFlyer"

        };

        //The insane level would have 9 different possibilities.
        string[] InsaneLevel = new string[]
        {
        "Grabber+Grabber2+Grabber", 
                "Block2s+Block1m+Block2s", 
                "Block2s+Block1m+Fire3+Fire3", 
                "Blocks1f+Block1m+Block2f", 
                "Block2m+Spikes3+Grabber+Spikes3", 
                 
                "Grunt2", "Striker", "LowFlyer2", "HighFlyer"

        };
        #endregion
        #endregion

        #region The arrays holding the three rows.
        
        /// <summary>
        /// Each index is one column, and the same index in the top, middle and low arrays forms one
        /// column of the level. The entries stay null until EasyFiller runs; after it runs, every
        /// index 0 to 98 holds a string copied from a piece array.
        /// </summary>
        public string[] EasyTopRow = new string[99];
        public string[] EasyMidRow = new string[99];        
        public string[] EasyLowRow = new string[99];

        /// <summary>
        /// Same column layout as the Easy rows, filled by NormalFiller.
        /// </summary>
        public string[] NormalTopRow = new string[99];
        public string[] NormalMidRow = new string[99];
        public string[] NormalLowRow = new string[99];

        /// <summary>
        /// Same column layout, filled by HardFiller, whose branches can write nine columns at once.
        /// </summary>
        public string[] HardTopRow = new string[99];
        public string[] HardMidRow = new string[99];
        public string[] HardLowRow = new string[99];

        /// <summary>
        /// Same column layout, filled by InsaneFiller.
        /// </summary>
        public string[] InsaneTopRow = new string[99];
        public string[] InsaneMidRow = new string[99];
        public string[] InsaneLowRow = new string[99];
        
        #endregion        
       
        #region Constructor/LoadContent/Update
        /// <summary>
        /// Because generation happens here, a new instance already has all twelve rows filled, and
        /// each instance gets its own random layout.
        /// </summary>
        public LevelGen()
        {
            // The row arrays are created by their field initializers before this body runs, so
            // LoadContent can write into them straight away.
            LoadContent();
        }

        /// <summary>
        /// Calling this again regenerates all four levels. Each filler writes every column from 0
        /// to 98 in all three of its rows, so nothing from the last layout is left behind.
        /// </summary>
        public void LoadContent()
        {
            // The order matters only because the fillers draw from the shared rand one after
            // another.
            EasyFiller();
            NormalFiller();
            HardFiller();
            InsaneFiller();

        }


        /// <summary>
        /// The body is empty, so calling this each frame leaves the generated rows unchanged.
        /// </summary>
        public void Update(GameTime gameTime)
        {

        }

        #endregion

        #region Fillers
        // Gna make a seperate method here for each difficulty level.

        public void EasyFiller()
        {
            // The loop has no increment of its own: each branch moves i forward by the width it
            // wrote. A pass whose roll matches no branch, or fails a branch's bounds guard, leaves
            // i unchanged, and the loop simply rolls again. Every step is 3 or 6, so i stays a
            // multiple of 3 and the loop ends at exactly 99, with all 99 columns written.
            for (int i = 0; i < 99;)
            {
                RandHolder = 0;
                // EasyLevel has 5 entries, so Next(6) returns 0 to 5. A roll of 0 has no branch
                // and costs one extra pass; 1 to 5 each pick one layout.
                RandHolder = rand.Next(EasyLevel.Length + 1);

                if (RandHolder == 1)
                {
                    // Three columns: Grabber on top, Spikes in the middle, and a solid floor
                    // below.
                    EasyTopRow[i] = Grabber[0];
                    EasyTopRow[i + 1] = Grabber[1];
                    EasyTopRow[i + 2] = Grabber[2];

                    EasyMidRow[i] = Spikes[0];
                    EasyMidRow[i + 1] = Spikes[1];
                    EasyMidRow[i + 2] = Spikes[2];

                    EasyLowRow[i] = Block3[0];
                    EasyLowRow[i + 1] = Block3[1];
                    EasyLowRow[i + 2] = Block3[2];
                    // The step must equal the number of columns written. Otherwise the next pass
                    // would overwrite cells or leave gaps, and the multiple-of-3 rule that stops
                    // the loop at 99 would break.
                    i = i + 3;

                }

                else if (RandHolder == 2 && i < 94)
                {
                    // This branch writes six columns, i to i+5, so it needs i+5 to be at most 98.
                    // With i a multiple of 3, the guard i < 94 allows i up to 93, whose last write
                    // is column 98. At i = 96 a roll of 2 fails the guard, and the next pass rolls
                    // again until a three-column branch fits.
                    EasyTopRow[i] = Grabber[0];
                    EasyTopRow[i + 1] = Grabber[1];
                    EasyTopRow[i + 2] = Grabber[2];
                    // The second three columns carry a block only in the first top cell. The
                    // middle and low rows there are padded with NoBlock, so that span has no
                    // floor.
                    EasyTopRow[i + 3] = Block1f[0];
                    EasyTopRow[i + 4] = Block1f[1];
                    EasyTopRow[i + 5] = Block1f[2];

                    EasyMidRow[i] = Spikes2[0];
                    EasyMidRow[i + 1] = Spikes2[1];
                    EasyMidRow[i + 2] = Spikes2[2];
                    EasyMidRow[i + 3] = NoBlock[0];
                    EasyMidRow[i + 4] = NoBlock[1];
                    EasyMidRow[i + 5] = NoBlock[2];

                    EasyLowRow[i] = Block3[0];
                    EasyLowRow[i + 1] = Block3[1];
                    EasyLowRow[i + 2] = Block3[2];
                    EasyLowRow[i + 3] = NoBlock[0];
                    EasyLowRow[i + 4] = NoBlock[1];
                    EasyLowRow[i + 5] = NoBlock[2];
                    i = i + 6;

                }

                else if (RandHolder == 3)
                {
                    // The Grunt, Flyer and Crasher branches share one shape: empty top, enemy
                    // piece in the middle, Block3 floor, three columns. They have no guard because
                    // any i below 99 reaches at most i+2 = 98.
                    EasyTopRow[i] = NoBlock[0];
                    EasyTopRow[i + 1] = NoBlock[1];
                    EasyTopRow[i + 2] = NoBlock[2];

                    EasyMidRow[i] = Grunt[0];
                    EasyMidRow[i + 1] = Grunt[1];
                    EasyMidRow[i + 2] = Grunt[2];

                    EasyLowRow[i] = Block3[0];
                    EasyLowRow[i + 1] = Block3[1];
                    EasyLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 4)
                {
                    EasyTopRow[i] = NoBlock[0];
                    EasyTopRow[i + 1] = NoBlock[1];
                    EasyTopRow[i + 2] = NoBlock[2];

                    EasyMidRow[i] = Flyer[0];
                    EasyMidRow[i + 1] = Flyer[1];
                    EasyMidRow[i + 2] = Flyer[2];

                    EasyLowRow[i] = Block3[0];
                    EasyLowRow[i + 1] = Block3[1];
                    EasyLowRow[i + 2] = Block3[2];

                    i = i + 3;
                }

                else if (RandHolder == 5)
                {
                    EasyTopRow[i] = NoBlock[1];
                    EasyTopRow[i + 1] = NoBlock[1];
                    EasyTopRow[i + 2] = NoBlock[2];

                    EasyMidRow[i] = Crasher[0];
                    EasyMidRow[i + 1] = Crasher[1];
                    EasyMidRow[i + 2] = Crasher[2];

                    EasyLowRow[i] = Block3[0];
                    EasyLowRow[i + 1] = Block3[1];
                    EasyLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }
                
            }
        }

        public void NormalFiller()
        {
            // Same loop pattern as EasyFiller: i advances only by the width a branch writes, and
            // it stays a multiple of 3 up to exactly 99.
            for (int i = 0; i < 99;)
            {
                RandHolder = 0;
                // NormalLevel has 7 entries, so the roll is 0 to 7. Zero matches nothing and
                // forces a re-roll.
                RandHolder = rand.Next(NormalLevel.Length + 1);

                // Same six-column Grabber, Spikes2 and Block1f layout as the Easy roll of 2, with
                // the same guard: i <= 93 keeps the writes within column 98.
                if (RandHolder == 1 && i < 94)
                {
                    NormalTopRow[i] = Grabber[0];
                    NormalTopRow[i + 1] = Grabber[1];
                    NormalTopRow[i + 2] = Grabber[2];
                    NormalTopRow[i + 3] = Block1f[0];
                    NormalTopRow[i + 4] = Block1f[1];
                    NormalTopRow[i + 5] = Block1f[2];

                    NormalMidRow[i] = Spikes2[0];
                    NormalMidRow[i + 1] = Spikes2[1];
                    NormalMidRow[i + 2] = Spikes2[2];
                    NormalMidRow[i + 3] = NoBlock[0];
                    NormalMidRow[i + 4] = NoBlock[1];
                    NormalMidRow[i + 5] = NoBlock[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    NormalLowRow[i + 3] = NoBlock[0];
                    NormalLowRow[i + 4] = NoBlock[1];
                    NormalLowRow[i + 5] = NoBlock[2];
                    i = i + 6;

                }
                // This starts a new if chain rather than continuing the one above. RandHolder does
                // not change inside the pass, though, so when branch 1 has run, none of the values
                // 2 to 7 can match, and at most one layout is placed per pass.
                if (RandHolder == 2 && i < 94)
                {
                    // Six columns: Grabber over a full row of spikes on a solid floor, then a
                    // gapped Block2s piece in the top row with nothing below it.
                    NormalTopRow[i] = Grabber[0];
                    NormalTopRow[i + 1] = Grabber[1];
                    NormalTopRow[i + 2] = Grabber[2];
                    NormalTopRow[i + 3] = Block2s[0];
                    NormalTopRow[i + 4] = Block2s[1];
                    NormalTopRow[i + 5] = Block2s[2];

                    NormalMidRow[i] = Spikes3[0];
                    NormalMidRow[i + 1] = Spikes3[1];
                    NormalMidRow[i + 2] = Spikes3[2];
                    NormalMidRow[i + 3] = NoBlock[0];
                    NormalMidRow[i + 4] = NoBlock[1];
                    NormalMidRow[i + 5] = NoBlock[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    NormalLowRow[i + 3] = NoBlock[0];
                    NormalLowRow[i + 4] = NoBlock[1];
                    NormalLowRow[i + 5] = NoBlock[2];
                    i = i + 6;

                }

                else if (RandHolder == 3)
                {
                    NormalTopRow[i] = NoBlock[0];
                    NormalTopRow[i + 1] = NoBlock[1];
                    NormalTopRow[i + 2] = NoBlock[2];

                    NormalMidRow[i] = Grunt[0];
                    NormalMidRow[i + 1] = Grunt[1];
                    NormalMidRow[i + 2] = Grunt[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 4)
                {
                    NormalTopRow[i] = NoBlock[0];
                    NormalTopRow[i + 1] = NoBlock[1];
                    NormalTopRow[i + 2] = NoBlock[2];

                    NormalMidRow[i] = Flyer[0];
                    NormalMidRow[i + 1] = Flyer[1];
                    NormalMidRow[i + 2] = Flyer[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];

                    i = i + 3;
                }

                else if (RandHolder == 5)
                {
                    // The HighFlyer sits in the top row with an empty middle row above the floor.
                    NormalTopRow[i] = HighFlyer[0];
                    NormalTopRow[i + 1] = HighFlyer[1];
                    NormalTopRow[i + 2] = HighFlyer[2];

                    NormalMidRow[i] = NoBlock[0];
                    NormalMidRow[i + 1] = NoBlock[1];
                    NormalMidRow[i + 2] = NoBlock[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

                else if (RandHolder == 6)
                {
                    NormalTopRow[i] = NoBlock[0];
                    NormalTopRow[i + 1] = NoBlock[1];
                    NormalTopRow[i + 2] = NoBlock[2];

                    // Same shape as the Grunt branch, but Grunt2 puts enemies in the last two
                    // middle cells.
                    NormalMidRow[i] = Grunt2[0];
                    NormalMidRow[i + 1] = Grunt2[1];
                    NormalMidRow[i + 2] = Grunt2[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

                else if (RandHolder == 7)
                {
                    // Columns written here stay non-null whichever NoBlock index is read, because
                    // all three of its cells are "X".
                    NormalTopRow[i] = NoBlock[1];
                    NormalTopRow[i + 1] = NoBlock[1];
                    NormalTopRow[i + 2] = NoBlock[2];

                    NormalMidRow[i] = Crasher[0];
                    NormalMidRow[i + 1] = Crasher[1];
                    NormalMidRow[i + 2] = Crasher[2];

                    NormalLowRow[i] = Block3[0];
                    NormalLowRow[i + 1] = Block3[1];
                    NormalLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

            }
        }

        public void HardFiller()
        {
            // Same loop pattern, but branches can be 3, 6 or 9 columns wide. All are multiples of
            // 3, so the loop still stops at exactly 99.
            for (int i = 0; i < 99; )
            {
                RandHolder = 0;
                // HardLevel has 8 entries, so the roll is 0 to 8, with 0 re-rolling.
                RandHolder = rand.Next(HardLevel.Length + 1);

                // Six columns, so it needs the i < 94 guard. It is the Normal roll-2 layout:
                // Grabber over Spikes3 on a floor, then a gapped Block2s top piece with no floor.
                if (RandHolder == 1 && i < 94)
                {
                    HardTopRow[i] = Grabber[0];
                    HardTopRow[i + 1] = Grabber[1];
                    HardTopRow[i + 2] = Grabber[2];
                    HardTopRow[i + 3] = Block2s[0];
                    HardTopRow[i + 4] = Block2s[1];
                    HardTopRow[i + 5] = Block2s[2];

                    HardMidRow[i] = Spikes3[0];
                    HardMidRow[i + 1] = Spikes3[1];
                    HardMidRow[i + 2] = Spikes3[2];
                    HardMidRow[i + 3] = NoBlock[0];
                    HardMidRow[i + 4] = NoBlock[1];
                    HardMidRow[i + 5] = NoBlock[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    HardLowRow[i + 3] = NoBlock[0];
                    HardLowRow[i + 4] = NoBlock[1];
                    HardLowRow[i + 5] = NoBlock[2];
                    i = i + 6;
                    
                }

                else if (RandHolder == 2)
                {
                    // Only three columns wide, so it needs no guard: the highest reachable i is
                    // 96, whose last write is column 98.
                    HardTopRow[i] = Grabber[0];
                    HardTopRow[i + 1] = Grabber[1];
                    HardTopRow[i + 2] = Grabber[2];

                    HardMidRow[i] = Spikes3[0];
                    HardMidRow[i + 1] = Spikes3[1];
                    HardMidRow[i + 2] = Spikes3[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 3 && i < 91)
                {
                    // Nine columns, so it needs i+8 <= 98. With i a multiple of 3, i < 91 allows i
                    // up to 90, writing columns 90 to 98. The blocks appear only in the top row,
                    // and the middle and low rows are "X" across all nine columns.
                    HardTopRow[i] = Block2s[0];
                    HardTopRow[i + 1] = Block2s[1];
                    HardTopRow[i + 2] = Block2s[2];
                    HardTopRow[i + 3] = Block1m[0];
                    HardTopRow[i + 4] = Block1m[1];
                    HardTopRow[i + 5] = Block1m[2];
                    HardTopRow[i + 6] = Block2s[0];
                    HardTopRow[i + 7] = Block2s[1];
                    HardTopRow[i + 8] = Block2s[2];

                    HardMidRow[i] = NoBlock[0];
                    HardMidRow[i + 1] = NoBlock[1];
                    HardMidRow[i + 2] = NoBlock[2];
                    HardMidRow[i + 3] = NoBlock[0];
                    HardMidRow[i + 4] = NoBlock[1];
                    HardMidRow[i + 5] = NoBlock[2];
                    HardMidRow[i + 6] = NoBlock[0];
                    HardMidRow[i + 7] = NoBlock[1];
                    HardMidRow[i + 8] = NoBlock[2];

                    HardLowRow[i] = NoBlock[0];
                    HardLowRow[i + 1] = NoBlock[1];
                    HardLowRow[i + 2] = NoBlock[2];
                    HardLowRow[i + 3] = NoBlock[0];
                    HardLowRow[i + 4] = NoBlock[1];
                    HardLowRow[i + 5] = NoBlock[2];
                    HardLowRow[i + 6] = NoBlock[0];
                    HardLowRow[i + 7] = NoBlock[1];
                    HardLowRow[i + 8] = NoBlock[2];
                    i = i + 9;
                }

                else if (RandHolder == 4 && i < 91)
                {
                    // Nine columns again, under the same i < 91 guard. Two single top blocks are
                    // followed by a three-column stretch with Fire3 in the middle row over a
                    // Block3 floor; the first six columns have nothing in the lower rows.
                    HardTopRow[i] = Block1m[0];
                    HardTopRow[i + 1] = Block1m[1];
                    HardTopRow[i + 2] = Block1m[2];
                    HardTopRow[i + 3] = Block1e[0];
                    HardTopRow[i + 4] = Block1e[1];
                    HardTopRow[i + 5] = Block1e[2];
                    HardTopRow[i + 6] = NoBlock[0];
                    HardTopRow[i + 7] = NoBlock[1];
                    HardTopRow[i + 8] = NoBlock[2];

                    HardMidRow[i] = NoBlock[0];
                    HardMidRow[i + 1] = NoBlock[1];
                    HardMidRow[i + 2] = NoBlock[2];
                    HardMidRow[i + 3] = NoBlock[0];
                    HardMidRow[i + 4] = NoBlock[1];
                    HardMidRow[i + 5] = NoBlock[2];
                    HardMidRow[i + 6] = Fire3[0];
                    HardMidRow[i + 7] = Fire3[1];
                    HardMidRow[i + 8] = Fire3[2];

                    HardLowRow[i] = NoBlock[0];
                    HardLowRow[i + 1] = NoBlock[1];
                    HardLowRow[i + 2] = NoBlock[2];
                    HardLowRow[i + 3] = NoBlock[0];
                    HardLowRow[i + 4] = NoBlock[1];
                    HardLowRow[i + 5] = NoBlock[2];
                    HardLowRow[i + 6] = Block3[0];
                    HardLowRow[i + 7] = Block3[1];
                    HardLowRow[i + 8] = Block3[2];
                    i = i + 9;
                    
                }

                else if (RandHolder == 5)
                {
                    HardTopRow[i] = NoBlock[0];
                    HardTopRow[i + 1] = NoBlock[1];
                    HardTopRow[i + 2] = NoBlock[2];

                    // From here on, the three-column branches share the usual shape: empty top,
                    // enemy piece in the middle, Block3 floor.
                    HardMidRow[i] = Grunt2[0];
                    HardMidRow[i + 1] = Grunt2[1];
                    HardMidRow[i + 2] = Grunt2[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 6)
                {
                    HardTopRow[i] = NoBlock[0];
                    HardTopRow[i + 1] = NoBlock[1];
                    HardTopRow[i + 2] = NoBlock[2];

                    HardMidRow[i] = Striker[0];
                    HardMidRow[i + 1] = Striker[1];
                    HardMidRow[i + 2] = Striker[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 7)
                {
                    HardTopRow[i] = NoBlock[0];
                    HardTopRow[i + 1] = NoBlock[1];
                    HardTopRow[i + 2] = NoBlock[2];

                    HardMidRow[i] = Crasher2[0];
                    HardMidRow[i + 1] = Crasher2[1];
                    HardMidRow[i + 2] = Crasher2[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    i = i + 3;

                }

                else if (RandHolder == 8)
                {
                    HardTopRow[i] = NoBlock[0];
                    HardTopRow[i + 1] = NoBlock[1];
                    HardTopRow[i + 2] = NoBlock[2];

                    HardMidRow[i] = LowFlyer[0];
                    HardMidRow[i + 1] = LowFlyer[1];
                    HardMidRow[i + 2] = LowFlyer[2];

                    HardLowRow[i] = Block3[0];
                    HardLowRow[i + 1] = Block3[1];
                    HardLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

            }
        }

        public void InsaneFiller()
        {
            // Same loop pattern as HardFiller, with widths of 3, 6 and 9, all keeping i a multiple
            // of 3 and ending the loop at 99.
            for (int i = 0; i < 99; )
            {
                // Next(0, 10) returns 0 to 9, matching InsaneLevel's 9 entries plus a 0 that
                // matches no branch and re-rolls.
                RandHolder = rand.Next(0, InsaneLevel.Length + 1);

                // Nine columns under the i < 91 guard. Grabber, Grabber2 and Grabber fill the top
                // row, and the middle and low rows are "X" throughout.
                if (RandHolder == 1 && i < 91)
                {
                    
                    InsaneTopRow[i] = Grabber[0];
                    InsaneTopRow[i + 1] = Grabber[1];
                    InsaneTopRow[i + 2] = Grabber[2];
                    InsaneTopRow[i + 3] = Grabber2[0];
                    InsaneTopRow[i + 4] = Grabber2[1];
                    InsaneTopRow[i + 5] = Grabber2[2];
                    InsaneTopRow[i + 6] = Grabber[0];
                    InsaneTopRow[i + 7] = Grabber[1];
                    InsaneTopRow[i + 8] = Grabber[2];

                    InsaneMidRow[i] = NoBlock[0];
                    InsaneMidRow[i + 1] = NoBlock[1];
                    InsaneMidRow[i + 2] = NoBlock[2];
                    InsaneMidRow[i + 3] = NoBlock[0];
                    InsaneMidRow[i + 4] = NoBlock[1];
                    InsaneMidRow[i + 5] = NoBlock[2];
                    InsaneMidRow[i + 6] = NoBlock[0];
                    InsaneMidRow[i + 7] = NoBlock[1];
                    InsaneMidRow[i + 8] = NoBlock[2];

                    InsaneLowRow[i] = NoBlock[0];
                    InsaneLowRow[i + 1] = NoBlock[1];
                    InsaneLowRow[i + 2] = NoBlock[2];
                    InsaneLowRow[i + 3] = NoBlock[0];
                    InsaneLowRow[i + 4] = NoBlock[1];
                    InsaneLowRow[i + 5] = NoBlock[2];
                    InsaneLowRow[i + 6] = NoBlock[0];
                    InsaneLowRow[i + 7] = NoBlock[1];
                    InsaneLowRow[i + 8] = NoBlock[2];
                    i = i + 9;

                }
                // A separate if rather than an else if, like those for rolls 3, 4 and 5.
                // RandHolder is fixed for the pass, so only the branch whose number matches can
                // run, however far i moved.
                if (RandHolder == 2 && i < 91)
                {

                    // Nine columns: the same top-row block pattern as the Hard roll of 3, with no
                    // middle or low content.
                    InsaneTopRow[i] = Block2s[0];
                    InsaneTopRow[i + 1] = Block2s[1];
                    InsaneTopRow[i + 2] = Block2s[2];
                    InsaneTopRow[i + 3] = Block1m[0];
                    InsaneTopRow[i + 4] = Block1m[1];
                    InsaneTopRow[i + 5] = Block1m[2];
                    InsaneTopRow[i + 6] = Block2s[0];
                    InsaneTopRow[i + 7] = Block2s[1];
                    InsaneTopRow[i + 8] = Block2s[2];

                    InsaneMidRow[i] = NoBlock[0];
                    InsaneMidRow[i + 1] = NoBlock[1];
                    InsaneMidRow[i + 2] = NoBlock[2];
                    InsaneMidRow[i + 3] = NoBlock[0];
                    InsaneMidRow[i + 4] = NoBlock[1];
                    InsaneMidRow[i + 5] = NoBlock[2];
                    InsaneMidRow[i + 6] = NoBlock[0];
                    InsaneMidRow[i + 7] = NoBlock[1];
                    InsaneMidRow[i + 8] = NoBlock[2];

                    InsaneLowRow[i] = NoBlock[0];
                    InsaneLowRow[i + 1] = NoBlock[1];
                    InsaneLowRow[i + 2] = NoBlock[2];
                    InsaneLowRow[i + 3] = NoBlock[0];
                    InsaneLowRow[i + 4] = NoBlock[1];
                    InsaneLowRow[i + 5] = NoBlock[2];
                    InsaneLowRow[i + 6] = NoBlock[0];
                    InsaneLowRow[i + 7] = NoBlock[1];
                    InsaneLowRow[i + 8] = NoBlock[2];
                    i = i + 9;

                }

                if (RandHolder == 3 && i < 94)
                {
                    // Six columns, so the guard is i < 94. Two Fire3 pieces make six fire cells in
                    // the middle row over two Block3 floors, with block pieces above.
                    InsaneTopRow[i] = Block2s[0];
                    InsaneTopRow[i + 1] = Block2s[1];
                    InsaneTopRow[i + 2] = Block2s[2];
                    InsaneTopRow[i + 3] = Block1m[0];
                    InsaneTopRow[i + 4] = Block1m[1];
                    InsaneTopRow[i + 5] = Block1m[2];
                               
                    InsaneMidRow[i] = Fire3[0];
                    InsaneMidRow[i + 1] = Fire3[1];
                    InsaneMidRow[i + 2] = Fire3[2];
                    InsaneMidRow[i + 3] = Fire3[0];
                    InsaneMidRow[i + 4] = Fire3[1];
                    InsaneMidRow[i + 5] = Fire3[2];
                               
                    InsaneLowRow[i] = Block3[0];
                    InsaneLowRow[i + 1] = Block3[1];
                    InsaneLowRow[i + 2] = Block3[2];
                    InsaneLowRow[i + 3] = Block3[0];
                    InsaneLowRow[i + 4] = Block3[1];
                    InsaneLowRow[i + 5] = Block3[2];
                    i = i + 6;
                    
                }

                if (RandHolder == 4 && i < 91)
                {
                    // Nine columns: a block in the top row, a block in the middle row of the next
                    // span, then a two-block top piece. The low row is empty across all nine.
                    InsaneTopRow[i] = Block1f[0];
                    InsaneTopRow[i + 1] = Block1f[1];
                    InsaneTopRow[i + 2] = Block1f[2];
                    InsaneTopRow[i + 3] = NoBlock[0];
                    InsaneTopRow[i + 4] = NoBlock[1];
                    InsaneTopRow[i + 5] = NoBlock[2];
                    InsaneTopRow[i + 6] = Block2f[0];
                    InsaneTopRow[i + 7] = Block2f[1];
                    InsaneTopRow[i + 8] = Block2f[2];
                    
                    InsaneMidRow[i] = NoBlock[0];
                    InsaneMidRow[i + 1] = NoBlock[1];
                    InsaneMidRow[i + 2] = NoBlock[2];
                    InsaneMidRow[i + 3] = Block1m[0];
                    InsaneMidRow[i + 4] = Block1m[1];
                    InsaneMidRow[i + 5] = Block1m[2];
                    InsaneMidRow[i + 6] = NoBlock[1];
                    InsaneMidRow[i + 7] = NoBlock[1];
                    InsaneMidRow[i + 8] = NoBlock[1];
                    
                    InsaneLowRow[i] = NoBlock[0];
                    InsaneLowRow[i + 1] = NoBlock[1];
                    InsaneLowRow[i + 2] = NoBlock[2];
                    InsaneLowRow[i + 3] = NoBlock[0];
                    InsaneLowRow[i + 4] = NoBlock[1];
                    InsaneLowRow[i + 5] = NoBlock[2];
                    InsaneLowRow[i + 6] = NoBlock[0];
                    InsaneLowRow[i + 7] = NoBlock[1];
                    InsaneLowRow[i + 8] = NoBlock[2];
                    i = i + 9;

                }

                // The else-if chain for rolls 6 to 9 hangs off this if. Nine columns, guarded by i
                // < 91: a two-block top piece over an empty stretch, then six columns of Spikes3
                // on a Block3 floor, with a Grabber above the last three.
                if (RandHolder == 5 && i < 91)
                {
                    InsaneTopRow[i] = Block2m[0];
                    InsaneTopRow[i + 1] = Block2m[1];
                    InsaneTopRow[i + 2] = Block2m[2];
                    InsaneTopRow[i + 3] = NoBlock[0];
                    InsaneTopRow[i + 4] = NoBlock[1];
                    InsaneTopRow[i + 5] = NoBlock[2];
                    InsaneTopRow[i + 6] = Grabber[0];
                    InsaneTopRow[i + 7] = Grabber[1];
                    InsaneTopRow[i + 8] = Grabber[2];
                    
                    InsaneMidRow[i] = NoBlock[0];
                    InsaneMidRow[i + 1] = NoBlock[1];
                    InsaneMidRow[i + 2] = NoBlock[2];
                    InsaneMidRow[i + 3] = Spikes3[0];
                    InsaneMidRow[i + 4] = Spikes3[1];
                    InsaneMidRow[i + 5] = Spikes3[2];
                    InsaneMidRow[i + 6] = Spikes3[0];
                    InsaneMidRow[i + 7] = Spikes3[1];
                    InsaneMidRow[i + 8] = Spikes3[2];
                    
                    InsaneLowRow[i] = NoBlock[0];
                    InsaneLowRow[i + 1] = NoBlock[1];
                    InsaneLowRow[i + 2] = NoBlock[2];
                    InsaneLowRow[i + 3] = Block3[0];
                    InsaneLowRow[i + 4] = Block3[1];
                    InsaneLowRow[i + 5] = Block3[2];
                    InsaneLowRow[i + 6] = Block3[0];
                    InsaneLowRow[i + 7] = Block3[1];
                    InsaneLowRow[i + 8] = Block3[2];
                    i = i + 9;
                }

                else if (RandHolder == 6)
                {
                    // The remaining branches are three columns wide and unguarded, so near the end
                    // of the row only they can fill the last columns.
                    InsaneTopRow[i] = NoBlock[0];
                    InsaneTopRow[i + 1] = NoBlock[1];
                    InsaneTopRow[i + 2] = NoBlock[2];

                    InsaneMidRow[i] = Grunt2[0];
                    InsaneMidRow[i + 1] = Grunt2[1];
                    InsaneMidRow[i + 2] = Grunt2[2];

                    InsaneLowRow[i] = Block3[0];
                    InsaneLowRow[i + 1] = Block3[1];
                    InsaneLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

                else if (RandHolder == 7)
                {
                    InsaneTopRow[i] = NoBlock[0];
                    InsaneTopRow[i + 1] = NoBlock[1];
                    InsaneTopRow[i + 2] = NoBlock[2];

                    InsaneMidRow[i] = Striker[0];
                    InsaneMidRow[i + 1] = Striker[1];
                    InsaneMidRow[i + 2] = Striker[2];

                    InsaneLowRow[i] = Block3[0];
                    InsaneLowRow[i + 1] = Block3[1];
                    InsaneLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

                else if (RandHolder == 8)
                {
                    InsaneTopRow[i] = NoBlock[0];
                    InsaneTopRow[i + 1] = NoBlock[1];
                    InsaneTopRow[i + 2] = NoBlock[2];

                    // LowFlyer2 leaves the centre middle cell empty, so this span has an enemy at
                    // each end over a solid floor.
                    InsaneMidRow[i] = LowFlyer2[0];
                    InsaneMidRow[i + 1] = LowFlyer2[1];
                    InsaneMidRow[i + 2] = LowFlyer2[2];

                    InsaneLowRow[i] = Block3[0];
                    InsaneLowRow[i + 1] = Block3[1];
                    InsaneLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }

                else if (RandHolder == 9)
                {
                    // As in the Normal filler, HighFlyer goes in the top row over an empty middle
                    // row.
                    InsaneTopRow[i] = HighFlyer[0];
                    InsaneTopRow[i + 1] = HighFlyer[1];
                    InsaneTopRow[i + 2] = HighFlyer[2];

                    InsaneMidRow[i] = NoBlock[0];
                    InsaneMidRow[i + 1] = NoBlock[1];
                    InsaneMidRow[i + 2] = NoBlock[2];

                    InsaneLowRow[i] = Block3[0];
                    InsaneLowRow[i + 1] = Block3[1];
                    InsaneLowRow[i + 2] = Block3[2];
                    i = i + 3;
                }
            }
        }
        
        #endregion
    }
}
