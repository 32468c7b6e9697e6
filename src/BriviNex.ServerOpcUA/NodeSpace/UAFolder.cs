using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// An OPC UA server folder node. Contains other folders and data variables.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName("OPC-UA Folder")]
[TypeConverter(typeof(UAFolderConverter))]
[ToolboxItem(false)]
[ExceptionContractAnnotation(true)]
public class UAFolder : UAServerNode
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAFolder"/> class, with an empty name.
    /// </summary>
    [ThrowsNothing]
    public UAFolder()
        : this("")
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAFolder"/> class with the specified name.
    /// </summary>
    /// <param name="name">The name of the folder.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAFolder([NotNull] string name)
        : base(Always.PassThroughNonNull(name, nameof(name)))
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="folder">The folder to copy.</param>
    [Throws(typeof(ArgumentNullException))]
    public UAFolder([NotNull] UAFolder folder)
        : base(Always.PassThroughNonNull(folder, nameof(folder)))
    {
    }

    /// <summary>
    /// Creates a new folder with the specified name, and adds it to the specified parent node.
    /// </summary>
    /// <param name="parentNode">The node that will contain the new folder.</param>
    /// <param name="name">The name of the new folder.</param>
    /// <returns>The folder created.</returns>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static UAFolder CreateIn([NotNull] UAServerNode parentNode, [NotNull] string name)
    {
        Always.RequiresNotNull(parentNode, nameof(parentNode));
        Always.RequiresNotNull(name, nameof(name));

        var folder = new UAFolder(name);
        parentNode.Add(folder);
        return folder;
    }

    #endregion

    #region Server node related members

    /// <summary>
    /// Gets the node kind.
    /// </summary>
    [DefaultValue(UAServerNodeKind.Folder)]
    public override UAServerNodeKind NodeKind => UAServerNodeKind.Folder;

    /// <summary>
    /// A folder contains folders and data variables, as its back-end does.
    /// </summary>
    protected override IReadOnlyList<Type> ValidBranchTypeList { get; } = new[] { typeof(UAFolder), typeof(UADataVariable) };

    #endregion

    #region ICloneable

    /// <summary>
    /// Polymorphic deep clone operation. Returns a deep copy of itself.
    /// </summary>
    public override object Clone()
    {
        return new UAFolder(this);
    }

    #endregion
}
