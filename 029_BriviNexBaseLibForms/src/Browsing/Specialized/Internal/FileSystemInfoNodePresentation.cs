/*
 * Presents FileSystemInfo nodes in the browse form. Display names come from the item's Name, with
 * the extension optionally stripped for files. Info text is RTF obtained from a content facet that
 * ContentFacetProvider resolves and PresentationScheme renders. The node icon is the single GUID
 * from GetNodeIconGuid. Most other INodePresentation members return null, false or an empty
 * sequence. The class also holds two icon-GUID dictionaries and a lock object, and its nested
 * IconRecord lets icons be compared by their serialized bytes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// Encapsulates presentation of nodes of <see cref="FileSystemBrowseSupport"/>.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
// ncrunch: no coverage start
public partial class FileSystemInfoNodePresentation : INodePresentation
{
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public FileSystemInfoNodePresentation()
    {
        // Both objects are created here so that the non-null invariants hold from construction.
        // ShowExtensions starts true, so names appear exactly as stored until a caller turns it
        // off.
        ContentFacetProvider = new AttributedFacetProvider<IContent>();
        PresentationScheme = new PresentationScheme();
        ShowExtensions = true;
    }

    /// <summary>
    /// Gets or sets the <see cref="IFacetProvider{T}"/> of content facets that nodes provide.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public IFacetProvider<IContent> ContentFacetProvider
    {
        [return: NotNull]
        get
        {
            // The result cannot be null: the constructor assigns the field and the setter rejects
            // null.
            ContractUtils.EnsuresNotNullResult<IFacetProvider<IContent>>();

            return _contentFacetProvider;
        }
        set
        {
            // Rejecting null here is what lets GetInfoText call the provider without checking it
            // first.
            ContractUtils.RequiresNotNull(value, nameof(value));
            _contentFacetProvider = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private IFacetProvider<IContent> _contentFacetProvider;

    /// <summary>
    /// Gets or sets presentation objects.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public PresentationScheme PresentationScheme
    {
        [return: NotNull]
        get
        {
            ContractUtils.EnsuresNotNullResult<PresentationScheme>();

            return _presentationScheme;
        }
        set
        {
            // Same guard as ContentFacetProvider; GetInfoText passes this scheme straight to
            // GetMedia.
            ContractUtils.RequiresNotNull(value, nameof(value));
            _presentationScheme = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private PresentationScheme _presentationScheme;

    /// <summary>
    /// Specifies whether to show the extensions in display names.
    /// </summary>
    /// <seealso cref="INodePresentation.GetDisplayName"/>
    public bool ShowExtensions { get; set; }

    /// <summary>
    /// Dictionary with full file names as keys of file icons.
    /// </summary>
    [NotNull]
    private readonly Dictionary<string, Guid> _fullNameIconGuidDictionary = new Dictionary<string, Guid>();

    /// <summary>
    /// Dictionary with icon records as keys of file icons.
    /// </summary>
    [NotNull]
    private readonly BiDictionary<IconRecord, Guid> _iconRecordIconGuidBiDictionary =
        new BiDictionary<IconRecord, Guid>();

    /// <summary>
    /// Object which is used to serialize access to _iconRecordIconGuidBiDictionary.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new object();

    /// <summary>
    /// Wraps an Icon together with a serialized copy of it. Two records built from different Icon
    /// objects with identical image bytes then compare equal and hash alike, so a record can serve
    /// as a key in the BiDictionary.
    /// </summary>
    private sealed class IconRecord
    {
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Icon _icon;
        [CanBeNull]
        private Stream _iconStream;

        public IconRecord([CanBeNull] Icon icon)
        {
            Icon = icon;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [CanBeNull]
        private static MemoryStream ToMemoryStream([CanBeNull] Icon icon)
        {
            // A null icon yields a null stream, which GetHashCode turns into a hash of 0.
            if (icon == null)
                return null;
            var memoryStream = new MemoryStream();
            // The bytes written here are the only thing Equals and GetHashCode look at.
            icon.Save(memoryStream);
            return memoryStream;
        }

        [CanBeNull]
        public Icon Icon
        {
            get { return _icon; }
            // The stream is rebuilt on every assignment so the bytes always match the current
            // icon. Only the constructor assigns it.
            private set
            {
                _icon = value;
                _iconStream = ToMemoryStream(_icon);
            }
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required before the cast to the private overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((IconRecord)obj);
        }

        public override int GetHashCode()
        {
            // Equal records have equal bytes and therefore equal hashes, which keeps this
            // consistent with Equals.
            var result = 0;
            if (_iconStream != null)
            {
                result ^= _iconStream.HashCodeOfBytes();
            }
            return result;
        }

        private bool Equals([NotNull] IconRecord other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Equality rests on the serialized bytes alone, never on the Icon reference.
            return _iconStream.BytesEqual(other._iconStream);
        }
    }

    #region INodePresentation Members

    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        // Creating nodes is not supported: the out value is null and the result is false.
        nodeCreated = null;
        return false;
    }

    public bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    /// <inheritdoc />
    public string GetContent(object node, Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
        IBrowsePresentationHost browsePresentationHost)
    {
        return Enumerable.Empty<ToolStripItem>();
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        // The direct cast throws for anything that is not a FileSystemInfo. Directories always
        // keep their full name. For example, with ShowExtensions false, "report.txt" becomes
        // "report", while a directory named "my.folder" stays "my.folder".
        var fileSystemInfo = (FileSystemInfo)node;
        var name = fileSystemInfo.Name;
        var result = ShowExtensions || (fileSystemInfo.Attributes & FileAttributes.Directory) != 0
            ? name : Path.GetFileNameWithoutExtension(name);
        return result;
    }

    public virtual string GetTypeName(Type type)
    {
        return null;
    }

    #region GetInfoText()
    public virtual string GetInfoText(object node)
    {
        // Unlike GetDisplayName, this uses "as", so a node of another type yields null instead of
        // throwing.
        var fileSystemInfo = node as FileSystemInfo;
        if (fileSystemInfo != null)
        {
            // The facet is requested under a fixed GUID; when the provider returns none, the
            // method falls through to null.
            IContent contentFacet = ContentFacetProvider.GetObjectFacet(fileSystemInfo, System.Guid.Parse("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"));
            if (contentFacet != null)
            {
                // The media is requested as "application/rtf", and the result is cast to string,
                // so it must be a string or null.
                var result = (string)contentFacet.GetMedia("application/rtf", PresentationScheme);
                return result;
            }
        }
        return null;
    }
    #endregion

    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        // Wrapped as a one-element sequence even when the GUID is null.
        var guid = GetNodeIconGuid(node);

        return EnumerableUtilities.One<Guid?>(guid);
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Leaves nodeStyle untouched and reports false for every node.
        return false;
    }

    public void NodeCreated(object node)
    {
    }

    public void NodeEdited(object node)
    {
    }
    #endregion

    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // These conditions match the constructor and the field initializers, and the NotNull
        // setters preserve them.
        System.Diagnostics.Contracts.Contract.Invariant(_contentFacetProvider != null);
        System.Diagnostics.Contracts.Contract.Invariant(_fullNameIconGuidDictionary != null);
        System.Diagnostics.Contracts.Contract.Invariant(_iconRecordIconGuidBiDictionary != null);
        System.Diagnostics.Contracts.Contract.Invariant(_presentationScheme != null);
        System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
    }
}

// ncrunch: no coverage end

}
