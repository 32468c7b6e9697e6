#define CODE_ANALYSIS

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.UnitTestLib.Testers;

namespace BriviNex.EasyOpc.UA.Connectivity
{
	#region Main type

	/// <summary>
	/// Arguments for subscribing to an attribute point.
	/// </summary>
	[Serializable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[CLSCompliant(true), ComVisible(false)]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester(typeof(ShouldSerializeTester))]
	[Tester(typeof(DefaultValueDataMemberTester))]
	public sealed class UAAttributePointSubscribeArguments : UAAttributePointArguments
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public UAAttributePointSubscribeArguments()
		{
		}


		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="attributePointSubscribeArguments">Existing arguments to copy</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public UAAttributePointSubscribeArguments(
			[NotNull] UAAttributePointSubscribeArguments attributePointSubscribeArguments)
			: base(attributePointSubscribeArguments)
		{
			// Runs after the base copy constructor has read the argument, so a null argument may
			// fail in the base before this check.
			ContractUtils.RequiresNotNull(attributePointSubscribeArguments, nameof(attributePointSubscribeArguments));
			StatusInfo = attributePointSubscribeArguments.StatusInfo;

		}


		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private UAAttributePointSubscribeArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Runs after the base constructor has already used info, so a null info fails inside
			// the base before this check is reached.
			ContractUtils.RequiresNotNull(info, nameof(info));
			StatusInfo = (StatusInfo) info.GetValue("StatusInfo", typeof(StatusInfo));
		}

		#endregion

		#region Operators

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">A value on the left side of the operator.</param>
		/// <param name="right">A value on the right side of the operator.</param>
		/// <returns>True if values are equal; False otherwise.</returns>
		public static bool operator ==([CanBeNull] UAAttributePointSubscribeArguments left, [CanBeNull] UAAttributePointSubscribeArguments right)
		{
			// Delegates to the static object.Equals, which handles null on either side before
			// calling the overridden Equals, so comparing with null never throws.
			return Equals(left, right);
		}


		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">A value on the left side of the operator.</param>
		/// <param name="right">A value on the right side of the operator.</param>
		/// <returns>True if values are not equal; False otherwise.</returns>
		public static bool operator !=([CanBeNull] UAAttributePointSubscribeArguments left, [CanBeNull] UAAttributePointSubscribeArguments right)
		{
			// Delegates to the static object.Equals, which handles null on either side before
			// calling the overridden Equals, so comparing with null never throws.
			return !Equals(left, right);
		}

		#endregion

		#region Attribute Data

		/// <summary>
		/// The value of an attribute, including quality and time stamps.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[NotNull]
		[Category("Input/Output")]
		[Display(AutoGenerateField = false, ShortName = "Attribute Data", Order = 2906)]
		[Description("The value of an attribute, together with status code and timestamps.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues(typeof(UAAttributeData))]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAAttributeDataInstances, BriviNex.EasyOpcFactory")]
		[PropertyBehavior(shouldSerialize: true)]
		public UAAttributeData AttributeData
		{
			[DebuggerStepThrough]
			get
			{
				// Declares that the getter never returns null, matching the non-null rule the
				// setter enforces.
				ContractUtils.EnsuresNotNullResult<UAAttributeData>();
				// Return the property value
				return base.AttributeData;
			}
			[DebuggerStepThrough]
			set
			{
				// Null is rejected with ArgumentNullException, as declared by the InvalidValue
				// metadata.
				ContractUtils.RequiresNotNull(value, nameof(value));
				// Set the property value
				base.AttributeData = value;
			}
		}


		private void ResetAttributeData()
		{
			// Goes through the checked setter, so the default must be non-null.
			AttributeData = DefaultAttributeData;
		}


		/// <summary>
		/// Uses the overloaded != on UAAttributeData, so the property is serialized when its value
		/// differs from the default, not merely when it is a different instance.
		/// </summary>
		private bool ShouldSerializeAttributeData()
		{
			return AttributeData != DefaultAttributeData;
		}

		#endregion

		#region Server Timestamp

		/// <summary>
		/// The server time stamp associated with the value. In Utc.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = 154)]
		[Display(AutoGenerateField = false, ShortName = "Server Timestamp (UTC)",
			Order = 2903)]
		[Description("The server timestamp associated with the value. In UTC.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
		[PropertyBehavior(shouldSerialize: false)]
		public override DateTime ServerTimestamp
		{
			[DebuggerStepThrough]
			set
			{
				// Validates before storing so a rejected value leaves the previous timestamp
				// unchanged.
				UAUtilities.ValidateTimeWeak(value, nameof(value));
				// Set the property value
				base.ServerTimestamp = value;
			}
		}


		/// <summary>
		/// The server time stamp associated with the value. In local time.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = 154)]
		[Display(AutoGenerateField = true, ShortName = "Server Timestamp (Local)",
			Order = 2904)]
		[Description("The server timestamp associated with the value. In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
		[PropertyBehavior(shouldSerialize: false)]
		[XmlIgnore]
		public override DateTime ServerTimestampLocal
		{
			[DebuggerStepThrough]
			set
			{
				// The local variant of the weak check is used; the attached test metadata lists
				// UTC instances as invalid here and local instances as invalid for the UTC
				// property.
				UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
				// Set the property value
				ServerTimestamp = value.ToUniversalTime();
			}
		}


		private void ResetServerTimestamp()
		{
			ServerTimestamp = DefaultServerTimestamp;
		}


		private bool ShouldSerializeServerTimestamp()
		{
			// The static Equals boxes both DateTime values and compares them by value.
			return !Equals(ServerTimestamp, DefaultServerTimestamp);
		}


		private void ResetServerTimestampLocal()
		{
			// Assigning the local default goes through the local setter, which converts it back to
			// UTC before storing it.
			ServerTimestampLocal = DefaultServerTimestampLocal;
		}


		private bool ShouldSerializeServerTimestampLocal()
		{
			// Reads go through the base ServerTimestampLocal, so the comparison uses the local
			// form derived from the stored UTC value.
			return !Equals(ServerTimestampLocal, DefaultServerTimestampLocal);
		}

		#endregion

		#region Source Timestamp

		/// <summary>
		/// The source time stamp associated with the value. In Utc.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = 154)]
		[Display(AutoGenerateField = false, ShortName = "Source Timestamp (UTC)",
			Order = 2901)]
		[Description("The source timestamp associated with the value. In UTC.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
		[PropertyBehavior(shouldSerialize: false)]
		public override DateTime SourceTimestamp
		{
			[DebuggerStepThrough]
			set
			{
				// Validates before storing so a rejected value leaves the previous timestamp
				// unchanged.
				UAUtilities.ValidateTimeWeak(value, nameof(value));
				// Set the property value
				base.SourceTimestamp = value;
			}
		}


		/// <summary>
		/// The source time stamp associated with the value. In local time.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = 154)]
		[Display(AutoGenerateField = true, ShortName = "Source Timestamp (Local)",
			Order = 2902)]
		[Description("The source timestamp associated with the value. In local time.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
		[ValidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory")]
		[PropertyBehavior(shouldSerialize: false)]
		[XmlIgnore]
		public override DateTime SourceTimestampLocal
		{
			[DebuggerStepThrough]
			set
			{
				UAUtilities.ValidateTimeWeakLocal(value, nameof(value));
				// Set the property value
				SourceTimestamp = value.ToUniversalTime();
			}
		}


		private void ResetSourceTimestamp()
		{
			SourceTimestamp = DefaultSourceTimestamp;
		}


		private bool ShouldSerializeSourceTimestamp()
		{
			return !Equals(SourceTimestamp, DefaultSourceTimestamp);
		}


		private void ResetSourceTimestampLocal()
		{
			// Assigning the local default goes through the local setter, which converts it back to
			// UTC before storing it.
			SourceTimestampLocal = DefaultSourceTimestampLocal;
		}


		private bool ShouldSerializeSourceTimestampLocal()
		{
			return !Equals(SourceTimestampLocal, DefaultSourceTimestampLocal);
		}

		#endregion

		#region Status Code

		/// <summary>
		/// The status code value of point with the specific status code and in specific states.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[Category("Input/Output")]
		[Display(AutoGenerateField = true, ShortName = "Status Code", Order = 2905)]
		[Description("The status code associated with the value.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[ValidValues(typeof(UAStatusCode))]
		[ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory")]
		[PropertyBehavior(shouldSerialize: true)]
		public UAStatusCode StatusCode
		{
			[DebuggerStepThrough]
			get
			{
				// Declares that the getter never returns null, matching the non-null rule the
				// setter enforces.
				ContractUtils.EnsuresNotNullResult<UAStatusCode>();
				// Return the property value
				return base.StatusCode;
			}
			[DebuggerStepThrough]
			set
			{
				// Null is rejected with ArgumentNullException, as declared by the InvalidValue
				// metadata.
				ContractUtils.RequiresNotNull(value, nameof(value));
				// Set the property value
				base.StatusCode = value;
			}
		}


		private void ResetStatusCode()
		{
			// Goes through the checked setter, so the default must be non-null.
			StatusCode = DefaultStatusCode;
		}


		private bool ShouldSerializeStatusCode()
		{
			return StatusCode != DefaultStatusCode;
		}

		#endregion

		#region Value

		/// <summary>
		/// The OPC UA node attribute data - the point value.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.InputOutput)]
		[CanBeNull]
		[Category("Input/Output")]
		[ColumnDisplay(MinimumWidth = 120)]
		[Display(AutoGenerateField = true, ShortName = "Value", Order = 2900)]
		[Description("The value of attribute data.")]
		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(null)]
		[ValidValues("BriviNex.BaseLibFactory.ObjectInstances, BriviNex.BaseLibFactory")]
		[PropertyBehavior(shouldSerialize: true)]
		public new object Value
		{
			// Hides the base Value only to attach editor and test metadata; storage stays in the
			// base, and null is accepted.
			get
			{
				// Return the property value
				return base.Value;
			}
			set
			{
				// Set the property value
				base.Value = value;
			}
		}

		#endregion

		#region StatusInfo

		/// <summary>
		/// Status information.
		/// </summary>
		[ArgumentDirections(ArgumentDirections.Output)]
		[Category("Result")]
		[Display(AutoGenerateField = false, ShortName = "Status Info", Order = 2907)]
		[Description("Status information.")]
		[DefaultValue(default(StatusInfo))]
		[ValidValues(typeof(StatusInfo))]
		[PropertyBehavior(shouldSerialize: true)]
		public StatusInfo StatusInfo { get; set; }

		#endregion

		#region Assignment

		/// <summary>
		/// Assign the specified value.
		/// </summary>
		/// <param name="easyUADataChangeNotificationEventArgs">The value to assign to this instance.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void Assign([NotNull] EasyUADataChangeNotificationEventArgs easyUADataChangeNotificationEventArgs)
		{
			// The notification's Result is dereferenced without a null check, so a notification
			// with no Result throws NullReferenceException here rather than an argument exception.
			ContractUtils.RequiresNotNull(easyUADataChangeNotificationEventArgs, nameof(easyUADataChangeNotificationEventArgs));
			AttributePointSubscribeDataResult attributePointSubscribeDataResult = easyUADataChangeNotificationEventArgs.Result;
			// AttributeData goes through the checked setter, so a result carrying null
			// AttributeData throws ArgumentNullException before StatusInfo is touched; the
			// instance is then left with its old StatusInfo.
			AttributeData = attributePointSubscribeDataResult.AttributeData;
			StatusInfo = attributePointSubscribeDataResult.StatusInfo;
		}


		/// <summary>
		/// Assign from value result.
		/// </summary>
		/// <param name="valueResult">The value to assign to this instance.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void Assign([NotNull] ValueResult valueResult)
		{
			ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));
			// The value result copies its own data into this instance first; StatusInfo is set
			// afterwards so it ends up taken from the value result whatever that assignment left
			// in it.
			valueResult.Assign(this);
			StatusInfo = valueResult.StatusInfo;
		}

		#endregion

		#region Comparison and hash code

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// This operation overrides <see cref="Object.Equals(object)"/> - it implements value equality.
		/// </remarks>
		public override bool Equals(object obj)
		{
            // Try the obvious cases first
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required rather than "is"; the class is sealed, so this only
            // rejects base-class or sibling instances that carry the same base data.
            if (obj.GetType() != GetType()) return false;
            UAAttributePointSubscribeArguments other = (UAAttributePointSubscribeArguments) obj;
            return Equals(other);
		}


		/// <summary>
		/// Determines whether the specified <see cref="UAAttributePointSubscribeArguments"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="UAAttributePointSubscribeArguments"/> to compare with this instance.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="UAAttributePointSubscribeArguments"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] UAAttributePointSubscribeArguments other)
		{
			// This operator call ends in object.Equals(other, null), which returns true only when
			// other is null, so it does not recurse back into this method.
			if (other == null) return false;
			// StatusInfo is compared here in addition to the base comparison, so two instances
			// that differ only in StatusInfo are unequal.
			return
				base.Equals(other) &&
				StatusInfo == other.StatusInfo;
		}


		/// <summary>
		/// Serves as a hash function for this type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="UAAttributePointSubscribeArguments"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// StatusInfo is left out of the hash. Equal instances still hash alike because
			// equality requires the base fields to match, but instances differing only in
			// StatusInfo collide.
			return base.GetHashCode();
		}

		#endregion

		#region ICloneable

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			// Clone always produces a deep copy; no shallow path is exposed through this method.
			return DeepClone();
		}

		#endregion

		#region ISerializable

		/// <summary>
		/// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
		/// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, nameof(info));
			// The base data is written first and StatusInfo is added under the key "StatusInfo";
			// the deserialization constructor reads that key back after the base has run.
			base.GetObjectData(info, context);
			// Add more serialized values
			info.AddValue("StatusInfo", StatusInfo);
		}

		#endregion

		#region Private utilities

		/// <summary>
		/// Creates a deep copy of the object.
		/// </summary>
		/// <returns>A clone of the current object instance.</returns>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private UAAttributePointSubscribeArguments DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAAttributePointSubscribeArguments>();
			// Instantiate the correct (sealed) type
			UAAttributePointSubscribeArguments result = (UAAttributePointSubscribeArguments) Clone(isDeep: true);
			// Return result.
			return result;
		}

		#endregion
	}

	#endregion
}
