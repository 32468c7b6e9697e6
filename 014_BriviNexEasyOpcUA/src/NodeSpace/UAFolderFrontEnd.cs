using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// OPC-UA folder node. Cannot be used directly, use derived types for that.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[DisplayName("OPC-UA Folder Front End")]
[Editor("BriviNex.EasyOpc.UA.Forms.Design.IUANodeEditor, BriviNex.EasyOpcForms, Version=5.80.75.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class UAFolderFrontEnd : BranchFrontEnd, IUABranch
{
    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public UAFolderFrontEnd()
    : this("")
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="branchFrontEnd">Source object to be copied.</param>
    public UAFolderFrontEnd([NotNull] UAFolderFrontEnd branchFrontEnd)
        : base(Always.PassThroughNonNull(branchFrontEnd, nameof(branchFrontEnd)))
    {
    }

    /// <summary>
    /// Constructor with initial name.
    /// </summary>
    /// <param name="name">The node name.</param>
    protected UAFolderFrontEnd([NotNull] string name)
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
        // Clone always returns a UAFolderFrontEnd built by the copy constructor.
        return DeepClone();
    }

    #endregion

    #region Public properties
    /// <summary>
    /// Determines whether the node is a variable, folder, or a root.
    /// </summary>
    [DefaultValue(UANodeKind.Folder)]
    [Category("Classification")]
    [Description("Determines whether the node is a variable, folder, or a root.")]
    [DisplayName("Node Kind")]
    public virtual UANodeKind NodeKind
    {
        // Derived kinds override this; the base always reports Folder.
        get => UANodeKind.Folder;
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
        // Order matters: null first, then identity, then an exact runtime type match, so a folder
        // never equals an instance of a subclass.
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (other.GetType() != GetType())
            return false;

        // The cast is valid because the runtime types were just checked to be identical.
        return ValueEquals((UAFolderFrontEnd)other);
    }

    /// <summary>
    /// Determines whether the specified object has the same value as the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>True if <paramref name="other" /> has the same value.</returns>
    protected bool ValueEquals([NotNull] UAFolderFrontEnd other)
    {
        // Throws on null instead of returning false, unlike the public overload.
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
    private UAFolderFrontEnd DeepClone()
    {
        // Only the base copy constructor runs here, so the copy holds whatever state the base
        // class copies.
        return new UAFolderFrontEnd(this);
    }
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
