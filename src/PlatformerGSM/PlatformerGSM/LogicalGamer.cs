using Microsoft.Xna.Framework;

namespace PlatformerGSM
{
    /// <summary>
    /// Tells which controller each logical player holds.
    /// </summary>
    static class LogicalGamer
    {
        /// <summary>
        /// The controller that the logical player holds: the first player holds the first controller.
        /// </summary>
        public static PlayerIndex GetPlayerIndex(LogicalGamerIndex index)
        {
            return (PlayerIndex)index;
        }
    }
}
