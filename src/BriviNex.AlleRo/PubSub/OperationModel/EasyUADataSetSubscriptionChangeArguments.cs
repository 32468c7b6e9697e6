using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics;
using System.ComponentModel;
using BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	#region Partial view: Overview

	/// <summary>
	/// Contains arguments describing how the OPC-UA dataset subscription should be changed.
	/// </summary>
	/// <remarks>
	/// <para>
	/// To use, instantiate an object of this class, assign the selected properties, and then use it
	/// as an argument of the <see cref="BriviNex.EasyOpc.UA.PubSub.EasyUADataSetClient.ChangeSubscriptionArguments(EasyUADataSetSubscriptionChangeArguments)">ChangeSubscriptionArguments</see>
	/// method of the <see cref="BriviNex.EasyOpc.UA.PubSub.EasyUADataSetClient">EasyUADataSetClient</see>
	/// class.
	/// </para>
	/// </remarks>
	#endregion
	[Serializable]
    [DesignableAttribute]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUADataSetSubscriptionChangeArguments))]
    [ComVisible(true)]
    [Guid("BC6A01C3-DEC5-47D8-A1E0-9A75B370FF74")]
    [DisplayName("AlleRo DataSet Subscription Change Arguments")]
    [Description("Contains arguments describing how the OPC-UA dataset subscription should be changed.")]
    public sealed partial class EasyUADataSetSubscriptionChangeArguments : HandleArguments
	#region Partial view: Interfaces
    , _EasyUADataSetSubscriptionChangeArguments
	#endregion
	#region Partial view: Clone
	#endregion
	{
		#region Private fields

		/// <summary>
		/// Never null: every constructor and the Filter setter reject null, so Equals and
		/// GetHashCode use it without a null check.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UASubscribeDataSetFilter _filter;
		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EasyUADataSetSubscriptionChangeArguments()
			: this(0, UASubscribeDataSetFilter.Default, null)
		{
		}

		#region " Cloning "

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="easyUADataSetSubscriptionChangeArguments">An instance of <see cref="EasyUADataSetSubscriptionChangeArguments">EasyUADataSetSubscriptionChangeArguments</see>
		/// to be used as a source of values.</param>
		public EasyUADataSetSubscriptionChangeArguments([NotNull] EasyUADataSetSubscriptionChangeArguments easyUADataSetSubscriptionChangeArguments)
            : base((Always.PassThroughNonNull(easyUADataSetSubscriptionChangeArguments, "easyUADataSetSubscriptionChangeArguments")))
        {
			// The metadata is cloned only when present, so a null source stays null and the copy
			// shares no metadata instance with the source.
			DataSetMetaData = ObjectUtilities.NullOrClone(easyUADataSetSubscriptionChangeArguments.DataSetMetaData);

			// A fresh filter instance keeps later changes to the copy's filter from reaching the
			// source object.
			this._filter = new UASubscribeDataSetFilter(easyUADataSetSubscriptionChangeArguments._filter);
        }

		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="handle">The handle of the dataset subscription.</param>
		/// <param name="dataSetMetaData">The new dataset metadata to be used with the subscription.</param>
		public EasyUADataSetSubscriptionChangeArguments(int handle, [NotNull] UADataSetMetaData dataSetMetaData)
			: this(handle, UASubscribeDataSetFilter.Default, Always.PassThroughNonNull(dataSetMetaData, nameof(dataSetMetaData)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="handle">The handle of the dataset subscription.</param>
		/// <param name="filter">The new dataset filter to be used with the subscription.</param>
		public EasyUADataSetSubscriptionChangeArguments(int handle, [NotNull] UASubscribeDataSetFilter filter)
			: this(handle, Always.PassThroughNonNull(filter, nameof(filter)), null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="handle">The handle of the dataset subscription.</param>
		/// <param name="filter">The new dataset filter to be used with the subscription.</param>
		/// <param name="dataSetMetaData">The new dataset metadata to be used with the subscription (optional).</param>
		public EasyUADataSetSubscriptionChangeArguments(int handle, [NotNull] UASubscribeDataSetFilter filter, [CanBeNull] UADataSetMetaData? dataSetMetaData)
			: base(handle)
		{
			// This check runs after the base constructor has already stored the handle, so a null
			// filter throws only once the base part is built.
			Always.RequiresNotNull(filter, nameof(filter));
			// Null metadata is allowed here and means the subscription's metadata is not being
			// changed.
			DataSetMetaData = dataSetMetaData;
			_filter = filter;
		}
		#endregion

		#region Service components
		#endregion

		#region Public methods
		#region " Equals and GetHashCode "

		/// <summary>
		/// Determines whether two specified instances are semantically equal.
		/// </summary>
		/// <param name="left">The left-hand operand.</param>
		/// <param name="right">The right-hand operand.</param>
		public static bool operator ==([CanBeNull] EasyUADataSetSubscriptionChangeArguments? left, [CanBeNull] EasyUADataSetSubscriptionChangeArguments? right)
		{
			// Uses object.Equals, which handles null operands first: two nulls compare equal, and
			// exactly one null compares unequal.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified instances are semantically different.
		/// </summary>
		/// <param name="left">The left-hand operand.</param>
		/// <param name="right">The right-hand operand.</param>
		public static bool operator !=([CanBeNull] EasyUADataSetSubscriptionChangeArguments? left, [CanBeNull] EasyUADataSetSubscriptionChangeArguments? right)
		{
			// Negates the same static comparison, so == and != always give opposite answers for
			// any pair.
			return !Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object">Object</see> is equal to the current EasyUADataSetSubscriptionChangeArguments.
		/// </summary>
		/// <param name="obj">The <see cref="object">Object</see> to compare with the current instance.</param>
		/// <returns><b>true</b> if the specified Object is equal to the current
		/// EasyUADataSetSubscriptionChangeArguments; otherwise, <b>false</b>.</returns>
		public override bool Equals(object? obj)
		{
			// Null never equals an instance, and this check comes before GetType is called on obj.
			if (ReferenceEquals(null, obj))
				return false;
			// Same reference means equal, so the field comparison is skipped.
			if (ReferenceEquals(this, obj))
				return true;
			// Requires the exact runtime type, so a base HandleArguments with the same handle is
			// not equal to this object.
			if (obj.GetType() != this.GetType())
				return false;
			// The cast cannot fail because the type check above has passed.
			return Equals((EasyUADataSetSubscriptionChangeArguments) obj);
		}

		/// <summary>
		/// Returns the hash code of this instance.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets the multiply-and-xor wrap around instead of throwing when it
			// overflows.
			unchecked
			{
                // The base hash is combined first, so two objects with the same filter but
                // different handles usually hash differently.
                int result = base.GetHashCode();
				// Each step multiplies by 397 and then xors the next part. For example, a base
				// hash of 1 and a filter hash of 2 give (1*397)^2 = 399.
				result = (result * 397) ^ _filter.GetHashCode();
				// Null metadata adds 0, which matches Equals treating two null metadata values as
				// equal.
				result = (result * 397) ^ (DataSetMetaData != null ? DataSetMetaData.GetHashCode() : 0);
				return result;
			}
		}

		#endregion

		#region " ICloneable implementation "

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
        public override object Clone()
		{
			// Returns a new instance made by the copy constructor, not this object, so the caller
			// can change the result freely.
			return DeepClone();
		}

		#endregion
		#endregion

		#region Public properties
		#endregion

		#region Partial view: Interface implementations

		/// <summary>
		/// The textual representation of the instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _EasyUADataSetSubscriptionChangeArguments.DisplayString
		{
			// Gives COM clients the same text as ToString, since they cannot call ToString
			// directly.
			get
			{
				return ToString();
			}
		}

		/// <summary>
		/// Gets the type of the instance.
		/// </summary>
		Type _EasyUADataSetSubscriptionChangeArguments.GetType()
		{
			// COM clients see this explicit interface member, and it returns the object's real
			// runtime type.
			return base.GetType();
		}

		#endregion

		#region Partial view: Cloning

		/// <summary>
		/// A deep copy of this instance.
		/// </summary>
		[NotNull]
		private EasyUADataSetSubscriptionChangeArguments DeepClone()
		{
            // Copying goes through the copy constructor, which clones the filter and the metadata.
            return new EasyUADataSetSubscriptionChangeArguments(this);
        }

		#endregion

		#region Private methods

		/// <summary>
		/// Checks whether the passed object is semantically equal to this instance.
		/// </summary>
		private bool Equals([NotNull] EasyUADataSetSubscriptionChangeArguments other)
		{
			// A null other is never passed here: the public Equals checks for null first. The
			// metadata is compared with static Equals because either side may be null.
			return base.Equals(other)
				&& _filter.Equals(other._filter)
				&& Equals(DataSetMetaData, other.DataSetMetaData);
		}

		/// <summary>
		/// Marked as used so it is not reported as unused even though nothing in this code calls
		/// it.
		/// </summary>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Resets Filter to its default value. Designers find this method by its name.
		/// </summary>
		private void ResetFilter()
		{
			Filter = UASubscribeDataSetFilter.Default;
		}

		/// <summary>
		/// The filter is persisted only when it differs from the default. This uses the != operator
		/// of the filter type.
		/// </summary>
		private bool ShouldSerializeFilter()
		{
			return Filter != UASubscribeDataSetFilter.Default;
		}

		#endregion
    }
}
