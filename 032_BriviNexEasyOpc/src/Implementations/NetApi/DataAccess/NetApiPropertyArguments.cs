/*
 * Arguments for an operation on one property of a DA node: extends the item arguments with a
 * PropertyID. One constructor carries no value; the other also takes a DAVtq value and passes it
 * to the base class. SetValueResult records the outcome for an ItemProperty, together with an
 * optional exception and an operation error code.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
// NOTE: Silence code analysis that we concluded
// to be wrong in this context, or not to worry about right now.
[
    SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")
]
[System.Security.SecuritySafeCritical]
internal class NetApiPropertyArguments : NetApiItemArguments
{
    public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, PropertyID propertyID,
        [CanBeNull] Object state)
        : base(nodeDescriptor, state)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
    }

    /// <summary>
    /// Passes the value on to the base constructor together with the node descriptor and state.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, PropertyID propertyID,
        [CanBeNull] Object state, [NotNull] DAVtq value)
        : base(nodeDescriptor, state, value)
    {
        ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        ContractUtils.RequiresNotNull(value, "value");
    }

    /// <summary>
    /// Private setter, so the property ID cannot be changed from outside the class.
    /// </summary>
    public PropertyID PropertyID { get; private set; }

    public void SetValueResult([NotNull] ItemProperty itemProperty, [CanBeNull] Exception e,
        int operationErrorcode)
    {
        ContractUtils.RequiresNotNull(itemProperty, "itemProperty");
        // An exception may be given only with a non-positive error code. For example, e non-null
        // with code 1 breaks the precondition, e non-null with code -5 is accepted, and with e
        // null any code is allowed.
        Contract.Requires((e == null) || (operationErrorcode <= 0));
    }
}
}
