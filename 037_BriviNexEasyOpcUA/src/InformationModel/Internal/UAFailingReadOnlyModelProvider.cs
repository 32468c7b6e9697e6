using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal
{
    /// <summary>
    /// A UA model provider that always fails for the single method available.
    /// </summary>
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [DisplayName("OPC-UA Failing Read-Only Model Provider")]
    public sealed class UAFailingReadOnlyModelProvider : IUAReadOnlyModelProvider
    {
        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAFailingReadOnlyModelProvider()
        {
        }

        /// <summary>
        /// Simple constructor.
        /// </summary>
        public UAFailingReadOnlyModelProvider([CanBeNull] Exception innerException)
        {
            // A null inner exception is allowed. The default constructor leaves it null, so the
            // failures then carry no inner cause.
            _innerException = innerException;
        }

        #endregion

        #region Implementation of IUAReadOnlyModelProvider

        /// <summary>
        /// Browses for all the possible sub-nodes (hierarchical references) of a model node.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node where to browse from.
        /// </param>
        /// <param name="browseParameters">
        /// Other browse parameters.
        /// </param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        /// <seealso cref="IUAReadOnlyModelProvider.Browse(UAModelNodeDescriptor,UABrowseParameters)"/>
        public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor,
            UABrowseParameters browseParameters)
        {
            // Argument checks
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
            Always.RequiresNotNull(browseParameters, "browseParameters");

            // The failure is returned inside the result rather than thrown, with no descriptor.
            // Callers must inspect the result's exception. Every call creates a new exception that
            // wraps the same inner exception.
            return new UANodeElementCollectionResult(
                descriptor: null,
                exception: new CustomException("Browsing OPC UA failing model provider.", _innerException).SetErrorId(
                    "BriviNex.{0DC2B133}")
                );
        }

        /// <summary>
        /// Gets the data type Id value of a model node.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node to get the value for.
        /// </param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        /// <seealso cref="IUAReadOnlyModelProvider.GetDataTypeId(UAModelNodeDescriptor)"/>
        public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
        {
            // Argument checks
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

            // This is the same failure pattern as Browse but with its own error id, so each
            // operation's failure can be told apart.
            return ValueResult.Failure<UANodeId>(new CustomException("Getting data type Id from OPC UA failing model provider.", _innerException).SetErrorId("BriviNex.{BE3D210B}"));
        }

        /// <summary>
        /// Gets the value rank value of a model node.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node to get the value for.
        /// </param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        /// <seealso cref="IUAReadOnlyModelProvider.GetValueRank(UAModelNodeDescriptor)"/>
        public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
        {
            // Argument checks
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

            // This uses the same pattern with a distinct error id. No value rank is ever produced.
            return ValueResult.Failure<int>(new CustomException("Getting value rank from OPC UA failing model provider.", _innerException).SetErrorId("BriviNex.{0ADD06B2}"));
        }

        /// <summary>
        /// Checks if a model node descriptor represents a model node by this model provider.
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        /// <returns>
        /// True if the model provider handles the model node descriptor; false otherwise (if it represents e.,g. an item in a different server).
        /// </returns>
        /// <seealso cref="IUAReadOnlyModelProvider.IsModelNode(UAModelNodeDescriptor)"/>
        public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
        {
            // Argument checks
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

            // This provider claims every node, so callers route all requests here and get the
            // failing results. It never answers false.
            return true;
        }

        /// <summary>
        /// Only the argument is checked. There is nothing to subscribe to, because ModelUpdate is
        /// never raised by this class.
        /// </summary>
        public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
        // Argument checks
        Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        }

        #endregion

        /// <summary>
        /// Occurs when a change occurs that might render the results of the read-only operations obtained from
        /// this read-only model provider stale.
        /// After receiving a notification, the callers should obtain read-only results from this read-only model
        /// provider again.
        /// </summary>
        /// <seealso cref="IUAReadOnlyModelProvider.ModelUpdate"/>
        [Description("Indicates a change in address space structure or its accessibility.")]
        [DisplayName("Model Update")]
        [field: NonSerialized]
        public event EventHandler<UAModelUpdateEventArgs> ModelUpdate;

        /// <summary>
        /// Like SubscribeEndpoint, this only checks the argument and keeps no state, so unbalanced
        /// calls are harmless.
        /// </summary>
        public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            // Argument checks
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
        }

        #region Private Fields

        /// <summary>
        /// Every returned failure shares this exception as its inner cause. The same instance is
        /// reused across calls.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Exception _innerException;

        #endregion
    }
}
