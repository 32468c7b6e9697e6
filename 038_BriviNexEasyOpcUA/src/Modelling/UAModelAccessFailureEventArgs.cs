/*
 * Carries the details of a failed OPC-UA model access to event handlers. It holds the exception,
 * which is passed to the FailureEventArgs base, and adds the endpoint, node descriptor and
 * attribute ID involved. All three added values are set once in the constructor and exposed
 * through properties with private setters, so handlers read a fixed snapshot. Preconditions and an
 * object invariant require the two descriptors to be non-null, while the attribute ID is a value
 * type with a designer default of Value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Modelling
{
    /// <summary>
    /// Provides data for an event that occurrs during OPC-UA model access and that provides cancellation functionality to the user.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class UAModelAccessFailureEventArgs : FailureEventArgs
    {
        /// <summary>
        /// The exception goes to the FailureEventArgs constructor first, because C# runs the base
        /// constructor call before this body; the null checks below therefore run after the base
        /// has received the exception.
        /// </summary>
        public UAModelAccessFailureEventArgs([NotNull] Exception exception, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : base(exception)
        {
            ContractUtils.RequiresNotNull(exception, nameof (exception));
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof (endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof (nodeDescriptor));

            // These assignments come after all the preconditions, which is what the object
            // invariant below relies on.
            EndpointDescriptor = endpointDescriptor;
            NodeDescriptor = nodeDescriptor;
            // attributeId is a value type, so it is stored without a null check.
            AttributeId = attributeId;
        }

        /// <summary>
        /// DefaultValue only tells designers that Value is the default attribute ID; it does not
        /// set the property, which holds whatever the constructor received.
        /// </summary>
        [DefaultValue(UAAttributeId.Value)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        public UAAttributeId AttributeId { get; private set; }

        /// <summary>
        /// The OPC-UA server (endpoint) involved in the operation.
        /// </summary>
        [Description("The OPC-UA server (endpoint) involved in the operation.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public UAEndpointDescriptor EndpointDescriptor { get; private set; }

        /// <summary>
        /// The descriptor of the OPC-UA node involved in the operation.
        /// </summary>
        [Description("The descriptor of the OPC-UA node involved in the operation.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        #region ObjectInvariant

        /// <summary>
        /// ContractInvariantMethod marks this for Code Contracts, which invokes it itself, so
        /// CA1811 is suppressed; the two conditions mirror the NotNull annotations on the
        /// descriptor properties.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(EndpointDescriptor != null);
            Contract.Invariant(NodeDescriptor != null);
        }

        #endregion
    }
}
