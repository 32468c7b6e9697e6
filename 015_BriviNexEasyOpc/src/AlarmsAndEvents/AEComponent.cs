using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// A main OPC-AE component to use in your application. It encapsulates several OPC-AE servers to operate with.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TestOption("UnequalTest", false)]
[ToolboxItem(false)]
public class AEComponent : Widget
{
    /// <summary>
    /// This field is null when no back-end is attached, and it is null again after Dispose.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IAEComponentBackEnd _componentBackEnd;

    /// <summary>
    /// This flag makes the back-end release in Dispose run only once, even when Dispose is called
    /// several times.
    /// </summary>
    private bool _disposed;

    //// ==================================================================================================
    //// EQUALITY MEMBERS ON PUBLIC PROPERTIES
    //// ==================================================================================================

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] AEComponent left, [CanBeNull] AEComponent right)
    {
        // Two null references compare equal. Instances of the same type compare equal whatever
        // their state, because Equals(AEComponent) always returns true.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two objects represent the same value.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns>true if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] AEComponent left, [CanBeNull] AEComponent right)
    {
        return !Equals(left, right);
    }

    #region Properties
    /// <summary>
    /// The OPC-A&amp;E component back-end serving this component.
    /// </summary>
    [Browsable(false)]
    [Description("The OPC-A&amp;E component back-end serving this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IAEComponentBackEnd ComponentBackEnd
    {
        get { return _componentBackEnd; }
        set
        {
            // The old value is kept so that it can be disposed after the field already holds the
            // new one.
            var oldValue = _componentBackEnd;
            _componentBackEnd = value;
            // A reference check, not Equals, so that assigning the same instance again does not
            // dispose the back-end still in use.
            if (!ReferenceEquals(_componentBackEnd, oldValue)) {
                OnComponentBackEndChange(oldValue);
            }
        }
    }

    //// ------------------------------------------------------------------------------------------
    //// Nodes
    //// ------------------------------------------------------------------------------------------

    /// <summary>
    /// The OPC-A&amp;E address space nodes, starting from the root level.
    /// </summary>
    /// <value>
    /// Default value: empty collection
    /// </value>
    [Description("The OPC-A&amp;E address space nodes, starting from the root level.")]
    [NotNull]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public NodeCollection Nodes
    {
        get
        {
            // Never null, because the class invariant keeps Root non-null.
            Contract.Ensures(Contract.Result<NodeCollection>() != null);
            // The component exposes no node list of its own; adding to this collection adds to the
            // root node's children.
            return Root.Nodes;
        }
    }

    /// <summary>
    /// Determines whether <see cref="Node.Nodes"/> collection should be serialized
    /// (in order to use default value).
    /// </summary>
    /// <returns>true, if property have a value different from default; otherwise, false.</returns>
    protected bool ShouldSerializeNodes()
    {
        // An empty collection counts as the default, so the designer writes no Nodes content for
        // it.
        return Nodes.Count != 0;
    }

    //// ------------------------------------------------------------------------------------------
    //// Root
    //// ------------------------------------------------------------------------------------------

    /// <summary>
    /// The root node of the OPC-A&amp;E address space nodes.
    /// </summary>
    /// <remarks>
    /// <para><see cref="Root"/> is the root node itself. Examples of nodes in this sense, are &quot;Sensors&quot;,
    /// &quot;Sensors.Flow&quot;, and &quot;Sensors.Flow.Pipe257-56&quot;, assuming the hierarchical model is used.
    /// This is different from the OPC concept of &quot;root level&quot; that some OPC-AE servers use, which would
    /// using the same example be most probably a node named &quot;MyServer.MyComputer&quot; (or something like that)
    /// that contains a node named &quot;Sensors&quot;.</para>
    /// </remarks>
    /// <value>
    /// The property value is never <b>null</b>. Default value: a new object instance
    /// created with a default constructor.
    /// </value>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public AEServerArea Root { get; private set; }

    #endregion

    #region Overrides of Component

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="Component"/> and optionally releases the
    /// managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources;
    /// false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        // Only the first call detaches and disposes the back-end. Setting the property to null
        // goes through OnComponentBackEndChange, which disposes the old value and clears the
        // root's back-end.
        if (!_disposed) {
            ComponentBackEnd = null;
            _disposed = true;
        }
        // The base is called on every call, whether or not this component was already disposed.
        base.Dispose(disposing);
    }

    #endregion

    #region CreateRoot and Construct
    /// <summary>
    /// Factory function that creates a node implementing the root of the address space node hierarchy.
    /// </summary>
    /// <returns>A new instance of root node.</returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [NotNull]
    protected virtual AEServerRoot CreateRoot()
    {
        // An override must never return null, because Construct assigns the result straight to
        // Root.
        Contract.Ensures(Contract.Result<AEServerRoot>() != null);
        var result = new AEServerRoot();
        return result;
    }

    /// <summary>
    /// The root is disposed here only when construction fails. On success Root keeps the root alive
    /// for the component's lifetime.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private void Construct()
    {
        // Declared outside the try block so that the catch block can see whether creation got as
        // far as producing an instance.
        AEServerRoot root = null;
        try {
            root = CreateRoot();
            Root = root;
        }
        catch (Exception)
        {
            // The instance is null if CreateRoot itself threw. It is non-null if the assignment to
            // Root failed afterwards.
            if (root != null)
            {
                root.Dispose();
            }
            // A bare throw rethrows the original exception with its stack trace after the cleanup.
            throw;
        }
        Contract.Assert(Root != null);
    }
    #endregion

    //// ==================================================================================================
    //// EQUALITY MEMBERS ON ENTIRE OBJECT (LIMITED)
    //// ==================================================================================================
    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    protected bool Equals([NotNull] AEComponent other)
    {
        // Every pair of components of the same runtime type is treated as equal, so comparing them
        // is in effect a type comparison.
        Contract.Requires<ArgumentNullException>(other != null, "other");
        return true;
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// If the object is of a wrong type, the result is undefined.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    /// true if the specified <see cref="System.Object"/> is equal to this instance; otherwise, false.
    /// </returns>
    protected override bool Equals2(object obj)
    {
        // This follows the same order as the node classes: null, then same reference, then exact
        // runtime type.
        if (obj == null)
        {
            return false;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        if (obj.GetType() != GetType())
        {
            return false;
        }

// ReSharper disable once AssignNullToNotNullAttribute
        return Equals((AEComponent) obj);
    }

    //// ==================================================================================================
    //// PRIVATE ROUTINES
    //// ==================================================================================================

    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnComponentBackEndChange([CanBeNull] IAEComponentBackEnd oldValue)
    {
        // Dispose old value
        if (oldValue != null)
        {
            // The component owns its back-end, so a replaced back-end is disposed and must not be
            // reused by the caller.
            oldValue.Dispose();
        }

        // Root back-end
        IAEAreaBackEnd rootBackEnd = null;
        // With no back-end, the root back-end stays null, which detaches the root from any server.
        if (ComponentBackEnd != null)
        {
            rootBackEnd = ComponentBackEnd.RootBackEnd;
            // A component back-end is expected always to supply a root back-end.
            Contract.Assert(rootBackEnd != null);
        }
        // The root is always updated, so it is never left pointing at the back-end that was just
        // disposed.
        Root.BranchBackEnd = rootBackEnd;
    }

    /// <summary>
    /// The Code Contracts rewriter checks this invariant after every public member, so Root must
    /// stay non-null once the object is constructed.
    /// </summary>
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        Contract.Invariant(Root != null);
    }
}
}
