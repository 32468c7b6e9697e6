using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Security.KeyManagement.Configuration;

/// <summary>
/// Defines parameters of a managed security group.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._ManagedSecurityGroupParameters))]
[ComVisible(true)]
[Guid("9748E1EB-72CE-4FD4-B057-BB546D638209")]
[Description("Defines parameters of a managed security group.")]
[Designable(true)]
[DisplayName("Managed Security Group Parameters")]
[Instances("BriviNex.BaseLibFactory.Security.KeyManagement.Configuration.ManagedSecurityGroupParametersInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(ManagedSecurityGroupParameters))]
public class ManagedSecurityGroupParameters : Parameters, ComTypes._ManagedSecurityGroupParameters
{
    /// <summary>
    /// Default value of the <see cref="EstimatedGetSecurityKeysTime"/> property.
    /// </summary>
    public const double DefaultEstimatedGetSecurityKeysTime = 1000.0;

    /// <summary>
    /// Default value of the <see cref="FailureRetrialDelay"/> property.
    /// </summary>
    public const double DefaultFailureRetrialDelay = 30000.0;

    /// <summary>
    /// Default value of the <see cref="InitialRequestedKeyCount"/> property.
    /// </summary>
    public const long DefaultInitialRequestedKeyCount = 10;

    /// <summary>
    /// Default value of the <see cref="MaximumRequestedKeyCount"/> property.
    /// </summary>
    public const long DefaultMaximumRequestedKeyCount = 16383;

    /// <summary>
    /// Default value of the <see cref="MinimumDelayBetweenGetSecurityKeys"/> property.
    /// </summary>
    public const double DefaultMinimumDelayBetweenGetSecurityKeys = 5000.0;

    /// <summary>
    /// Default value of the <see cref="MinimumFutureKeyReserveTime"/> property.
    /// </summary>
    public const double DefaultMinimumFutureKeyReserveTime = 60000.0;

    /// <summary>
    /// Default value of the <see cref="MinimumPastKeyReserveTime"/> property.
    /// </summary>
    public const double DefaultMinimumPastKeyReserveTime = 5000.0;

    /// <summary>
    /// Default value of the <see cref="RefetchCurrentKeysFactorOfKeyLifetime"/> property.
    /// </summary>
    public const float DefaultRefetchCurrentKeysFactorOfKeyLifetime = 0.5f;

    /// <summary>
    /// Default value of the <see cref="RequestedFutureKeyReserveTime"/> property.
    /// </summary>
    public const double DefaultRequestedFutureKeyReserveTime = 300000.0;

    /// <summary>
    /// Default value of the <see cref="RequestedPastKeyReserveTime"/> property.
    /// </summary>
    public const double DefaultRequestedPastKeyReserveTime = 0.0;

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
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _requestedPastKeyReserveTime = DefaultRequestedPastKeyReserveTime;

    /// <summary>
    /// Gets the default set of values for parameters.
    /// </summary>
    /// <returns>
    /// Default parameters.
    /// </returns>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DisplayName("Default")]
    [NotNull]
    public static ManagedSecurityGroupParameters Default
    {
        get
        {
            // A new instance is returned on each read, so callers may modify the result without
            // affecting other users.
            return new ManagedSecurityGroupParameters();
        }
    }

    /// <summary>
    /// Gets the empty set of values for parameters.
    /// </summary>
    /// <returns>
    /// Empty parameters.
    /// </returns>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DisplayName("Empty")]
    [NotNull]
    public static ManagedSecurityGroupParameters Empty
    {
        get
        {
            // Empty is the identity element for UnionWith: Max with 0 leaves any value unchanged,
            // and Min with MaxValue leaves any value unchanged. That is why FailureRetrialDelay
            // and RefetchCurrentKeysFactorOfKeyLifetime hold MaxValue here instead of 0. Changing
            // either to 0 would make every union with Empty force that field to 0.
            return new ManagedSecurityGroupParameters()
            {
                EstimatedGetSecurityKeysTime = 0.0,
                FailureRetrialDelay = double.MaxValue,
                InitialRequestedKeyCount = 0,
                MaximumRequestedKeyCount = 0,
                MinimumDelayBetweenGetSecurityKeys = 0.0,
                MinimumFutureKeyReserveTime = 0.0,
                MinimumPastKeyReserveTime = 0.0,
                RefetchCurrentKeysFactorOfKeyLifetime = float.MaxValue,
                RequestedFutureKeyReserveTime = 0.0,
                RequestedPastKeyReserveTime = 0.0
            };
        }
    }

    /// <summary>
    /// Tests whether two values are equal.
    /// </summary>
    /// <param name="left">Left-hand value.</param>
    /// <param name="right">Right-hand value.</param>
    /// <returns>
    /// <c>true</c> if the values are equal, otherwise <c>false</c>.
    /// </returns>
    public static bool operator ==([CanBeNull] ManagedSecurityGroupParameters left,
        [CanBeNull] ManagedSecurityGroupParameters right)
    {
        // Uses the static object.Equals, so two nulls compare equal, and null compared with an
        // instance is unequal without throwing.
        return Equals(left, right);
    }

    /// <summary>
    /// Tests whether two values are not equal.
    /// </summary>
    /// <param name="left">Left-hand value.</param>
    /// <param name="right">Right-hand value.</param>
    /// <returns>
    /// <c>true</c> if the values are not equal, otherwise <c>false</c>.
    /// </returns>
    public static bool operator !=([CanBeNull] ManagedSecurityGroupParameters left,
        [CanBeNull] ManagedSecurityGroupParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the estimated time needed to perform the GetSecurityKeys method.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultEstimatedGetSecurityKeysTime)]
    [Category("Timing")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Estimated GetSecurityKeys Time")]
    [Description("Estimated time needed to perform the GetSecurityKeys method. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double EstimatedGetSecurityKeysTime
    {
        get
        {
            return this._estimatedGetSecurityKeysTime;
        }
        set
        {
            // Zero is allowed, and NaN fails the comparison and is rejected. Positive infinity
            // passes the check.
            Always.Requires(value >= 0.0, nameof(value));
            this._estimatedGetSecurityKeysTime = value;
        }
    }

    /// <summary>
    /// Gets or sets the delay before an attempt to access a failed security key source again.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultFailureRetrialDelay)]
    [Category("Timing")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Failure Retrial Delay")]
    [Description("Delay before an attempt to access a failed security key source again. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double FailureRetrialDelay
    {
        get
        {
            return this._failureRetrialDelay;
        }
        set
        {
            // Zero is allowed. Empty relies on double.MaxValue passing this check.
            Always.Requires(value >= 0.0, nameof(value));
            this._failureRetrialDelay = value;
        }
    }

    /// <summary>
    /// Gets or sets the number of security keys initially requested from the security key source.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultInitialRequestedKeyCount)]
    [DisplayName("Initial Requested Key Count")]
    [Description("Number of security keys initially requested from the security key source.")]
    [PropertyBehavior(true)]
    public long InitialRequestedKeyCount
    {
        get
        {
            return this._initialRequestedKeyCount;
        }
        set
        {
            // The count is stored as long but limited to 0..uint.MaxValue, so every valid value
            // also fits an unsigned 32-bit count. The Decimal and Double views apply the same
            // bound.
            Always.Requires(0 <= value && value <= uint.MaxValue, nameof(value));
            this._initialRequestedKeyCount = value;
        }
    }

    /// <summary>
    /// Gets or sets the number of security keys initially requested from the security key source, expressed in
    /// Decimal type.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Initial Requested Key Count Decimal")]
    [Description("Number of security keys initially requested from the security key source, expressed in Decimal type.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public decimal InitialRequestedKeyCountDecimal
    {
        get
        {
            return (decimal) this._initialRequestedKeyCount;
        }
        set
        {
            // The cast to long truncates toward zero, so 10.9M is stored as 10. The range check
            // runs on the value before truncation.
            Always.Requires(0.0M <= value && value <= uint.MaxValue, nameof(value));
            this._initialRequestedKeyCount = (long) value;
        }
    }

    /// <summary>
    /// Gets or sets the number of security keys initially requested from the security key source, expressed in
    /// Double type.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [Browsable(false)]
    [DefaultValue(10.0)] // = (double) DefaultInitialRequestedKeyCount
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Initial Requested Key Count Double")]
    [Description("Number of security keys initially requested from the security key source, expressed in Double type.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double InitialRequestedKeyCountDouble
    {
        get
        {
            // The implicit long to double conversion is exact here, because the setters keep the
            // value at or below uint.MaxValue, far below 2^53.
            return this._initialRequestedKeyCount;
        }
        set
        {
            // The cast to long truncates toward zero, so 10.9 is stored as 10. A NaN fails both
            // comparisons and is rejected by the range check.
            Always.Requires(0.0 <= value && value <= uint.MaxValue, nameof(value));
            this._initialRequestedKeyCount = (long) value;
        }
    }

    /// <summary>
    /// Determines whether these managed security group parameters are empty.
    /// </summary>
    /// <returns>
    /// true if this this managed security group parameters are empty; otherwise, <c>false</c>.
    /// </returns>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("Determines whether these managed security group parameters are empty.")]
    [DisplayName("Is Empty")]
    public bool IsEmpty => this == Empty;

    /// <summary>
    /// Gets or sets the maximum number of security keys requested from the security source.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultMaximumRequestedKeyCount)]
    [DisplayName("Maximum Requested Key Count")]
    [Description("Maximum number of security keys requested from the security source.")]
    [PropertyBehavior(true)]
    public long MaximumRequestedKeyCount
    {
        get
        {
            return this._maximumRequestedKeyCount;
        }
        set
        {
            Always.Requires(0 <= value && value <= uint.MaxValue, nameof(value));
            this._maximumRequestedKeyCount = value;
        }
    }

    /// <summary>
    /// Gets or sets the maximum number of security keys requested from the security source, expressed in Decimal type.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Maximum Requested Key Count Decimal")]
    [Description("Maximum number of security keys requested from the security source, expressed in Decimal type.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public decimal MaximumRequestedKeyCountDecimal
    {
        get
        {
            return (decimal) this._maximumRequestedKeyCount;
        }
        set
        {
            // The cast to long truncates toward zero, so a fractional value loses its fraction
            // after passing the range check.
            Always.Requires(0.0M <= value && value <= uint.MaxValue, nameof(value));
            this._maximumRequestedKeyCount = (long) value;
        }
    }

    /// <summary>
    /// Gets or sets the maximum number of security keys requested from the security source, expressed in Double type.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [Browsable(false)]
    [DefaultValue(16383.0)] // = (double) DefaultMaximumRequestedKeyCount
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Maximum Requested Key Count Double")]
    [Description("Maximum number of security keys requested from the security source, expressed in Double type.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public double MaximumRequestedKeyCountDouble
    {
        get
        {
            return this._maximumRequestedKeyCount;
        }
        set
        {
            // The cast to long truncates toward zero, and NaN fails the range check, as with the
            // initial count.
            Always.Requires(0.0 <= value && value <= uint.MaxValue, nameof(value));
            this._maximumRequestedKeyCount = (long) value;
        }
    }

    /// <summary>
    /// Gets or sets the minimum delay between subsequent calls to the GetSecurityKeys method.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultMinimumDelayBetweenGetSecurityKeys)]
    [Category("Timing")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Minimum Delay Between GetSecurityKeys")]
    [Description("Minimum delay between subsequent calls to the GetSecurityKeys method. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double MinimumDelayBetweenGetSecurityKeys
    {
        get
        {
            return this._minimumDelayBetweenGetSecurityKeys;
        }
        set
        {
            Always.Requires(value >= 0.0, nameof(value));
            this._minimumDelayBetweenGetSecurityKeys = value;
        }
    }

    /// <summary>
    /// Gets or sets the minimum amount of time contained in a reserve of future security keys.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultMinimumFutureKeyReserveTime)]
    [Category("Reserves")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Minimum Future Key Reserve Time")]
    [Description("Minimum amount of time contained in a reserve of future security keys. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double MinimumFutureKeyReserveTime
    {
        get
        {
            return this._minimumFutureKeyReserveTime;
        }
        set
        {
            Always.Requires(value >= 0.0, nameof(value));
            this._minimumFutureKeyReserveTime = value;
        }
    }

    /// <summary>
    /// Gets or sets the minimum amount of time contained in a reserve of past security keys.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultMinimumPastKeyReserveTime)]
    [Category("Reserves")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Minimum Past Key Reserve Time")]
    [Description("Minimum amount of time contained in a reserve of past security keys. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double MinimumPastKeyReserveTime
    {
        get
        {
            return this._minimumPastKeyReserveTime;
        }
        set
        {
            Always.Requires(value >= 0.0, nameof(value));
            this._minimumPastKeyReserveTime = value;
        }
    }

    /// <summary>
    /// Gets or sets the refetch current keys factor of key lifetime.
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultRefetchCurrentKeysFactorOfKeyLifetime)]
    [Category("Sender")]
    [Description("A factor relative to key lifetime, determining a delay before a secure sender requests new current keys.")]
    [DisplayName("Refetch Current Keys Factor Of Key Lifetime")]
    [PropertyBehavior(true)]
    public float RefetchCurrentKeysFactorOfKeyLifetime
    {
        get
        {
            return this._refetchCurrentKeysFactorOfKeyLifetime;
        }
        set
        {
            // Zero is allowed, and there is no upper bound. Empty relies on float.MaxValue passing
            // this check.
            Always.Requires(value >= 0.0f, nameof(value));
            this._refetchCurrentKeysFactorOfKeyLifetime = value;
        }
    }

    /// <summary>
    /// Gets or sets the amount of reserve time for which future security keys are requested.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultRequestedFutureKeyReserveTime)]
    [Category("Reserves")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Requested Future Key Reserve Time")]
    [Description("Amount of reserve time for which future security keys will be requested. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double RequestedFutureKeyReserveTime
    {
        get
        {
            return this._requestedFutureKeyReserveTime;
        }
        set
        {
            Always.Requires(value >= 0.0, nameof(value));
            this._requestedFutureKeyReserveTime = value;
        }
    }

    /// <summary>
    /// Gets or sets the amount of reserve time for which past security keys are requested.
    /// "In milliseconds."
    /// </summary>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_Requires_method">
    /// Trying to assign an invalid value and #Always|AlwaysTreatFalseConditionAsException# was specified.
    /// </exception>
    [DefaultValue(DefaultRequestedPastKeyReserveTime)]
    [Category("Reserves")]
    [Editor(
        "BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DisplayName("Requested Past Key Reserve Time")]
    [Description("Amount of reserve time for which past security keys will be requested. In milliseconds.")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double RequestedPastKeyReserveTime
    {
        get
        {
            return this._requestedPastKeyReserveTime;
        }
        set
        {
            Always.Requires(value >= 0.0, nameof(value));
            this._requestedPastKeyReserveTime = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ManagedSecurityGroupParameters"/> class.
    /// </summary>
    public ManagedSecurityGroupParameters()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ManagedSecurityGroupParameters"/> class, a copy of given
    /// parameters.
    /// </summary>
    /// <param name="managedSecurityGroupParameters">Managed security group parameters to copy the values
    /// from.</param>
    public ManagedSecurityGroupParameters([NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
    {
        Always.RequiresNotNull(managedSecurityGroupParameters);

        // The base StandardName and this class's fields are copied here. The fields are all value
        // types, so the copy shares no state with the source.
        this.StandardName = managedSecurityGroupParameters.StandardName;
        this._estimatedGetSecurityKeysTime = managedSecurityGroupParameters._estimatedGetSecurityKeysTime;
        this._failureRetrialDelay = managedSecurityGroupParameters._failureRetrialDelay;
        this._initialRequestedKeyCount = managedSecurityGroupParameters._initialRequestedKeyCount;
        this._maximumRequestedKeyCount = managedSecurityGroupParameters._maximumRequestedKeyCount;
        this._minimumFutureKeyReserveTime = managedSecurityGroupParameters._minimumFutureKeyReserveTime;
        this._minimumPastKeyReserveTime = managedSecurityGroupParameters._minimumPastKeyReserveTime;
        this._minimumDelayBetweenGetSecurityKeys = managedSecurityGroupParameters._minimumDelayBetweenGetSecurityKeys;
        this._refetchCurrentKeysFactorOfKeyLifetime =
            managedSecurityGroupParameters._refetchCurrentKeysFactorOfKeyLifetime;
        this._requestedFutureKeyReserveTime = managedSecurityGroupParameters._requestedFutureKeyReserveTime;
        this._requestedPastKeyReserveTime = managedSecurityGroupParameters._requestedPastKeyReserveTime;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ManagedSecurityGroupParameters"/> class using
    /// serialized data.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_RequiresNotNull_method">
    /// Parameter <paramref name="info"/> was not supplied (was <c>null</c>) and a component C# reference type
    /// was given.
    /// </exception>
    protected ManagedSecurityGroupParameters([NotNull] SerializationInfo info, StreamingContext context) :
        base((Always.PassThroughNonNull(info)), context)
    {
        // The key names must match those in GetObjectData exactly. A renamed or missing key makes
        // deserialization fail. Values are assigned straight to the fields, so no range check runs
        // on them.
        this._estimatedGetSecurityKeysTime = info.GetDouble("EstimatedGetSecurityKeysTime");
        this._failureRetrialDelay = info.GetDouble("FailureRetrialDelay");
        this._initialRequestedKeyCount = info.GetInt64("InitialRequestedKeyCount");
        this._maximumRequestedKeyCount = info.GetInt64("MaximumRequestedKeyCount");
        this._minimumFutureKeyReserveTime = info.GetDouble("MinimumFutureKeyReserveTime");
        this._minimumPastKeyReserveTime = info.GetDouble("MinimumPastKeyReserveTime");
        this._minimumDelayBetweenGetSecurityKeys = info.GetDouble("MinimumDelayBetweenGetSecurityKeys");
        this._refetchCurrentKeysFactorOfKeyLifetime = info.GetSingle("RefetchCurrentKeysFactorOfKeyLifetime");
        this._requestedFutureKeyReserveTime = info.GetDouble("RequestedFutureKeyReserveTime");
        this._requestedPastKeyReserveTime = info.GetDouble("RequestedPastKeyReserveTime");
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/>, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise,
    /// <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        // If parameter is null, return false.
        if (obj is null)
        {
            return false;
        }

        // Optimization for a common success case.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // If run-time types are not exactly the same, return false.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        // Return true if the fields match.
        return this.Equals((ManagedSecurityGroupParameters) obj);
    }

    /// <summary>
    /// Returns a HashCode for this instance.
    /// </summary>
    /// <returns>A HashCode for this instance, suitable for use in hashing algorithms and data
    /// structures like a hash table.</returns>
    public override int GetHashCode()
    {
        return (((((((this._estimatedGetSecurityKeysTime.GetHashCode() * 397 ^
            this._failureRetrialDelay.GetHashCode()) * 397 ^
            this._initialRequestedKeyCount.GetHashCode()) * 397 ^
            this._maximumRequestedKeyCount.GetHashCode()) * 397 ^
            this._minimumDelayBetweenGetSecurityKeys.GetHashCode()) * 397 ^
            this._minimumFutureKeyReserveTime.GetHashCode()) * 397 ^
            this._minimumPastKeyReserveTime.GetHashCode()) * 397 ^
            this._requestedFutureKeyReserveTime.GetHashCode()) * 397 ^
            this._requestedPastKeyReserveTime.GetHashCode();
    }

    /// <summary>
    /// Creates a union of current managed security parameters with other parameters.
    /// </summary>
    /// <param name="other">Other parameters.</param>
    [Description("Creates a union of current managed security parameters with other parameters.")]
    public void UnionWith([NotNull] ManagedSecurityGroupParameters other)
    {
        // Every field takes the more demanding value of the two: the larger time, count or
        // reserve, but the smaller retry delay and refetch factor. For example, retry delays of
        // 30000 and 10000 give 10000, and initial counts of 10 and 25 give 25. The result never
        // depends on argument order.
        Always.RequiresNotNull(other);

        // Fields are written directly, bypassing the setters. This is acceptable because Max and
        // Min of two values already within range stay within range.
        this._estimatedGetSecurityKeysTime = Math.Max(this._estimatedGetSecurityKeysTime,
            other._estimatedGetSecurityKeysTime);
        // Min rather than Max: a shorter delay before retrying a failed source is the more
        // demanding setting.
        this._failureRetrialDelay = Math.Min(this._failureRetrialDelay, other._failureRetrialDelay);
        this._initialRequestedKeyCount = Math.Max(this._initialRequestedKeyCount,
            other._initialRequestedKeyCount);
        this._maximumRequestedKeyCount = Math.Max(this._maximumRequestedKeyCount,
            other._maximumRequestedKeyCount);
        this._minimumDelayBetweenGetSecurityKeys = Math.Max(this._minimumDelayBetweenGetSecurityKeys,
            other._minimumDelayBetweenGetSecurityKeys);
        this._minimumFutureKeyReserveTime = Math.Max(this._minimumFutureKeyReserveTime,
            other._minimumFutureKeyReserveTime);
        this._minimumPastKeyReserveTime = Math.Max(this._minimumPastKeyReserveTime,
            other._minimumPastKeyReserveTime);
        // Min rather than Max, matching FailureRetrialDelay: a smaller factor makes new current
        // keys get requested sooner.
        this._refetchCurrentKeysFactorOfKeyLifetime = Math.Min(this._refetchCurrentKeysFactorOfKeyLifetime,
            other._refetchCurrentKeysFactorOfKeyLifetime);
        this._requestedFutureKeyReserveTime = Math.Max(this._requestedFutureKeyReserveTime,
            other._requestedFutureKeyReserveTime);
        this._requestedPastKeyReserveTime = Math.Max(this._requestedPastKeyReserveTime,
            other._requestedPastKeyReserveTime);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // DeepClone builds the copy through the copying constructor, so a field added to the class
        // must also be added there to survive Clone.
        return this.DeepClone();
    }

    // ISerializable

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize the
    /// target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> instance to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_RequiresNotNull_method">
    /// Parameter <paramref name="info"/> was not supplied (was <c>null</c>) and a component C# reference type
    /// was given.
    /// </exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);

        // These key names are the serialized contract read back by the serialization constructor,
        // and must stay in step with it.
        info.AddValue("EstimatedGetSecurityKeysTime", this._estimatedGetSecurityKeysTime);
        info.AddValue("FailureRetrialDelay", this._failureRetrialDelay);
        info.AddValue("InitialRequestedKeyCount", this._initialRequestedKeyCount);
        info.AddValue("MaximumRequestedKeyCount", this._maximumRequestedKeyCount);
        info.AddValue("MinimumDelayBetweenGetSecurityKeys", this._minimumDelayBetweenGetSecurityKeys);
        info.AddValue("MinimumFutureKeyReserveTime", this._minimumFutureKeyReserveTime);
        info.AddValue("MinimumPastKeyReserveTime", this._minimumPastKeyReserveTime);
        info.AddValue("RefetchCurrentKeysFactorOfKeyLifetime", this._refetchCurrentKeysFactorOfKeyLifetime);
        info.AddValue("RequestedFutureKeyReserveTime", this._requestedFutureKeyReserveTime);
        info.AddValue("RequestedPastKeyReserveTime", this._requestedPastKeyReserveTime);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ManagedSecurityGroupParameters.DisplayString
    {
        get
        {
            // The COM display string is whatever ToString returns for this instance.
            return this.ToString();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._ManagedSecurityGroupParameters.StandardName
    {
        get
        {
            return this.StandardName;
        }
        set
        {
            // A null assigned through COM is stored as an empty string, so StandardName is never
            // set to null by this path.
            this.StandardName = value ?? "";
        }
    }

    void ComTypes._ManagedSecurityGroupParameters.UnionWith(object other)
    {
        // A null argument is rejected before the cast. A non-null object of another type fails the
        // cast with InvalidCastException.
        this.UnionWith((ManagedSecurityGroupParameters) Always.PassThroughNonNull(other));
    }

    /// <summary>
    /// Determines whether the specified <see cref="ManagedSecurityGroupParameters"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="ManagedSecurityGroupParameters"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="ManagedSecurityGroupParameters"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    /// <exception cref="ThrowHelper.ExceptionCondition_See_ExceptionCondition_of_RequiresNotNull_method">
    /// Parameter <paramref name="other"/> was not supplied (was <c>null</c>).
    /// </exception>
    protected bool Equals([NotNull] ManagedSecurityGroupParameters other)
    {
        Always.RequiresNotNull(other);

        // Return true if all fields are equal.
        return
            base.Equals(other) &&
            this._estimatedGetSecurityKeysTime.Equals(other._estimatedGetSecurityKeysTime) &&
            this._failureRetrialDelay.Equals(other._failureRetrialDelay) &&
            this._initialRequestedKeyCount == other._initialRequestedKeyCount &&
            this._maximumRequestedKeyCount.Equals(other._maximumRequestedKeyCount) &&
            this._minimumDelayBetweenGetSecurityKeys.Equals(other._minimumDelayBetweenGetSecurityKeys) &&
            this._minimumFutureKeyReserveTime.Equals(other._minimumFutureKeyReserveTime) &&
            this._minimumPastKeyReserveTime.Equals(other._minimumPastKeyReserveTime) &&
            this._refetchCurrentKeysFactorOfKeyLifetime.Equals(other._refetchCurrentKeysFactorOfKeyLifetime) &&
            this._requestedFutureKeyReserveTime.Equals(other._requestedFutureKeyReserveTime) &&
            this._requestedPastKeyReserveTime.Equals(other._requestedPastKeyReserveTime);
    }

    /// <summary>
    /// Deserializes a property from Xml Element using an <see cref="XmlReader"/>.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/>.</param>
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader);

        // The base elements precede this class's elements in the stream, so the base call must
        // come first here, just as in WriteXmlElement.
        base.ReadXmlElement(reader);
        // Values go through the property setters, not the fields, so range checks run on data read
        // from XML. Elements are read in the same order WriteXmlElement writes them; both lists
        // must be changed together.
        this.EstimatedGetSecurityKeysTime = reader.ReadElementContentAsDoubleWithDefault(
            "EstimatedGetSecurityKeysTime", this.XmlNs, DefaultEstimatedGetSecurityKeysTime);
        this.FailureRetrialDelay = reader.ReadElementContentAsDoubleWithDefault("FailureRetrialDelay", this.XmlNs,
            DefaultFailureRetrialDelay);
        this.InitialRequestedKeyCount = reader.ReadElementContentAsLongWithDefault("InitialRequestedKeyCount",
            this.XmlNs, DefaultInitialRequestedKeyCount);
        this.MaximumRequestedKeyCount = reader.ReadElementContentAsLongWithDefault("MaximumRequestedKeyCount",
            this.XmlNs, DefaultMaximumRequestedKeyCount);
        this.MinimumDelayBetweenGetSecurityKeys = reader.ReadElementContentAsDoubleWithDefault(
            "MinimumDelayBetweenGetSecurityKeys", this.XmlNs, DefaultMinimumDelayBetweenGetSecurityKeys);
        this.MinimumFutureKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault(
            "MinimumFutureKeyReserveTime", this.XmlNs, DefaultMinimumFutureKeyReserveTime);
        this.MinimumPastKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault("MinimumPastKeyReserveTime",
            this.XmlNs, DefaultMinimumPastKeyReserveTime);
        this.RefetchCurrentKeysFactorOfKeyLifetime = reader.ReadElementContentAsFloatWithDefault(
            "RefetchCurrentKeysFactorOfKeyLifetime", this.XmlNs, DefaultRefetchCurrentKeysFactorOfKeyLifetime);
        this.RequestedFutureKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault(
            "RequestedFutureKeyReserveTime", this.XmlNs, DefaultRequestedFutureKeyReserveTime);
        this.RequestedPastKeyReserveTime = reader.ReadElementContentAsDoubleWithDefault(
            "RequestedPastKeyReserveTime", this.XmlNs, DefaultRequestedPastKeyReserveTime);
    }

    /// <summary>
    /// Serializes itself to Xml Element using an <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/>.</param>
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer);

        // The base elements are written before this class's elements, and ReadXmlElement expects
        // that order. Each value is paired with the same default constant the reader uses.
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsDoubleWithDefault("EstimatedGetSecurityKeysTime", this.XmlNs,
            this.EstimatedGetSecurityKeysTime, DefaultEstimatedGetSecurityKeysTime);
        writer.WriteElementStringAsDoubleWithDefault("FailureRetrialDelay", this.XmlNs, this.FailureRetrialDelay,
            DefaultFailureRetrialDelay);
        writer.WriteElementStringAsLongWithDefault("InitialRequestedKeyCount", this.XmlNs,
            this.InitialRequestedKeyCount, DefaultInitialRequestedKeyCount);
        writer.WriteElementStringAsLongWithDefault("MaximumRequestedKeyCount", this.XmlNs,
            this.MaximumRequestedKeyCount, DefaultMaximumRequestedKeyCount);
        writer.WriteElementStringAsDoubleWithDefault("MinimumDelayBetweenGetSecurityKeys", this.XmlNs,
            this.MinimumDelayBetweenGetSecurityKeys, DefaultMinimumDelayBetweenGetSecurityKeys);
        writer.WriteElementStringAsDoubleWithDefault("MinimumFutureKeyReserveTime", this.XmlNs,
            this.MinimumFutureKeyReserveTime, DefaultMinimumFutureKeyReserveTime);
        writer.WriteElementStringAsDoubleWithDefault("MinimumPastKeyReserveTime", this.XmlNs,
            this.MinimumPastKeyReserveTime, DefaultMinimumPastKeyReserveTime);
        writer.WriteElementStringAsFloatWithDefault("RefetchCurrentKeysFactorOfKeyLifetime", this.XmlNs,
            this.RefetchCurrentKeysFactorOfKeyLifetime, DefaultRefetchCurrentKeysFactorOfKeyLifetime);
        writer.WriteElementStringAsDoubleWithDefault("RequestedFutureKeyReserveTime", this.XmlNs,
            this.RequestedFutureKeyReserveTime, DefaultRequestedFutureKeyReserveTime);
        writer.WriteElementStringAsDoubleWithDefault("RequestedPastKeyReserveTime", this.XmlNs,
            this.RequestedPastKeyReserveTime, DefaultRequestedPastKeyReserveTime);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        get
        {
            // The namespace is computed on every access and depends on the run-time type of this
            // instance.
            return ObjectUtilities.DataContractStaticNamespace(this);
        }
    }

    /// <summary>
    /// Creates a deep copy of itself.
    /// </summary>
    /// <returns>Deep copy of itself.</returns>
    [NotNull]
    private ManagedSecurityGroupParameters DeepClone()
    {
        return new ManagedSecurityGroupParameters(this);
    }

    // ---------------------------------------------------------------
    // Declared for WPF PropertyGrid in order to support DefaultValue.
    // (This has absolutely no direct use in WPF PropertyGrid.)

    private void ResetInitialRequestedKeyCountDecimal()
    {
        // Found by the designer through the Reset<PropertyName> naming pattern, so the method name
        // must track the property name.
        this._initialRequestedKeyCount = DefaultInitialRequestedKeyCount;
    }

    // ReSharper disable once InconsistentNaming
    [UsedImplicitly]
    private bool ShouldSerializeInitialRequestedKeyCountDecimal()
    {
        // Found through the ShouldSerialize<PropertyName> naming pattern. It returns true only
        // when the count differs from its default of 10.
        return this._initialRequestedKeyCount != DefaultInitialRequestedKeyCount;
    }

    private void ResetMaximumRequestedKeyCountDecimal()
    {
        this._maximumRequestedKeyCount = DefaultMaximumRequestedKeyCount;
    }

    // ReSharper disable once InconsistentNaming
    [UsedImplicitly]
    private bool ShouldSerializeMaximumRequestedKeyCountDecimal()
    {
        // Returns true only when the count differs from its default of 16383. The name must track
        // MaximumRequestedKeyCountDecimal.
        return this._maximumRequestedKeyCount != DefaultMaximumRequestedKeyCount;
    }

    /// <summary>
    /// Exposed to COM, where the managed GetType is not reachable. It returns the run-time type,
    /// not the declared type.
    /// </summary>
    Type ComTypes._ManagedSecurityGroupParameters.GetType()
    {
        return this.GetType();
    }
}
