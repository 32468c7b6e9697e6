using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace BriviNex.CommandLine.Tests;

/// <summary>
/// The jobs of the command line, each run from the start program (brivinex) as a user runs them: one command given on
/// the command line, or several typed into the interactive loop ("-i").
/// </summary>
public class StartProgramTests
{
    private const string Thumbprint = "34938E0B8B65AF581763D5FD9E32934119229B1A";

    [Fact]
    public void AboutShowsTheProgramAndItsProcess()
    {
        using var program = new StartProgram();

        var (exitCode, output) = program.Run("", "about");

        Assert.Equal(0, exitCode);
        Assert.Contains("BriviNex Command Line 5.83.473.1", output);
        Assert.Contains("PID=", output);
    }

    [Fact]
    public void SystemCommandsShowTheEnvironmentTheApplicationDomainAndTheNetworkInterfaces()
    {
        using var program = new StartProgram();

        Assert.Contains("Property value (value): " + Environment.ProcessorCount,
            program.Run("", "system", "environment", "get", "ProcessorCount").Output);
        Assert.Contains("Property value (value): brivinex.exe",
            program.Run("", "system", "appDomain", "get", "FriendlyName").Output);
        Assert.Contains("Loopback", program.Run("", "system", "networkInformation", "listInterfaces").Output);
    }

    [Fact]
    public void TcpConnectTestSucceedsOnAListeningLoopbackPortAndFailsOnAClosedOne()
    {
        using var program = new StartProgram();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var openPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        var closedListener = new TcpListener(IPAddress.Loopback, 0);
        closedListener.Start();
        var closedPort = ((IPEndPoint)closedListener.LocalEndpoint).Port;
        closedListener.Stop();
        try
        {
            Assert.Contains("Success (value): True",
                program.Run("", "system", "tcpClient", "connectTest", "127.0.0.1", openPort.ToString()).Output);
            Assert.Contains("Success (value): False",
                program.Run("", "system", "tcpClient", "connectTest", "127.0.0.1", closedPort.ToString()).Output);
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void VariablesAreSetLetReadAndRemovedInTheInteractiveLoop()
    {
        using var program = new StartProgram();

        var (exitCode, output) = program.Run(
            "!var set greeting hello\n!var get greeting\n!var let count [Int32]5\n!var let copy %count\n!var get copy\n" +
            "!var remove greeting\n!var get greeting\n", "-i");

        Assert.Equal(0, exitCode);
        Assert.Contains("Variable value (value): hello", output);
        Assert.Contains("Variable value (value): 5", output);
        Assert.Contains("Key not found error", output);
    }

    [Fact]
    public void DiagnosticsSetAndGetSwitchAndSourceValuesAndShowTraceEntries()
    {
        using var program = new StartProgram();

        var (_, output) = program.Run(
            "!diagnostics switches getValue brivinex\n!diagnostics switches setValue Warning brivinex\n" +
            "!diagnostics switches getValue brivinex\n!diagnostics sources setSwitchValue Verbose brivinex\n" +
            "!diagnostics sources getSwitchValue brivinex\n!diagnostics trace entries?\n", "-i");

        // The switch starts at the level of the program's configuration file.
        Assert.Contains("Switch value (value): Information", output);
        Assert.Contains("Source switch \"brivinex\" set successfully from 'Information' to 'Warning'.", output);
        Assert.Contains("Switch value (value): Warning", output);
        Assert.Contains("Source switch \"brivinex\" set successfully from 'Warning' to 'Verbose'.", output);
        Assert.Contains("Switch value (value): Verbose", output);
        Assert.Contains("Starting with arguments: -i", output);
    }

    [Fact]
    public void HistoryIsListedDeduplicatedAndCleared()
    {
        using var program = new StartProgram();

        var (_, output) = program.Run(
            "!var set a 1\n!var set a 1\n!history\n!history deduplicate\n!history clear\n!history\n", "-i");

        Assert.Contains("Command history (sequence): 3 element(s)", output);
        Assert.Contains("Entries deduplicated (value): 1", output);
        // Left after the deduplication: "!var set a 1", "!history", "!history deduplicate"; and the clearing command.
        Assert.Contains("Entries cleared (value): 4", output);
        Assert.Contains("Command history (sequence): 1 element(s)", output);
    }

    [Fact]
    public void AnElementIsExtractedFromAResultSequenceAndViewedWithItsProperties()
    {
        using var program = new StartProgram();

        // The stores are listed as a sequence that is not a list.
        var (exitCode, output) = program.Run("", "storeGroup", "stores?", "-!xe", "1", "-!xm", "Name");

        Assert.Equal(0, exitCode);
        Assert.Contains("Result (extracting: element 1, member 'Name') (value): Trusted", output);
        Assert.Contains("  StoreTypeName: DirectoryPkiStore",
            program.Run("", "storeGroup", "stores?", "-!xe", "1", "-!vv:Properties").Output);
    }

    [Fact]
    public void CommandGroupsWorkAgainWhenRepeatedInTheInteractiveLoop()
    {
        using var program = new StartProgram();

        // Each command disposes its target after it has run; the next one must get a new target.
        var (_, output) = program.Run("asg stores?\nasg stores?\nplugins configuration parts?\nplugins configuration parts?\n", "-i");

        Assert.Equal(2, output.Split(new[] { "Instance.Rejected" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(2, output.Split(new[] { "Console Interaction Parameters" }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void PkiCertificatesAreImportedListedExportedCopiedMovedAndRemoved()
    {
        using var program = new StartProgram();
        var certificatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TestCertificate.der");
        var exportPath = Path.Combine(program.Directory, "exported.der");
        string StorePath(string group, string store) => Path.Combine(program.PkiDirectory, group, store, Thumbprint + ".der");

        program.Run("", "applicationStoreGroup", "store", "Instance.Trusted", "importCertificate", certificatePath, "--pkiFileFormat", "Der");
        Assert.True(File.Exists(StorePath("Instance", "Trusted")));
        Assert.Contains(Thumbprint.Substring(0, 20), program.Run("", "asg", "store", "Instance.Trusted", "certificates?").Output);
        // A second import of the same certificate is refused without --overwrite.
        Assert.Contains("already contains a certificate",
            program.Run("", "asg", "store", "Instance.Trusted", "importCertificate", certificatePath, "--pkiFileFormat", "Der").Output);

        program.Run("", "asg", "store", "Instance.Trusted", "exportCertificate", Thumbprint, exportPath, "--pkiFileFormat", "Der");
        Assert.Equal(File.ReadAllBytes(certificatePath), File.ReadAllBytes(exportPath));

        Assert.Contains("Number of certificates copied: 1", program.Run("", "storeGroup", "copyCertificates", "Trusted", "Own", "*").Output);
        Assert.Contains("Number of certificates moved: 1",
            program.Run("", "storeGroup", "moveCertificates", "Own", "Rejected", "*", "--yes").Output);
        Assert.False(File.Exists(StorePath("Instance", "Own")));
        Assert.True(File.Exists(StorePath("Instance", "Rejected")));

        Assert.Contains("Number of certificates removed: 1",
            program.Run("", "asg", "store", "Instance.Rejected", "removeCertificates", "*", "--yes").Output);
        Assert.False(File.Exists(StorePath("Instance", "Rejected")));
        Assert.True(File.Exists(StorePath("Instance", "Trusted")));
    }

    [Fact]
    public void ACertificateImportedWithAPasswordProtectedPrivateKeyIsListedWithoutThePassword()
    {
        using var program = new StartProgram();
        var pfxPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TestCertificate.pfx");

        program.Run("", "asg", "store", "User.Own", "importCertificate", pfxPath, "--password", "secret");
        var (exitCode, output) = program.Run("", "asg", "store", "User.Own", "certificates?");

        Assert.Equal(0, exitCode);
        Assert.Contains("B9334293B7E885382CAF", output);
    }

    [Fact]
    public void FileProviderCreatesRenamesCopiesAndDeletesFilesAndDirectories()
    {
        using var program = new StartProgram();
        var root = Path.Combine(program.Directory, "files");
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "a.txt"), "hello");
        string[] On(params string[] command) => new[] { "system", "io", "physicalFileProvider", root }.Concat(command).ToArray();

        program.Run("", On("directoryContents", "made", "create"));
        program.Run("", On("directoryContents", "made", "createSubdirectory", "inner"));
        program.Run("", On("directoryContents", "made", "rename", "renamed"));
        Assert.True(Directory.Exists(Path.Combine(root, "renamed", "inner")));
        Assert.False(Directory.Exists(Path.Combine(root, "made")));

        program.Run("", On("fileInfo", "a.txt", "copyTo", "b.txt"));
        program.Run("", On("fileInfo", "b.txt", "rename", "c.txt"));
        Assert.Equal("hello", File.ReadAllText(Path.Combine(root, "c.txt")));
        Assert.False(File.Exists(Path.Combine(root, "b.txt")));
        var listing = program.Run("", On("directoryContents", "", "fileInfos?")).Output;
        Assert.Contains("c.txt", listing);
        Assert.Contains("renamed", listing);

        program.Run("", On("fileInfo", "c.txt", "delete"));
        program.Run("", On("directoryContents", "renamed", "delete", "--recursive"));
        Assert.Equal(new[] { Path.Combine(root, "a.txt") }, Directory.GetFileSystemEntries(root));
    }

    [Fact]
    public void FileProviderLoadsAndSavesFilesAndDirectoriesFromAndToTheOperatingSystem()
    {
        using var program = new StartProgram();
        var root = Path.Combine(program.Directory, "files");
        var outside = Path.Combine(program.Directory, "outside");
        Directory.CreateDirectory(Path.Combine(root, "saved"));
        Directory.CreateDirectory(Path.Combine(outside, "tree", "inner"));
        File.WriteAllText(Path.Combine(outside, "source.txt"), "hello");
        File.WriteAllText(Path.Combine(outside, "tree", "inner", "deep.txt"), "deep");
        string[] On(params string[] command) => new[] { "system", "io", "physicalFileProvider", root }.Concat(command).ToArray();

        // "-os" is a short option name of two characters, given to a nested command.
        Assert.Contains("Bytes loaded (value): 5",
            program.Run("", On("fileInfo", "loaded.txt", "loadFrom", "-os", Path.Combine(outside, "source.txt"))).Output);
        Assert.Contains("Bytes saved (value): 5",
            program.Run("", On("fileInfo", "loaded.txt", "saveTo", "-os", Path.Combine(outside, "copy.txt"))).Output);
        Assert.Equal("hello", File.ReadAllText(Path.Combine(outside, "copy.txt")));

        program.Run("", On("directoryContents", "saved", "loadFrom", "-os", Path.Combine(outside, "tree")));
        Assert.Equal("deep", File.ReadAllText(Path.Combine(root, "saved", "inner", "deep.txt")));
        Directory.CreateDirectory(Path.Combine(outside, "back"));
        Assert.Contains("(BytesCopied, FilesCopied, DirectoriesCopied) (value): (4, 1, 1)",
            program.Run("", On("directoryContents", "saved", "saveTo", "-os", Path.Combine(outside, "back"))).Output);
        Assert.Equal("deep", File.ReadAllText(Path.Combine(outside, "back", "inner", "deep.txt")));
    }

    [Fact]
    public void ApplicationConfigurationIsShownAndSetupEnablesTheUsageTelemetrySegment()
    {
        using var program = new StartProgram();

        Assert.Contains("Application configuration path: appsettings.json",
            program.Run("", "!application", "configuration").Output);
        Assert.Contains("Usage data telemetry enabled: Yes",
            program.Run("", "!application", "setup", "--allowTelemetry", "true").Output);
    }

    [Fact]
    public void PluginConfigurationPartsAreListed()
    {
        using var program = new StartProgram();

        var output = program.Run("", "plugins", "configuration", "parts?").Output;

        Assert.Contains("BriviNex.BaseLib.Console.Interaction.Con", output);
        Assert.Contains("ConsoleInteractionParameters", output);
    }

    [Fact]
    public void StreamLoaderLoadsTextFromAFileAndReportsAMissingFile()
    {
        using var program = new StartProgram();
        var path = Path.Combine(program.Directory, "text.txt");
        File.WriteAllText(path, "some text");

        Assert.Contains("Property value (value): 9", program.Run("", "streamLoader", "fromFile", path, "get", "Length").Output);
        var (exitCode, output) = program.Run("", "streamLoader", "fromFile", path + ".missing", "get");
        Assert.Equal(1, exitCode);
        Assert.Contains("Operation error", output);
    }

    [Fact]
    public void AnUnknownCommandGivesTheFrameworkErrorAndExitCode()
    {
        using var program = new StartProgram();

        var (exitCode, output) = program.Run("", "nosuchcommand");

        Assert.Equal(1, exitCode);
        Assert.Contains("Unrecognized command or argument 'nosuchcommand'", output);
        Assert.Contains("brivinex terminating with exit code 1.", output);
    }
}
