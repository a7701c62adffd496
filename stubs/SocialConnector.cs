// Stand-in for the SocialConnector plug-in (the phone's share sheet, not rebuilt): prints what
// would be shared.
using System;

public class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Console.WriteLine("[share] " + text + " " + url + " " + textureUrl);
    }
}
