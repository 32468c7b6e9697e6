using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Boxing;

/// <summary>
/// Options of the BoxedAppSDK component.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class BoxedAppSdkOption
{
    /// <summary>
    /// Consider all changes to be "virtual" (to improve portability of the boxed application).
    /// </summary>
    [PublicAPI]
    public const uint AllChangesAreVirtual = 0x1;

    /// <summary>
    /// Embed boxed application also in DLLHOST.EXE child processes of WOW64 processes (the default is that the boxed application is
    /// only embdded in the first child process of the WOW64 parent process). No effect in non-WOW64 environment.
    /// Meaningful for Windows 10 Version 1809 due to its new SxS WOW64 relative behavior.
    /// </summary>
    [PublicAPI]
    public const uint EmbedBoxedAppInChildProcesses = 0x2;

    /// <summary>
    /// Enable virtual file system.
    /// </summary>
    [PublicAPI]
    public const uint EnableVirtualFileSystem = 0x3;

    /// <summary>
    /// Keep being virtual (do not attempt to convert to non-virtual) after additional virtual files are created.
    /// Portability of the boxed application can be ensured only by virtual files created using Read or Read/Write access mode.
    /// Also applicable to files created by virtualized COM registrations that include DLLs and COM type libraries (TLBs).
    /// </summary>
    [PublicAPI]
    public const uint RecreateVirtualFileAsVirtual = 0x4;

    /// <summary>
    /// Enable virtual registry.
    /// </summary>
    [PublicAPI]
    public const uint EnableVirtualRegistry = 0x5;

    /// <summary>
    /// Hide virtual files from File Open/Save dialog (works for the common dialog only, and not with x86-64).
    /// </summary>
    [PublicAPI]
    public const uint HideVirtualFilesFromFileDialog = 0x6;
}
