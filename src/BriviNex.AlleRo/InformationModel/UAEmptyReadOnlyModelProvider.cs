using System;
using System.ComponentModel;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// An OPC-UA read-only model provider that provides an empty model, i.e. a model with no information.<br/>
    /// </summary>
    [ComVisible(false)]
    [DisplayName(@"OPC-UA Empty Read-Only Model Provider")]
    [Description(@"An OPC-UA read-only model provider that provides an empty model, i.e. a model with no information.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEmptyReadOnlyModelProvider : IUAReadOnlyModelProvider
    {
        #region IUAReadOnlyModelProvider members

        /// <summary>
        /// Always throws an exception.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        /// <param name="browseParameters">
        /// Information that specifies the browsing scope and result the nodes to return in the browse operation.
        /// </param>
        public UANodeElementCollectionResult Browse([NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters)
        {
            // Arguments are still validated, so a null argument gives an argument error rather
            // than the empty-model error.
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            // An empty model has no address space, so browsing is refused instead of returning an
            // empty collection.
            throw new InvalidOperationException(
                "OPC UA empty model provider cannot be used to browse.").SetErrorId("BriviNex.{38A4CB2C}");
        }

        /// <summary>
        /// Always throws an exception.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        public ValueResult<UANodeId> GetDataTypeId([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            // The empty model has no nodes, so no data type can be reported.
            throw new InvalidOperationException(
                "OPC UA empty model provider cannot be used to get data type Id.").SetErrorId("BriviNex.{20706A10}");
        }

        /// <summary>
        /// Always throws an exception.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        public ValueResult<int> GetValueRank([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            // The empty model has no nodes, so no value rank can be reported.
            throw new InvalidOperationException(
                "OPC UA empty model provider cannot be used to get value rank.").SetErrorId("BriviNex.{60ECF126}");
        }

        /// <inheritdoc/>
        public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            // The empty model contains no nodes, so every descriptor is reported as outside the
            // model.
            return false;
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            // Nothing is tracked here, so unsubscribing never throws, even without a matching
            // subscribe.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Indicates a change in address space structure or its accessibility.
        /// Never occurs for the empty model.
        /// </summary>
        [field: NonSerialized]
        [DisplayName(@"Model Update")]
        [Description(@"Indicates a change in address space structure or its accessibility.")]
        public event EventHandler<UAModelUpdateEventArgs> ModelUpdate;

        #endregion
    }
}
