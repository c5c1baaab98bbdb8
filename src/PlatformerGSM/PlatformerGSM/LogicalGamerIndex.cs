namespace PlatformerGSM
{
    /// <summary>
    /// The players of the game, first to fourth, whatever controller each holds.
    /// </summary>
    enum LogicalGamerIndex
    {
        One,
        Two,
        Three,
        Four
    }
}
