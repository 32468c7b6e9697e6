/*
 * Holds an OPC-UA model provider, supplied once at construction, and a private dictionary keyed by
 * node ID whose values are runtime types. Its contracts describe how a runtime type is found for
 * an endpoint and node descriptor pair. Every argument must be non-null. Every method that returns
 * a value declares a non-null result, except the base type definition lookup, which may yield
 * null. An object invariant states that neither the dictionary nor the provider is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Modelling
{
    /// <summary>
    /// Encapsulates OPC-UA model information.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class UAModel
    {
        // ReSharper disable once InconsistentNaming
        [NotNull]
        private readonly Dictionary<UANodeId, Type> _nodeTypeDictionary = new Dictionary<UANodeId, Type>();

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAModel([NotNull] IUAModelProvider modelProvider)
        {
            // The provider is a required dependency, and this precondition is what the object
            // invariant below relies on when it asserts that ModelProvider is not null.
            ContractUtils.RequiresNotNull(modelProvider, nameof(modelProvider));
            // ModelProvider has a private setter, so code outside the class cannot replace the
            // provider after construction.
            ModelProvider = modelProvider;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is a static helper, so it uses no instance state: it takes only a data type node ID
        /// and promises a non-null Type.
        /// </summary>
        [NotNull]
        private static Type GetDataType([NotNull] UANodeId dataTypeId)
        {
            ContractUtils.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The model provider that is used with the model.
        /// </summary>
        [Description("The model provider that is used with the model.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IUAModelProvider ModelProvider { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Retrieves the runtime type corresponding to a specified UA node.
        /// </summary>
        [NotNull]
        public Type GetNodeType([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // This public overload takes no type definition ID; the private overload of the same
            // name takes one in addition to these two descriptors.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // The NotNull annotation on the result is also declared as a contract postcondition,
            // so callers are promised a non-null Type.
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        /// <summary>
        /// This overload takes only the type; the other overload also takes a type definition
        /// UANodeId, which is the same key type that _nodeTypeDictionary uses.
        /// </summary>
        private void DefineNodeType([NotNull] Type nodeType)
        {
            ContractUtils.RequiresNotNull(nodeType, nameof(nodeType));
        }

        private void DefineNodeType([NotNull] UANodeId typeDefinitionId, [NotNull] Type nodeType)
        {
            ContractUtils.RequiresNotNull(typeDefinitionId, nameof(typeDefinitionId));
            ContractUtils.RequiresNotNull(nodeType, nameof(nodeType));
        }

        /// <summary>
        /// This is the only lookup here whose result is marked CanBeNull, so any caller must handle
        /// a missing base type definition ID.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private UANodeId GetBaseTypeDefinitionId([NotNull] UANodeId typeDefinitionId)
        {
            ContractUtils.RequiresNotNull(typeDefinitionId, nameof(typeDefinitionId));

            return null;
        }

        /// <summary>
        /// Returns a data type node ID for a node; a UANodeId is the kind of argument GetDataType
        /// accepts.
        /// </summary>
        [NotNull]
        private UANodeId GetNodeDataTypeId([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<UANodeId>();

            return null;
        }

        /// <summary>
        /// This private overload of GetNodeType adds an explicit type definition node ID to the
        /// endpoint and node descriptors; its preconditions check the endpoint first, not in
        /// parameter order.
        /// </summary>
        [NotNull]
        private Type GetNodeType([NotNull] UANodeId typeDefinitionId, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(typeDefinitionId, nameof(typeDefinitionId));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        /// <summary>
        /// Takes the same endpoint and node descriptor pair as GetNodeType and declares its own
        /// non-null Type result.
        /// </summary>
        [NotNull]
        private Type GetNodeTypeArgument([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// This is a Code Contracts object invariant: when the assembly is rewritten by the Code
        /// Contracts tools, these conditions are checked at the exit of public members.
        /// UsedImplicitly keeps the method from being flagged as uncalled.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_nodeTypeDictionary != null);
            Contract.Invariant(ModelProvider != null);
        }

        #endregion
    }
}
