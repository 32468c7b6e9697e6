/*
 * Defines a server leaf whose value is statically typed as T, layered over the untyped
 * DAServerLeaf. Typed properties cast to and from the inherited object-valued ReadValue and
 * WriteValue. ValidateValue rejects values that are not T, and ValidateCanonicalDataType rejects
 * data types refused by the IsCompatibleDataType hook. The overridden factories wrap a value in a
 * DAVtq<T> inside the caller-chosen event-args type, and RaiseRead and RaiseWrite pass event args,
 * after base handling, to the typed Read and Write events. DAServerLeaf<T> fixes those event-args
 * types to DALeafReadEventArgs<T> and DALeafWriteEventArgs<T>.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.Generic;

#pragma warning disable 1591

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.Generic
// ReSharper restore CheckNamespace
{

[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
[ComVisible(false)]
public partial class DAServerLeaf<T, TLeafReadEventArgs, TLeafWriteEventArgs> : DAServerLeaf
    where TLeafReadEventArgs : DALeafReadEventArgs, new()
    where TLeafWriteEventArgs : DALeafWriteEventArgs, new()
{
    /// <summary>
    /// Passes an empty name to the one-string constructor, which lines up with the converter
    /// emitting the parameterless constructor for a leaf whose name is empty.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAServerLeaf() : this("")
    {
    }

    // ------------------------------------------------------------------------
    // Static properties
    // ------------------------------------------------------------------------

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
    public static VarType DefaultCanonicalDataType
    {
        // Never null: when VarType.FromType finds no data type for T, VarTypes.Empty is used
        // instead; ResetCanonicalDataType and ShouldSerializeCanonicalDataType compare against
        // this value.
        get { return VarType.FromType(ValueType) ?? (VarType)VarTypes.Empty; }
    }

    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
    public static T DefaultValue
    {
        // default(T) is null for reference types and zero or false for value types; the typed
        // Reset and ShouldSerialize methods treat it as the unset value.
        get { return default(T); }
    }

    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
    public static Type ValueType
    {
        get { return typeof(T); }
    }

    // ------------------------------------------------------------------------
    // Instance properties
    // ------------------------------------------------------------------------

    // CanonicalDataType
    // Same setter/getter but different type.
    [TypeConverter(typeof(TypeConverter))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public new VarType CanonicalDataType
    {
        get { return base.CanonicalDataType; }
        set
        {
            // The null check runs before the value reaches base.CanonicalDataType; the property is
            // redeclared with new only to add the attributes and this contract.
            Contract.Requires<ArgumentNullException>(value != null, "value");
            base.CanonicalDataType = value;
        }
    }

    // DeclarationString
    // Same getter but using type information.
    public override string DeclarationString
    {
        // For a leaf named "Speed" with T = double this yields "Speed: Double", since
        // ValueType.Name is the CLR type name.
        get { return String.Format(CultureInfo.CurrentCulture, "{0}: {1}", Name, ValueType.Name); }
    }

    // IsClsCompliant
    // Overridden getter.
    public override bool IsClsCompliant
    {
        get { return BriviNex.BaseLib.Runtime.Cls.IsClsType(ValueType); }
    }

    // ReadValue
    // Overridden setter/getter implementations.

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object ReadValue
    {
        // Overridden only to forward to base, so the untyped value can be hidden from the property
        // grid and designer serialization while TypedReadValue is shown and persisted instead.
        get { return base.ReadValue; }
        set { base.ReadValue = value; }
    }

    // TypedReadValue
    // Same setter/getter but using typed ReadValue.
    [Category("Online")]
    [Description("The typed leaf value seen by OPC reads.")]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public T TypedReadValue
    {
        get { return (T) ReadValue; }
        set { ReadValue = value; }
    }

    // TypedWriteValue
    // Same setter/getter but using typed WriteValue.
    [Category("Online")]
    [Description("The typed leaf value modified by OPC writes.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [CanBeNull]
    public T TypedWriteValue
    {
        get { return (T) WriteValue; }
        set { WriteValue = value; }
    }

    // WriteValue
    // Overridden setter/getter implementations.

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override object WriteValue
    {
        get { return base.WriteValue; }
        set { base.WriteValue = value; }
    }

    // ------------------------------------------------------------------------
    // Events
    // ------------------------------------------------------------------------

    [Description("Raised to obtain the typed OPC read data.")]
    [field: NonSerialized]
    public event EventHandler<TLeafReadEventArgs> Read;

    /// <summary>
    /// Like Read, the backing field is NonSerialized, so subscribed handlers are not carried along
    /// when the leaf is serialized; RaiseWrite invokes this event.
    /// </summary>
    [Description("Raised to provide the typed OPC write data.")]
    [field: NonSerialized]
    public event EventHandler<TLeafWriteEventArgs> Write;

    // ------------------------------------------------------------------------
    // Instance methods
    // ------------------------------------------------------------------------

    protected override void ValidateCanonicalDataType(VarType canonicalDataType)
    {
        Contract.Requires<ArgumentNullException>(canonicalDataType != null, "canonicalDataType");

        // Base validation runs first, so the compatibility hook only sees data types the base
        // already accepts.
        base.ValidateCanonicalDataType(canonicalDataType);

        // Check compatibility.
        if (!IsCompatibleDataType(canonicalDataType))
        {
            throw new ArgumentException(BriviNex.EasyOpc.DataAccess.Resource1.DAServerLeaf_CheckCanonicalDataType_Incompatible,
                    "canonicalDataType");
        }
    }

    protected override void ValidateValue(object value)
    {
        base.ValidateValue(value);

        // Null always passes; otherwise the boxed value must be a T. For example, with T = int a
        // boxed 5 passes, but a boxed 5L (a long) throws.
        if ((value != null) && !(value is T))
        {
            throw new ArgumentException(
                Resource1.DAServerLeaf_CheckValue_IncompatibleType, "value");
        }
    }

    /// <summary>
    /// Extension point for typed leaves: returning false makes ValidateCanonicalDataType throw
    /// ArgumentException.
    /// </summary>
    protected virtual bool IsCompatibleDataType([NotNull] VarType dataType)
    {
        Contract.Requires<ArgumentNullException>(dataType != null, "dataType");

        // By default, we accept all types.
        return true;
    }

    protected override DALeafReadEventArgs NewLeafReadEventArgs(object value, DateTime timestamp,
        DAQuality quality, int errorCode)
    {
        Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
        Contract.Requires<ArgumentNullException>(quality != null, "quality");

        // Casts the untyped value to T, wraps it in a DAVtq<T>, then creates TLeafReadEventArgs
        // through its parameterless constructor and sets Vtq and ErrorCode; this is the type
        // RaiseRead casts back to.
        var typedValue = (T) value;
        var vtq = new DAVtq<T>(typedValue, timestamp, quality);

        return new TLeafReadEventArgs {Vtq = vtq, ErrorCode = errorCode};
    }

    protected override DALeafWriteEventArgs NewLeafWriteEventArgs(object value, bool timestampPresent,
        DateTime timestamp, bool qualityPresent, DAQuality quality, int errorCode)
    {
        Contract.Requires<ArgumentException>(DAUtilities.IsValidTime(timestamp), "timestamp");
        Contract.Requires<ArgumentNullException>(quality != null, "quality");

        // Same construction as the read case; the presence flags are copied as given, while the
        // DAVtq always holds the timestamp and quality passed in.
        var typedValue = (T) value;
        var vtq = new DAVtq<T>(typedValue, timestamp, quality);

        TLeafWriteEventArgs result = new TLeafWriteEventArgs
            {Vtq = vtq, TimestampPresent = timestampPresent, QualityPresent = qualityPresent, ErrorCode = errorCode};
        return result;
    }

    protected override void RaiseRead(DALeafReadEventArgs e)
    {
        Contract.Requires<ArgumentNullException>(e != null, "e");

        // Base handling runs before typed subscribers; the handler list is copied to a local so an
        // unsubscription between the null test and the call cannot cause a NullReferenceException.
        base.RaiseRead(e);

        var localEvent = Read;
        if (localEvent != null)
            localEvent(this, (TLeafReadEventArgs) e);
    }

    protected override void RaiseWrite(DALeafWriteEventArgs e)
    {
        Contract.Requires<ArgumentNullException>(e != null, "e");

        base.RaiseWrite(e);

        var localEvent = Write;
        if (localEvent != null)
            localEvent(this, (TLeafWriteEventArgs) e);
    }

    /// <summary>
    /// ResetX and ShouldSerializeX methods are found by name through System.ComponentModel, so
    /// designers can restore the default and skip persisting unchanged values; this one writes
    /// base.CanonicalDataType directly.
    /// </summary>
    protected void ResetCanonicalDataType()
    {
        base.CanonicalDataType = DefaultCanonicalDataType;
    }

    protected bool ShouldSerializeCanonicalDataType()
    {
        return CanonicalDataType != DefaultCanonicalDataType;
    }

    protected void ResetTypedReadValue()
    {
        TypedReadValue = DefaultValue;
    }

    protected bool ShouldSerializeTypedReadValue()
    {
        // VirtualEquals compares against default(T): with T = int, a TypedReadValue of 0 is not
        // persisted and 7 is; the write value follows the same rule.
        return !ObjectUtilities.VirtualEquals(TypedReadValue, DefaultValue);
    }

    protected void ResetTypedWriteValue()
    {
        TypedWriteValue = DefaultValue;
    }

    protected bool ShouldSerializeTypedWriteValue()
    {
        return !ObjectUtilities.VirtualEquals(TypedWriteValue, DefaultValue);
    }
}

/// <summary>
/// Ready-to-use leaf with the generic event-args types; its three constructors are the signatures
/// DAServerLeafConverter looks up.
/// </summary>
[ComVisible(false)]
public class DAServerLeaf<T> : DAServerLeaf<
    T,
    DALeafReadEventArgs<T>,
    DALeafWriteEventArgs<T>
>
{
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAServerLeaf()
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAServerLeaf([NotNull] string name)
        : base(name)
    {
        // Checked only after base(name) has already run with the argument.
        Contract.Requires<ArgumentNullException>(name != null, "name");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights) : base(name, accessRights)
    {
        Contract.Requires<ArgumentNullException>(name != null, "name");
        Contract.Requires<ArgumentNullException>(accessRights != null, "accessRights");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.Generic
