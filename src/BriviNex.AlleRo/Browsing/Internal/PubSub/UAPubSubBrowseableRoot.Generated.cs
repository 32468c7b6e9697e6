/*
 * Resolves a read-only PubSub configuration for a browse node, using a client obtained from a
 * delegate supplied at construction. GetPubSubConfiguration picks the source by node type:
 * resource configuration nodes are loaded through the client's encoded configuration loader, and
 * publish/subscribe endpoint nodes through AccessOrLoadReadOnlyConfiguration. A null return means
 * the node is not handled here, which callers can tell apart from a failed result.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;

namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub
{
	/// <summary>
	/// The abstract UAPubSubBrowseableRoot class.
	/// </summary>
	[ComVisible(false)]
	public abstract class UAPubSubBrowseableRoot
	{
		/// <summary>
		/// Called afresh on each GetPubSubConfiguration call that reaches a handled node, so the
		/// client is never cached by this class.
		/// </summary>
		[NotNull]
		public System.Func<BriviNex.EasyOpc.UA.PubSub.InformationModel.IEasyUAPublishSubscribeClient> GetPublishSubscribeClientFunction
		{
			get;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		protected UAPubSubBrowseableRoot([NotNull] System.Func<BriviNex.EasyOpc.UA.PubSub.InformationModel.IEasyUAPublishSubscribeClient> getPublishSubscribeClientFunction)
		{
			Always.RequiresNotNull(getPublishSubscribeClientFunction, nameof(getPublishSubscribeClientFunction));

			this.GetPublishSubscribeClientFunction = getPublishSubscribeClientFunction;
		}

		[CanBeNull]
		public BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration> GetPubSubConfiguration(
			[NotNull] object parentNode)
		{
			Always.RequiresNotNull(parentNode, nameof(parentNode));
			switch (parentNode)
			{
				case UAPubSubResourceConfigurationBrowseNode pubSubResourceConfigurationNode:
				{
					var publishSubscribeClient = this.GetPublishSubscribeClientFunction();
					var result = publishSubscribeClient.UAEncodedReadOnlyConfigurationLoader.FromResource(
						pubSubResourceConfigurationNode.ResourceDescriptor);
					// A loader failure is turned into a failed result of the configuration type,
					// so the error passes to the caller unchanged.
					if (!result.Succeeded)
						return ValueResult.FromFailed<BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration>(result);
					var returnValue = result.Value;
					return ValueResult.Success<BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration>(returnValue);
				}

				case UAEndpointBrowseNode endpointNode:
				{
					// Endpoints treated as Normal or Gds get null, exactly like unrecognised node
					// types.
					if (endpointNode.TreatAs != UAEndpointTreatmentKind.PublishSubscribe)
						return null;
					var publishSubscribeClient = this.GetPublishSubscribeClientFunction();
					// This result is not checked; whatever is returned is wrapped as a success.
					var returnValue = publishSubscribeClient.AccessOrLoadReadOnlyConfiguration(endpointNode.EndpointDescriptor);
					return ValueResult.Success<BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration>(returnValue);
				}
			}
			// Not one of our nodes.
			return null;
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
	}
}
