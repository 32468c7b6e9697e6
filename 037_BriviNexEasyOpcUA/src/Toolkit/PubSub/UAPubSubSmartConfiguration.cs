/*
 * Bundles a smart connection key with a PubSub configuration, a dictionary of callback sets keyed
 * by DataSet subscription descriptor, and a settable usage count. The one-argument constructor
 * passes the key through Check.PassThroughNonNull and supplies a new in-memory configuration. The
 * two-argument constructor stores both arguments as given.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Implementation;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
	internal class UAPubSubSmartConfiguration
	{
		#region Public constructors and destructors

		public UAPubSubSmartConfiguration([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
			: this(Check.PassThroughNonNull(smartConnectionKey, nameof(smartConnectionKey)), new UAPubSubMemoryConfiguration())
		{
		}

		public UAPubSubSmartConfiguration([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
			[NotNull] IUAPubSubConfiguration pubSubConfiguration)
		{
			this.SmartConnectionKey = smartConnectionKey;
			this.PubSubConfiguration = pubSubConfiguration;
		}

		#endregion

		#region Public properties

		[NotNull]
		public Dictionary<UADataSetSubscriptionDescriptor, ISet<System.Action<ValueResult<UADataSetSubscriptionDescriptor>>>> ResolvedActionSetDictionary { get; } =
			new Dictionary<UADataSetSubscriptionDescriptor, ISet<System.Action<ValueResult<UADataSetSubscriptionDescriptor>>>>();

		[NotNull]
		public IUAPubSubConfiguration PubSubConfiguration { get; }

		[NotNull]
		public UAPubSubSmartConnectionKey SmartConnectionKey;

		/// <summary>
		/// Starts at 0; nothing in this class changes it.
		/// </summary>
		public int UsageCount { [Pure] get; set; }

		#endregion
	}
}
