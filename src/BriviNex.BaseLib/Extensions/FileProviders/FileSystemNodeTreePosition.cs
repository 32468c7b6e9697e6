using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders
{

#region Class FileSystemNodeTreePosition

/// <summary>
/// A position in a tree of file system nodes in the file provider model.
/// </summary>
[Serializable]
[ComVisible(false)]
[DefaultProperty("Name")]
[Description("A position in a tree of file system nodes in the file provider model.")]
[DisplayName("File System Node Tree Position")]
public class FileSystemNodeTreePosition : BrowseTreePosition
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemNodeTreePosition"/> for a directory.
    /// </summary>
    /// <param name="parentPosition">The parent position, or <b>null</b> if this tree position is a tree root position.
    /// </param>
    /// <param name="browseException">The browse exception</param>
    /// <param name="fileProvider">The file provider.</param>
    public FileSystemNodeTreePosition([CanBeNull] FileSystemNodeTreePosition parentPosition,
        [CanBeNull] Exception browseException, [NotNull] IFileProvider fileProvider)
        : base(parentPosition, browseException)
    {
        // This constructor leaves FileInfo and DirectoryContents null. When the position is the
        // tree root, its Kind is None, and otherwise it counts as a file.
        Always.RequiresNotNull(fileProvider, nameof(fileProvider));

        this.FileProvider = fileProvider;
        // The empty path keeps FullPath non-null. Name and ParentPath then fall back to "".
        this.FullPath = "";
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemNodeTreePosition"/> for a directory.
    /// </summary>
    /// <param name="parentPosition">The parent position, or <b>null</b> if this tree position is a tree root position.
    /// </param>
    /// <param name="browseException">The browse exception</param>
    /// <param name="fileProvider">The file provider.</param>
    /// <param name="directoryContents">The directory contents.</param>
    /// <param name="fullPath">The full path to the directory.</param>
    public FileSystemNodeTreePosition([CanBeNull] FileSystemNodeTreePosition parentPosition,
        [CanBeNull] Exception browseException, [CanBeNull] IFileProvider fileProvider,
        [NotNull] IDirectoryContents directoryContents, [NotNull] string fullPath)
        : base(parentPosition, browseException)
    {
        // The provider may be null here, unlike in the first constructor.
        Always.RequiresNotNull(directoryContents, nameof(directoryContents));
        Always.RequiresNotNull(fullPath, nameof(fullPath));

        this.DirectoryContents = directoryContents;
        this.FileProvider = fileProvider;
        this.FullPath = fullPath;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemNodeTreePosition"/> for a directory or file.
    /// </summary>
    /// <param name="parentPosition">The parent position, or <b>null</b> if this tree position is a tree root position.
    /// </param>
    /// <param name="browseException">The browse exception</param>
    /// <param name="fileProvider">The file provider.</param>
    /// <param name="fileInfo">The file info, or <b>null</b> if this tree position is a directory.</param>
    /// <param name="directoryContents">The directory contents, or <b>null</b> if this tree position is a file.</param>
    /// <param name="fullPath">The full path to the file or directory.</param>
    /// <remarks>
    /// Two tree positions are considered equal if all of <see cref="BrowseTreePosition.ParentPosition"/>,
    /// <see cref="DirectoryContents"/>, <see cref="FileInfo"/>, <see cref="FileProvider"/>,
    /// and <see cref="FullPath"/> are equal.
    /// </remarks>
    public FileSystemNodeTreePosition([CanBeNull] FileSystemNodeTreePosition parentPosition,
        [CanBeNull] Exception browseException, [CanBeNull] IFileProvider fileProvider,
        [CanBeNull] IFileInfo fileInfo, [CanBeNull] IDirectoryContents directoryContents, [NotNull] string fullPath)
        : base(parentPosition, browseException)
    {
        // FileInfo and DirectoryContents may both be null or both be set. When both are set,
        // FileInfo decides IsDirectory and IsFile.
        Always.RequiresNotNull(fullPath, nameof(fullPath));

        this.DirectoryContents = directoryContents;
        this.FileInfo = fileInfo;
        this.FileProvider = fileProvider;
        this.FullPath = fullPath;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemNodeTreePosition"/> for a file.
    /// </summary>
    /// <param name="parentPosition">The parent position, or <b>null</b> if this tree position is a tree root position.
    /// </param>
    /// <param name="browseException">The browse exception</param>
    /// <param name="fileProvider">The file provider.</param>
    /// <param name="fileInfo">The file info.</param>
    /// <param name="fullPath">The full path to the file.</param>
    public FileSystemNodeTreePosition([CanBeNull] FileSystemNodeTreePosition parentPosition,
        [CanBeNull] Exception browseException, [CanBeNull] IFileProvider fileProvider,
        [NotNull] IFileInfo fileInfo, [NotNull] string fullPath)
        : base(parentPosition, browseException)
    {
        // FileInfo is required, so IsFile and IsDirectory follow its IsDirectory flag.
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        Always.RequiresNotNull(fullPath, nameof(fullPath));

        this.FileInfo = fileInfo;
        this.FileProvider = fileProvider;
        this.FullPath = fullPath;
    }

    #endregion
    #region Construction - Cloning

    /// <summary>
    /// Initializes a new instance of the <see cref="FileSystemNodeTreePosition"/>
    /// as a copy of another <see cref="FileSystemNodeTreePosition"/>.
    /// </summary>
    /// <param name="fileSystemNodeTreePosition">The object to copy data from.</param>
    public FileSystemNodeTreePosition([NotNull] FileSystemNodeTreePosition fileSystemNodeTreePosition)
        : base(Always.PassThroughNonNull(fileSystemNodeTreePosition, nameof(fileSystemNodeTreePosition)))
    {
        // References are copied, not the objects they point to, so the copy shares its file info,
        // contents and provider with the source and compares equal to it.
        this.DirectoryContents = fileSystemNodeTreePosition.DirectoryContents;
        this.FileInfo = fileSystemNodeTreePosition.FileInfo;
        this.FileProvider = fileSystemNodeTreePosition.FileProvider;
        this.FullPath = fileSystemNodeTreePosition.FullPath;
    }

    #endregion
    #region Serialization (and Cloning)

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to serialize
    /// the <see cref="FileSystemNodeTreePosition"/>.</param>
    /// <param name="context">A <see cref="StreamingContext"/> object containing the source and destination
    /// of the serialized stream associated with the <see cref="FileSystemNodeTreePosition"/>.</param>
    protected FileSystemNodeTreePosition([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // These keys come from nameof, while GetObjectData writes string literals. Renaming one of
        // these properties changes the read key but not the written one, and restoring then
        // breaks.
        this.DirectoryContents = info.GetObject<IDirectoryContents>(nameof(DirectoryContents));
        this.FileInfo = info.GetObject<IFileInfo>(nameof(FileInfo));
        this.FileProvider = info.GetObject<IFileProvider>(nameof(FileProvider));
        this.FullPath = info.GetStringNotNull(nameof(FullPath));
    }

    /// <summary>Populates a SerializationInfo with the data needed to serialize the target object.</summary>
    /// <param name="info">The <b>SerializationInfo</b> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <remarks>
    /// This is not only used for serialization proper, but also by the ICloneable implementation.
    /// </remarks>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base data is written first into the same SerializationInfo, so the deserialization
        // constructor's base call can read it back.
        base.GetObjectData(info, context);

        // The runtime objects behind these interface-typed members must themselves be serializable
        // by the formatter in use, or serialization fails. Order does not matter because values
        // are looked up by key.
        info.AddValue("DirectoryContents", this.DirectoryContents);
        info.AddValue("FileInfo", this.FileInfo);
        info.AddValue("FileProvider", this.FileProvider);
        info.AddValue("FullPath", this.FullPath);
    }

    #endregion
    #region Operators

    /// <summary>
    /// The equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if values of <paramref name="left"/> and <paramref name="right"/> are equal.</returns>
    public static bool operator ==([CanBeNull] FileSystemNodeTreePosition left,
        [CanBeNull] FileSystemNodeTreePosition right) =>
        Equals(left, right);

    /// <summary>
    /// The inequality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if values of <paramref name="left"/> and <paramref name="right"/> are unequal.</returns>
    public static bool operator !=([CanBeNull] FileSystemNodeTreePosition left,
        [CanBeNull] FileSystemNodeTreePosition right) =>
        !Equals(left, right);

    #endregion
    #region Public Properties

    /// <summary>
    /// The directory contents that this tree position represents.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The directory contents that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 17, ShortName = "Directory Contents")]
    [DisplayName("Directory Contents")]
    public IDirectoryContents DirectoryContents { get; }

    /// <summary>
    /// The directory contents (IDirectoryContents2) that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The directory contents (IDirectoryContents2) that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 18, ShortName = "Directory Contents 2")]
    [DisplayName("Directory Contents 2")]
    public IDirectoryContents2 DirectoryContents2 => this.DirectoryContents as IDirectoryContents2;

    /// <summary>
    /// The file info that this tree position represents.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The file info that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 14, ShortName = "File Info")]
    [DisplayName("File Info")]
    public IFileInfo FileInfo { get; }

    /// <summary>
    /// The file info (IFileInfo2) that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The file info (IFileInfo2) that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 15, ShortName = "File Info 2")]
    [DisplayName("File Info 2")]
    public IFileInfo2 FileInfo2 => this.FileInfo as IFileInfo2;

    /// <summary>
    /// The file provider that this tree position represents.
    /// </summary>

    [CanBeNull]
    [DefaultValue(null)]
    [Description("The file provider that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 11, ShortName = "File Provider")]
    [DisplayName("File Provider")]
    public IFileProvider FileProvider { get; }

    /// <summary>
    /// The file provider (IFileProvider2) that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The file provider (IFileProvider2) that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 12, ShortName = "File Provider 2")]
    [DisplayName("File Provider 2")]
    public IFileProvider2 FileProvider2 => this.FileProvider as IFileProvider2;

    /// <summary>
    /// The full path to the file or directory, including the file or directory name.
    /// </summary>
    [NotNull]
    [DefaultValue("")]
    [Description("The full path to the file or directory, including the file or directory name.")]
    [Display(AutoGenerateField = false, Order = 31, ShortName = "Full Path")]
    [DisplayName("Full Path")]
    public string FullPath { get; }

    /// <summary>
    /// Determines whether this tree position represents a directory.
    /// </summary>
    [Browsable(false)]
    [ColumnDisplay(MaximumWidth = 9, RefinementRank = 2)]
    [DefaultValue(false)]
    [Description("Determines whether this tree position represents a directory.")]
    [Display(AutoGenerateField = false, Order = 35, ShortName = "Is Directory")]
    [DisplayName("Is Directory")]
    public bool IsDirectory
    {
        get
        {
            // When FileInfo is present, it alone decides the kind, and DirectoryContents is
            // ignored. Without it, only a non-null DirectoryContents marks a directory.
            return (this.FileInfo != null ? this.FileInfo.IsDirectory : this.DirectoryContents != null);
        }
    }

    /// <summary>
    /// Determines whether this tree position represents a file.
    /// </summary>
    [Browsable(false)]
    [ColumnDisplay(MaximumWidth = 5, RefinementRank = 2)]
    [DefaultValue(false)]
    [Description("Determines whether this tree position represents a file.")]
    [Display(AutoGenerateField = false, Order = 34, ShortName = "Is File")]
    [DisplayName("Is File")]
    public bool IsFile
    {
        get
        {
            // Without FileInfo and DirectoryContents, a position counts as a file unless
            // IsTreeRoot is true. IsFile and IsDirectory are never both true, so Kind never has to
            // break a tie.
            return (this.FileInfo != null ?
                !this.FileInfo.IsDirectory : (this.DirectoryContents == null && !this.IsTreeRoot));
        }
    }

    /// <summary>
    /// Determines whether the file is read only.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 5)]
    [DefaultValue(null)]
    [Description("Determines whether the file is read only.")]
    [Display(AutoGenerateField = true, Order = 50, ShortName = "Is Read Only")]
    [DisplayName("Is Read Only")]
    public bool? IsReadOnly
    {
        get
        {
            // This is null both when FileInfo is null and when it does not implement
            // IWritableFileInfo.
            return this.WritableFileInfo?.IsReadOnly;
        }
    }

    /// <summary>
    /// The kind of node in file system traversal that this tree position represents.
    /// </summary>
    [DefaultValue(FileSystemNodeKind.None)]
    [Description("The kind of node in file system traversal that this tree position represents.")]
    [Display(AutoGenerateField = true, Order = 36, ShortName = "Kind")]
    [DisplayName("Kind")]
    public FileSystemNodeKind Kind
    {
        get
        {
            // A tree root with neither FileInfo nor DirectoryContents falls through both checks
            // and yields None.
            if (this.IsFile)
                return FileSystemNodeKind.File;
            if (this.IsDirectory)
                return FileSystemNodeKind.Directory;
            return FileSystemNodeKind.None;
        }
    }

    /// <summary>
    /// Gets when the file or directory was last modified (in UTC).
    /// </summary>
    [Browsable(false)]
    [ColumnDisplay(MaximumWidth = 22, RefinementRank = 2)]
    [DefaultValue(null)]
    [Description("Gets when the file or directory was last modified (in UTC).")]
    [Display(AutoGenerateField = false, Order = 38, ShortName = "Last Modified")]
    [DisplayName("Last Modified")]
    public DateTimeOffset? LastModified
    {
        get
        {
            // A directory known only through DirectoryContents has no FileInfo, so it has no time
            // here.
            if (this.FileInfo == null)
                return null;

            DateTimeOffset lastModified = this.FileInfo.SafeGetLastModified();

            // Times not later than MinimumFileTime are treated as unknown and reported as null,
            // not as a real date.
            return (lastModified > DateTimeOffsetUtilities.MinimumFileTime ?
                new DateTimeOffset?(lastModified) : null);
        }
    }

    /// <summary>
    /// Gets when the file or directory was last modified (in UTC), represented as a <see cref="DateTime"/> object.
    /// </summary>
    [ColumnDisplay(MaximumWidth = 22, RefinementRank = 2)]
    [DefaultValue(null)]
    [Description("Gets when the file or directory was last modified (in UTC), represented as a DateTime object.")]
    [Display(AutoGenerateField = false, Order = 39, ShortName = "Last Modified Date&Time")]
    [DisplayName("Last Modified Date&Time")]
    public DateTime? LastModifiedDateTime
    {
        get
        {
            DateTimeOffset? lastModified = this.LastModified;
            // UtcDateTime yields a DateTime of kind Utc, whatever offset the source value carried.
            return (lastModified != null ? new DateTime?(lastModified.Value.UtcDateTime) : null);
        }
    }

    /// <summary>
    /// Gets when the file or directory was last modified (in local time).
    /// </summary>
    [ColumnDisplay(MaximumWidth = 22)]
    [DefaultValue(null)]
    [Description("Gets when the file or directory was last modified (in local time).")]
    [Display(AutoGenerateField = true, Order = 40, ShortName = "Last Modified Date&Time Local")]
    [DisplayName("Last Modified Date&Time Local")]
    public DateTime? LastModifiedDateTimeLocal
    {
        get
        {
            DateTimeOffset? lastModified = this.LastModified;
            // The conversion uses the machine's time zone at the moment of the call, so the shown
            // value can differ between machines.
            return (lastModified != null ? new DateTime?(lastModified.Value.LocalDateTime) : null);
        }
    }

    /// <summary>
    /// The length of the file in bytes, or -1 for a directory or non-existing files, or when the length
    /// cannot be obtained.
    /// </summary>
    [DefaultValue(null)]
    [Description("The length of the file in bytes, or -1 for a directory or non-existing files, or when the length " +
        "cannot be obtained.")]
    [Display(AutoGenerateField = true, Order = 37, ShortName = "Length")]
    [DisplayName("Length")]
    public long? Length
    {
        get
        {
            // Positions without FileInfo report null, not -1.
            if (this.FileInfo == null)
                return null;

            long length = this.FileInfo.SafeGetLength();

            // A length of -1 becomes null. Any other value, including 0 for an empty file, passes
            // through.
            return (length != -1L ?
                new long?(length) : null);
        }
    }

    /// <summary>
    /// The name of the file or directory, not including any path.
    /// </summary>
    [NotNull]
    [DefaultValue("")]
    [Description("The name of the file or directory, not including any path.")]
    [Display(AutoGenerateField = true, Order = 33, ShortName = "Name")]
    [DisplayName("Name")]
    public string Name
    {
        get
        {
            string name = this.FileInfo?.Name;
            if (name != null)
                return name;
            // FileInfo.Name wins when present. Otherwise the name is taken from FullPath, and ""
            // stands in when the helper gives null, keeping the NotNull promise.
            return PathUtilities.SafeGetFileName(FullPath) ?? "";
        }
    }

    /// <summary>
    /// The full path to the parent of the file or directory.
    /// </summary>
    [Browsable(false)]
    [NotNull]
    [DefaultValue("")]
    [Description("The full path to the parent of the file or directory.")]
    [Display(AutoGenerateField = false, Order = 32, ShortName = "Parent Path")]
    [DisplayName("Parent Path")]
    public string ParentPath
    {
        get
        {
            // "" stands in for a null result, so ParentPath is never null, for example for the
            // root's empty FullPath.
            return PathUtilities.SafeGetDirectoryName(this.FullPath) ?? "";
        }
    }

    /// <summary>
    /// Gets the parent object in the tree.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [Description("Gets the parent object in the tree.")]
    [Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
    [DisplayName("Parent Position")]
    public new FileSystemNodeTreePosition ParentPosition => (FileSystemNodeTreePosition)base.ParentPosition;

    /// <summary>
    /// The writable directory contents that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The writable directory contents that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 19, ShortName = "Writable Directory Contents")]
    [DisplayName("Writable Directory Contents")]
    public IWritableDirectoryContents WritableDirectoryContents => this.DirectoryContents as IWritableDirectoryContents;

    /// <summary>
    /// The writable file info that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The writable file info that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 16, ShortName = "Writable File Info")]
    [DisplayName("Writable File Info")]
    public IWritableFileInfo WritableFileInfo => this.FileInfo as IWritableFileInfo;

    /// <summary>
    /// The writable file provider that this tree position represents.
    /// </summary>
    [Browsable(false)]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The writable file provider that this tree position represents.")]
    [Display(AutoGenerateField = false, Order = 13, ShortName = "Writable File Provider")]
    [DisplayName("Writable File Provider")]
    public IWritableFileProvider WritableFileProvider => this.FileProvider as IWritableFileProvider;

    #endregion
    #region Public Methods (Equality)

    /// <summary>
    /// Overrides <see cref="object.Equals(object)">Object.Equals(Object)</see>.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare this position with.</param>
    /// <returns><b>true</b> if specified object is equal to this position. <b>false</b> otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // A reference match skips the member-by-member comparison.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match is required. An instance of a derived class never equals a base
        // instance, which keeps Equals symmetric in both directions.
        if (obj.GetType() != this.GetType())
            return false;

        // The cast cannot fail, because the runtime types were just matched.
        return Equals((FileSystemNodeTreePosition)obj);
    }

    /// <summary>
    /// Generates the hash code.
    /// </summary>
    /// <returns>Returns the hash code for this position.</returns>
    public override int GetHashCode()
    {
        // Only the base hash and FullPath feed the hash. Equal positions always share both, so the
        // hash stays consistent with Equals even though the three reference-compared members are
        // left out. Multiplication binds tighter than XOR: (base * 397) ^ pathHash. Overflow wraps
        // unless compiled as checked. String hashes are randomized per process, so never persist
        // these values.
        return base.GetHashCode() * 397 ^ this.FullPath.GetHashCode();
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// Overrides <see cref="object.ToString">Object.ToString</see>.
    /// </summary>
    /// <returns>String representation of this <see cref="FileSystemNodeTreePosition"/> object.
    /// </returns>
    public override string ToString()
    {
        // This reads like "File: readme.txt". A root without a name gives "None: ".
        return $"{this.Kind}: {this.Name}";
    }

    /// <summary>
    /// Creates a (deep) clone of the <see cref="FileSystemNodeTreePosition"/> instance.
    /// </summary>
    /// <returns>Cloned <see cref="FileSystemNodeTreePosition"/> instance.</returns>
    public override object Clone()
    {
        // The copy shares member references with this instance, so it compares equal to it.
        return DeepClone();
    }

    #endregion
    #region Protected and Private Methods

    /// <summary>
    /// obj is non-null here by precondition. Equals(object) guarantees this before calling.
    /// </summary>
    protected bool Equals([NotNull] FileSystemNodeTreePosition other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // DirectoryContents, FileInfo and FileProvider are compared by reference. Two positions
        // wrapping distinct but equivalent objects are unequal, and so is a deserialized copy,
        // because deserialization creates new instances. Copies made by the copy constructor share
        // the references and compare equal.
        return base.Equals((BrowseTreePosition)other) &&
            ReferenceEquals(this.DirectoryContents, other.DirectoryContents) &&
            ReferenceEquals(this.FileInfo, other.FileInfo) &&
            ReferenceEquals(this.FileProvider, other.FileProvider) &&
            this.FullPath == other.FullPath;
    }
    /// <summary>
    /// Creates a deep clone of the <see cref="FileSystemNodeTreePosition"/> instance.
    /// </summary>
    /// <returns>Deep-cloned <see cref="FileSystemNodeTreePosition"/> instance.</returns>
    [NotNull]
    FileSystemNodeTreePosition DeepClone()
    {
        return new FileSystemNodeTreePosition(this);
    }

    #endregion
}

#endregion

} //namespace
