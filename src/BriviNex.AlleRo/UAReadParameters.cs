/*
 * Holds the two settings of an OPC-UA read: a maximum age in milliseconds and an encoding name. It
 * validates both, compares instances by value, raises PropertyChanged when either setting changes,
 * and persists them through binary serialization, XML elements and COM interface members.
 * Constructors, static factories and implicit conversions all end in the constructor that takes
 * both values, with CacheMaximumAge and DefaultEncodingName filling in whatever the caller omits.
 * Assignments to MaximumAge go through its validating setter, so invalid ages throw before they
 * are stored.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;

namespace BriviNex.EasyOpc.UA
{

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains parameters for OPC-UA read operations, such as the maximum age of the value.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UAReadParameters))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName(@"OPC-UA Read Parameters")]
[Description(@"Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
[Instances("BriviNex.EasyOpcFactory.UA.UAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAReadParameters))]
[Guid("8E8DD329-8822-46E5-89D8-79DF3F3B8C3C")]
// ReSharper disable RedundantNameQualifier
public class UAReadParameters : Parameters, BriviNex.EasyOpc.UA.ComTypes._UAReadParameters, INotifyPropertyChanged
{
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Chains through the maximum-age constructor with CacheMaximumAge (2147483647 ms), and that
    /// constructor supplies DefaultEncodingName.
    /// </summary>
    [ThrowsNothing]
    public UAReadParameters()
        : this(CacheMaximumAge)
    {
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public UAReadParameters([ValueLimits(0, Double.MaxValue)] double maximumAge)
        : this(maximumAge, DefaultEncodingName)
    {
        UAUtilities.ValidateMaximumAge(maximumAge, nameof(maximumAge));
    }

    /// <summary>
    /// Both values are checked before any field is written, so a rejected argument leaves no partly
    /// built instance behind.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public UAReadParameters([ValueLimits(0, Double.MaxValue)] double maximumAge,
        [NotNull] UAQualifiedName encodingName)
    {
        UAUtilities.ValidateMaximumAge(maximumAge, nameof(maximumAge));

        Always.RequiresNotNull(encodingName, nameof(encodingName));
        // Writes the field directly, so no PropertyChanged is raised for the encoding name during
        // construction.
        _encodingName = encodingName;
        // Goes through the setter, which validates again; for any age other than the field's
        // initial 0 it also calls OnPropertyChanged, which does nothing because no handler can be
        // attached yet.
        MaximumAge = maximumAge;
    }

    /// <summary>
    /// The null check sits in the chaining expression so the exception names encodingName before
    /// the delegated constructor runs.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAReadParameters([NotNull] UAQualifiedName encodingName)
        : this(CacheMaximumAge, Always.PassThroughNonNull(encodingName, nameof(encodingName)))
    {
    }

    /// <summary>
    /// Copies only the age and the encoding name; the encoding name object is shared, not
    /// duplicated, and base-class state starts fresh from the implicit base constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAReadParameters([NotNull] UAReadParameters readParameters)
        : this(
            Always.PassThroughNonNull(readParameters, nameof(readParameters)).MaximumAge,
            Always.PassThroughNonNull(readParameters, nameof(readParameters)).EncodingName)
    {
    }

    /// <summary>
    /// The base restores its own state first; the two keys read here must match those written by
    /// GetObjectData.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAReadParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        this._encodingName = info.GetObjectNotNull<UAQualifiedName>(@"EncodingName");
        // Assigned through the setter, so a stored out-of-range age throws here instead of being
        // restored.
        this.MaximumAge = info.GetDouble(@"MaximumAge");
    }

    /// <summary>
    /// Requires the exact same runtime type, so an instance of a derived class never equals a plain
    /// UAReadParameters with the same values.
    /// </summary>
    [ThrowsNothing]
    public override Boolean Equals(Object obj)
    {
        if (obj == null)
            return false;

        if (this.GetType() != obj.GetType())
            return false;

        UAReadParameters other = (UAReadParameters)obj;
        return this.Equals(other);
    }

    [Throws(typeof(ArgumentNullException))]
    protected Boolean Equals([NotNull] UAReadParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Base state is compared first; both local settings must also match.
        return
            base.Equals(other)
            && other.EncodingName == this.EncodingName
            && other.MaximumAge == this.MaximumAge;
    }

    [ThrowsNothing]
    public override Int32 GetHashCode()
    {
        // XORs the two hashes; the trailing ^ 0 changes nothing. Base state is left out, which
        // still keeps equal objects hashing equal.
        return
            unchecked(EncodingName.GetHashCode()
            ^ MaximumAge.GetHashCode()
            ^ 0);
    }

    /// <summary>
    /// Elements are read in the order base, EncodingName, MaximumAge; this must match
    /// WriteXmlElement or the reader falls out of step.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
        // Both assignments use the property setters, so validation and change notification apply
        // to deserialized values too.
        this.EncodingName = reader.DeserializeWithDefault(@"EncodingName", this.XmlNs, DefaultEncodingName);
        this.MaximumAge = reader.ReadElementContentAsDoubleWithDefault(@"MaximumAge", this.XmlNs, CacheMaximumAge);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        // Passes the same defaults that ReadXmlElement uses, so written and read values pair up
        // for a round trip.
        writer.SerializeWithDefault(@"EncodingName", this.XmlNs, this.EncodingName, DefaultEncodingName);
        writer.WriteElementStringAsDoubleWithDefault(@"MaximumAge", this.XmlNs, this.MaximumAge, CacheMaximumAge);
    }

    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the object's string representation.
    /// </summary>
    /// <returns>
    ///   The string representation.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////
    [NotNull]
    [ThrowsNothing]
    public override String ToString()
    {
        // A non-empty StandardName from the base class takes priority over the generated text.
        String standardName = this.StandardName;
        if (!standardName.IsEmpty())
            return standardName;

        // Uses the current culture, so an age of 1.5 may print as "1,5 ms"; an age of 2000 with a
        // set encoding gives "2000 ms, Encoding=" followed by the name.
        String result = String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ms", this.MaximumAge);
        // The encoding suffix is added only when the name's IsNull is false.
        if (!this.EncodingName.IsNull)
            result += $@", Encoding={this.EncodingName}";

        return result;
    }

    [ThrowsNothing]
    public override object Clone()
    {
        return this.DeepClone();
    }


    [Description(@"Creates a new object that is a copy of the current instance.")]
    [ThrowsNothing]
    [NotNull]
    private UAReadParameters DeepClone()
    {
        // The copy carries all field values, base-class state included; event subscribers are not
        // carried over, and the encoding name object is shared rather than copied.
        UAReadParameters clone = (UAReadParameters)this.MemberwiseClone();
        // Without this, a change made on the clone would invoke handlers that are subscribed to
        // the original.
        clone.PropertyChanged = null;
        return clone;
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The keys written here are the ones the serialization constructor reads back.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // Stores the UAQualifiedName object itself, so it travels through the same serialization
        // graph.
        info.AddValue(@"EncodingName", this.EncodingName);
        info.AddValue(@"MaximumAge", this.MaximumAge);
    }

    /// <summary>
    /// The backing field is excluded from serialization, so subscribers are never persisted and a
    /// deserialized instance starts with none.
    /// </summary>
    [Browsable(false)]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The callers in this class pass nameof explicitly; CallerMemberName fills in the name only
    /// when the argument is omitted.
    /// </summary>
    [ThrowsNothing]
    protected void OnPropertyChanged([CallerMemberName] [CanBeNull] String propertyName = null)
        => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// COM clients get the same text as ToString, including the StandardName override.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    String BriviNex.EasyOpc.UA.ComTypes._UAReadParameters.DisplayString => this.ToString();

    /// <summary>
    /// Forwards to the base class's COM implementation; IgnoreDataMember keeps this duplicate out
    /// of data-contract serialization.
    /// </summary>
    [IgnoreDataMember]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    String BriviNex.EasyOpc.UA.ComTypes._UAReadParameters.StandardName
    {
        [ThrowsNothing]
        get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;

        [Throws(typeof(ArgumentException))]
        set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    /// <summary>
    /// Lets COM clients reach the runtime type.
    /// </summary>
    System.Type BriviNex.EasyOpc.UA.ComTypes._UAReadParameters.GetType() => this.GetType();

    /// <summary>Gets the parameters with default values.</summary>
    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAReadParameters Default
    {
        // Builds a new instance on every access, so a caller that changes the result affects no
        // one else.
        [ThrowsNothing]
        get => new UAReadParameters();
    }

    /// <summary>
    /// Follows the Reset/ShouldSerialize naming pattern that the component model finds by
    /// reflection for designers such as a property grid.
    /// </summary>
    [ThrowsNothing]
    void ResetEncodingName()
    {
        this.EncodingName = DefaultEncodingName;
    }

    [ThrowsNothing]
    bool ShouldSerializeEncodingName()
    {
        // A true result tells designers the value differs from the default.
        return this.EncodingName != DefaultEncodingName;
    }

    /// <summary>
    ///    Name of the encoding that the server should use when returning the Value attribute of a variable.
    /// </summary>
    [Description(@"Name of the encoding that the server should use when returning the Value attribute of a variable.")]
    [DisplayName(@"Encoding Name")]
    [ValidValues(typeof(UAQualifiedName))]
    [ValidValues(typeof(UABrowseNames))]
    [TypeConverter(typeof(UAEncodingNameConverter))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(changesObject:true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UAQualifiedName EncodingName
    {
        [ThrowsNothing]
        get => this._encodingName;

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected before any state changes.
            Always.RequiresNotNull(value, nameof(value));
            // The change is computed before assignment; the field is written even when the values
            // compare equal, but only a real change raises the event.
            bool changed = value != this._encodingName;
            this._encodingName = value;
            if (changed)
            {
                this.OnPropertyChanged(nameof(this.EncodingName));
            }
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private String XmlNs
    {
        // The namespace for the XML element names comes from the type's data-contract namespace.
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace(this);
    }

    /// <summary>Gets the parameters to read from the cache.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAReadParameters FromCache
    {
        // A new instance with CacheMaximumAge, 2147483647 ms (about 24.9 days), on each access.
        [ThrowsNothing]
        get => new UAReadParameters(CacheMaximumAge);
    }

    /// <summary>Gets the readParameters to always read from the device.</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAReadParameters FromDevice
    {
        // A new instance with an age of 0 on each access.
        [ThrowsNothing]
        get => new UAReadParameters(DeviceMaximumAge);
    }


    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAReadParameters left, [CanBeNull] UAReadParameters right)
    {
        // Covers two nulls and the same reference; if exactly one side is null, the next check
        // returns false.
        if (ReferenceEquals(left, right))
            return true;

        if (left is null || right is null)
            return false;

        // Inside the class this binds to the protected Equals(UAReadParameters) overload, which
        // does not check that the runtime types match.
        return left.Equals(right);
    }

    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAReadParameters left, [CanBeNull] UAReadParameters right)
    {
        // Defined as the exact negation of ==, so the two operators never disagree.
        return !(left == right);
    }
    /// <summary>
    ///   Implicitly constructs an object <see cref="UAReadParameters"/> from a double.
    /// </summary>
    /// <param name="maximumAge">The <see cref="MaximumAge"/>.</param>
    /// <returns>The constructed object.</returns>
    [NotNull]
    public static implicit operator UAReadParameters(double maximumAge)
    {
        // Lets a plain number such as 2000 stand where read parameters are expected; the result
        // has DefaultEncodingName, and -1 throws ArgumentOutOfRangeException.
        UAUtilities.ValidateMaximumAge(maximumAge, nameof(maximumAge));

        return FromDouble(maximumAge);
    }

    /// <summary>
    ///   Implicitly constructs an object <see cref="UAReadParameters"/> from <see cref="UAQualifiedName"/>.
    /// </summary>
    /// <param name="encodingName">The <see cref="EncodingName"/>.</param>
    /// <returns>The constructed object.</returns>
    [NotNull]
    public static implicit operator UAReadParameters([NotNull] UAQualifiedName encodingName)
    {
        // Lets a qualified name stand where read parameters are expected; the result has
        // CacheMaximumAge.
        Always.RequiresNotNull(encodingName, nameof(encodingName));

        return FromUAQualifiedName(encodingName);
    }

    [NotNull]
    public static UAReadParameters FromDouble(double maximumAge)
    {
        // Named counterpart of the implicit conversion from double.
        UAUtilities.ValidateMaximumAge(maximumAge, nameof(maximumAge));

        return new UAReadParameters(maximumAge);
    }

    [NotNull]
    public static UAReadParameters FromUAQualifiedName([NotNull] UAQualifiedName encodingName)
    {
        // Named counterpart of the implicit conversion from UAQualifiedName.
        Always.RequiresNotNull(encodingName, nameof(encodingName));

        return new UAReadParameters(encodingName);
    }

    /// <summary>
    ///   Gets the default value of the <see cref="EncodingName"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAQualifiedName DefaultEncodingName
    {
        // Each access returns a new object, so comparisons against it rely on UAQualifiedName's
        // own equality, not on reference identity.
        [ThrowsNothing]
        get => new UAQualifiedName();
    }

    /// <summary>
    ///   Gets or sets the maximum age of the value to be read (in milliseconds).
    /// </summary>
    [Description(@"Maximum age of the value to be read (in milliseconds).")]
    [DefaultValue(CacheMaximumAge)]
    [DisplayName(@"Maximum Age")]
    [Editor(@"BriviNex.EasyOpc.UA.Forms.Design.UAMillisecondsDoubleEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", @"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [UnitOfMeasure("ms")]
    [PropertyBehavior(changesObject:true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(Double.Epsilon)]
    [ValidValue(2000)]
    [ValidValue(CacheMaximumAge)]
    [InvalidValue(Double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-Double.Epsilon, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(2147483647.001, typeof(ArgumentOutOfRangeException))]
    [ValueLimits(0, Double.MaxValue)]
    // ReSharper disable once RedundantNameQualifier
    public double MaximumAge
    {
        [ThrowsNothing]
        get => this._maximumAge;

        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Validation comes first, so an invalid value throws and the stored age stays
            // unchanged.
            UAUtilities.ValidateMaximumAge(value, nameof(value));
            double orgMaximumAge = this._maximumAge;
            this._maximumAge = value;
            // Compares the new value with the saved old one: setting 2000 over 2000 raises
            // nothing, while going from 0 to 2000 raises "MaximumAge".
            if (this.MaximumAge != orgMaximumAge)
            {
                this.OnPropertyChanged(nameof(this.MaximumAge));
            }
        }
    }

    /// <summary>
    ///   The maximum age of the value in the cache to be returned (in milliseconds).
    /// </summary>
    public const double CacheMaximumAge = 2147483647;

    /// <summary>
    ///   The default maximum age of the value to be read (in milliseconds).
    /// </summary>
    public const double DefaultMaximumAge = 2147483647;

    /// <summary>
    ///   The maximum age of the value to be returned from the device (in milliseconds).
    /// </summary>
    public const double DeviceMaximumAge = 0;

    // ReSharper restore RedundantNameQualifier

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAQualifiedName _encodingName;

    /// <summary>
    /// Written only by the MaximumAge setter (or copied by MemberwiseClone), so every stored value
    /// has passed ValidateMaximumAge.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _maximumAge;
}

}
