using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Security.KeyManagement.Configuration
{ 
	/// <summary>
	/// Defines parameters of a managed security group.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._ManagedSecurityGroupParameters))]
	[Guid("9748E1EB-72CE-4FD4-B057-BB546D638209")]
	[Instances(typeof(ManagedSecurityGroupParameters))]
	[Designable(true)]
	[DisplayName("Managed Security Group Parameters")]
	[Description("Defines parameters of a managed security group.")]
	[Instances("BriviNex.BaseLibFactory.Security.KeyManagement.Configuration.ManagedSecurityGroupParametersInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[CLSCompliant(true)]
	[Serializable]
	public class ManagedSecurityGroupParameters :Parameters, ComTypes._ManagedSecurityGroupParameters
	{
		/// <summary>
		/// Default value for <see cref="MaximumRequestedKeyCount"/>.
		/// </summary>
		public const long DefaultMaximumRequestedKeyCount = 16383;

		/// <summary>
		/// Default value for <see cref="InitialRequestedKeyCount"/>.
		/// </summary>
		public const long DefaultInitialRequestedKeyCount = 10;

		/// <summary>
		/// Default value for <see cref="MinimumFutureKeyReserveTime"/>.
		/// </summary>
		public const double DefaultMinimumFutureKeyReserveTime = 60000;

		/// <summary>
		/// Default value for <see cref="RequestedFutureKeyReserveTime"/>.
		/// </summary>
		public const double DefaultRequestedFutureKeyReserveTime = 300000;

		/// <summary>
		/// Default value for <see cref="RequestedPastKeyReserveTime"/>.
		/// </summary>
		public const double DefaultRequestedPastKeyReserveTime = 0;

		/// <summary>
		/// Default value for <see cref="MinimumPastKeyReserveTime"/>.
		/// </summary>
		public const double DefaultMinimumPastKeyReserveTime = 5000;

		/// <summary>
		/// Default value for <see cref="MinimumDelayBetweenGetSecurityKeys"/>.
		/// </summary>
		public const double DefaultMinimumDelayBetweenGetSecurityKeys = 5000;

		/// <summary>
		/// Default value for <see cref="EstimatedGetSecurityKeysTime"/>.
		/// </summary>
		public const double DefaultEstimatedGetSecurityKeysTime = 1000;

		/// <summary>
		/// Default value for <see cref="FailureRetrialDelay"/>.
		/// </summary>
		public const double DefaultFailureRetrialDelay = 30000;

		/// <summary>
		/// Default value for <see cref="RefetchCurrentKeysFactorOfKeyLifetime"/>.
		/// </summary>
		public const float DefaultRefetchCurrentKeysFactorOfKeyLifetime = 0.5f;

		/// <summary>
		/// There is no initializer because the default of 0 equals the field's type default.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _requestedPastKeyReserveTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _estimatedGetSecurityKeysTime = DefaultEstimatedGetSecurityKeysTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _failureRetrialDelay = DefaultFailureRetrialDelay;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _initialRequestedKeyCount = DefaultInitialRequestedKeyCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _maximumRequestedKeyCount = DefaultMaximumRequestedKeyCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimumDelayBetweenGetSecurityKeys = DefaultMinimumDelayBetweenGetSecurityKeys;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimumFutureKeyReserveTime = DefaultMinimumFutureKeyReserveTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minimumPastKeyReserveTime = DefaultMinimumPastKeyReserveTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float _refetchCurrentKeysFactorOfKeyLifetime = DefaultRefetchCurrentKeysFactorOfKeyLifetime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _requestedFutureKeyReserveTime = DefaultRequestedFutureKeyReserveTime;

		/// <summary>
		/// Enables instantiation of the type as a late-bound COM object.
		/// </summary>
		public ManagedSecurityGroupParameters()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ManagedSecurityGroupParameters"/> class.
		/// </summary>
		/// <param name="managedSecurityGroupParameters">An existing instance from which the values are taken.</param>
		public ManagedSecurityGroupParameters([NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
			: base(Always.PassThroughNonNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters)))
		{
			Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

			// Copies the fields directly without re-running the setters' checks. The source's
			// values already passed those checks when they were set.
			_estimatedGetSecurityKeysTime = managedSecurityGroupParameters._estimatedGetSecurityKeysTime;
			_failureRetrialDelay = managedSecurityGroupParameters._failureRetrialDelay;
			_initialRequestedKeyCount = managedSecurityGroupParameters._initialRequestedKeyCount;
			_maximumRequestedKeyCount = managedSecurityGroupParameters._maximumRequestedKeyCount;
			_minimumFutureKeyReserveTime = managedSecurityGroupParameters._minimumFutureKeyReserveTime;
			_minimumPastKeyReserveTime = managedSecurityGroupParameters._minimumPastKeyReserveTime;
			_minimumDelayBetweenGetSecurityKeys = managedSecurityGroupParameters._minimumDelayBetweenGetSecurityKeys;
			_refetchCurrentKeysFactorOfKeyLifetime = managedSecurityGroupParameters._refetchCurrentKeysFactorOfKeyLifetime;
			_requestedFutureKeyReserveTime = managedSecurityGroupParameters._requestedFutureKeyReserveTime;
			_requestedPastKeyReserveTime = managedSecurityGroupParameters._requestedPastKeyReserveTime;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ManagedSecurityGroupParameters"/> class, according to
		/// the serialization info container and streaming context.
		/// </summary>
		/// <param name="info">Serialization info container.</param>
		/// <param name="context">Streaming context.</param>
		protected ManagedSecurityGroupParameters([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The key names must match the names written in GetObjectData exactly. A missing or
			// renamed key makes deserialization throw.
			_estimatedGetSecurityKeysTime = info.GetDouble("EstimatedGetSecurityKeysTime");
			_failureRetrialDelay = info.GetDouble("FailureRetrialDelay");
			_initialRequestedKeyCount = info.GetInt64("InitialRequestedKeyCount");
			_maximumRequestedKeyCount = info.GetInt64("MaximumRequestedKeyCount");
			_minimumFutureKeyReserveTime = info.GetDouble("MinimumFutureKeyReserveTime");
			_minimumPastKeyReserveTime = info.GetDouble("MinimumPastKeyReserveTime");
			_minimumDelayBetweenGetSecurityKeys = info.GetDouble("MinimumDelayBetweenGetSecurityKeys");
			// This field is a float, so it is read with GetSingle, matching the float that
			// AddValue stores.
			_refetchCurrentKeysFactorOfKeyLifetime = info.GetSingle("RefetchCurrentKeysFactorOfKeyLifetime");
			_requestedFutureKeyReserveTime = info.GetDouble("RequestedFutureKeyReserveTime");
			_requestedPastKeyReserveTime = info.GetDouble("RequestedPastKeyReserveTime");
		}

		/// <summary>
		/// Instance with default values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DisplayName("Default")]
		[NotNull]
		public static ManagedSecurityGroupParameters Default => new ManagedSecurityGroupParameters();

		/// <summary>
		/// Instance with empty parameters.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DisplayName("Empty")]
		[NotNull]
		public static ManagedSecurityGroupParameters Empty => new ManagedSecurityGroupParameters
		{
			EstimatedGetSecurityKeysTime = 0,
			FailureRetrialDelay = Double.MaxValue,
			InitialRequestedKeyCount = 0,
			MaximumRequestedKeyCount = 0,
			MinimumDelayBetweenGetSecurityKeys = 0,
			MinimumFutureKeyReserveTime = 0,
			MinimumPastKeyReserveTime = 0,
			RefetchCurrentKeysFactorOfKeyLifetime = Single.MaxValue,
			RequestedFutureKeyReserveTime = 0,
			RequestedPastKeyReserveTime = 0
		};

		/// <summary>
		/// Indicates whether two instances are equal.
		/// </summary>
		/// <param name="left">Instance on the left-hand side of the operator.</param>
		/// <param name="right">Instance on the right-hand side of the operator.</param>
		public static bool operator ==([CanBeNull] ManagedSecurityGroupParameters left,
			[CanBeNull] ManagedSecurityGroupParameters right)
		{
			// Object.Equals handles nulls: two nulls are equal, and a single null is unequal.
			// Otherwise it calls the overridden Equals, so the result is value equality, not
			// reference identity.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Indicates whether two instances are not equal.
		/// </summary>
		/// <param name="left">Instance on the left-hand side of the operator.</param>
		/// <param name="right">Instance on the right-hand side of the operator.</param>
		public static bool operator !=([CanBeNull] ManagedSecurityGroupParameters left,
			[CanBeNull] ManagedSecurityGroupParameters right)
		{
			// Always the exact negation of ==, including when either side is null.
			return !Object.Equals(left, right);
		}

		/// <summary>
		/// Determines whether these managed security group parameters are empty.
		/// </summary>
		[Category("Classification")]
		[DefaultValue(false)]
		[DisplayName("Is Empty")]
		[Description("Determines whether these managed security group parameters are empty.")]
		public bool IsEmpty => this == Empty;

		/// <summary>
		/// Estimated time needed to perform the <c>GetSecurityKeys</c> method.
		/// </summary>
		[Category("Timing")]
		[DefaultValue(DefaultEstimatedGetSecurityKeysTime)]
		[DisplayName("Estimated GetSecurityKeys Time")]
		[Description("Estimated time needed to perform the GetSecurityKeys method. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double EstimatedGetSecurityKeysTime
		{
			get
			{
				return _estimatedGetSecurityKeysTime;
			}
			set
			{
				// Negative durations are rejected. Zero is allowed, which Empty relies on.
				Always.Requires(value >= 0, nameof(value));
				_estimatedGetSecurityKeysTime = value;
			}
		}

		/// <summary>
		/// Delay before an attempt to access a failed security key source again.
		/// </summary>
		[Category("Timing")]
		[DefaultValue(DefaultFailureRetrialDelay)]
		[DisplayName("Failure Retrial Delay")]
		[Description("Delay before an attempt to access a failed security key source again. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double FailureRetrialDelay
		{
			get
			{
				return _failureRetrialDelay;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_failureRetrialDelay = value;
			}
		}

		/// <summary>
		/// Number of security keys initially requested from the security key source.
		/// </summary>
		[DefaultValue(DefaultInitialRequestedKeyCount)]
		[DisplayName("Initial Requested Key Count")]
		[Description("Number of security keys initially requested from the security key source.")]
		[PropertyBehavior(true)]
		public long InitialRequestedKeyCount
		{
			get
			{
				return _initialRequestedKeyCount;
			}
			set
			{
				// Counts are stored as long but limited to 0..UInt32.MaxValue, which is
				// 4294967295. This lets every count fit an unsigned 32-bit value while the field
				// stays CLS compliant.
				Always.Requires(value >= 0 && value <= UInt32.MaxValue, nameof(value));
				_initialRequestedKeyCount = value;
			}
		}

		/// <summary>Number of security keys initially requested from the security key source, expressed in Decimal type.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DisplayName("Initial Requested Key Count Decimal")]
		[Description("Number of security keys initially requested from the security key source, expressed in Decimal type.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		public decimal InitialRequestedKeyCountDecimal
		{
			get
			{
				return _initialRequestedKeyCount;
			}
			set
			{
				Always.Requires(value >= 0M && value <= UInt32.MaxValue, nameof(value));
				// The cast truncates toward zero. For example, 10.9M stores 10, so reading the
				// property back can give a different value than was set.
				_initialRequestedKeyCount = (long)value;
			}
		}

		/// <summary>
		/// Private Reset and ShouldSerialize methods are found by name through the ComponentModel
		/// naming convention. Renaming the property without renaming these methods silently
		/// disconnects them.
		/// </summary>
		private void ResetInitialRequestedKeyCountDecimal()
		{
			_initialRequestedKeyCount = DefaultInitialRequestedKeyCount;
		}

		/// <summary>
		/// The Decimal property has no DefaultValue attribute, because an attribute cannot hold a
		/// decimal constant. This method supplies the same "differs from default" test instead.
		/// </summary>
		private bool ShouldSerializeInitialRequestedKeyCountDecimal()
		{
			return _initialRequestedKeyCount != DefaultInitialRequestedKeyCount;
		}

		/// <summary>Number of security keys initially requested from the security key source, expressed in Double type.</summary>
		[Browsable(false)]
		[DefaultValue((double)DefaultInitialRequestedKeyCount)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DisplayName("Initial Requested Key Count Double")]
		[Description("Number of security keys initially requested from the security key source, expressed in Double type.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		public double InitialRequestedKeyCountDouble
		{
			get
			{
				return _initialRequestedKeyCount;
			}
			set
			{
				Always.Requires(value >= 0 && value <= UInt32.MaxValue, nameof(value));
				// The cast truncates toward zero. For example, 10.9 stores 10. The range check
				// runs before the cast, so a value outside 0..UInt32.MaxValue never reaches the
				// long field.
				_initialRequestedKeyCount = (long)value;
			}
		}

		/// <summary>
		/// Maximum number of security keys requested from the security source.
		/// </summary>
		[DefaultValue(DefaultMaximumRequestedKeyCount)]
		[DisplayName("Maximum Requested Key Count")]
		[Description("Maximum number of security keys requested from the security source.")]
		[PropertyBehavior(true)]
		public long MaximumRequestedKeyCount
		{
			get
			{
				return _maximumRequestedKeyCount;
			}
			set
			{
				Always.Requires(value >= 0 && value <= UInt32.MaxValue, nameof(value));
				_maximumRequestedKeyCount = value;
			}
		}

		/// <summary>Maximum number of security keys requested from the security source, expressed in Decimal type.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DisplayName("Maximum Requested Key Count Decimal")]
		[Description("Maximum number of security keys requested from the security source, expressed in Decimal type.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		public decimal MaximumRequestedKeyCountDecimal
		{
			get
			{
				return _maximumRequestedKeyCount;
			}
			set
			{
				Always.Requires(value >= 0M && value <= UInt32.MaxValue, nameof(value));
				_maximumRequestedKeyCount = (long)value;
			}
		}

		/// <summary>
		/// Paired by name with MaximumRequestedKeyCountDecimal for the designer's reset command.
		/// </summary>
		private void ResetMaximumRequestedKeyCountDecimal()
		{
			_maximumRequestedKeyCount = DefaultMaximumRequestedKeyCount;
		}

		/// <summary>
		/// Stands in for a DefaultValue attribute, which cannot be given for a decimal.
		/// </summary>
		private bool ShouldSerializeMaximumRequestedKeyCountDecimal()
		{
			return _maximumRequestedKeyCount != DefaultMaximumRequestedKeyCount;
		}

		/// <summary>Maximum number of security keys requested from the security source, expressed in Double type.</summary>
		[Browsable(false)]
		[DefaultValue((double)DefaultMaximumRequestedKeyCount)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DisplayName("Maximum Requested Key Count Double")]
		[Description("Maximum number of security keys requested from the security source, expressed in Double type.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[IgnoreDataMember]
		public double MaximumRequestedKeyCountDouble
		{
			get
			{
				return _maximumRequestedKeyCount;
			}
			set
			{
				Always.Requires(value >= 0 && value <= UInt32.MaxValue, nameof(value));
				_maximumRequestedKeyCount = (long)value;
			}
		}

		/// <summary>
		/// Minimum delay between subsequent calls to the <c>GetSecurityKeys</c> method.
		/// </summary>
		[Category("Timing")]
		[DefaultValue(DefaultMinimumDelayBetweenGetSecurityKeys)]
		[DisplayName("Minimum Delay Between GetSecurityKeys")]
		[Description("Minimum delay between subsequent calls to the GetSecurityKeys method. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double MinimumDelayBetweenGetSecurityKeys
		{
			get
			{
				return _minimumDelayBetweenGetSecurityKeys;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_minimumDelayBetweenGetSecurityKeys = value;
			}
		}

		/// <summary>
		/// Minimum amount of time contained in a reserve of future security keys.
		/// </summary>
		[Category("Reserves")]
		[DefaultValue(DefaultMinimumFutureKeyReserveTime)]
		[DisplayName("Minimum Future Key Reserve Time")]
		[Description("Minimum amount of time contained in a reserve of future security keys. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double MinimumFutureKeyReserveTime
		{
			get
			{
				return _minimumFutureKeyReserveTime;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_minimumFutureKeyReserveTime = value;
			}
		}

		/// <summary>
		/// Minimum amount of time contained in a reserve of past security keys.
		/// </summary>
		[Category("Reserves")]
		[DefaultValue(DefaultMinimumPastKeyReserveTime)]
		[DisplayName("Minimum Past Key Reserve Time")]
		[Description("Minimum amount of time contained in a reserve of past security keys. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double MinimumPastKeyReserveTime
		{
			get
			{
				return _minimumPastKeyReserveTime;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_minimumPastKeyReserveTime = value;
			}
		}

		/// <summary>
		/// A factor relative to key lifetime, determining a delay before a secure sender requests new current keys.
		/// </summary>
		[Category("Sender")]
		[DefaultValue(DefaultRefetchCurrentKeysFactorOfKeyLifetime)]
		[DisplayName("Refetch Current Keys Factor Of Key Lifetime")]
		[Description("A factor relative to key lifetime, determining a delay before a secure sender requests new current keys.")]
		[PropertyBehavior(true)]
		public float RefetchCurrentKeysFactorOfKeyLifetime
		{
			get
			{
				return _refetchCurrentKeysFactorOfKeyLifetime;
			}
			set
			{
				// Only a lower bound is checked, so factors above 1 are accepted, and Empty stores
				// Single.MaxValue.
				Always.Requires(value >= 0, nameof(value));
				_refetchCurrentKeysFactorOfKeyLifetime = value;
			}
		}

		/// <summary>
		/// Amount of reserve time for which future security keys will be requested.
		/// </summary>
		[Category("Reserves")]
		[DefaultValue(DefaultRequestedFutureKeyReserveTime)]
		[DisplayName("Requested Future Key Reserve Time")]
		[Description("Amount of reserve time for which future security keys will be requested. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double RequestedFutureKeyReserveTime
		{
			get
			{
				return _requestedFutureKeyReserveTime;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_requestedFutureKeyReserveTime = value;
			}
		}

		/// <summary>
		/// Amount of reserve time for which past security keys will be requested.
		/// </summary>
		[Category("Reserves")]
		[DefaultValue(DefaultRequestedPastKeyReserveTime)]
		[DisplayName("Requested Past Key Reserve Time")]
		[Description("Amount of reserve time for which past security keys will be requested. In milliseconds.")]
		[Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[PropertyBehavior(true)]
		[ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
		public double RequestedPastKeyReserveTime
		{
			get
			{
				return _requestedPastKeyReserveTime;
			}
			set
			{
				Always.Requires(value >= 0, nameof(value));
				_requestedPastKeyReserveTime = value;
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// Checks null and then identity before comparing any fields.
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact runtime type. A derived instance is therefore never equal to a
			// base instance, even when all the shared fields match.
			if (obj.GetType() != GetType()) return false;
			return Equals((ManagedSecurityGroupParameters)obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// Mixes the fields by multiplying by 397 and XOR-ing in the next hash. The
				// unchecked block lets the multiplication wrap on overflow instead of throwing.
				// Any field added here must also be compared in Equals, so that equal instances
				// keep equal hashes.
				var result = _estimatedGetSecurityKeysTime.GetHashCode();
				result = (result * 397) ^ _failureRetrialDelay.GetHashCode();
				result = (result * 397) ^ _initialRequestedKeyCount.GetHashCode();
				result = (result * 397) ^ _maximumRequestedKeyCount.GetHashCode();
				result = (result * 397) ^ _minimumDelayBetweenGetSecurityKeys.GetHashCode();
				result = (result * 397) ^ _minimumFutureKeyReserveTime.GetHashCode();
				result = (result * 397) ^ _minimumPastKeyReserveTime.GetHashCode();
				result = (result * 397) ^ _requestedFutureKeyReserveTime.GetHashCode();
				result = (result * 397) ^ _requestedPastKeyReserveTime.GetHashCode();
				return result;
			}
		}

		/// <summary>
		/// Creates a union of current managed security parameters with other parameters.
		/// </summary>
		[Description("Creates a union of current managed security parameters with other parameters.")]
		public void UnionWith([NotNull] ManagedSecurityGroupParameters other)
		{
			// Fields are assigned directly, so the setters' range checks do not run. Each result
			// is one of the two inputs' values, so it is already in range when both inputs are.
			Always.RequiresNotNull(other, "other");

			_estimatedGetSecurityKeysTime = Math.Max(_estimatedGetSecurityKeysTime, other._estimatedGetSecurityKeysTime);
			// Union keeps the more generous setting of the two: the larger value for times and
			// counts, but the smaller value for the retry delay and the refetch factor. For
			// example, retry delays of 30000 and 10000 give 10000, and initial counts of 10 and 25
			// give 25. Empty uses 0 for every Max field and MaxValue for both Min fields, so a
			// union with Empty leaves an instance unchanged.
			_failureRetrialDelay = Math.Min(_failureRetrialDelay, other._failureRetrialDelay);
			_initialRequestedKeyCount = Math.Max(_initialRequestedKeyCount, other._initialRequestedKeyCount);
			_maximumRequestedKeyCount = Math.Max(_maximumRequestedKeyCount, other._maximumRequestedKeyCount);
			_minimumDelayBetweenGetSecurityKeys = Math.Max(_minimumDelayBetweenGetSecurityKeys, other._minimumDelayBetweenGetSecurityKeys);
			_minimumFutureKeyReserveTime = Math.Max(_minimumFutureKeyReserveTime, other._minimumFutureKeyReserveTime);
			_minimumPastKeyReserveTime = Math.Max(_minimumPastKeyReserveTime, other._minimumPastKeyReserveTime);
			// Min rather than Max: a smaller factor makes the sender request new current keys
			// sooner. Empty sets this to Single.MaxValue so that it never wins the union.
			_refetchCurrentKeysFactorOfKeyLifetime = Math.Min(_refetchCurrentKeysFactorOfKeyLifetime, other._refetchCurrentKeysFactorOfKeyLifetime);
			_requestedFutureKeyReserveTime = Math.Max(_requestedFutureKeyReserveTime, other._requestedFutureKeyReserveTime);
			_requestedPastKeyReserveTime = Math.Max(_requestedPastKeyReserveTime, other._requestedPastKeyReserveTime);
		}

		/// <summary>
		/// Creates a new <see cref="T:System.Object"/> that is a copy of the current instance.
		/// </summary>
		/// <remarks>
		/// Creates a deep clone.
		/// </remarks>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			// Goes through the copy constructor, which copies the fields declared in this class
			// and the standard name.
			return DeepClone();
		}

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param><param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param><exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			// Base data is added first, and the serialization constructor reads it first through
			// the base constructor.
			base.GetObjectData(info, context);

			// These names are read back by the serialization constructor. Renaming any of them
			// breaks data that was saved earlier.
			info.AddValue("EstimatedGetSecurityKeysTime", _estimatedGetSecurityKeysTime);
			info.AddValue("FailureRetrialDelay", _failureRetrialDelay);
			info.AddValue("InitialRequestedKeyCount", _initialRequestedKeyCount);
			info.AddValue("MaximumRequestedKeyCount", _maximumRequestedKeyCount);
			info.AddValue("MinimumDelayBetweenGetSecurityKeys", _minimumDelayBetweenGetSecurityKeys);
			info.AddValue("MinimumFutureKeyReserveTime", _minimumFutureKeyReserveTime);
			info.AddValue("MinimumPastKeyReserveTime", _minimumPastKeyReserveTime);
			info.AddValue("RefetchCurrentKeysFactorOfKeyLifetime", _refetchCurrentKeysFactorOfKeyLifetime);
			info.AddValue("RequestedFutureKeyReserveTime", _requestedFutureKeyReserveTime);
			info.AddValue("RequestedPastKeyReserveTime", _requestedPastKeyReserveTime);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._ManagedSecurityGroupParameters.DisplayString => ToString();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._ManagedSecurityGroupParameters.StandardName
		{
			get
			{
				return StandardName;
			}
			set
			{
				// A null value from COM is stored as an empty string.
				StandardName = value ?? "";
			}
		}

		void ComTypes._ManagedSecurityGroupParameters.UnionWith(object other)
		{
			// Null is rejected before the cast. An object of any other type causes the cast to
			// throw InvalidCastException.
			UnionWith((ManagedSecurityGroupParameters)Always.PassThroughNonNull(other, nameof(other)));
		}

		/// <summary>
		/// Determines whether the specified object is equal to current object.
		/// </summary>
		/// <param name="other">Other object to compare.</param>
		/// <returns>True if objects are equal.</returns>
		protected bool Equals([NotNull] ManagedSecurityGroupParameters other)
		{
			Always.RequiresNotNull(other, nameof(other));
			// Base state such as the standard name is compared first, so two instances with
			// identical timings but different base data are not equal.
			if (!base.Equals(other)) return false;
			if (!_estimatedGetSecurityKeysTime.Equals(other._estimatedGetSecurityKeysTime)) return false;
			if (!_failureRetrialDelay.Equals(other._failureRetrialDelay)) return false;
			if (_initialRequestedKeyCount != other._initialRequestedKeyCount) return false;
			if (!_maximumRequestedKeyCount.Equals(other._maximumRequestedKeyCount)) return false;
			if (!_minimumDelayBetweenGetSecurityKeys.Equals(other._minimumDelayBetweenGetSecurityKeys)) return false;
			if (!_minimumFutureKeyReserveTime.Equals(other._minimumFutureKeyReserveTime)) return false;
			if (!_minimumPastKeyReserveTime.Equals(other._minimumPastKeyReserveTime)) return false;
			if (!_refetchCurrentKeysFactorOfKeyLifetime.Equals(other._refetchCurrentKeysFactorOfKeyLifetime)) return false;
			if (!_requestedFutureKeyReserveTime.Equals(other._requestedFutureKeyReserveTime)) return false;
			if (!_requestedPastKeyReserveTime.Equals(other._requestedPastKeyReserveTime)) return false;
			return true;
		}

		/// <summary>Reads XML element content.</summary>
		/// <param name="reader">XML reader containing source data.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			// Base content comes first in the element, matching the order used by WriteXmlElement.
			base.ReadXmlElement(reader);

			// Values are read in the same sequence that WriteXmlElement writes them, and each one
			// falls back to its Default constant. Assigning through the properties means the
			// setters' range checks apply to loaded data, so a negative value throws.
			EstimatedGetSecurityKeysTime = reader.ReadElementContentAsDoubleWithDefault("EstimatedGetSecurityKeysTime", XmlNs, DefaultEstimatedGetSecurityKeysTime);
			FailureRetrialDelay = reader.ReadElementContentAsDoubleWithDefault("FailureRetrialDelay", XmlNs, DefaultFailureRetrialDelay);
			InitialRequestedKeyCount = reader.ReadElementContentAsLongWithDefault("InitialRequestedKeyCount", XmlNs, DefaultInitialRequestedKeyCount);
			MaximumRequestedKeyCount = reader.ReadElementContentAsLongWithDefault("MaximumRequestedKeyCount", XmlNs, DefaultMaximumRequestedKeyCount);
			MinimumDelayBetweenGetSecurityKeys = reader.ReadElementContentAsDoubleWithDefault("MinimumDelayBetweenGetSecurityKeys", XmlNs, DefaultMinimumDelayBetweenGetSecurityKeys);
			MinimumFutureKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault("MinimumFutureKeyReserveTime", XmlNs, DefaultMinimumFutureKeyReserveTime);
			MinimumPastKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault("MinimumPastKeyReserveTime", XmlNs, DefaultMinimumPastKeyReserveTime);
			RefetchCurrentKeysFactorOfKeyLifetime = reader.ReadElementContentAsFloatWithDefault("RefetchCurrentKeysFactorOfKeyLifetime", XmlNs, DefaultRefetchCurrentKeysFactorOfKeyLifetime);
			RequestedFutureKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault("RequestedFutureKeyReserveTime", XmlNs, DefaultRequestedFutureKeyReserveTime);
			RequestedPastKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault("RequestedPastKeyReserveTime", XmlNs, DefaultRequestedPastKeyReserveTime);

		}

		/// <summary>Writes XML element content.</summary>
		/// <param name="writer">XML writer to receive the data.</param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));

			// The element order here must stay in step with ReadXmlElement. Reordering or
			// inserting an element on only one side breaks reading.
			base.WriteXmlElement(writer);

			// Each value is written together with its default, mirroring the defaults passed to
			// the reader.
			writer.WriteElementStringAsDoubleWithDefault("EstimatedGetSecurityKeysTime", XmlNs, EstimatedGetSecurityKeysTime, DefaultEstimatedGetSecurityKeysTime);
			writer.WriteElementStringAsDoubleWithDefault("FailureRetrialDelay", XmlNs, FailureRetrialDelay, DefaultFailureRetrialDelay);
			writer.WriteElementStringAsLongWithDefault("InitialRequestedKeyCount", XmlNs, InitialRequestedKeyCount, DefaultInitialRequestedKeyCount);
			writer.WriteElementStringAsLongWithDefault("MaximumRequestedKeyCount", XmlNs, MaximumRequestedKeyCount, DefaultMaximumRequestedKeyCount);
			writer.WriteElementStringAsDoubleWithDefault("MinimumDelayBetweenGetSecurityKeys", XmlNs, MinimumDelayBetweenGetSecurityKeys, DefaultMinimumDelayBetweenGetSecurityKeys);
			writer.WriteElementStringAsDoubleWithDefault("MinimumFutureKeyReserveTime", XmlNs, MinimumFutureKeyReserveTime, DefaultMinimumFutureKeyReserveTime);
			writer.WriteElementStringAsDoubleWithDefault("MinimumPastKeyReserveTime", XmlNs, MinimumPastKeyReserveTime, DefaultMinimumPastKeyReserveTime);
			writer.WriteElementStringAsFloatWithDefault("RefetchCurrentKeysFactorOfKeyLifetime", XmlNs, RefetchCurrentKeysFactorOfKeyLifetime, DefaultRefetchCurrentKeysFactorOfKeyLifetime);
			writer.WriteElementStringAsDoubleWithDefault("RequestedFutureKeyReserveTime", XmlNs, RequestedFutureKeyReserveTime, DefaultRequestedFutureKeyReserveTime);
			writer.WriteElementStringAsDoubleWithDefault("RequestedPastKeyReserveTime", XmlNs, RequestedPastKeyReserveTime, DefaultRequestedPastKeyReserveTime);
		}

		/// <summary>
		/// Both the reader and the writer use this namespace, so elements written by one instance
		/// can be read back by another.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<ManagedSecurityGroupParameters>(this);

		[NotNull]
		private ManagedSecurityGroupParameters DeepClone() { return new ManagedSecurityGroupParameters(this); }

		/// <summary>
		/// Explicit implementation for COM clients. It returns the runtime type, the same as
		/// Object.GetType.
		/// </summary>
		Type ComTypes._ManagedSecurityGroupParameters.GetType()
		{
			return GetType();
		}
	}
}
