using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// Contains parameters that influence security in COM.
/// </summary>
/// <remarks>
/// <para>
/// Use the <see cref="Default" /> property to get the default value of this parameter structure.
/// </para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[Description(@"Contains parameters that influence security in COM.")]
[DisplayName(@"COM Security Parameters")]
[ClassInterface(ClassInterfaceType.None)]
[Guid("88639578-DE53-4DE3-B519-7976311009AD")]
[ComVisible(true)]
[ComDefaultInterface(typeof (_ComSecurityParameters))]
[Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof (ExpandableObjectConverter))]
[Designable]
[MembersFrom(typeof (_Parameters))]
[Instances(typeof (ComSecurityParameters))]
public sealed class ComSecurityParameters: Parameters,
    _ComSecurityParameters,
    INotifyPropertyChanged
{
    // Default values
    /// <summary>
    /// Default value of the <see cref="AllowImpersonateClient" /> property.
    /// </summary>
    public const bool DefaultAllowImpersonateClient = false;

    /// <summary>
    /// Default value of the <see cref="AccessFromThreadToken" /> property.
    /// </summary>
    public const bool DefaultAccessFromThreadToken = false;

    /// <summary>
    /// Default value of the <see cref="EnsureDataIntegrity" /> property.
    /// </summary>
    public const bool DefaultEnsureDataIntegrity = false;

    /// <summary>
    /// Default value of the <see cref="TurnOffCallSecurity" /> property.
    /// </summary>
    public const bool DefaultTurnOffCallSecurity = false;

    /// <summary>
    /// Default value of the <see cref="UseCustomSecurity" /> property.
    /// </summary>
    public const bool DefaultUseCustomSecurity = true;

    // Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _accessFromThreadToken;

    // Only this field starts from a non-default value; the other four rely on the bool default of
    // false, which matches their Default constants.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _allowImpersonateClient;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _ensureDataIntegrity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _turnOffCallSecurity;

    // The field initializer is what makes a new instance report true here, so the parameterless
    // constructor and Default stay in line with DefaultUseCustomSecurity.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useCustomSecurity = DefaultUseCustomSecurity;

    // Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ComSecurityParameters" /> structure.
    /// </summary>
    public ComSecurityParameters()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="comSecurityParameters">The entity to copy from.</param>
    public ComSecurityParameters([NotNull] ComSecurityParameters comSecurityParameters): base(Always.PassThroughNonNull(comSecurityParameters, nameof(comSecurityParameters)))
    {
        // Copying reads private fields directly, so no PropertyChanged events are raised while the
        // copy is built.
        Always.RequiresNotNull(comSecurityParameters, nameof(comSecurityParameters));

        // Every field must be listed both here and in Equals; a field left out here would make a
        // clone compare unequal to its source.
        _accessFromThreadToken = comSecurityParameters._accessFromThreadToken;
        _allowImpersonateClient = comSecurityParameters._allowImpersonateClient;
        _ensureDataIntegrity = comSecurityParameters._ensureDataIntegrity;
        _turnOffCallSecurity = comSecurityParameters._turnOffCallSecurity;
        _useCustomSecurity = comSecurityParameters._useCustomSecurity;
    }

    // Serialization
    // Private constructor used in deserialization.
    private ComSecurityParameters([NotNull] SerializationInfo info, StreamingContext context):
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {

        // Get values
        AccessFromThreadToken = info.GetBoolean(nameof(AccessFromThreadToken));
        // Each key must match a name written in GetObjectData; a missing key makes GetBoolean
        // throw instead of falling back to a default.
        AllowImpersonateClient = info.GetBoolean(nameof(AllowImpersonateClient));
        EnsureDataIntegrity = info.GetBoolean(nameof(EnsureDataIntegrity));
        TurnOffCallSecurity = info.GetBoolean(nameof(TurnOffCallSecurity));
        // These assignments go through the setters, so a value equal to the current field is
        // ignored, and no handler can be attached yet to see any event.
        UseCustomSecurity = info.GetBoolean(nameof(UseCustomSecurity));
    }

    // Static properties
    /// <summary>
    /// Gets the constant containing the default value for this structure.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ComSecurityParameters Default
    {
        get
        {
            // A new instance is built on every read, so callers can change the result without
            // affecting later calls or each other.
            return new ComSecurityParameters();
        }
    }

    // Equals operator
    /// <summary>
    /// Returns a value indicating whether this instance is equal to the specified instance, using C#-oriented semantics.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    public static bool operator ==([CanBeNull] ComSecurityParameters left, [CanBeNull] ComSecurityParameters right)
    {
        // Check for same reference
        if (ReferenceEquals(left, right))
            return true;

        // Check for null on left side. NOTE: if both are null, we'll not get here.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;

        // Compare
        return left.Equals(right);
    }

    /// <summary>
    /// Returns a value indicating whether this instance is different from the specified instance, using C#-oriented semantics.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    public static bool operator !=([CanBeNull] ComSecurityParameters left, [CanBeNull] ComSecurityParameters right)
    {
        // Defined through ==, so two null references compare as equal and a null compared with a
        // non-null instance as different.
        return !(left == right);
    }

    // Properties
    /// <summary>
    /// Indicates whether the COM object can access the client's security context based on the Discretionary Access Control List (DACL) of the thread token or, if the thread is not impersonating the client, process token.
    /// NOTE: This property is currently ignored.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description(@"Use security descriptor determined from the thread token for access permissions.")]
    [DisplayName(@"Access From Thread Token")]
    [DefaultValue(DefaultAccessFromThreadToken)]
    [Obsolete("Do not use - it is currently ignored.")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DataMember]
    public bool AccessFromThreadToken
    {
        [DebuggerStepThrough]
        get { return _accessFromThreadToken; }
        set
        {
            // Setting the same value returns early, which keeps PropertyChanged from firing on
            // assignments that change nothing.
            if (value == _accessFromThreadToken)
                return;
            var oldValue = _accessFromThreadToken;
            // This can only hold because of the early return above, since a bool that differs from
            // the old value is its negation.
            Debug.Assert((!value.Equals(oldValue)));
            _accessFromThreadToken = value;
            // The caller member name becomes the event's property name, so the event is always
            // raised from inside the setter.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Indicates whether the server can use the client's security context.
    /// </summary>
    [Description(@"Allow the server to impersonate the client.")]
    [DisplayName(@"Allow Impersonate Client")]
    [DefaultValue(DefaultAllowImpersonateClient)]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DataMember]
    public bool AllowImpersonateClient
    {
        [DebuggerStepThrough]
        get { return _allowImpersonateClient; }
        set
        {
            if (value == _allowImpersonateClient)
                return;
            var oldValue = _allowImpersonateClient;
            Debug.Assert((!value.Equals(oldValue)));
            _allowImpersonateClient = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Indicates whether the communication mechanism should verify that none of the data transferred between client and server has been modified.
    /// </summary>
    [Description(@"Verifies that none of the data transferred between client and server has been modified.")]
    [DisplayName(@"Ensure Data Integrity")]
    [DefaultValue(DefaultEnsureDataIntegrity)]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DataMember]
    public bool EnsureDataIntegrity
    {
        [DebuggerStepThrough]
        get { return _ensureDataIntegrity; }
        set
        {
            if (value == _ensureDataIntegrity)
                return;
            var oldValue = _ensureDataIntegrity;
            Debug.Assert((!value.Equals(oldValue)));
            _ensureDataIntegrity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Sets the authentication level for the COM object access to None.
    /// </summary>
    [Description(@"Sets the authentication level for COM object access to None.")]
    [DisplayName(@"Turn Off Call Security")]
    [DefaultValue(DefaultTurnOffCallSecurity)]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DataMember]
    public bool TurnOffCallSecurity
    {
        [DebuggerStepThrough]
        get { return _turnOffCallSecurity; }
        set
        {
            if (value == _turnOffCallSecurity)
                return;
            var oldValue = _turnOffCallSecurity;
            Debug.Assert((!value.Equals(oldValue)));
            _turnOffCallSecurity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Indicates whether the specified custom security settings are used by COM object access.
    /// </summary>
    [Description(@"Indicates that custom security settings should be used for COM object access.")]
    [DisplayName(@"Use Custom Security")]
    [DefaultValue(DefaultUseCustomSecurity)]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DataMember]
    public bool UseCustomSecurity
    {
        [DebuggerStepThrough]
        get { return _useCustomSecurity; }
        set
        {
            if (value == _useCustomSecurity)
                return;
            var oldValue = _useCustomSecurity;
            Debug.Assert((!value.Equals(oldValue)));
            _useCustomSecurity = value;
            OnPropertyChanged();
        }
    }

    // Overrides
    /// <summary>
    /// Determines whether the specified Object is equal to the current instance.
    /// </summary>
    /// <param name="obj">An <see cref="System.Object" /> to compare with this instance.</param>
    /// <copydoc cref="M:BriviNex.BaseLib.ISafeEquatable`1.Equals(`0)" />
    public override bool Equals(object obj)
    {
        // Comparing exact runtime types keeps a subclass or a base Parameters instance from ever
        // counting as equal to this one.
        if (obj == null || GetType() != obj.GetType())
            return false;

        // The cast is to this sealed type, so overload resolution picks the private typed Equals
        // below, not this method again.
        return Equals((ComSecurityParameters) obj);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>A hash code for this object.</returns>
    public override int GetHashCode()
    {
        // Only two of the five flags feed the hash; instances that Equals treats as equal still
        // hash the same, because those two fields also take part in Equals.
        return
            TurnOffCallSecurity.GetHashCode() ^
            UseCustomSecurity.GetHashCode() ^
            0;
    }

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>copy of this object.</returns>
    /// <remarks>
    /// The method does the same as the <see cref="System.ICloneable.Clone" /> method, but the latter is not
    /// generic and does not return an object of the desired type.
    /// </remarks>
    public override object Clone()
    {
        // Clone and the copy constructor share one path, so adding a field means updating the copy
        // constructor only once.
        return DeepClone();
    }

    /// <summary>
    /// This event is raised when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Description(@"Occurs when a property value changes.")]
    [DisplayName(@"Property Changed")]
    public event PropertyChangedEventHandler PropertyChanged;

    // Writes the base data first and then one bool per property under the property name, which the
    // deserialization constructor reads back by the same keys.
    public override void GetObjectData(SerializationInfo info,
        StreamingContext context)
    {
        // The null check has to come before the base call, so a null info is reported against this
        // method's parameter.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // Add back members of this instances
        info.AddValue(nameof(AccessFromThreadToken), AccessFromThreadToken);
        info.AddValue(nameof(AllowImpersonateClient), AllowImpersonateClient);
        info.AddValue(nameof(EnsureDataIntegrity), EnsureDataIntegrity);
        info.AddValue(nameof(TurnOffCallSecurity), TurnOffCallSecurity);
        // Keys come from nameof, so renaming a property changes the stored key and stops older
        // serialized data from loading.
        info.AddValue(nameof(UseCustomSecurity), UseCustomSecurity);
    }

    // Explicit implementations of _ComSecurityParameters
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ComSecurityParameters.DisplayString => ToString();

    // Excluded from data contracts because StandardName reaches the base _Parameters value, which
    // the base class already handles.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _ComSecurityParameters.StandardName { get => ((_Parameters)this).StandardName; set => ((_Parameters)this).StandardName = value; }

    // Protected methods
    /// <summary>
    /// Returns the string representation of this instance.
    /// </summary>
    /// <returns>The string representation of this instance.</returns>
    public override string ToString()
    {
        // Only values that differ from their defaults are listed, so a default instance gives an
        // empty string; for example, UseCustomSecurity=false with EnsureDataIntegrity=true gives
        // "UseCustomSecurity=False, EnsureDataIntegrity=True".
        List<string> items = [];
        if (!UseCustomSecurity)
            items.Add($"{nameof(UseCustomSecurity)}={UseCustomSecurity}");
        if (AccessFromThreadToken)
            items.Add($"{nameof(AccessFromThreadToken)}={AccessFromThreadToken}");
        if (EnsureDataIntegrity)
            items.Add($"{nameof(EnsureDataIntegrity)}={EnsureDataIntegrity}");
        if (TurnOffCallSecurity)
            items.Add($"{nameof(TurnOffCallSecurity)}={TurnOffCallSecurity}");
        if (AllowImpersonateClient)
            items.Add($"{nameof(AllowImpersonateClient)}={AllowImpersonateClient}");
        // The order of items follows the checks above, not the order the properties are declared
        // in.
        return string.Join(@", ", items);
    }

    // Protected XML methods
    /// <summary>
    /// Reads the content of the XML element using the provided instance of the
    /// <see cref="XmlReader" /> class.
    /// </summary>
    /// <param name="reader">
    /// Instance of the <see cref="XmlReader" />, positioned at the outer element
    /// of this object.
    /// </param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base elements are read first because the reader moves forward only, and the writer puts
        // the base content first as well.
        base.ReadXmlElement(reader);

        // elements
        AccessFromThreadToken = reader.ReadElementContentAsBooleanWithDefault(
            "AccessFromThreadToken", XmlNs, DefaultAccessFromThreadToken);
        // Elements are read in the same fixed order the writer uses; each one falls back to its
        // default, which lets a writer leave defaults out.
        AllowImpersonateClient = reader.ReadElementContentAsBooleanWithDefault(
            "AllowImpersonateClient", XmlNs, DefaultAllowImpersonateClient);
        EnsureDataIntegrity = reader.ReadElementContentAsBooleanWithDefault(
            "EnsureDataIntegrity", XmlNs, DefaultEnsureDataIntegrity);
        TurnOffCallSecurity = reader.ReadElementContentAsBooleanWithDefault(
            "TurnOffCallSecurity", XmlNs, DefaultTurnOffCallSecurity);
        UseCustomSecurity = reader.ReadElementContentAsBooleanWithDefault(
            "UseCustomSecurity", XmlNs, DefaultUseCustomSecurity);
    }

    /// <summary>
    /// Writes the XML element using the provided instance of the <see cref="XmlWriter" />.
    /// class
    /// </summary>
    /// <param name="writer">
    /// Instance of the <see cref="XmlWriter" />, positioned at the outer element
    /// of this object.
    /// </param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // elements
        writer.WriteElementStringAsBooleanWithDefault("AccessFromThreadToken", XmlNs, AccessFromThreadToken,
            DefaultAccessFromThreadToken);
        // The order here must match ReadXmlElement exactly, since the reader looks for the
        // elements in sequence.
        writer.WriteElementStringAsBooleanWithDefault(
            "AllowImpersonateClient", XmlNs, AllowImpersonateClient, DefaultAllowImpersonateClient);
        writer.WriteElementStringAsBooleanWithDefault(
            "EnsureDataIntegrity", XmlNs, EnsureDataIntegrity, DefaultEnsureDataIntegrity);
        writer.WriteElementStringAsBooleanWithDefault(
            "TurnOffCallSecurity", XmlNs, TurnOffCallSecurity, DefaultTurnOffCallSecurity);
        writer.WriteElementStringAsBooleanWithDefault(
            "UseCustomSecurity", XmlNs, UseCustomSecurity, DefaultUseCustomSecurity);
    }

    // Private properties
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace is computed on every use, and the same value has to serve both reading and
        // writing or the element names will not match.
        get { return ObjectUtilities.DataContractStaticNamespace<ComSecurityParameters>(this); }
    }

    // Private methods
    [NotNull]
    private ComSecurityParameters DeepClone()
    {
        // Holds only bool fields, so the copy constructor alone makes a full, independent copy.
        return new ComSecurityParameters(this);
    }

    private bool Equals([NotNull] ComSecurityParameters other)
    {
        // The base comparison comes first, so state held by Parameters also decides equality
        // before the local flags are checked.
        return
            base.Equals(other) &&
            other._accessFromThreadToken == _accessFromThreadToken &&
            other._allowImpersonateClient == _allowImpersonateClient &&
            other._ensureDataIntegrity == _ensureDataIntegrity &&
            other._turnOffCallSecurity == _turnOffCallSecurity &&
            other._useCustomSecurity == _useCustomSecurity;
    }

    private void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
    {
        // The null-conditional call takes one read of the delegate, so a handler removed on
        // another thread cannot cause a null call.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    Type _ComSecurityParameters.GetType()
    {
        // The COM interface exposes GetType as its own member, so this passes the runtime type
        // through.
        return GetType();
    }
}
