using System.IO;

namespace PlatformerGSM
{
    /// <summary>
    /// The table of the twenty best scores: a name, a score and a difficulty each.
    /// A score goes only where an entry of its own difficulty stands, so the table
    /// starts with five empty entries for each difficulty.
    /// </summary>
    static class HighScores
    {
        public static string[] PlayerNames = new string[20]
        {
            "---", "---", "---", "---", "---", "---", "---", "---", "---", "---",
            "---", "---", "---", "---", "---", "---", "---", "---", "---", "---"
        };

        public static int[] Scores = new int[20];

        public static string[] Difficulty = new string[20]
        {
            "Easy", "Easy", "Easy", "Easy", "Easy",
            "Normal", "Normal", "Normal", "Normal", "Normal",
            "Hard", "Hard", "Hard", "Hard", "Hard",
            "Insane", "Insane", "Insane", "Insane", "Insane"
        };

        /// <summary>
        /// Reads back the table that Level.SaveHighScores writes, when there is one:
        /// twenty names, twenty scores and twenty difficulties, a line each.
        /// </summary>
        public static void Load()
        {
            if (!Global.SaveDevice.FileExists(Global.endlessPrincessContainer, Global.endlessPrincess_highscores))
                return;

            Global.SaveDevice.Load(
                Global.endlessPrincessContainer,
                Global.endlessPrincess_highscores,
                stream =>
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        for (int i = 0; i < 20; i++)
                            PlayerNames[i] = reader.ReadLine();
                        for (int i = 0; i < 20; i++)
                            Scores[i] = int.Parse(reader.ReadLine());
                        for (int i = 0; i < 20; i++)
                            Difficulty[i] = reader.ReadLine();
                    }
                });
        }
    }
}
