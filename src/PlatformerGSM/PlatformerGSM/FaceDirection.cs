namespace PlatformerGSM
{
    /// <summary>
    /// Facing direction along the X axis. Enemies face left and walk left.
    /// </summary>
    enum FaceDirection
    {
        Left = -1,
        Right = 1,
    }
}
