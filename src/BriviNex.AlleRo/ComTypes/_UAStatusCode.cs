/*
 * Declares the COM-visible, IUnknown-based interface through which a UA status code object is
 * reached from COM, identified by a fixed GUID. Its members join the object and IFormattable
 * surface named by the two MembersFrom attributes with accessors for the parts of the code: code
 * bits and their symbol, condition, flag bits, info type, limit info, severity and several boolean
 * flags. It also exposes the whole value as InternalValue and ToInt64. The Throws and
 * ThrowsNothing annotations record which accessors may reject input. Range-limited setters are
 * declared to throw ArgumentOutOfRangeException and the symbol setter ArgumentException. Getters
 * and the InternalValue setter are declared not to throw.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes;

/// <summary>
/// A status code that describes the result of a service or operation.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("4B00D336-5728-47D1-B3CE-585C09DBE8E5")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"A status code that describes the result of a service or operation.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(System.IFormattable))]
public interface _UAStatusCode
{
    /// <summary>
    /// Object's ToString is listed on the interface so it can be called through it, and the
    /// annotation promises a non-null result.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description(@"Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// The argument may be null, which a caller should expect to yield false rather than an
    /// exception.
    /// </summary>
    [System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Annotated as never throwing, although the returned Type is marked as possibly null.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// DispId 0 makes this the default member for late-bound COM callers, so reading the object
    /// itself in a script yields this string. It is annotated as implemented through
    /// object.ToString, yet it is marked CanBeNull while ToString() is NotNull.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description(@"The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Marked as not VBScript-compatible. The one-argument overload below lacks that marking, so
    /// script clients have a formatting call available. Both format and provider may be null.
    /// </summary>
    [System.ComponentModel.Description(@"Formats the value of the current instance using the specified format.")]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider);

    [System.ComponentModel.Description(@"Converts the value of the current object to its equivalent string representation using the specified format.")]
    [JetBrains.Annotations.NotNull]
    string ToString([JetBrains.Annotations.CanBeNull] string format);

    /// <summary>
    /// Returns object, so callers must cast the copy back to the status code type.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Limited from UACodeBits.Good up to 65535, the top of an unsigned 16-bit range. A value above
    /// 65535 is declared to make the setter throw ArgumentOutOfRangeException.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(UACodeBits.Good, (UACodeBits)65535)]
    UACodeBits CodeBits
    {
        [System.ComponentModel.Description(@"The code bits of the status code.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// The getter never returns null, but the setter accepts null.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string CodeBitsSymbol
    {
        [System.ComponentModel.Description(@"Symbolic string for the code bits of the status code.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        // Declared to throw ArgumentException when the given symbol is rejected.
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// Although typed as short, only 0 through 4095 is valid. Negative values and 4096 through
    /// 32767 fit the type but are outside the declared limits.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(0, 4095)]
    short Condition
    {
        [System.ComponentModel.Description(@"The condition code contained in the status code.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Never null, so test for an empty string, not for null, to see whether a description exists.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string Description
    {
        [System.ComponentModel.Description(@"Textual description of the status code. An empty string if the description is not available.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    /// <summary>
    /// Typed as int but limited to 0 through 65535. For example, 70000 or -1 is declared to make
    /// the setter throw.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(0, 65535)]
    int FlagBits
    {
        [System.ComponentModel.Description(@"The flag bits of the status code.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Read-only. It exposes a derived fact and cannot be set directly.
    /// </summary>
    bool HasDataValueInfo
    {
        [System.ComponentModel.Description(@"Indicates that the status code contains info bits are associated with a data value returned from the Server.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    /// <summary>
    /// Limited from UAInfoType.NotUsed up to the enum value 3. A larger cast value is declared to
    /// make the setter throw.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(UAInfoType.NotUsed, (UAInfoType)3)]
    UAInfoType InfoType
    {
        [System.ComponentModel.Description(@"The type of information contained in the info bits.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Unlike the part setters, this setter is declared never to throw. Any int, including negative
    /// ones, is accepted as the whole value.
    /// </summary>
    int InternalValue
    {
        [System.ComponentModel.Description(@"The numerical (integer) value of the status code.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        set;
    }

    /// <summary>
    /// IsBad, IsGood and IsUncertain are read-only. To change the outcome, set Severity, whose
    /// setter is range-checked.
    /// </summary>
    bool IsBad
    {
        [System.ComponentModel.Description(@"Determines whether the status code is bad.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    bool IsGood
    {
        [System.ComponentModel.Description(@"Determines whether the status code is good.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    bool IsUncertain
    {
        [System.ComponentModel.Description(@"Determines whether the status code is uncertain.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    /// <summary>
    /// Limited from UALimitInfo.None to UALimitInfo.Constant. Outside that span the setter is
    /// declared to throw.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(UALimitInfo.None, UALimitInfo.Constant)]
    UALimitInfo LimitInfo
    {
        [System.ComponentModel.Description(@"The limit bits associated with the data value.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// Overflow, SemanticsChanged and StructureChanged are plain boolean flags whose setters are
    /// declared never to throw.
    /// </summary>
    bool Overflow
    {
        [System.ComponentModel.Description(@"Indicates that not every detected change has been returned since the Server’s queue buffer for the MonitoredItem reached its limit and had to purge out data.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        set;
    }

    /// <summary>
    /// Limited from UASeverity.GoodOrSuccess to the enum value 3. Unlike the read-only IsGood,
    /// IsBad and IsUncertain, this can be written.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(UASeverity.GoodOrSuccess, (UASeverity)3)]
    UASeverity Severity
    {
        [System.ComponentModel.Description(@"Indicates whether the StatusCode represents a good, bad or uncertain condition.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }

    bool SemanticsChanged
    {
        [System.ComponentModel.Description(@"Indicates that the semantics of the associated data value have changed.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        set;
    }

    /// <summary>
    /// Read-only, and it returns a status type from the shared base library rather than a
    /// UA-specific one.
    /// </summary>
    BriviNex.BaseLib.Data.StatusInfo StatusInfo
    {
        [System.ComponentModel.Description(@"Status information.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
    }

    bool StructureChanged
    {
        [System.ComponentModel.Description(@"Indicates that the structure of the associated data value has changed since the last Notification.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        set;
    }

    /// <summary>
    /// Returns a long, while InternalValue is an int. No Throws annotation is declared on it.
    /// </summary>
    [System.ComponentModel.Description(@"The numerical value of the status code.")]
    long ToInt64();
}
