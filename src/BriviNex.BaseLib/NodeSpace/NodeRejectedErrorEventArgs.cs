using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.NodeSpace
{

/// <summary>
/// Provides data about a node that has been rejected, and the reason for the rejection.
/// </summary>
[CLSCompliant(true), ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Provides data about a node that has been rejected, and the reason for the rejection.")]
[DisplayName("Node Rejected Error Event Arguments")]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
public class NodeRejectedErrorEventArgs : FailureEventArgs
{
    #region Construction

    /// <summary>Constructor.</summary>
    /// <param name="node">The node associated with this node event.</param>
    /// <param name="exception">The exception.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="exception" /> is a null reference.</exception>
    public NodeRejectedErrorEventArgs([NotNull] NodeFrontEnd node, [NotNull] Exception exception)
        : base(Always.PassThroughNonNull(exception, nameof(exception)))
    {
        // node is checked after the base constructor, so a null exception is reported before a
        // null node.
        Always.RequiresNotNull(node, nameof(node));
        Node = node;
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="nodeRejectedErrorEventArgs">A source to copy from.</param>
    public NodeRejectedErrorEventArgs([NotNull] NodeRejectedErrorEventArgs nodeRejectedErrorEventArgs)
        : base(Always.PassThroughNonNull(nodeRejectedErrorEventArgs, nameof(nodeRejectedErrorEventArgs)))
    {
        // The copy shares the same node instance rather than cloning it, which keeps Equals true
        // between copy and source.
        Node = nodeRejectedErrorEventArgs.Node;
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether the two specified objects are equal.
    /// </summary>
    public static bool operator ==([CanBeNull] NodeRejectedErrorEventArgs left, [CanBeNull] NodeRejectedErrorEventArgs right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the two specified objects are non-equal.
    /// </summary>
    public static bool operator !=([CanBeNull] NodeRejectedErrorEventArgs left, [CanBeNull] NodeRejectedErrorEventArgs right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Properties

    /// <summary>Contains the rejected node.</summary>
    [NotNull]
    [Description("Contains the rejected node.")]
    [DisplayName("Node")]
    public NodeFrontEnd Node { get; }

    #endregion

    #region Overridden methods

    /// <summary>Determines whether the specified object is equal to the current instance.</summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((NodeRejectedErrorEventArgs)obj);
    }

    /// <summary>Serves as a hash function for a particular type.</summary>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>Clones this instance.</summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Determines whether the specified <see cref="NodeRejectedErrorEventArgs" /> is equal to the current <see cref="NodeRejectedErrorEventArgs" />. Determines
    /// whether two objects of the same run-time type are equal.
    /// </summary>
    /// <exception cref="ArgumentNullException">The <paramref name="other" /> parameter is a null reference.</exception>
    protected bool Equals([NotNull] NodeRejectedErrorEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Nodes are compared by reference, so two event args for distinct but equal nodes are not
        // equal.
        return
            base.Equals(other) &&
            ReferenceEquals(Node, other.Node);
    }

    #endregion

    #region Private methods

    [NotNull]
    private NodeRejectedErrorEventArgs DeepClone()
    {
        return new NodeRejectedErrorEventArgs(this);
    }
    #endregion
}

}
