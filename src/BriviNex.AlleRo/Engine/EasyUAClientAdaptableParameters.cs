using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Adaptable parameters for isolated or non-isolated OPC-UA client objects.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._EasyUAClientAdaptableParameters))]
[ComVisible(true)]
[DisplayName("AlleRo Client Adaptable Parameters")]
[Description("Adaptable parameters for isolated or non-isolated OPC-UA client objects.")]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyUAClientAdaptableParameters), ExceptMemberNames = new[] { nameof(Interoperability) })]
[Guid("8BF0C2BC-4A7B-401E-9A3F-4D09F4000A43")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class EasyUAClientAdaptableParameters :
    UAClientAdaptableParameters,
    ComTypes._EasyUAClientAdaptableParameters
{
    /// <summary>
    /// The default instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Browsable(false)]
    [NotNull]
    public static EasyUAClientAdaptableParameters Default
    {
        // Returns the Interoperability preset, so each read yields a fresh instance that callers
        // may change without affecting later reads of Default.
        [ThrowsNothing]
        get => Interoperability;
    }

    /// <summary>
    /// The instance that has the characteristics of an easily interoperable object, such as a COM server.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientAdaptableParameters Interoperability
    {
        // A new instance is built on every get, so the preset cannot be altered through a shared
        // reference; comparing two reads with == uses value equality, not identity.
        [ThrowsNothing]
        get => new EasyUAClientAdaptableParameters();
    }

    /// <summary>
    /// The instance that complies with OPC standard.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientAdaptableParameters OpcCompliance
    {
        // Only discovery, session, subscription and monitored-item settings are swapped for their
        // OpcCompliance presets; host parameters keep the values the parameterless constructor
        // gives them.
        [ThrowsNothing]
        get => new EasyUAClientAdaptableParameters
        {
            DiscoveryParameters = UADiscoveryParameters.OpcCompliance,
            SessionParameters = UASmartClientSessionParameters.OpcCompliance,
            SubscriptionParameters = UAClientSubscriptionParameters.OpcCompliance,
            MonitoredItemParameters = UAClientMonitoredItemParameters.OpcCompliance
        };
    }

    /// <summary>
    /// The instance that is useful for testing in open and closed environment.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAClientAdaptableParameters TestingInsecure
    {
        // Built exactly like Interoperability, so the two presets compare equal under Equals.
        [ThrowsNothing]
        get => new EasyUAClientAdaptableParameters();
    }

    /// <summary>
    /// Overloaded. Internal. Initializes a new instance of the class.
    /// </summary>
    [ThrowsNothing]
    public EasyUAClientAdaptableParameters()
    {
    }

    /// <summary>
    /// Overloaded. Initializes a new instance of the class.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAClientAdaptableParameters(
        [NotNull] UADiscoveryParameters discoveryParameters,
        [NotNull] UAHostParameters hostParameters,
        [NotNull] UASmartClientSessionParameters sessionParameters,
        [NotNull] UAClientSubscriptionParameters subscriptionParameters,
        [NotNull] UAClientMonitoredItemParameters monitoredItemParameters
    ) :
        base(
            Always.PassThroughNonNull(discoveryParameters, nameof(discoveryParameters)),
            Always.PassThroughNonNull(hostParameters, nameof(hostParameters)),
            Always.PassThroughNonNull(sessionParameters, nameof(sessionParameters)),
            Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)),
            Always.PassThroughNonNull(monitoredItemParameters, nameof(monitoredItemParameters))
        )
    {
    }

    /// <summary>
    /// Copy constructor. Initializes a new instance of the class.
    /// </summary>
    /// <param name="adaptableParameters">The object to take the settings from.</param>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAClientAdaptableParameters([NotNull] EasyUAClientAdaptableParameters adaptableParameters)
        : base(Always.PassThroughNonNull(adaptableParameters, nameof(adaptableParameters)))
    {
        // Do nothing else
    }

    /// <summary>
    /// Overloaded. Initializes a new instance at deserialization.
    /// </summary>
    EasyUAClientAdaptableParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Do nothing else
    }

    /// <summary>
    /// Compares two <see cref="EasyUAClientAdaptableParameters" /> instances for equality.
    /// </summary>
    /// <returns>True if the instances are equal. False if the classes are different or not equal.</returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] EasyUAClientAdaptableParameters other)
    {
        // A null argument is never equal, even though the base comparison is not reached.
        if (other == null)
            return false;

        // This class adds no state of its own, so equality rests entirely on the inherited
        // parameter groups.
        return base.Equals(other);
    }

    /// <summary>
    /// Clones the object.
    /// </summary>
    /// <returns>The cloned object.</returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so the copy is the exact sealed type and not
        // the base type.
        return DeepClone();
    }

    /// <summary>
    /// ISerializable implementation. Adds the class's serializable members to the supplied SerializationInfo instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(
        SerializationInfo info,
        StreamingContext context)
    {
        // Checked here so a null info fails with ArgumentNullException before the base writes
        // anything.
        Always.RequiresNotNull(info, nameof(info));
        // No members are added at this level, which matches the deserialization constructor
        // reading nothing beyond the base.
        base.GetObjectData(info, context);
    }

    /// <summary>
    /// Resets the properties to their default values.
    /// </summary>
    [ThrowsNothing]
    public void Reset()
    {
        // Delegates fully to the base; there are no fields here to restore.
        base.Reset();
    }

    /// <summary>
    /// Returns a string that represents this object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyUAClientAdaptableParameters.DisplayString
    {
        // The COM display string is the same text as ToString.
        get => ToString();
    }

    /// <summary>
    /// Gets or sets the standard name of the current instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._EasyUAClientAdaptableParameters.StandardName
    {
        // The explicit interface cast reaches the base implementation of StandardName rather than
        // recursing into this member.
        get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    /// <summary>
    /// Gets the type of the current instance.
    /// </summary>
    Type ComTypes._EasyUAClientAdaptableParameters.GetType()
    {
        // Calls base.GetType so the explicit COM member does not call itself, and returns the
        // runtime type.
        return base.GetType();
    }

    /// <summary>
    /// Reads an XML element including its content, which is assumed to have been started.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Every XML element belongs to the base parameter groups; nothing further is read here.
        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// Writes an XML element, which has been started and which is assumed to be ended by the caller.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Writes only the base content; the caller ends the element.
        base.WriteXmlElement(writer);
    }

    /// <summary>
    /// Clones this object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private EasyUAClientAdaptableParameters DeepClone()
    {
        // The copy constructor does the copying, so the clone's depth is whatever the base copy
        // gives the parameter groups.
        return new EasyUAClientAdaptableParameters(this);
    }

    /// <summary>
    /// Overloaded. Determines whether the specified object is equal to this object.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals([CanBeNull] object obj)
    {
        // A null argument is never equal.
        if (obj == null)
            return false;
        // The same reference is equal without comparing members.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact runtime type match is required, so an instance of a different type with
        // identical settings is not equal.
        var objectType = obj.GetType();
        if (objectType != GetType())
            return false;

        // The cast cannot fail because the type was matched exactly above.
        return Equals((EasyUAClientAdaptableParameters) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Matches Equals, which also relies only on the base, so equal instances hash alike.
        return base.GetHashCode();
    }

    /// <summary>
    /// Overloaded. Determines whether the specified <see cref="EasyUAClientAdaptableParameters" />
    /// is equal to the current instance.
    /// </summary>
    /// <param name="left">The <see cref="EasyUAClientAdaptableParameters" /> to compare with the current instance.</param>
    /// <param name="right">The <see cref="EasyUAClientAdaptableParameters" /> to compare with the current instance.</param>
    /// <returns></returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] EasyUAClientAdaptableParameters left,
        [CanBeNull] EasyUAClientAdaptableParameters right)
    {
        // Goes through the static object.Equals, so two nulls are equal and one null alone is not,
        // and the overridden Equals then does the comparison.
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded. Determines whether the specified <see cref="EasyUAClientAdaptableParameters" />
    /// is not equal to the current instance.
    /// </summary>
    /// <param name="left">The <see cref="EasyUAClientAdaptableParameters" /> to compare with the current instance.</param>
    /// <param name="right">The <see cref="EasyUAClientAdaptableParameters" /> to compare with the current instance.</param>
    /// <returns></returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] EasyUAClientAdaptableParameters left,
        [CanBeNull] EasyUAClientAdaptableParameters right)
    {
        // The exact negation of ==, with the same null handling.
        return !Equals(left, right);
    }
}
