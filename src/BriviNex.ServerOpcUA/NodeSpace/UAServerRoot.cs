using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.UA.NodeSpace
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An OPC Unified Architecture server root.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable, ComVisible(false), Designable, DisplayName("OPC-UA Server Root"), ExceptionContractAnnotation(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

public class UAServerRoot : UAFolder
{
    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name"> The name. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    internal UAServerRoot([NotNull] string name)
        : base(Check.PassThroughNonNull(name, nameof(name)))
    {
        // A root defaults to inheriting permissions from the namespace, since it has no parent
        // node to inherit from; the DefaultValue on the property below must stay in step with
        // this.
        PermissionsInheritanceType = UAPermissionsInheritanceType.Namespace;
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Copy constructor, used to provide polymorphic cloning (from Clone method).
    /// </summary>
    /// <param name="serverRoot"> The server root to be cloned. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    internal UAServerRoot([NotNull] UAServerRoot serverRoot)
        : base(Check.PassThroughNonNull(serverRoot, nameof(serverRoot)))
    {
    }

    #endregion

    #region Equality membership

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Value equality operator.
    /// </summary>
    /// <param name="left"> The first node to compare, or null. </param>
    /// <param name="right"> The second node to compare, or null. </param>
    /// <returns>
    /// true if the parameters have the same value, false if they have different values or if either or both of them
    /// are null.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAServerRoot left, [CanBeNull] UAServerRoot right)
    {
        // Routes to the static object.Equals, which handles nulls and then calls the virtual
        // Equals(object) override below.
        return Equals(left, right);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Value inequality operator.
    /// </summary>
    /// <param name="left"> The first node to compare, or null. </param>
    /// <param name="right"> The second node to compare, or null. </param>
    /// <returns>
    /// false if the parameters have the same value, true if they have different values or if either or both of them are
    /// null.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAServerRoot left, [CanBeNull] UAServerRoot right)
    {
        // Negation of the same static Equals, so the two operators always agree.
        return !Equals(left, right);
    }

    #endregion

    #region Node related members

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a value indicating whether this object is a root.
    /// </summary>
    /// <value>
    /// true if this object is a root, false if not.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override bool IsRoot => true;


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value> The name. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override string Name
    {
        get => base.Name;
        // The setter never assigns: it only accepts the current name again, and any other value,
        // or null, fails the precondition.
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            // Passing the current name is allowed and does nothing, so code that writes back an
            // unchanged name does not throw.
            Always.Requires(value == Name, "The name of an OPC Unified Architecture root node cannot be changed.");
        }
    }

    #endregion

    #region Server node related members

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the node kind.
    /// </summary>
    /// <value> The node kind. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Category("Classification"), Description("Determines whether the node is a data"
        + " variable, folder, or a root."),
        DisplayName("Node Kind"),
        DefaultValue(UAServerNodeKind.Root)]
    public override UAServerNodeKind NodeKind => UAServerNodeKind.Root;

    #endregion

    #region Reflection Hide

    /// <summary>
    /// Redeclared only to attach a Namespace default and hide it from the debugger; both accessors
    /// go straight to the base property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(UAPermissionsInheritanceType.Namespace)]
    [PropertyBehavior(true)]
    public new UAPermissionsInheritanceType PermissionsInheritanceType
    {
        [ThrowsNothing]
        get => base.PermissionsInheritanceType;
        [ThrowsNothing]
        set => base.PermissionsInheritanceType = value;
    }

    #endregion

    #region Equality membership

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a value indicating whether this object is equal to a specified object.
    /// </summary>
    /// <param name="obj"> Another object to compare to. </param>
    /// <returns>
    /// true if this object is equal to the specified object, false if it is not.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override bool Equals(object obj)
    {
        // Checks run cheapest first: null, then identity, then exact runtime type, so a subclass
        // instance never equals a plain root.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        // The cast cannot fail, because the runtime types were just compared as equal.
        return Equals((UAServerRoot) obj);
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a hash code of this object (a static number to be used in hashing algorithms and data structures such as
    /// a hash tables).
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note that the hash code does not need to be unique (in fact, there are many hash collisions in UA address
    /// space).
    /// </para>
    /// </remarks>
    /// <returns>
    /// The hash code.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override int GetHashCode()
    {
        // Left as the base hash, because Equals defers to the base as well, so equal roots keep
        // equal hash codes.
        return base.GetHashCode();
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Value equality membership.
    /// </summary>
    /// <exception cref="ArgumentNullException"> Thrown when one or more required arguments are null. </exception>
    /// <param name="other"> The other node server root. </param>
    /// <returns>
    /// true if the parameters have the same value, false if they have different values or if either or both of them
    /// are null.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAServerRoot other)
    {
        // Callers from Equals(object) have already excluded null; this check covers direct calls
        // from subclasses.
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other);
    }

    #endregion

    #region ICloneable

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Polymorphic deep clone operation. Returns a deep copy of itself.
    /// </summary>
    /// <returns>
    /// The polymorphic clone of this object.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override object Clone()
    {
        // Goes through the copy constructor, so whatever the base copy constructor copies is what
        // the clone gets.
        return DeepClone();
    }

    #endregion

    #region Implementation Mirror

    /// <summary>
    /// Null whenever the node has no back-end yet. The cast throws if a back-end of another kind is
    /// attached.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal override IUAGenericServerModel ParentGenericServerModel =>
        ((UAServerRootBackEnd)NodeBackEnd)?.ParentGenericServerModel;

    #endregion

    #region Non-public members

    #region Cloning

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Performs deep cloning.
    /// </summary>
    /// <returns>
    /// A copy of this UAServerRoot instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull, ThrowsNothing]
    private UAServerRoot DeepClone()
    {
        return new UAServerRoot(this);
    }

    #endregion

    #endregion
}

}
