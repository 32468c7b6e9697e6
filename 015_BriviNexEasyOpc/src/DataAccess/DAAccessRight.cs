#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using ComType = BriviNex.EasyOpc.DataAccess.ComTypes._DAAccessRight;

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// Access rights (readable, writable) of an OPC item.
/// </summary>
[Serializable]
[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.DataAccess.ComTypes._DAAccessRight))]
[ComVisible(true)]
[Description("Indicates if the item is read only, write only or read/write.")]
[Designable]
[DisplayName("OPC-DA Access Right")]
[Guid("66D94E9E-DAAF-4CDB-9E2B-92FF8994A197")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(BriviNex.EasyOpc.DataAccess.Implementation.DAAccessRightConverter))]
public sealed class DAAccessRight:
        BriviNex.BaseLib.Info,
        BriviNex.EasyOpc.DataAccess.ComTypes._DAAccessRight,
        System.ComponentModel.INotifyPropertyChanged,
        BriviNex.BaseLib.Internal.IStandardNamed
{

/// <summary>
/// Default value, as a string.
/// </summary>
public const string DefaultAsString = "All";

// ------------------------------------------------------------------------

/// <summary>
/// Constants for the default values.
/// </summary>
public const DAAccessRights DefaultInternalValue = DAAccessRights.Both;
// This numeric value corresponds to DefaultInternalValue, Both. The two must stay in step with
// each other and with the DefaultValue attributes.
public const long DefaultNumericalValue = 3L;
// These match the default of true used when reading AllowRead and AllowWrite from XML.
private const bool DefaultAllowRead = true;
private const bool DefaultAllowWrite = true;

// ------------------------------------------------------------------------
// Constructors
// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/>.
/// </summary>
/// <seealso cref="DAAccessRight.Default"/>
public DAAccessRight():
    this(DAAccessRights.Both)
{
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/> (the copy constructor).
/// </summary>
/// <param name="accessRight">A <see cref="DAAccessRight"/> object to copy.</param>
/// <exception cref="ArgumentNullException">
/// The member <paramref name="accessRight"/> is <see langword="null"/>.
/// </exception>
public DAAccessRight([NotNull] DAAccessRight accessRight)
:
    this(Always.PassThroughNonNull(accessRight, nameof(accessRight)).InternalValue)
{
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/>.
/// </summary>
/// <param name="internalValue">The <see cref="InternalValue"/> property.</param>
public DAAccessRight(DAAccessRights internalValue)
{
    // This stores the value as given, with no range check. Undefined combinations are kept as they
    // are.
    _internalValue = internalValue;
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/>.
/// </summary>
/// <param name="numericalValue">The <see cref="NumericalValue"/> property.</param>
public DAAccessRight(long numericalValue):
    this((DAAccessRights)numericalValue)
{
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/>.
/// </summary>
/// <param name="allowRead">The <see cref="AllowRead"/> property.</param>
/// <param name="allowWrite">The <see cref="AllowWrite"/> property.</param>
public DAAccessRight(bool allowRead, bool allowWrite)
{
    // Start from None so that each flag is set only when its argument asks for it. For example,
    // (true, false) gives Readable and nothing else. Each setter below also raises
    // PropertyChanged, but no handler can be attached yet while the constructor runs.
    _internalValue = DAAccessRights.None;
    AllowRead = allowRead;
    AllowWrite = allowWrite;
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Initializes a new instance of <see cref="DAAccessRight"/>
/// from data serialized by <see cref="ISerializable.GetObjectData"/>.
/// </summary>
/// <param name="info">The <see cref="SerializationInfo"/> into which the object data is serialized.</param>
/// <param name="context">The <see cref="StreamingContext"/> from which the object is being deserialized.</param>
/// <exception cref="ArgumentNullException">
/// The parameter <paramref name="info"/> is <see langword="null"/>.
/// </exception>
/// <seealso cref="GetObjectData"/>
private DAAccessRight([NotNull] SerializationInfo info, StreamingContext context)
:
    base(Check.PassThroughNonNull(info, nameof(info)), context)
{
    // The base constructor reads its own entries first. After that, the two flags are rebuilt from
    // the names that GetObjectData writes. The names here must match "AllowRead" and "AllowWrite"
    // there, or deserialization throws.
    AllowRead = info.GetBoolean("AllowRead");
    AllowWrite = info.GetBoolean("AllowWrite");
} // DAAccessRight

// ------------------------------------------------------------------------
// Instances
// ------------------------------------------------------------------------

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static DAAccessRight Default
{
    get
    {
        // Each access returns a new instance, so changing the result never affects later callers.
        return new DAAccessRight();
    }
} // Default

// ------------------------------------------------------------------------
// Comparison operators
// ------------------------------------------------------------------------

/// <summary>
/// Indicates whether the specified <c>DAAccessRight</c> objects are equal.
/// </summary>
/// <param name="left">
/// The first <c>DAAccessRight</c> object to compare, or <b>null</b>.
/// </param>
/// <param name="right">
/// The second <c>DAAccessRight</c> object to compare, or <b>null</b>.
/// </param>
/// <returns>
/// <b>true</b> if objects <paramref name="left"/> and <paramref name="right"/> are equal;
/// otherwise, <b>false</b>.
/// </returns>
public static bool operator ==([CanBeNull] DAAccessRight? left, [CanBeNull] DAAccessRight? right)
{
    // This also covers the case where both sides are null, which returns true.
    if (object.ReferenceEquals(left, right))
    {
        return true;
    } // if

    // Handle the case that at least one of them is null - the reference equality above determined they are not both null
    if (left is null || right is null)
    {
        // At this point exactly one side is null.
        return false;
    } // if

    // Equality compares only the stored flags, not PropertyChanged subscribers.
    return left.Equals(right);
} // operator ==

// ------------------------------------------------------------------------

/// <summary>
/// Indicates whether the specified <c>DAAccessRight</c> objects are not equal.
/// </summary>
/// <param name="left">
/// The first <c>DAAccessRight</c> object to compare, or <b>null</b>.
/// </param>
/// <param name="right">
/// The second <c>DAAccessRight</c> object to compare, or <b>null</b>.
/// </param>
/// <returns>
/// <b>true</b> if objects <paramref name="left"/> and <paramref name="right"/> are unequal;
/// otherwise, <b>false</b>.
/// </returns>
public static bool operator !=([CanBeNull] DAAccessRight? left, [CanBeNull] DAAccessRight? right)
{
    // This is defined through == so that both operators always agree.
    return !(left == right);
} // operator !=

// ------------------------------------------------------------------------
// Conversion operators
// ------------------------------------------------------------------------

/// <summary>
/// Converts an instance of <c>DAAccessRight</c> to an equivalent value of type <see cref="long"/>.
/// </summary>
/// <param name="accessRight">An instance of <c>DAAccessRight</c> to convert.</param>
/// <returns>
/// The result converted to the <see cref="long"/> type.
/// </returns>
/// <exception cref="InvalidOperationException">
/// The parameter <paramref name="accessRight"/> is <see langword="null"/>.
/// </exception>
public static implicit operator long([CanBeNull] DAAccessRight? accessRight)
{
    // The implicit conversion never throws for null; it yields 0.
    return ToInt64(accessRight);
} // long

// ------------------------------------------------------------------------

/// <summary>
/// Converts an instance of <see cref="long"/> to an equivalent value of type <c>DAAccessRight</c>.
/// </summary>
/// <param name="numericalValue">An instance of <see cref="long"/> to convert.</param>
/// <returns>
/// The result converted to the <c>DAAccessRight</c> type.
/// </returns>
[NotNull]
public static implicit operator DAAccessRight(long numericalValue)
{
    return FromInt64(numericalValue);
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Converts an instance of <see cref="DAAccessRights"/> to an equivalent value of type <c>DAAccessRight</c>.
/// </summary>
/// <param name="internalValue">An instance of <see cref="DAAccessRights"/> to convert.</param>
/// <returns>
/// The result converted to the <c>DAAccessRight</c> type.
/// </returns>
[NotNull]
public static implicit operator DAAccessRight(DAAccessRights internalValue)
{
    return FromDAAccessRights(internalValue);
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Converts an instance of <c>DAAccessRight</c> to an equivalent value of type <see cref="DAAccessRights"/>.
/// </summary>
/// <param name="accessRight">An instance of <c>DAAccessRight</c> to convert.</param>
/// <returns>The result converted to the <see cref="DAAccessRights"/> type.</returns>
/// <exception cref="InvalidOperationException">
/// The parameter <paramref name="accessRight"/> is <see langword="null"/>.
/// </exception>
public static implicit operator DAAccessRights([CanBeNull] DAAccessRight? accessRight)
{
    // A null instance converts to None.
    return ToDAAccessRights(accessRight);
} // DAAccessRights

// ------------------------------------------------------------------------
// Non-operator conversions
// ------------------------------------------------------------------------

/// <summary>
/// Converts the specified value, which is an instance of <see cref="DAAccessRights"/>,
/// to a value of type <c>DAAccessRight</c>.
/// </summary>
/// <param name="internalValue">An instance of <see cref="DAAccessRights"/> to convert.</param>
/// <returns>
/// The result converted to the <c>DAAccessRight</c> type.
/// </returns>
[NotNull]
public static DAAccessRight FromDAAccessRights(DAAccessRights internalValue)
{
    return new DAAccessRight(internalValue);
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Converts the specified value, which is an instance of <see cref="long"/>,
/// to an equivalent value of type <c>DAAccessRight</c>.
/// </summary>
/// <param name="value">An instance of <see cref="long"/> to convert.</param>
/// <returns>
/// The result of the conversion.
/// </returns>
[NotNull]
public static DAAccessRight FromInt64(long value)
{
    return new DAAccessRight(value);
} // DAAccessRight

// ------------------------------------------------------------------------

/// <summary>
/// Converts an instance of <c>DAAccessRight</c> to an equivalent value of type <see cref="DAAccessRights"/>.
/// </summary>
/// <param name="accessRight">An instance of <c>DAAccessRight</c> to convert.</param>
/// <returns>
/// The result converted to the <see cref="DAAccessRights"/> type.
/// </returns>
/// <exception cref="InvalidOperationException">
/// The parameter <paramref name="accessRight"/> is <see langword="null"/>.
/// </exception>
public static DAAccessRights ToDAAccessRights([CanBeNull] DAAccessRight? accessRight)
{
    // Only a non-null instance contributes its stored flags.
    if (accessRight is not null)
    {
        return accessRight.InternalValue;
    } // if
    // A null instance maps to zero, which is None, rather than throwing.
    return 0;
} // DAAccessRights

// ------------------------------------------------------------------------

/// <summary>
/// Converts the specified value, which is an instance of <c>DAAccessRight</c>,
/// to an equivalent value of type <see cref="long"/>.
/// </summary>
/// <param name="accessRights">An instance of <c>DAAccessRight</c> to convert.</param>
/// <returns>The result converted to the <see cref="long"/> type.</returns>
/// <exception cref="InvalidOperationException">
/// The parameter <paramref name="accessRights"/> is <see langword="null"/>.
/// </exception>
public static long ToInt64([CanBeNull] DAAccessRight? accessRights)
{
    // The null handling follows ToDAAccessRights, so a null instance yields 0.
    return (long)ToDAAccessRights(accessRights);
} // long

// ------------------------------------------------------------------------

/// <summary>
/// Standard named values of the DAAccessRights enumeration.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static INamedValues StandardNamedValues
{
    get
    {
        // The named-values table is built lazily, on first use, and then shared by all instances.
        return InitializeStandardNamedValues.Value;
    }
} // StandardNamedValues

// ------------------------------------------------------------------------
[UsedImplicitly]
private static void ClassInvariant()
{
} // ClassInvariant

// ------------------------------------------------------------------------
// Standard identifiers
// ------------------------------------------------------------------------

/// <summary>
/// Finds standard name of the specified DAAccessRight instance.
/// </summary>
/// <param name="accessRight">The DAAccessRight instance to find the name of.</param>
/// <param name="standardName">
/// When this method returns, contains the standard name of the specified property;
/// or <see langword="null"/> if the specified property has no standard name.
/// </param>
/// <returns>
/// <b>true</b> if the standard name was found; otherwise, false.
/// </returns>
private static bool FindStandardName([NotNull] DAAccessRight accessRight, [CanBeNull] out string? standardName)
{
    // The enum value of the instance is passed where the named-values lookup expects a value.
    return StandardNamedValues.FindName(accessRight.InternalValue, out standardName);
} // FindStandardName

// ------------------------------------------------------------------------

/// <summary>
/// Finds standard <see cref="DAAccessRight"/> for the specified name.
/// </summary>
/// <param name="name">The standard name.</param>
/// <param name="accessRight">
/// When this method returns, contains the standard DAAccessRight for the specified name;
/// or <see langword="null"/> if the specified standard name was not found.
/// </param>
/// <returns>
/// <b>true</b> if the standard name was found; otherwise, false.
/// </returns>
private static bool FindStandardAccessRight([NotNull] string name, [CanBeNull] out DAAccessRight? accessRight)
{
    object? valueObject;
    // When the name is not found, the out value is reset to null so callers never see a stale
    // instance.
    if (!StandardNamedValues.FindValue(name, out valueObject))
    {
        accessRight = null;
        return false;
    } // if

    // The found object is an enum value. It is unboxed, and then converted implicitly into a new
    // DAAccessRight instance.
    accessRight = (DAAccessRights)valueObject!;
    return true;
} // FindStandardAccessRight

// ------------------------------------------------------------------------
// Properties
// ------------------------------------------------------------------------

/// <summary>
/// Gets or sets the Readable indicator.
/// </summary>
[DefaultValue(true)]
[Description("Gets or sets the Readable indicator.")]
[DisplayName("Allow Read")]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[ValidValue(false)]
[ValidValue(true)]
public bool AllowRead
{
    [DefaultValue(true)]
    get
    {
        // The getter tests only the Readable bit. Other bits in the value do not affect it.
        return (_internalValue & DAAccessRights.Readable) != 0;
    }
    [DefaultValue(true)]
    set
    {
        if (value)
        {
            // Setting or clearing one bit leaves every other bit of the stored value unchanged.
            _internalValue |= DAAccessRights.Readable;
        }
        else
        {
            _internalValue &= ~DAAccessRights.Readable;
        } // if

        // The event is raised on every set, even when the value did not change.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllowRead)));
    }
} // AllowRead

/// <summary>
/// Gets or sets the Writable indicator.
/// </summary>
[DefaultValue(true)]
[Description("Gets or sets the Writable indicator.")]
[DisplayName("Allow Write")]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[ValidValue(false)]
[ValidValue(true)]
public bool AllowWrite
{
    [DefaultValue(true)]
    get
    {
        // The getter tests only the Writable bit.
        return (_internalValue & DAAccessRights.Writable) != 0;
    }
    [DefaultValue(true)]
    set
    {
        if (value)
        {
            // Only the Writable bit changes here.
            _internalValue |= DAAccessRights.Writable;
        }
        else
        {
            _internalValue &= ~DAAccessRights.Writable;
        } // if

        // This is raised unconditionally, like AllowRead.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllowWrite)));
    }
} // AllowWrite

/// <summary>
/// Gets or sets an internal value of the access rights - a combination of enumerated values.
/// </summary>
[DefaultValue(DefaultInternalValue)]
[Description("An internal value of the access rights - a combination of enumerated values.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Internal Value")]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[XmlIgnore]
public DAAccessRights InternalValue
{
    get
    {
        return _internalValue;
    }
    set
    {
        _internalValue = value;
        // Only InternalValue is named in this event. AllowRead, AllowWrite and NumericalValue
        // change with it, but no event is raised for them.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
    }
} // InternalValue

/// <summary>
/// Gets or sets the numerical (integer) value of the access rights.
/// </summary>
[DefaultValue(DefaultNumericalValue)]
[Description("The numerical (integer) value of the access rights.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Numerical Value")]
[PropertyBehavior(true)]
[RefreshProperties(RefreshProperties.All)]
[XmlIgnore]
public long NumericalValue
{
    get
    {
        // The getter narrows the value to int before widening it to long, so every value it
        // returns fits in 32 bits.
        return (int)_internalValue;
    }
    set
    {
        // The long is routed through the DAAccessRight conversion and back to the enum, so it
        // follows the same path as the numeric constructor. For example, 3 becomes Both.
        _internalValue = (DAAccessRights)((DAAccessRight)value);
        // Only NumericalValue is named in this event, even though the flag properties also change.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
    }
} // NumericalValue

// Methods in interfaces implemented by the class

// ------------------------------------------------------------------------

/// <summary>
/// Determines whether this object equals to another <c>DAAccessRight</c> object.
/// </summary>
/// <param name="obj">The object to compare to this object.</param>
/// <returns>
/// <b>true</b> if the objects are equal; <b>false</b> otherwise.
/// </returns>
public override bool Equals(object obj)
{
    // An exact type match is required, so a derived or other type is never equal.
    if (obj is null || GetType() != obj.GetType())
    {
        return false;
    } // if

    var other = (DAAccessRight)obj;
    // This calls the private typed overload, which compares the flags.
    return Equals(other);
} // Equals

// ------------------------------------------------------------------------

/// <summary>
/// Serves as a hash function for the <c>DAAccessRight</c> type.
/// </summary>
/// <returns>
/// The hash code.
/// </returns>
public override int GetHashCode()
{
    // The hash comes from the same field that Equals compares, so equal instances hash alike.
    return _internalValue.GetHashCode();
} // GetHashCode

// ------------------------------------------------------------------------
/// <summary>
/// Returns the string representation of the <c>DAAccessRight</c> object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
[NotNull]
public override string ToString()
{
    string meaning;
    switch (_internalValue)
    {
        case DAAccessRights.None:
        {
            meaning = "None";
            break;
        } // case

        case DAAccessRights.Readable:
        {
            meaning = "Readable";
            break;
        } // case

        case DAAccessRights.Writable:
        {
            // This label is spelled differently from the property name AllowWrite.
            meaning = "Writeable";
            break;
        } // case

        case DAAccessRights.Both:
        {
            meaning = "Both";
            break;
        } // case

        // Any value outside the four known cases, such as an undefined numeric value, is labelled
        // "invalid".
        default:
        {
            meaning = "invalid";
            break;
        } // case

    } // switch

    // The output puts the meaning first and the enum name in parentheses, formatted with the
    // current culture. For example, Both gives "Both (Both)".
    return string.Format(CultureInfo.CurrentCulture, "{1} ({0})", _internalValue, meaning);
} // ToString

// ------------------------------------------------------------------------
// The following methods form ICloneable implementation
// ------------------------------------------------------------------------

/// <summary>
/// Creates a new object that is a copy of this instance.
/// </summary>
/// <returns>
/// A copy of this object.
/// The returned object's type is <see cref="System.Object"/>, however it is actually
/// of type <c>DAAccessRight</c>.
/// </returns>
public override object Clone()
{
    // The result is always a new DAAccessRight with equal flags.
    return DeepClone();
} // Clone

// ------------------------------------------------------------------------
// The following methods form ISerializable implementation
// ------------------------------------------------------------------------

[field: NonSerialized]
[Browsable(false)]
public event PropertyChangedEventHandler? PropertyChanged;

// ------------------------------------------------------------------------

/// <summary>
/// Populates a <see cref="SerializationInfo"/> object with the data
/// necessary to serialize the target object.
/// </summary>
/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
/// <exception cref="ArgumentNullException">
/// The parameter <paramref name="info"/> is <see langword="null"/>..
/// </exception>
/// <remarks>
/// <para>
/// The <see cref="DAAccessRight"/> class contains a private constructor supporting deserialization.
/// </para>
/// </remarks>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    // Check  args.
    Always.RequiresNotNull(info, nameof(info));

    // The base class data is written first, then the two flags. Their names must match the
    // deserializing constructor.
    base.GetObjectData(info, context);

    // The flags are stored as two booleans, not as the numeric value. Bits other than Readable and
    // Writable are therefore not stored.
    info.AddValue("AllowRead", AllowRead);
    info.AddValue("AllowWrite", AllowWrite);
} // GetObjectData

// ------------------------------------------------------------------------
/// <summary>
/// A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.
/// </summary>
[Category("(Cataloguing)")]
[DefaultValue("None")]
[Description("A symbolic name of the current DAAccessRight if it has a standard name. Empty otherwise.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Standard Name")]
[IgnoreDataMember]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[InvalidValue("unk", typeof(ArgumentException))]
[PropertyBehavior(false)]
[RefreshProperties(RefreshProperties.All)]
[ValidValue("")]
[ValidValue("None")]
[ValidValue("Readable")]
[ValidValue("Both")]
[XmlIgnore]
public string StandardName
{
    get
    {
        string? standardName;
        // The lookup is done by value through the enum's named values. Combinations with no name
        // give an empty string.
        if (FindStandardName(this, out standardName))
        {
            return standardName!;
        } // if
        return string.Empty;
    } // get
    set
    {
        // A null value throws here, before the empty-string check.
        Always.RequiresNotNull(value, nameof(value));
        #pragma warning disable 612
        // Setting an empty string is a no-op. The current value is kept, even though the getter
        // returns empty only when no standard name matches.
        if (value == string.Empty)
        #pragma warning restore 612
        {
            return;
        } // if
        // When the name already matches the current value, the setter returns without assigning,
        // so no PropertyChanged event is raised.
        var currentStandardName = StandardName;
        if (value == currentStandardName)
        {
            return;
        } // if
        // Perform the search
        DAAccessRight? accessRight;
        // Unknown names are rejected with an ArgumentException that names the offending string.
        if (!FindStandardAccessRight(value, out accessRight))
        {
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture,
                "The string \"{0}\" is not a name of any standard DAAccessRight.", value),
                nameof(value));
        } // if
        // This assignment goes through InternalValue, so the change notification names
        // InternalValue rather than StandardName. The found instance converts implicitly to the
        // enum.
        InternalValue = accessRight;
    } // set
} // StandardName
#pragma warning restore 612

// ------------------------------------------------------------------------
// COM interface properties

#region "private string ComType._DAAccessRight.DisplayString"
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string ComType.DisplayString
{
    get
    {
        // COM clients see the same text as ToString.
        return ToString();
    } // get
} // ComType.DisplayString
#endregion

#region "private int ComType._DAAccessRight.NumericalValue"
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
int ComType.NumericalValue
{
    get
    {
        // This casts the long property back to int for the COM signature.
        return (int)NumericalValue;
    } // get
    set
    {
        // A negative COM int is reinterpreted as uint before it is widened to long. For example,
        // -1 arrives as 4294967295, not -1.
        NumericalValue = (uint)value;
    } // set
} // ComType.NumericalValue
#endregion

#region "private string ComType._DAAccessRight.StandardName"
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[InvalidValue((string)null, typeof(ArgumentNullException))]
[InvalidValue("unk", typeof(ArgumentException))]
[PropertyBehavior(false)]
[ValidValue("")]
[ValidValue("None")]
[ValidValue("Readable")]
[ValidValue("Both")]
string ComType.StandardName
{
    get
    {
        return StandardName;
    } // get
    set
    {
        // COM callers that pass null get an empty string instead, which makes the setter a no-op
        // rather than an exception.
        StandardName = value ?? "";
    } // set
} // ComType.StandardName
#endregion

// ------------------------------------------------------------------------
// XML serialization
// ------------------------------------------------------------------------

protected override void ReadXmlElement(System.Xml.XmlReader reader)
{
    // The base element is read before the flags, in the same order WriteXmlElement writes them.
    base.ReadXmlElement(reader);
    // A missing element defaults to true, which matches DefaultAllowRead. Together with the next
    // line, missing elements give Both.
    AllowRead = reader.ReadElementContentAsBooleanWithDefault("AllowRead", XmlNs, true);
    AllowWrite = reader.ReadElementContentAsBooleanWithDefault("AllowWrite", XmlNs, true);
} // ReadXmlElement

// ------------------------------------------------------------------------

protected override void WriteXmlElement(System.Xml.XmlWriter writer)
{
    // Write order must match the read order in ReadXmlElement.
    base.WriteXmlElement(writer);
    // The element is written with a default of true, which matches the default used when reading.
    writer.WriteElementStringAsBooleanWithDefault("AllowRead", XmlNs, AllowRead, true);
    writer.WriteElementStringAsBooleanWithDefault("AllowWrite", XmlNs, AllowWrite, true);
} // WriteXmlElement

// ------------------------------------------------------------------------
// Private properties
// ------------------------------------------------------------------------

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private string XmlNs
{
    get
    {
        // The namespace is the static data-contract namespace of this type, so reading and writing
        // use the same one.
        return ObjectUtilities.DataContractStaticNamespace<DAAccessRight>(this);
    }
} // XmlNs


// ------------------------------------------------------------------------
// Private methods
// ------------------------------------------------------------------------

[NotNull]
private DAAccessRight DeepClone()
{
    // The copy constructor copies only the flags, so subscribers to PropertyChanged are not
    // carried over to the clone.
    return new DAAccessRight(this);
} // DeepClone

// ------------------------------------------------------------------------
/// <summary>
/// Compares for equality (private method).
/// </summary>
/// <param name="other">The object to compare this object with.</param> 
/// <returns>
/// <b>true</b> if the current object is equal to the other parameter; otherwise, <b>false</b>.
/// </returns>
private bool Equals([NotNull] DAAccessRight other)
{
    // Only the flag field is compared. Two instances built in different ways, such as (true, true)
    // and 3L, are equal.
    return other._internalValue == _internalValue;
} // Equals

// ------------------------------------------------------------------------
[UsedImplicitly]
private void ObjectInvariant()
{
} // ObjectInvariant

// ------------------------------------------------------------------------
#region Fields

/// <summary>
/// DAAccessRights, stored internally as an integer value.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private DAAccessRights _internalValue;

/// <summary>
/// Standard named values of the DAAccessRights enumeration.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Initialize<INamedValues> InitializeStandardNamedValues =
    new Initialize<INamedValues>(() => new EnumNamedValues(typeof(DAAccessRights)));

#endregion

// ------------------------------------------------------------------------

Type ComType.GetType()
{
    // This gives COM clients the runtime type through base.GetType.
    return base.GetType();
} // ComType.GetType
} // DAAccessRight
} // BriviNex.EasyOpc.DataAccess
