using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity;

/// <summary>
/// Configuration data for UAPubSubConnectivityCore.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Configuration data for UAPubSubConnectivityCore.")]
[Designable]
[DisplayName("OPC-UA PubSub Connectivity Configuration")]
[Instances(typeof(UAPubSubConnectivityConfiguration)), Instances("BriviNex.EasyOpcFactory.UA.Connectivity.UAPubSubConnectivityConfigurationInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAPubSubConnectivityConfiguration :
    SelectorConfiguration<EasyUASubscriberSharedParameters, EasyUASubscriberAdaptableParameters, EasyUASubscriberInstanceParameters>
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="UAPubSubConnectivityConfiguration"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
    public UAPubSubConnectivityConfiguration() :
        this(new EasyUASubscriberSharedParameters(),
            new EasyUASubscriberAdaptableParameters(),
            new EasyUASubscriberInstanceParameters())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPubSubConnectivityConfiguration"/> class, copying values from another instance.
    /// </summary>
    /// <param name="pubSubConnectivityConfiguration">The instance whose values are copied.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAPubSubConnectivityConfiguration([NotNull] UAPubSubConnectivityConfiguration pubSubConnectivityConfiguration)
        : base(Always.PassThroughNonNull(pubSubConnectivityConfiguration, "pubSubConnectivityConfiguration"))
    {
        // PubSubConfigurationAccessMethod
        PubSubConfigurationAccessMethod = pubSubConnectivityConfiguration.PubSubConfigurationAccessMethod;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPubSubConnectivityConfiguration"/> class.
    /// </summary>
    /// <param name="selectorConfiguration">The configuration from which to take the parameters.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAPubSubConnectivityConfiguration([NotNull] SelectorConfiguration<EasyUASubscriberSharedParameters, EasyUASubscriberAdaptableParameters,
        EasyUASubscriberInstanceParameters> selectorConfiguration)
            : base(Always.PassThroughNonNull(selectorConfiguration, "selectorConfiguration"))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPubSubConnectivityConfiguration"/> class. This is a constructor
    /// </summary>
    /// <param name="sharedParameters">The <see cref="EasyUASubscriberSharedParameters"/> to be used.</param>
    /// <param name="isolatedParameters">The <see cref="EasyUASubscriberAdaptableParameters"/> to be used.</param>
    /// <param name="instanceParameters">The <see cref="EasyUASubscriberInstanceParameters"/> to be used.</param>
    public UAPubSubConnectivityConfiguration([NotNull] EasyUASubscriberSharedParameters sharedParameters,
        [NotNull] EasyUASubscriberAdaptableParameters isolatedParameters, [NotNull] EasyUASubscriberInstanceParameters instanceParameters)
            : base(Always.PassThroughNonNull(sharedParameters, "sharedParameters"),
                Always.PassThroughNonNull(isolatedParameters, "isolatedParameters"),
                Always.PassThroughNonNull(instanceParameters, "instanceParameters"))
    {
    }

    // Deserialization constructor used by binary serialization. The key read here must match the
    // name written in GetObjectData, which is the property name through nameof, so renaming the
    // property changes the stored key.
    private UAPubSubConnectivityConfiguration(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // PubSubConfigurationAccessMethod
        PubSubConfigurationAccessMethod = info.GetObject<UAPubSubConfigurationAccessMethod>(nameof(PubSubConfigurationAccessMethod));
    }

    #endregion

    #region Properties
    /// <summary>
    /// Determines whether it is allowed to load the PubSub configuration from the file node in the information model,
    /// if available.
    /// </summary>
    [DefaultValue(UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode)]
    [Description("Determines whether it is allowed to load the PubSub configuration from the file node in the information model, if available.")]
    [DisplayName("PubSub Configuration Access Method")]
    [PropertyBehavior(true)]
    public UAPubSubConfigurationAccessMethod PubSubConfigurationAccessMethod { get; set; } = UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode;

    #endregion

    #region Default
    /// <summary>
    /// Gets the default object.
    /// </summary>
    /// <value>
    /// The default object.
    /// </value>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UAPubSubConnectivityConfiguration Default => new(
        new EasyUASubscriberSharedParameters(EasyUASubscriberCore.InitialSharedParameters),
        new EasyUASubscriberAdaptableParameters(EasyUASubscriberCore.InitialIsolatedParameters),
        new EasyUASubscriberInstanceParameters(EasyUASubscriberCore.InitialInstanceParameters));

    #endregion

    #region Operators

    // Value equality through object.Equals: two nulls are equal, and one null with one instance is
    // not.
    public static bool operator ==([CanBeNull] UAPubSubConnectivityConfiguration /*?*/ left, [CanBeNull] UAPubSubConnectivityConfiguration /*?*/ right)
    {
        return Equals(left, right);
    }

    // Always the exact negation of the equality operator.
    public static bool operator !=([CanBeNull] UAPubSubConnectivityConfiguration /*?*/ left, [CanBeNull] UAPubSubConnectivityConfiguration /*?*/ right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Internal miscellaneous
    /// <summary>
    /// Gets the default template <see cref="BriviNex.EasyOpc.UA.Connectivity.UAAttributePointReadParameters"/> for use in
    /// property grid controls.
    /// </summary>
    /// <value>
    /// The default template <see cref="BriviNex.EasyOpc.UA.Connectivity.UAAttributePointReadParameters"/>.
    /// </value>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static UAAttributePointReadParameters DefaultAttributeReadParametersTemplate
    {
        // A new instance is returned on each call, so a property grid that edits the template
        // never changes a shared object.
        get { return new UAAttributePointReadParameters(); }
    }

    #endregion

    #region Private miscellaneous

    // UsedImplicitly marks this as reached by reflection rather than by a direct call, so it must
    // keep its name and signature.
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region Overrides

    /// <seealso cref="object.Equals(object)"/>
    public override bool Equals(object /*?*/ obj)
    {
        // Null never equals an instance, which also keeps the operators from dereferencing a null
        // argument.
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so an instance of the base configuration type never
        // equals this class even when all its parameters match.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        // This is ok, according to FxCop documentation.
        return Equals((UAPubSubConnectivityConfiguration)obj);
    }

    /// <seealso cref="object.GetHashCode"/>
    public override int GetHashCode()
    {
        // ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
        return base.GetHashCode();
        // ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
    }

    /// <seealso cref="object.ToString"/>
    public override string ToString()
    {
        // StandardName is read once into a local. An empty name gives just "OPC UA PubSub", and a
        // name such as "X" gives "OPC UA PubSub (X)".
        var standardName = StandardName;
        return "OPC UA PubSub" + (standardName.IsEmpty() ? "" : " (" + standardName + ")");
    }

    /// <seealso cref="SelectorConfiguration{TSharedParameters, TIsolatedParameters, TInstanceParameters}.Clone"/>
    public override object /*!*/ Clone()
    {
        // Copying goes through the copy constructor, so the base parameters and the access method
        // are copied together.
        return DeepClone();
    }

    /// <seealso cref="System.Runtime.Serialization.ISerializable.GetObjectData"/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so a null info fails here, before any value is added.
        Always.RequiresNotNull(info, nameof(info));

        // Base
        base.GetObjectData(info, context);
        // PubSubConfigurationAccessMethod
        info.AddValue(nameof(PubSubConfigurationAccessMethod), PubSubConfigurationAccessMethod);
    }

    #endregion

    #region Internal methods which support XAML serialization
    // These members pass the base Reset and ShouldSerialize logic through to XAML serialization,
    // which looks them up by name on this class. Each name must keep the Reset or ShouldSerialize
    // prefix followed by the exact property name.
    internal void ResetInstanceParameters()
    {
        base.ResetInstanceParameters();
    }

    internal bool ShouldSerializeInstanceParameters()
    {
        return base.ShouldSerializeInstanceParameters();
    }

    internal void ResetIsolatedParameters()
    {
        base.ResetIsolatedParameters();
    }

    internal bool ShouldSerializeIsolatedParameters()
    {
        return base.ShouldSerializeIsolatedParameters();
    }

    internal void ResetSharedParameters()
    {
        base.ResetSharedParameters();
    }

    internal bool ShouldSerializeSharedParameters()
    {
        return base.ShouldSerializeSharedParameters();
    }
    #endregion

    #region Private methods
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs
    {
        // The namespace comes from this type's data contract, so the reader and writer use the
        // same namespace for the access method element.
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    [NotNull] /*copy*/
    private UAPubSubConnectivityConfiguration DeepClone()
    {
        // The copy constructor passes this instance to the base constructor and then copies
        // PubSubConfigurationAccessMethod, so a property added to this class must also be copied
        // there.
        return new UAPubSubConnectivityConfiguration(this);
    }

    private bool Equals([CanBeNull] UAPubSubConnectivityConfiguration /*?*/ other)
    {
        // Returning false for null lets the public operators pass two nulls through the static
        // object.Equals, which treats two nulls as equal before this is reached.
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // The base comparison covers the shared, isolated and instance parameters; only the access
        // method is compared here.
        if (!base.Equals(other))
        {
            return false;
        }
        // Any property added to this class must also be compared here and written in GetObjectData
        // and WriteXmlElement, or equality and round trips will disagree.
        if (PubSubConfigurationAccessMethod != other.PubSubConfigurationAccessMethod)
        {
            return false;
        }
        return true;
    }

    #endregion

    /// <summary>
    /// Reads the properties from within the supplied XML element.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base elements are read first so the reader is positioned at the access method
        // element; this order must match WriteXmlElement, which writes the base elements before
        // it.
        base.ReadXmlElement(reader);

        // A missing element yields PreferLoadFromFileNode, the same value the property initializer and the
        // DefaultValue attribute use, so XML written with the default omitted reads back
        // unchanged.
        PubSubConfigurationAccessMethod = reader.ReadElementContentAsEnumWithDefault<UAPubSubConfigurationAccessMethod>(
            nameof(PubSubConfigurationAccessMethod),
            XmlNs,
            UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
    }

    /// <summary>
    /// Writes the properties into the supplied XML element.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The base writes its elements first; ReadXmlElement expects them in this same order.
        base.WriteXmlElement(writer);

        // The default passed here must stay equal to the one used in ReadXmlElement and in the
        // DefaultValue attribute, or a round trip through XML would change the value.
        writer.WriteElementStringAsEnumWithDefault(nameof(PubSubConfigurationAccessMethod), XmlNs,
            PubSubConfigurationAccessMethod,
            UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
    }
}
