/*
 * Represents a browseable endpoint as an EndpointDescriptor plus an optional application name,
 * built from a descriptor, from a descriptor and a name, or from a string parsed into a
 * descriptor. The == and != operators go through object.Equals to the overridden Equals, which
 * requires the same runtime type and then calls the protected typed Equals to compare the
 * descriptor and the name. GetHashCode combines the same two values, so equal nodes hash alike.
 * Subclasses may replace either value through the protected setters, but the descriptor must stay
 * non-null, as the contract invariant states.
 */
using ContractInvariantMethod = System.Diagnostics.Contracts.ContractInvariantMethodAttribute;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using CA = BriviNex.BaseLib.Diagnostics.Contracts.ContractAnnotations;
using Contract = System.Diagnostics.Contracts.Contract;
using Pure = System.Diagnostics.Contracts.PureAttribute;

namespace BriviNex.BaseLib.Browsing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

/// <summary>
/// Identifies a service endpoint by its descriptor plus an optional application name; both take
/// part in equality.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[Facet("BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.EndpointBrowseNodeContent, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EndpointBrowseNode : IEndpointBrowseNode
{
/// <summary>
/// Backing field for EndpointDescriptor; hashing, equality and ToString dereference it without a
/// null check.
/// </summary>
private EndpointDescriptor _endpointDescriptor;
/// <summary>
/// Backing field for ApplicationName; null means no name, and a null name equals only another null
/// name.
/// </summary>
private string _applicationName;

#region OPC Discovery

/// <summary>
/// Chains to the two-argument constructor with a null application name, so this node equals only
/// nodes whose name is also null.
/// </summary>
[CA.RequiresNotNull("endpointDescriptor")]
public EndpointBrowseNode([NotNull] EndpointDescriptor endpointDescriptor) :
    this(endpointDescriptor, null)
{
    Contract.Requires<ArgumentNullException>(endpointDescriptor != null);

}

[CA.RequiresNotNull("endpointDescriptor")]
public EndpointBrowseNode([NotNull] EndpointDescriptor endpointDescriptor, [CanBeNull] string applicationName)
{
    Contract.Requires<ArgumentNullException>(endpointDescriptor != null);

    _endpointDescriptor = endpointDescriptor;
    _applicationName = applicationName;
}

/// <summary>
/// Parses the string through EndpointDescriptor; parse failures come from that constructor.
/// </summary>
[CA.RequiresNotNull("endpointDescriptorString")]
[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
public EndpointBrowseNode([NotNull] string endpointDescriptorString) :
    this(new EndpointDescriptor(endpointDescriptorString))
{
    Contract.Requires<ArgumentNullException>(endpointDescriptorString != null);
}

#endregion

[Description("Gets the OPC-UA endpoint descriptor.")]
public EndpointDescriptor EndpointDescriptor
{
    [@Pure, JetBrains.Annotations.Pure]
    get { return _endpointDescriptor; }
    // Lets subclasses replace the descriptor; because it feeds GetHashCode, replacing it changes
    // the hash of a node that may already be stored in a hash-based collection.
    protected set { _endpointDescriptor = value; }
}

[CanBeNull]
[DefaultValue((string) null)]
[Description("Gets the application name.")]
public string ApplicationName
{
    [@Pure, JetBrains.Annotations.Pure]
    get { return _applicationName; }
    protected set { _applicationName = value; }
}

#region Equals, GetHashCode and related

public static bool operator ==(
    [CanBeNull] EndpointBrowseNode left,
    [CanBeNull] EndpointBrowseNode right)
{
    // Resolves to the static object.Equals: two nulls are equal, a single null is not, and
    // otherwise the virtual Equals(object) of left decides.
    return Equals(left, right);
}

public static bool operator !=(
    [CanBeNull] EndpointBrowseNode left,
    [CanBeNull] EndpointBrowseNode right)
{
    return !Equals(left, right);
}

/// <summary>
/// The runtime types must be identical; subclasses never compare equal to this class.
/// </summary>
public override bool Equals([CanBeNull] object obj)
{
    if (obj == null)
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // Uses an exact type test rather than is, so a subclass instance and a base instance compare
    // unequal in both directions, which keeps Equals symmetric.
    if (obj.GetType() != GetType())
        return false;
    EndpointBrowseNode endpointBrowseNode = (EndpointBrowseNode) obj;
    // Overload resolution picks the protected typed Equals here rather than calling this method
    // again.
    return
        this.Equals(endpointBrowseNode);
}

public override int GetHashCode()
{
    // XOR with 0 for a null application name keeps equal nodes hashing alike.
    int result = EndpointDescriptor.GetHashCode(); // Cannot be null
    // Hash for applicationName
    result ^= (ApplicationName?.GetHashCode() ?? 0);
    return result;
}

#endregion Equals, GetHashCode and related

public override string ToString()
{
    // Only the descriptor is shown, so two nodes that differ only in application name produce the
    // same text.
    return EndpointDescriptor.ToString();
}

[CA.RequiresNotNull("other")]
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
protected bool Equals([NotNull] EndpointBrowseNode other)
{
    Contract.Requires<ArgumentNullException>(other != null);

    // Application names are compared ordinally, and two null names are equal.
    return
        EndpointDescriptor.Equals(other.EndpointDescriptor) &&
        (
            (ApplicationName == other.ApplicationName) || (
                (ApplicationName != null) && ApplicationName.Equals(other.ApplicationName)
            )
        );
}

#region Invariant and Object Invariant

[ContractInvariantMethod, UsedImplicitly]
private void ObjectInvariant()
{
    // Holds after construction because every constructor requires a non-null descriptor.
    Contract.Invariant(EndpointDescriptor != null);
}

#endregion

/// <summary>
/// Used by designer serialization by naming convention; a descriptor whose IsNull is set is not
/// serialized.
/// </summary>
private bool ShouldSerializeEndpointDescriptor()
{
    return !EndpointDescriptor.IsNull;
}

#pragma warning restore 1591
}
}
