/*
 * Adds typed node accessors to UAModelClient for four OPC UA Data Access node kinds: analog item,
 * data item, discrete item and multi-state discrete. Each kind has two overloads: one takes
 * separate value and attribute type arguments, and one uses TValue for both. Every method takes an
 * endpoint descriptor and a node descriptor. It requires the client and both descriptors to be
 * non-null, and states a non-null node as its result. ComVisible(false) excludes this static class
 * from COM exposure.
 */
namespace BriviNex.EasyOpc.UA.DataAccess.Extensions
{
    using JetBrains.Annotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.UA.Modelling;

    /// <summary>
    /// Extension methods for <see cref="UAModelClient"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAModelClientExtension
    {
        /// <summary>
        /// In this single-type-argument overload, the returned UAAnalogItemNode uses TValue for
        /// both its value and attribute type arguments. For example,
        /// GetAnalogItemNode&lt;double&gt; yields UAAnalogItemNode&lt;double, double&gt;.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UAAnalogItemNode<TValue, TValue> GetAnalogItemNode<TValue>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // CA1062 is suppressed on these methods because the null checks are made through
            // ContractUtils.RequiresNotNull, one per argument, before anything else.
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // The postcondition states that the result is not null, so callers can dereference it
            // directly.
            ContractUtils.EnsuresNotNullResult<UAAnalogItemNode<TValue, TValue>>();

            return default;
        }

        /// <summary>
        /// Lets the attribute type differ from the value type; for example,
        /// GetAnalogItemNode&lt;double, float&gt; yields UAAnalogItemNode&lt;double, float&gt;. The
        /// same three arguments must be non-null as in the single-type overload.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UAAnalogItemNode<TValue, TAttribute> GetAnalogItemNode<TValue, TAttribute>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UAAnalogItemNode<TValue, TAttribute>>();

            return default;
        }

        /// <summary>
        /// Data item counterpart of the analog accessors; with one type argument, TValue also
        /// serves as the attribute type.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UADataItemNode<TValue, TValue> GetDataItemNode<TValue>([NotNull] this UAModelClient modelClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UADataItemNode<TValue, TValue>>();

            return default;
        }

        /// <summary>
        /// Two-type-argument data item accessor. A null modelClient, endpointDescriptor or
        /// nodeDescriptor fails the precondition checks that follow.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UADataItemNode<TValue, TAttribute> GetDataItemNode<TValue, TAttribute>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UADataItemNode<TValue, TAttribute>>();

            return default;
        }

        /// <summary>
        /// Discrete item accessor that uses TValue for the attribute type as well; for example,
        /// GetDiscreteItemNode&lt;bool&gt; gives UADiscreteItemNode&lt;bool, bool&gt;.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UADiscreteItemNode<TValue, TValue> GetDiscreteItemNode<TValue>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UADiscreteItemNode<TValue, TValue>>();

            return default;
        }

        /// <summary>
        /// Discrete item accessor with independent value and attribute types. It has the same
        /// non-null requirements and non-null result as the other accessors.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UADiscreteItemNode<TValue, TAttribute> GetDiscreteItemNode<TValue, TAttribute>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UADiscreteItemNode<TValue, TAttribute>>();

            return default;
        }

        /// <summary>
        /// Multi-state discrete accessor that repeats TValue as the attribute type. The CA1702 and
        /// CA1704 suppressions cover the MultiState and Multi parts of its name.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "MultiState")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UAMultiStateDiscreteNode<TValue, TValue> GetMultiStateDiscreteNode<TValue>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UAMultiStateDiscreteNode<TValue, TValue>>();

            return default;
        }

        /// <summary>
        /// Multi-state discrete accessor taking separate TValue and TAttribute; for example,
        /// GetMultiStateDiscreteNode&lt;int, string&gt; gives UAMultiStateDiscreteNode&lt;int,
        /// string&gt;.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "MultiState")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UAMultiStateDiscreteNode<TValue, TAttribute> GetMultiStateDiscreteNode<TValue, TAttribute>(
            [NotNull] this UAModelClient modelClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(modelClient, "modelClient");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.EnsuresNotNullResult<UAMultiStateDiscreteNode<TValue, TAttribute>>();

            return default;
        }
    }
}
