// Stand-in for XNA's GamerServices, the Xbox LIVE sign-in that LevelGen.cs and Level.cs use:
// there is no Xbox LIVE on a PC, so nobody is ever signed in and Level names a score "Guest".
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    class SignedInGamer
    {
        public PlayerIndex PlayerIndex { get; private set; }
        public string Gamertag { get; private set; }

        /// <summary>
        /// The gamers signed in: none here.
        /// </summary>
        public static IEnumerable<SignedInGamer> SignedInGamers
        {
            // Always empty, whereas XNA lists the gamers actually signed in.
            get { return new SignedInGamer[0]; }
        }
    }
}
