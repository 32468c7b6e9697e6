/*
 * Adds a "loadFrom" action that fills the parent's current file from an operating-system file. The
 * path and copy buffer size come from two options that write into fields. LoadFrom hands them to
 * IWritableFileInfo.LoadFromOSFile through TryIO. When the load succeeds, the byte count is
 * published as the command's result object. A file info that is not writable only produces a
 * warning.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
internal class LoadFromCommand : ActionCommand
{
    public LoadFromCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
    {
        application.Description = "[Writable] Load a file with an external contents";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("loadFrom|lf", app => { new LoadFromCommand(app, parentCommand); });
    }

    public const string BasicUsageExample = "";

    protected override bool ExecuteCommand()
    {
        LoadFrom(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _sourceOSFilePath);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The help text embeds the buffer size held when Reset runs, which is 81920 unless it was
        // changed earlier. The option value is parsed with int.Parse.
        AddOption("--copyBufferSize|-cbs <int32>", $"The size of the copy buffer (default {_copyBufferSize})",
            (application, option) => _copyBufferSize = int.Parse(option.Value()));

        AddOption("--osFilePath|-os <string>", "Source operating system file path and name",
            (application, option) => _sourceOSFilePath = option.ValueNotNull());
    }

    private void LoadFrom(BaseLib.Extensions.FileProviders.FileSystemNodeTreePosition fileSystemNodeTreePosition,
        string sourceOSFilePath)
    {
        var fileInfo = fileSystemNodeTreePosition.FileInfo;
        if (!(fileInfo is IWritableFileInfo writableFileInfo))
        {
            GenericInteraction.Warning(ServiceProvider, "The file info is not writable",
                fileSystemNodeTreePosition.DirectoryContents);
            return;
        }

        // -1 marks that no load has finished. It is replaced by the lambda's byte count before it
        // can be reported.
        var bytesLoaded = -1L;

        // A false result from TryIO ends the method before SetResultObject, so a failed load
        // publishes no result.
        if (!TryIO(new[] { "Loading file from: ", sourceOSFilePath, " ..." },
            () => { bytesLoaded = writableFileInfo.LoadFromOSFile(sourceOSFilePath, _copyBufferSize); }))
            return;

        SetResultObject(bytesLoaded, "Bytes loaded");
    }

    private int _copyBufferSize = 81920;
    private string _sourceOSFilePath = "";
}

}
