using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using System;
using System.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	public sealed partial class EasyUADataSetSubscriptionChangeArguments
	{
		#region Public properties

		/// <summary>
		/// The new dataset filter to be used with the subscription.
		/// </summary>
		[Description("The new dataset filter to be used with the subscription.")]
		[DisplayName("Filter")]
		[InvalidValueAttribute(null, typeof(ArgumentNullException))]
		[PropertyBehavior(isRequired: true)]
		public UASubscribeDataSetFilter Filter
		{
			// Never returns null, because every way of setting the field rejects null.
			get
			{
				return _filter;
			}
			// A null value throws here, which matches the InvalidValue attribute that declares
			// ArgumentNullException for null.
			set
			{
				// The parameter name passed is "value", which is the name a property setter gives
				// its argument.
				_filter = Always.PassThroughNonNull(value, "value");
			}
		}

		/// <summary>
		/// The new dataset metadata to be used with the subscription (optional).
		/// </summary>
		[Description("The new dataset metadata to be used with the subscription (optional).")]
		[DisplayName("Dataset Metadata")]
		[PropertyBehavior(isRequired: true)]
		[DefaultValue(null)]
		[BriviNex.BaseLib.ComponentModel.NullableData]
        public UADataSetMetaData? DataSetMetaData
		{
			// Null is allowed and is the default: the change leaves the metadata as it was.
			get; set;
        }		
		#endregion
	}
}
