// Stand-in for the Google Play Games plug-in (a sign-in service, not rebuilt): activating it makes
// UnityEngine.Social, the stand-in beside it, the game's service.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate()
        {
            Console.WriteLine("[social] Google Play Games active");
        }
    }
}
