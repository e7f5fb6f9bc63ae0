using System;
using System.IO;

/// <summary>Each test's own save folder, and the game's Resources next to the test assembly.</summary>
static class TestData
{
    public static string Resources
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "wordgame-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}
