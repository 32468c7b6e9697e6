using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Configuration.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Security.KeyManagement.Configuration;

/// <summary>
/// Represents a security group element in the Security Key Service (SKS).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None), CLSCompliant(true), ComVisible(true)]
[ComDefaultInterface(typeof(_SecurityGroupElement)), Guid("8B3AB65D-A38A-43D1-BDE7-238002A61919")]
[Description("Represents a security group element in the Security Key Service (SKS).")]
[Designable]
[DisplayName("Security Group Element")]
public class SecurityGroupElement : Info, _SecurityGroupElement
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public SecurityGroupElement()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public SecurityGroupElement([NotNull] string securityGroupId)
    {
        // Only this constructor sets the identifier. The parameterless one keeps the "" from the
        // field initializer.
        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

        _securityGroupId = securityGroupId;
    }

    /// <summary>
    /// Constructor: Deep copy.
    /// </summary>
    /// <param name="securityGroupElement">
    /// Object to be copied.
    /// </param>
    public SecurityGroupElement([NotNull] SecurityGroupElement securityGroupElement)
        : base(Always.PassThroughNonNull(securityGroupElement, nameof(securityGroupElement)))
    {
        // Every field is copied here. A new field must be added here, in Equals and in GetHashCode
        // together. The strings are immutable, so sharing them is enough.
        _keyLifetime = securityGroupElement._keyLifetime;
        _maximumFutureKeyCount = securityGroupElement._maximumFutureKeyCount;
        _maximumPastKeyCount = securityGroupElement._maximumPastKeyCount;
        _securityGroupId = securityGroupElement._securityGroupId;
        _securityPolicyUriString = securityGroupElement._securityPolicyUriString;
    }

    /// <summary>
    /// Compares the two specified instances for equality.
    /// </summary>
    /// <param name="left">One instance.</param>
    /// <param name="right">Another instance.</param>
    /// <returns>
    /// True if the specified instances are equal, false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] SecurityGroupElement left, [CanBeNull] SecurityGroupElement right)
    {
        // If both are null, or both are same instance, return true.
        return Equals(left, right);

        // Note that the equality implementation is provided in the instance method Equals defined below.
    }

    /// <summary>
    /// Compares the two specified instances for inequality.
    /// </summary>
    /// <param name="left">One instance.</param>
    /// <param name="right">Another instance.</param>
    /// <returns>
    /// True if the specified instances are not equal, false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] SecurityGroupElement left, [CanBeNull] SecurityGroupElement right)
    {
        // The static object.Equals returns true for two nulls or the same reference and false for
        // one null. Otherwise it calls the virtual Equals(object) below.
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The lifetime of a key in milliseconds.
    /// </summary>
    [Description("The lifetime of a key in milliseconds.")]
    [Display(AutoGenerateField = true, Order = 4, ShortName = "Key Lifetime")]
    [DefaultValue(0d)] // Literal would be better but has to be a constant.
    [DisplayName("Key Lifetime")]
    [UnitOfMeasure("ms")]
    [ValueLimits(0d, double.MaxValue)]
    [PropertyBehavior(true)]
    public double KeyLifetime
    {
        get { return _keyLifetime; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Negative values throw. NaN also fails the >= 0 comparison and throws, while positive
            // infinity passes. The value is in milliseconds, for example 1.5 seconds is 1500.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _keyLifetime = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _keyLifetime;

    /// <summary>
    /// The maximum number of future keys returned by the method GetSecurityKeys.
    /// </summary>
    [Description("The maximum number of future keys returned by the method GetSecurityKeys.")]
    [Display(AutoGenerateField = true, Order = 8, ShortName = "Maximum Future Key Count")]
    [ColumnDisplay(MaximumWidth = 10)]
    [DefaultValue(0)] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Future Key Count")]
    [ValueLimits(0L, uint.MaxValue)]
    [PropertyBehavior(true)]
    public long MaximumFutureKeyCount
    {
        get { return _maximumFutureKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The allowed range is 0 to uint.MaxValue (4294967295). A long holds the whole range,
            // and the sign is checked here.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumFutureKeyCount = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _maximumFutureKeyCount;

    /// <summary>
    /// The maximum number of future keys returned by the method GetSecurityKeys, expressed in Decimal type.
    /// </summary>
    [Description("The maximum number of future keys returned by the method GetSecurityKeys, " +
        "expressed in Decimal type.")]
    [Display(AutoGenerateField = false, Order = 9,
        ShortName = "Maximum Future Key Count Decimal")]
    [ColumnDisplay(MaximumWidth = 10,
        RefinementRank = 2)]
    [Browsable(false), DefaultValue(typeof(decimal), "0")] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Future Key Count Decimal")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [ValueLimits(0L, uint.MaxValue)]
    [PropertyBehavior(true)]
    public decimal MaximumFutureKeyCountDecimal
    {
        // This view and the Double view below share the same field, so a write through any of the
        // three is seen by all.
        get { return _maximumFutureKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The range check runs before the conversion, so decimal.ToInt64 never overflows. It
            // truncates toward zero, for example 2.9m is stored as 2.
            Always.Requires<ArgumentOutOfRangeException>(
                value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumFutureKeyCount = decimal.ToInt64(value);
        }
    }

    /// <summary>
    /// The maximum number of future keys returned by the method GetSecurityKeys, expressed in Double type.
    /// </summary>
    [Description("The maximum number of future keys returned by the method GetSecurityKeys, " +
        "expressed in Double type.")]
    [Display(AutoGenerateField = false, Order = 10,
        ShortName = "Maximum Future Key Count Double")]
    [ColumnDisplay(MaximumWidth = 10,
        RefinementRank = 2)]
    [Browsable(false), DefaultValue(0d)] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Future Key Count Double")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [ValueLimits(0d, uint.MaxValue)]
    [PropertyBehavior(true)]
    public double MaximumFutureKeyCountDouble
    {
        // Every value up to uint.MaxValue converts to double exactly, so reading back gives the
        // stored count.
        get { return _maximumFutureKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // NaN fails both comparisons and throws. The cast truncates toward zero, for example
            // 3.7 is stored as 3, and uint.MaxValue fits in long.
            Always.Requires<ArgumentOutOfRangeException>(
                value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumFutureKeyCount = (long)value;
        }
    }

    /// <summary>
    /// The maximum number of historical keys stored by the SKS.
    /// </summary>
    [Description("The maximum number of historical keys stored by the SKS.")]
    [Display(AutoGenerateField = true, Order = 5, ShortName = "Maximum Past Key Count")]
    [ColumnDisplay(MaximumWidth = 10)]
    [DefaultValue(0)] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Past Key Count")]
    [ValueLimits(0L, uint.MaxValue)]
    [PropertyBehavior(true)]
    public long MaximumPastKeyCount
    {
        get { return _maximumPastKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Same 0 to uint.MaxValue range as MaximumFutureKeyCount.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumPastKeyCount = value;
        }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _maximumPastKeyCount;

    /// <summary>
    /// The maximum number of historical keys stored by the SKS, expressed in Decimal type.
    /// </summary>
    [Description("The maximum number of historical keys stored by the SKS, expressed in Decimal type.")]
    [Display(AutoGenerateField = false, Order = 6, ShortName = "Maximum Past Key Count Decimal")]
    [ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
    [Browsable(false), DefaultValue(typeof(decimal), "0")] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Past Key Count Decimal")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [ValueLimits(0L, uint.MaxValue)]
    [PropertyBehavior(true)]
    public decimal MaximumPastKeyCountDecimal
    {
        get { return _maximumPastKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The check runs before ToInt64, so there is no overflow. A fractional part is
            // truncated, for example 4.5m becomes 4.
            Always.Requires<ArgumentOutOfRangeException>(
                value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumPastKeyCount = decimal.ToInt64(value);
        }
    }

    /// <summary>
    /// The maximum number of historical keys stored by the SKS, expressed in Double type.
    /// </summary>
    [Description("The maximum number of historical keys stored by the SKS, expressed in Double type.")]
    [Display(AutoGenerateField = false, Order = 7, ShortName = "Maximum Past Key Count Double")]
    [ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
    [Browsable(false), DefaultValue(0d)] // Literal would be better but has to be a constant.
    [DisplayName("Maximum Past Key Count Double")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [ValueLimits(0d, uint.MaxValue)]
    [PropertyBehavior(true)]
    public double MaximumPastKeyCountDouble
    {
        get { return _maximumPastKeyCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // NaN is rejected by the comparisons, and the cast drops any fraction, for example 1.9
            // becomes 1.
            Always.Requires<ArgumentOutOfRangeException>(
                value >= 0 && value <= uint.MaxValue, nameof(value));
            _maximumPastKeyCount = (long)value;
        }
    }

    /// <summary>
    /// The identifier for the security group.
    /// </summary>
    [Description("The identifier for the security group.")]
    [Display(AutoGenerateField = true, Order = 1, ShortName = "Security Group Id")]
    [DefaultValue("")] // Literal would be better but has to be a constant.
    [DisplayName("Security Group Id")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, PropertyBehavior(true)]
    public string SecurityGroupId
    {
        get { return _securityGroupId; }
        // Never null. The default is "" from the field initializer.
        set { _securityGroupId = Always.PassThroughNonNull(value, nameof(value)); }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _securityGroupId = "";

    /// <summary>
    /// The URI of the security policy used for the security group.
    /// </summary>
    [Description("The URI of the security policy used for the security group.")]
    [Display(AutoGenerateField = false, Order = 3, ShortName = "Security Policy URI")]
    [CanBeNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Security Policy URI")]
    [PropertyBehavior(false)]
    public Uri SecurityPolicyUri
    {
        // A Uri is rebuilt from the stored string on each read, including the "" default. The
        // string is the single stored form; this property has no field of its own.
        get { return UriUtilities.SafeCreate(_securityPolicyUriString); }
        set
        {
            // A null value leaves the stored string unchanged. Clearing goes through
            // SecurityPolicyUriString or ResetSecurityPolicyUri.
            if (value != null)
            {
                // OriginalString keeps the text exactly as it was given, so the string property
                // reads back unchanged.
                _securityPolicyUriString = value.OriginalString;
            }
        }
    }

    /// <summary>
    /// The URI string of the security policy used for the security group.
    /// </summary>
    [Description("The URI string of the security policy used for the security group.")]
    [Display(AutoGenerateField = true, Order = 2, ShortName = "Security Policy URI String")]
    [DefaultValue("")] // Literal would be better but has to be a constant.
    [DisplayName("Security Policy URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, PropertyBehavior(true)]
    public string SecurityPolicyUriString
    {
        get { return _securityPolicyUriString; }
        set { _securityPolicyUriString = Always.PassThroughNonNull(value, nameof(value)); }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _securityPolicyUriString = "";

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified instance is equal to this instance, compared by value.
    /// The object must be of exactly the same type.
    /// </summary>
    /// <param name="obj">
    /// An object to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the specified instance is equal to this instance, false otherwise.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Exact type match: an instance of a derived type never equals a base instance, which
        // keeps the comparison symmetric.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }
        return Equals((SecurityGroupElement)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// Hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Combines the same fields that Equals compares, so equal instances hash alike.
            // unchecked lets the multiplication wrap without throwing.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ _keyLifetime.GetHashCode();
            hashCode = (hashCode * 397) ^ _maximumFutureKeyCount.GetHashCode();
            hashCode = (hashCode * 397) ^ _maximumPastKeyCount.GetHashCode();
            hashCode = (hashCode * 397) ^ _securityGroupId.GetHashCode();
            hashCode = (hashCode * 397) ^ _securityPolicyUriString.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns the string that represents this instance. Used for debugging.
    /// </summary>
    /// <returns>
    /// The string that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // The identifier is wrapped in single quotes, for example "G1" shows as 'G1' and the empty
        // default shows as ''.
        return "'" + _securityGroupId + "'";
    }

    #region Interface System.ICloneable

    /// <include file='XmlDoc.xml' path='BriviNex/BaseLib/Cloning/ICloneableMembers/method[@name="Clone"]/node()'/>
    public override object Clone()
    {
        // Returns a new instance built by the copy constructor, never this.
        return DeepClone();
    }

    #endregion

    #endregion

    #region Private Methods

    [NotNull]
    private SecurityGroupElement DeepClone()
    {
        return new SecurityGroupElement(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(_securityGroupId != null);
        Debug.Assert(_securityPolicyUriString != null);
    }

    /// <summary>
    /// The component model finds this by its Reset and property name pattern to restore
    /// SecurityPolicyUri to the empty string.
    /// </summary>
    private void ResetSecurityPolicyUri()
    {
        SecurityPolicyUriString = "";
    }

    /// <summary>
    /// The component model finds this by name. SecurityPolicyUri is serialized only when a
    /// non-empty string is stored.
    /// </summary>
    private bool ShouldSerializeSecurityPolicyUri()
    {
        return !string.IsNullOrEmpty(SecurityPolicyUriString);
    }

    #endregion

    #region Explicitly Implemented Interfaces

    #region _SecurityGroupElement Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _SecurityGroupElement.DisplayString => ToString();

    /// <summary>
    /// COM clients that pass null get "" instead of ArgumentNullException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _SecurityGroupElement.SecurityGroupId
    {
        get => SecurityGroupId;
        // Not sure whether conversion from null to "" shouldn't rather be an error.
        set => SecurityGroupId = value ?? "";
    }

    /// <summary>
    /// As for SecurityGroupId, null from COM becomes "".
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _SecurityGroupElement.SecurityPolicyUriString
    {
        get => SecurityPolicyUriString;
        // Not sure whether conversion from null to "" shouldn't rather be an error.
        set => SecurityPolicyUriString = value ?? "";
    }

    Type _SecurityGroupElement.GetType() => GetType();

    #endregion

    #endregion

    #region Private Auxiliary Methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="other">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    protected bool Equals([NotNull] SecurityGroupElement other)
    {
        // Equals(object) has already excluded null and other types before calling here, so the
        // check only guards direct calls from derived types.
        Always.RequiresNotNull(other, nameof(other));

        // Base state is compared first, then every field that is copied in the copy constructor.
        return
            base.Equals(other) &&
            _keyLifetime.Equals(other._keyLifetime) &&
            _maximumFutureKeyCount == other._maximumFutureKeyCount &&
            _maximumPastKeyCount == other._maximumPastKeyCount &&
            string.Equals(_securityGroupId, other._securityGroupId) &&
            string.Equals(_securityPolicyUriString, other._securityPolicyUriString);
    }

    #endregion
}
