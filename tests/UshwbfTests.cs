/*
 * Runs the built ushwbf.exe as a child mono process, with CV_DEVICE set to a temporary folder.
 * Each test then checks the exit code, the captured standard output, and the wbdi file the tool
 * writes there.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Starts ushwbf.exe under mono as a user would, on a device folder of the test's own.
public class UshwbfTests : IDisposable
{
    readonly string device = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public UshwbfTests()
    {
        // The folder is created up front here, unlike in ProviderTests, so Dispose can delete it
        // without checking.
        Directory.CreateDirectory(device);
    }

    public void Dispose()
    {
        Directory.Delete(device, true);
    }

    static (int exit, string output) Run(string device, string args)
    {
        // The path is quoted so that a base directory containing spaces stays one argument.
        // ushwbf.exe must sit beside the test assembly.
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ushwbf.exe") + "\" " + args)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        start.EnvironmentVariables["CV_DEVICE"] = device;
        using (var process = Process.Start(start))
        {
            // Reads all output before WaitForExit, so a full pipe buffer cannot block the child
            // forever.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }
    }

    /// <summary>
    /// Holds "1" after enabling and "0" after disabling.
    /// </summary>
    string Wbdi => File.ReadAllText(Path.Combine(device, "wbdi"));

    [Fact]
    public void EnableThenDisableWritesTheWbdiFeature()
    {
        var run = Run(device, "-en");
        Assert.Equal((0, "1"), (run.exit, Wbdi));
        Assert.Contains("WBF enabled", run.output);

        run = Run(device, "-dis");
        Assert.Equal((0, "0"), (run.exit, Wbdi));
        Assert.Contains("WBF disabled", run.output);
    }

    [Fact]
    public void SilentEnablePrintsNothing()
    {
        var run = Run(device, "-s -en");
        Assert.Equal((0, "", "1"), (run.exit, run.output, Wbdi));
    }

    [Fact]
    public void HelpPrintsUsageAndSucceeds()
    {
        var run = Run(device, "-h");
        Assert.Equal(0, run.exit);
        Assert.Contains("Usage for ushwbf utility", run.output);
    }

    [Fact]
    public void MissingOrUnknownOptionPrintsUsageAndFails()
    {
        // No arguments, "-s" with no -en or -dis, and an unknown option each print the usage text
        // and exit with 1.
        foreach (var args in new[] { "", "-s", "-x" })
        {
            var run = Run(device, args);
            Assert.Equal(1, run.exit);
            Assert.Contains("Usage for ushwbf utility", run.output);
        }
        // None of these runs reached the feature call, so no wbdi file exists.
        Assert.False(File.Exists(Path.Combine(device, "wbdi")));
    }

    [Fact]
    public void FailuresGiveExitOneAndTheFailureLine()
    {
        // Pointing at a subfolder that does not exist makes opening the session fail.
        var run = Run(Path.Combine(device, "missing"), "-en");
        Assert.Equal(1, run.exit);
        Assert.Contains("failed to open a USH session", run.output);

        // A feature file that can't be written makes cv_enable_wbdi fail.
        Directory.CreateDirectory(Path.Combine(device, "wbdi"));
        run = Run(device, "-dis");
        Assert.Equal(1, run.exit);
        Assert.Contains("failed to disable WBF", run.output);
    }
}
