namespace PlatformerGSM
{
    /// <summary>
    /// The state of a phone's accelerometer, which Level.Update and Player.Update take.
    /// A PC has no accelerometer, so the game passes the default state and nothing reads it.
    /// </summary>
    struct AccelerometerState
    {
    }
}
