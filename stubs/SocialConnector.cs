// Stand-in for the phone's share sheet (SocialConnector): prints what would be shared.
using System;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl) => Console.WriteLine("[share] " + text.Replace("\n", " ") + " | image: " + textureUrl);
}
