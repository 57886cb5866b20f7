/*
 * Tests syncing of three configuration files between a fresh temp folder, made current for each
 * test, and the application base directory that all tests share. Each test writes files, runs the
 * sync and checks contents on both sides, and Dispose undoes the setup in both folders.
 */
using S302_CSHARP.Helpers;
using System;
using System.IO;
using Xunit;

namespace S302_CSHARP.Tests;

// One class, so xunit runs these one at a time: they share the current and application directories.
public class ConfigurationSyncHelperTests : IDisposable
{
    /// <summary>
    /// Dispose removes only these names from the base directory, so tests must create nothing else
    /// there.
    /// </summary>
    private static readonly string[] Names = { "S302_rules.ini", "S302.ini", "pac_user.txt" };
    /// <summary>
    /// Field initializers run before the constructor body changes the current directory, so this
    /// keeps the old one for Dispose.
    /// </summary>
    private readonly string _previous = Directory.GetCurrentDirectory();
    private readonly string _work = Directory.CreateTempSubdirectory().FullName;

    public ConfigurationSyncHelperTests() => Directory.SetCurrentDirectory(_work);

    public void Dispose()
    {
        Directory.SetCurrentDirectory(_previous);
        Directory.Delete(_work, true);
        foreach (var name in Names)
        {
            var path = App(name);
            if (Directory.Exists(path))
            {
                // One test leaves a directory under a file name, and File.Delete would not remove
                // it.
                Directory.Delete(path);
            }
            File.Delete(path);
        }
    }

    private string Work(string name) => Path.Combine(_work, name);
    private static string App(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

    [Fact]
    public void CopiesFileFoundInOneFolderToTheOther()
    {
        File.WriteAllText(Work("S302.ini"), "work");
        File.WriteAllText(App("pac_user.txt"), "app");

        ConfigurationSyncHelper.SyncConfigurationFiles();

        Assert.Equal("work", File.ReadAllText(App("S302.ini")));
        Assert.Equal("app", File.ReadAllText(Work("pac_user.txt")));
    }

    [Fact]
    public void NewerOverwritesOlderAndEqualTimesCopyNothing()
    {
        // Fixed timestamps keep the comparison off the clock: S302.ini is newer in the work folder
        // and pac_user.txt in the base folder, while the S302_rules.ini copies tie, so neither
        // side of that file may change.
        var old = new DateTime(2020, 1, 1);
        void Write(string path, string text, DateTime time)
        {
            File.WriteAllText(path, text);
            File.SetLastWriteTime(path, time);
        }
        Write(Work("S302.ini"), "new", old.AddHours(1));
        Write(App("S302.ini"), "old", old);
        Write(Work("pac_user.txt"), "old", old);
        Write(App("pac_user.txt"), "new", old.AddHours(1));
        Write(Work("S302_rules.ini"), "work", old);
        Write(App("S302_rules.ini"), "app", old);

        ConfigurationSyncHelper.SyncConfigurationFiles();

        Assert.Equal("new", File.ReadAllText(App("S302.ini")));
        Assert.Equal("new", File.ReadAllText(Work("pac_user.txt")));
        Assert.Equal("work", File.ReadAllText(Work("S302_rules.ini")));
        Assert.Equal("app", File.ReadAllText(App("S302_rules.ini")));
    }

    [Fact]
    public void FileThatCannotBeCopiedDoesNotStopTheOthers()
    {
        // A directory at the target path makes this one copy fail, yet S302.ini must still arrive.
        Directory.CreateDirectory(App("S302_rules.ini"));
        File.WriteAllText(Work("S302_rules.ini"), "blocked");
        File.WriteAllText(Work("S302.ini"), "work");

        ConfigurationSyncHelper.SyncConfigurationFiles();

        Assert.Equal("work", File.ReadAllText(App("S302.ini")));
    }
}
