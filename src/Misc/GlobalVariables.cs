/*
 * Static game flags shared by all code; GameEnded marks an active catch.
 */
using UnityEngine;

namespace Misc
{
    public class GlobalVariables
    {
        public static bool GameJustStarted = true;
        public static bool GameEnded = false;
    }
}
