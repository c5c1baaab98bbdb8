/*
 * Builds a hundred LevelGen instances and reads each difficulty's Top, Mid and Low row fields by
 * reflection. Every entry must be "X" or a name that Level spawns for that row. It takes no
 * fixture, so it runs without the game.
 */
using System.Collections.Generic;
using PlatformerGSM;
using Xunit;

namespace PlatformerGSM.Tests
{
    public class LevelGenTests
    {
        // What Level spawns something for, on each row of each difficulty.
        private static readonly Dictionary<string, string[]> Spawned = new Dictionary<string, string[]>
        {
            { "EasyTop", new[] { "Grabber", "Block" } },
            { "EasyMid", new[] { "Spike", "Grunt", "Crasher", "Flyer" } },
            { "NormalTop", new[] { "Grabber", "Block", "HighFlyer" } },
            { "NormalMid", new[] { "Block", "Spike", "Fire", "Grunt", "Crasher", "Flyer" } },
            { "HardTop", new[] { "Grabber", "Block" } },
            { "HardMid", new[] { "Block", "Spike", "Fire", "Grunt", "Crasher", "LowFlyer", "Striker" } },
            { "InsaneTop", new[] { "Grabber", "Block", "HighFlyer" } },
            { "InsaneMid", new[] { "Block", "Spike", "Fire", "Grunt", "Striker", "LowFlyer" } },
        };

        [Fact]
        public void EveryFilledNameIsXOrOneThatLevelSpawns()
        {
            for (int run = 0; run < 100; run++)
            {
                LevelGen generator = new LevelGen();
                foreach (string difficulty in new[] { "Easy", "Normal", "Hard", "Insane" })
                {
                    foreach (string row in new[] { "Top", "Mid", "Low" })
                    {
                        string[] known = row == "Low" ? new[] { "Block" } : Spawned[difficulty + row];
                        // Fields are found by the name difficulty + row + "Row", as
                        // GameFixture.Row does. A misspelt name gives a null field and the test
                        // throws.
                        foreach (string name in (string[])typeof(LevelGen).GetField(difficulty + row + "Row").GetValue(generator))
                            Assert.True(name == "X" || System.Array.IndexOf(known, name) >= 0, difficulty + row + ": " + name);
                    }
                }
            }
        }
    }
}
