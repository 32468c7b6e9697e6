using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.OperationModel
{
// ReSharper restore InconsistentNaming

/// <summary>
/// Provides data for the <see cref="EasyUAClient.ServerConditionChanged"/> event.
/// </summary>
[PublicAPI]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._EasyUAServerConditionChangedEventArgs))]
[Serializable]
[Guid("89C8C59F-322B-45D1-8188-12B94B8EBE4C")]
[ComVisible(true)]
[CLSCompliant(true)]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAServerConditionChangedEventArgsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable]
[Description("Provides data for the EasyUAClient.ServerConditionChanged event.")]
[DisplayName("AlleRo Server Condition Changed Event Arguments")]
public sealed class EasyUAServerConditionChangedEventArgs : ConnectedConditionChangedEventArgs,
    ComTypes._EasyUAServerConditionChangedEventArgs
{
    #region Private Fields

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UACommunicationProfile _communicationProfile;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAEndpointDescriptor _endpointDescriptor;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Default constructor.
    /// </summary>
    public EasyUAServerConditionChangedEventArgs()
        : this(new ConnectedConditionChangedEventArgs(), DefaultEndpointDescriptor, DefaultCommunicationProfile)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="connectedConditionChangedEventArgs"><see cref="ConnectedConditionChangedEventArgs"/> object to initialize with.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="communicationProfile">OPC UA communication profile.</param>
    public EasyUAServerConditionChangedEventArgs(
        [NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UACommunicationProfile communicationProfile)
        : base (Always.PassThroughNonNull(connectedConditionChangedEventArgs, nameof(connectedConditionChangedEventArgs)))
    {
        // Both checks run before any field is set, so a null argument throws and no instance is
        // produced.
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        Always.RequiresNotNull(communicationProfile, nameof(communicationProfile));

        _endpointDescriptor = endpointDescriptor;
        _communicationProfile = communicationProfile;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="eventArgs">Event arguments to copy from.</param>
    public EasyUAServerConditionChangedEventArgs([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        // Builds new descriptor and profile objects from the source's values, so a later change to
        // the copy's members does not reach the source through a shared reference.
        _endpointDescriptor = new UAEndpointDescriptor(eventArgs.EndpointDescriptor);
        _communicationProfile = new UACommunicationProfile(eventArgs.CommunicationProfile);
    }

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    private EasyUAServerConditionChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
        : base(
            Check.PassThroughNonNull(info, nameof(info)),
            context)
    {
        // These keys must match the names written in GetObjectData, or deserialization will not
        // find the stored values.
        _communicationProfile = info.GetObjectNotNull<UACommunicationProfile>(nameof(CommunicationProfile));
        _endpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>(nameof(EndpointDescriptor));
    }

    /// <summary>
    /// Indicates whether two operands are equal.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns><b>true</b> if the two operands are equal, <b>false</b> otherwise.</returns>
    public static bool operator ==([CanBeNull] EasyUAServerConditionChangedEventArgs left,
        [CanBeNull] EasyUAServerConditionChangedEventArgs right)
    {
        // The static object.Equals treats two nulls as equal and one null as unequal before
        // calling the instance Equals, so neither operand needs a null check here.
        return Equals(left, right);
    }

    /// <summary>
    /// Indicates whether two operands are not equal.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns><b>true</b> if the two operands are not equal, <b>false</b> if they are equal.</returns>
    public static bool operator !=([CanBeNull] EasyUAServerConditionChangedEventArgs left,
        [CanBeNull] EasyUAServerConditionChangedEventArgs right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a default value assigned to the <see cref="CommunicationProfile"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UACommunicationProfile DefaultCommunicationProfile => new();

    /// <summary>
    /// Gets a default value assigned to the <see cref="EndpointDescriptor"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEndpointDescriptor DefaultEndpointDescriptor => new();

    /// <summary>
    /// OPC UA communication profile.
    /// </summary>
    [PropertyBehavior(true)]
    [DisplayName("Communication Profile")]
    [Description("The OPC UA communication profile used by the connection.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UACommunicationProfile CommunicationProfile
    {
        [ThrowsNothing]
        get => _communicationProfile;
        // Null is rejected with ArgumentNullException, which keeps the field non-null for Equals,
        // ToString and serialization.
        [Throws(typeof(ArgumentNullException))]
        set => _communicationProfile =
            Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    [PropertyBehavior(true)]
    [Category("Object")]
    [DisplayName("Endpoint Descriptor")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [ValidValues(typeof(UAEndpointDescriptor))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UAEndpointDescriptor EndpointDescriptor
    {
        get => _endpointDescriptor;
        set
        {
            // Same null rule as the profile setter. The field is assigned only after the check
            // passes.
            Always.RequiresNotNull(value, nameof(value));

            _endpointDescriptor = value;
        }
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><b>true</b> if the specified object is equal to the current object, <b>false</b> otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact same runtime type, so an instance of this class never equals a plain
        // base-class instance, whichever side the call starts from.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EasyUAServerConditionChangedEventArgs)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // Combines the base hash with the endpoint hash only; the profile is left out. Objects
        // equal under Equals still hash alike because they share base state and endpoint.
        // Multiplication binds tighter than XOR, so a base hash of 2 and an endpoint hash of 5
        // give 2 * 397 = 794, then 794 ^ 5 = 799.
        return base.GetHashCode() * 397 ^ EndpointDescriptor.GetHashCode();
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    [Pure]
    public override string ToString()
    {
        // Gives a result like "<url> - [<profile>]" followed by the base text. Both properties are
        // dereferenced, which relies on them never being null.
        return $"\"{EndpointDescriptor.UrlString} - [{CommunicationProfile}]\" {base.ToString()}";
    }
    #endregion

    #region Implementation of ICloneable

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Returns a new instance built by the copy constructor, so Clone and the COM Clone behave
        // the same.
        return DeepClone();
    }

    #endregion

    #region Implementation of ISerializable

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base state is written first, into the same info object, so base keys and these keys
        // must not clash.
        base.GetObjectData(info, context);

        // The keys are the property names, which the deserialization constructor reads back.
        // Renaming a property changes the stored key.
        info.AddValue(nameof(CommunicationProfile), CommunicationProfile);
        info.AddValue(nameof(EndpointDescriptor), EndpointDescriptor);
    }

    #endregion

    #region Implementation of ComTypes._EasyUAServerConditionChangedEventArgs

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyUAServerConditionChangedEventArgs.DisplayString => ToString();

    object ComTypes._EasyUAServerConditionChangedEventArgs.Clone()
    {
        return DeepClone();
    }

    // Note: We need to hide this method explicitly, since we need to return more specialized type.
    // This allows us to "override" the GetType() method for COM clients.
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "False positive?")]
    Type ComTypes._EasyUAServerConditionChangedEventArgs.GetType()
    {
        // Returns the runtime type of this object, which COM clients see in place of the inherited
        // member.
        return base.GetType();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Reads XML from a reader.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // When the element is absent, the value already held is kept.
        CommunicationProfile = reader.DeserializeWithDefault(nameof(CommunicationProfile),
            XmlNs, CommunicationProfile);
        // When the element is absent, the endpoint falls back to a new default descriptor rather
        // than the current value.
        EndpointDescriptor = reader.DeserializeWithDefault(nameof(EndpointDescriptor),
            XmlNs, DefaultEndpointDescriptor);
    }

    /// <summary>
    /// Writes XML to a writer.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        writer.SerializeWithDefault(nameof(CommunicationProfile), XmlNs,
            CommunicationProfile, DefaultCommunicationProfile);
        // The default is passed along with the value, so output can depend on whether the endpoint
        // matches a fresh default.
        writer.SerializeWithDefault(nameof(EndpointDescriptor), XmlNs,
            EndpointDescriptor, DefaultEndpointDescriptor);
    }

    #endregion

    #region Private and Internal Properties

    /// <summary>
    /// The namespace comes from this type's data contract, so reading and writing use the same
    /// namespace for both elements.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    #region Private and Internal Methods

    [NotNull]
    private EasyUAServerConditionChangedEventArgs DeepClone()
    {
        return new EasyUAServerConditionChangedEventArgs(this);
    }

    private bool Equals([NotNull] EasyUAServerConditionChangedEventArgs other)
    {
        // All three parts must match: the base state, the profile and the endpoint. Each
        // comparison goes through the == operator of its component type.
        return base.Equals(other)
            && CommunicationProfile == other.CommunicationProfile
            && EndpointDescriptor == other.EndpointDescriptor;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private Methods used by the XAML designer

    // ReSharper disable UnusedMember.Local

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by other tools")]
    private void ResetCommunicationProfile()
    {
        // Assigns a new default instance, so a reset never shares one object with another
        // instance.
        CommunicationProfile = DefaultCommunicationProfile;
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by other tools.")]
    private bool ShouldSerializeCommunicationProfile()
    {
        // Returns false when the profile equals a newly built default, so designer output skips an
        // unchanged profile.
        return CommunicationProfile != DefaultCommunicationProfile;
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by other tools")]
    private void ResetEndpointDescriptor()
    {
        // Assigns a new default descriptor through the setter, so the non-null rule still applies.
        EndpointDescriptor = DefaultEndpointDescriptor;
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by other tools.")]
    private bool ShouldSerializeEndpointDescriptor()
    {
        // Same rule for the endpoint: it is serialized only when it differs from a fresh default
        // descriptor.
        return EndpointDescriptor != DefaultEndpointDescriptor;
    }

    // ReSharper restore UnusedMember.Local

    #endregion
}

}
