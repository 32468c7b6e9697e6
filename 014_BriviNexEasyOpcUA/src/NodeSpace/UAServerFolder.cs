using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// UA server folder node.
/// </summary>
[Serializable]
[ComVisible(false)]
[DisplayName("OPC-UA Server Folder")]
[TypeConverter(typeof(UAServerFolderConverter))]
[ToolboxItem(false)]
public class UAServerFolder : UAFolderFrontEnd
{
    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public UAServerFolder()
    : this("")
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="serverRoot">Source object to be copied.</param>
    public UAServerFolder([NotNull] UAServerFolder serverRoot)
        : base(Always.PassThroughNonNull(serverRoot, nameof(serverRoot)))
    {
    }

    /// <summary>
    /// Constructor with initial name.
    /// </summary>
    /// <param name="name">The node name.</param>
    public UAServerFolder([NotNull] string name)
        : base(Always.PassThroughNonNull(name, nameof(name)))
    {
    }
    #endregion

    #region ICloneable implementation
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // Returns a UAServerFolder, so clones keep the derived type and its type converter.
        return DeepClone();
    }
    #endregion

    #region Value Equality
    /// <summary>
    /// Determines whether the specified object has the same value as the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>True if <paramref name="other" /> has the same value.</returns>
    public bool ValueEquals(object other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // A strict type match means a plain UAFolderFrontEnd with the same content does not equal
        // this folder.
        if (other.GetType() != GetType())
            return false;

        // The cast is valid because the runtime types were just checked to be identical.
        return ValueEquals((UAServerFolder)other);
    }

    /// <summary>
    /// Determines whether the specified object has the same value as the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>True if <paramref name="other" /> has the same value.</returns>
    protected bool ValueEquals([NotNull] UAServerFolder other)
    {
        // Throws on null rather than returning false; only the public overload tolerates null.
        Always.RequiresNotNull(other, nameof(other));

        // Everything after this line can assume 'other' is not a null reference
        if (ReferenceEquals(other, this))
            return true;

        // We take it for granted that the current object and the other type are of the same type,
        //  as we don't support inheritance within this class hierarchy

        // Go up using base notation
        return base.ValueEquals(other);
    }
    #endregion

    #region Deep cloning
    [NotNull]
    private UAServerFolder DeepClone()
    {
        // Equivalent to the copy constructor; the copy holds only what the base class copies.
        return new UAServerFolder(this);
    }
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
