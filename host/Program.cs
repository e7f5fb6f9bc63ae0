using System;
using System.IO;

/// <summary>
/// Starts the game as the Unity player would: boots the engine stand-in on a save folder, loads the
/// first scene, runs the start, then reads typed commands until the end of input or `quit`.
/// Usage: dotnet run --project host [-- --data DIR] [--cloud DIR]   (./save and ./cloud by default)
/// Two save folders with one cloud folder are two devices of one world.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        string data = "save";
        string cloud = "cloud";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
                data = args[i + 1];
            if (args[i] == "--cloud")
                cloud = args[i + 1];
        }
        GameHost.Boot(Path.GetFullPath(data), Path.GetFullPath(cloud));
        GameHost.Wait(GameHost.StartSeconds);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!GameHost.Command(line))
                break;
        }
        GameHost.Quit();
        return 0;
    }
}
