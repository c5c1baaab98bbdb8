using EasyStorage;

namespace PlatformerGSM
{
    /// <summary>
    /// What the whole game shares: the storage device, and the names of the
    /// container and of the file that hold the high scores.
    /// </summary>
    static class Global
    {
        public static SaveDevice SaveDevice;
        public static string endlessPrincessContainer = "EndlessPrincess";
        public static string endlessPrincess_highscores = "HighScores.txt";
    }
}
