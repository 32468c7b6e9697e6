using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// UA component that an application embeds into OPC-UA-server functionality.
/// Contains an OPC-UA address space, which exposes OPC-UA nodes and variables.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[DisplayName("OPC-UA Server Component")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.75.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
[ToolboxItem(false)]
public class UAServerComponent : Widget, BriviNex.BaseLib.IValueEquatable
{
    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public UAServerComponent()
    {
        // Construct guarantees Root is non-null before any property such as Nodes is read.
        Construct();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="serverComponent">Source object to be copied.</param>
    public UAServerComponent([NotNull] UAServerComponent serverComponent)
        : base(Always.PassThroughNonNull(serverComponent, nameof(serverComponent)))
    {
        // Construct builds a fresh root, and the cloned root then replaces it.
        Construct();
        // The back end is shared with the source by reference rather than duplicated; the field is
        // set directly, so no change handler fires and the cloned root gets no back end attached.
        _componentBackEnd = serverComponent.ComponentBackEnd;
        _componentBackEndShared = _componentBackEnd != null;
        // The address space is deep-copied, so edits to the copy's nodes do not affect the source.
        _root = serverComponent.Root.TypedClone();
    }

    /// <summary>
    /// Constructor with a container, for support of the <see cref="T:System.ComponentModel.Design.IDesigner"/> architecture.
    /// </summary>
    /// <param name="container">The container, for support of the <see cref="T:System.ComponentModel.Design.IDesigner"/> architecture.</param>
    public UAServerComponent([NotNull] IContainer container)
    {
        Always.RequiresNotNull(container, nameof(container));

        Construct();

        // Added to the container only after the root exists, so a failed construction never leaves
        // the component registered.
        container.Add(this);
    }
    #endregion

    #region Public properties
    /// <summary>
    /// The OPC-UA address space nodes, starting from the root level.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Nodes")]
    [Description("The OPC-UA address space nodes, starting from the root level.")]
    [Editor("BriviNex.EasyOpc.UA.Forms.Design.UANodeCollectionEditor, BriviNex.EasyOpcForms, Version=5.80.75.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ElementsNotNull]
    [NotNull]
    public BriviNex.BaseLib.NodeSpace.NodeCollection Nodes => Root.Nodes;

    /// <summary>
    /// The OPC-UA component back-end serving this component.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The OPC-UA component back-end serving this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [PropertyBehavior(true)]
    public IUAComponentBackEnd ComponentBackEnd
    {
        get => _componentBackEnd;
        set
        {
            // The old value is captured first so the change handler can dispose it after the swap.
            var oldValue = _componentBackEnd;
            _componentBackEnd = value;
            // Reassigning the same instance is a no-op, so a live back end is not disposed and
            // reattached.
            if (!ReferenceEquals(_componentBackEnd, oldValue))
            {
                OnComponentBackEndChange(oldValue);
            }
        }
    }

    /// <summary>
    /// The root of the OPC-UA address space, as a node of that address space.
    /// Useful e.g. for scripting, if you want to write directly to the property <see cref="P:BriviNex.BaseLib.NodeSpace.BranchFrontEnd.Nodes" />.
    /// </summary>
    [Browsable(false)]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UAServerRoot Root
    {
        [Pure]
        get => _root;
        // Rejects null, which keeps the invariant that Root is never null.
        private set => _root = Check.PassThroughNonNull(value, nameof(value));
    }
    #endregion

    #region ICloneable implementation
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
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
        // Requires the exact same runtime type; a subclass instance never compares equal.
        if (other.GetType() != GetType())
            return false;

        return ValueEquals((UAServerComponent)other);
    }
    #endregion

    #region Disposal
    /// <summary>
    /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">Whether to release both managed and unmanaged resources (<see langword="true" />) or just unmanaged resources (<see langword="false" />).</param>
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // Setting null through the property disposes the current back end unless it is shared
            // with a copy source, and detaches it from the root node.
            ComponentBackEnd = null;
            _disposed = true;
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Factory methods
    [NotNull]
    protected virtual UAServerRoot CreateRoot() => new();
    #endregion

    #region Value Equality, protected
    /// <summary>
    /// Determines whether the specified object has the same value as the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>True if <paramref name="other" /> has the same value.</returns>
    protected bool ValueEquals([NotNull] UAServerComponent other)
    {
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

    #region Private methods

    private void Construct()
    {
        UAServerRoot? root = null;
        try
        {
            // The root is held in a local so that it can be disposed if assignment fails, rather
            // than leaked.
            root = CreateRoot();
            Root = root;
        }
        catch (Exception)
        {
            root?.Dispose();
            // The original exception is rethrown unchanged after cleanup.
            throw;
        }
    }
    #endregion

    #region Deep cloning
    [NotNull]
    private UAServerComponent DeepClone()
    {
        return new UAServerComponent(this);
    }
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion

    #region Private event handlers
    private void OnComponentBackEndChange([CanBeNull] IUAComponentBackEnd oldValue)
    {
        // An outgoing back end owned by this component is disposed on replacement, so it must not
        // be reused after a swap; one shared from a copy source is left to that source.
        if (!_componentBackEndShared)
        {
            oldValue?.Dispose();
        }
        _componentBackEndShared = false;

        IUAFolderBackEnd? rootBackEnd = null;
        if (ComponentBackEnd != null)
        {
            rootBackEnd = ComponentBackEnd.RootBackEnd;
        }

        // With no back end, the root's branch back end is cleared to null, so the root is never
        // left pointing at a disposed back end.
        Root.BranchBackEnd = rootBackEnd;
    }

    private bool ShouldSerializeNodes()
    {
        // The designer serializes Nodes only when the collection holds at least one node.
        return Nodes.Count != 0;
    }
    #endregion

    #region Private fields
    private bool _disposed;
    private bool _componentBackEndShared;
    [NotNull]
    private UAServerRoot _root;
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IUAComponentBackEnd _componentBackEnd;
    #endregion
}
