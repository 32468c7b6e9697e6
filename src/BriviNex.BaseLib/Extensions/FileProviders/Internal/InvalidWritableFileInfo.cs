using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Represents a file that is never found because its path is invalid.
/// </summary>
[ComVisible(false)]
public class InvalidWritableFileInfo : InvalidFileInfo2, IWritableFileInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidWritableFileInfo"/> class using the specified <paramref name="fullName"/>.
    /// </summary>
    public InvalidWritableFileInfo([CanBeNull] string? fullName) :
        base(fullName)
    {
    }

    /// <summary>
    /// Returns whether the file is read-only.
    /// </summary>
    /// <exception cref="IOException">
    /// Always thrown.
    /// </exception>
    public bool IsReadOnly
    {
        get
        {
            // Even this property getter throws, unlike the read-only members inherited from
            // InvalidFileInfo2.
            throw ExceptionExtension.SetErrorId(
                new IOException("Cannot determine whether the file is read only,"
                                + $" the full file name \"{FullName}\" is invalid."),
                "BriviNex.{34BB9180}");
        }
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    public IWritableFileInfo CopyTo(string destinationFilePathAndName, bool overwrite)
    {
        // A null destination surfaces as an argument error before the IOException.
        Always.RequiresNotNull(destinationFilePathAndName);
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot copy file,"
                            + $" the full file name \"{FullName}\" is invalid."),
            "BriviNex.{FDAD21B1}");
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    public Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess)
    {
        // Both fileMode and fileAccess are ignored; every call throws.
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot create write stream,"
                            + $" the full file name \"{FullName}\" is invalid."),
            "BriviNex.{AC009A00}");
    }

    /// <summary>
    /// Quietly does nothing.
    /// </summary>
    public void Delete()
    {
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    public void MoveTo(string destinationFilePathAndName, bool overwrite)
    {
        Always.RequiresNotNull(destinationFilePathAndName);
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot move file,"
                            + $" the full file name \"{FullName}\" is invalid."),
            "BriviNex.{D93DEFD2}");
    }
}
