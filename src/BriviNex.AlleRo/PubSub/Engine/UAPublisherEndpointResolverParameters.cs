using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <summary>
/// Contains parameters for the OPC UA publisher endpoint resolver object.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UAPublisherEndpointResolverParameters))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("992E3F65-D672-423D-AB67-FC2079EEFE90")]
[Description("Contains parameters for the OPC UA publisher endpoint resolver object.")]
[DisplayName("OPC UA Publisher Endpoint Resolver Parameters")]
[Designable]
[Serializable]
public class UAPublisherEndpointResolverParameters : PeriodicResolverParameters,
    ComTypes._UAPublisherEndpointResolverParameters
{
    /// <summary>
    /// Selects how will be the PubSub configuration (in the OPC UA server) accessed.
    /// </summary>
    [Description("Selects how will be the PubSub configuration (in the OPC UA server) accessed.")]
    [DisplayName("PubSub Configuration Access Method")]
    [DefaultValue(UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode)]
    [PropertyBehavior(IsRoundTrip = true)]
    public UAPubSubConfigurationAccessMethod PubSubConfigurationAccessMethod { get; set; } =
        UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode;

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherEndpointResolverParameters"/> class.
    /// </summary>
    public UAPublisherEndpointResolverParameters()
    {
    }

    #region Copy construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherEndpointResolverParameters"/> class.
    /// </summary>
    public UAPublisherEndpointResolverParameters(
        [NotNull] UAPublisherEndpointResolverParameters publisherEndpointResolverParameters)
        : base(Always.PassThroughNonNull(publisherEndpointResolverParameters,
            nameof(publisherEndpointResolverParameters)))
    {
        // The base copy constructor already copied the inherited resolver settings; only the
        // access method is added here, and being an enum it is copied by value.
        PubSubConfigurationAccessMethod = publisherEndpointResolverParameters.PubSubConfigurationAccessMethod;
    }

    #endregion Copy construction

    #region Serialization constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherEndpointResolverParameters"/> class.
    /// </summary>
    protected UAPublisherEndpointResolverParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The entry name must match the one written in GetObjectData; there is no fallback if the
        // entry is absent.
        PubSubConfigurationAccessMethod =
            info.GetObject<UAPubSubConfigurationAccessMethod>(
                nameof(PubSubConfigurationAccessMethod));
    }

    #endregion Serialization constructor

    #endregion Construction

    #region Properties

    /// <summary>
    /// Default value for the <see cref="UAPublisherEndpointResolverParameters"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAPublisherEndpointResolverParameters Default => new();

    #endregion Properties

    #region Operators

    /// <summary>
    /// Determines whether the left <see cref="ComTypes._UAPublisherEndpointResolverParameters"/>
    /// points to the same set of values as the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="ComTypes._UAPublisherEndpointResolverParameters"/> points
    /// to the same set of values as the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator==([CanBeNull] UAPublisherEndpointResolverParameters left,
        [CanBeNull] UAPublisherEndpointResolverParameters right)
    {
        // Delegates to the static object.Equals, so two nulls compare equal and a null and a
        // non-null compare unequal without calling the typed overload.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the left <see cref="ComTypes._UAPublisherEndpointResolverParameters"/>
    /// points to the different set of values than the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="ComTypes._UAPublisherEndpointResolverParameters"/> points
    /// to the different set of values than the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator!=([CanBeNull] UAPublisherEndpointResolverParameters left,
        [CanBeNull] UAPublisherEndpointResolverParameters right)
    {
        return !Equals(left, right);
    }

    #endregion Operators

    #region Object base overrides

    /// <summary>
    /// Determines whether this instance is equal to another specified object.
    /// </summary>
    /// <param name="obj">An object to compare to this instance.</param>
    /// <returns>A value indicating whether this instance is equal to the specified object.</returns>
    public override bool Equals([NotNullWhen(true)]object? obj)
    {
        // Version of Equals() for reference types.

        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact runtime type match is required, so derived instances never compare equal to
        // this class and equality stays symmetric.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UAPublisherEndpointResolverParameters)obj);
    }

    /// <summary>
    /// Gets the hash code for this instance.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Only the base hash is used; PubSubConfigurationAccessMethod is left out of the hash.
            // Instances that are equal still hash equally, but instances that differ only in the
            // access method collide.
            return base.GetHashCode();
        }
    }

    #endregion

    #region ICloneable implementation

    /// <summary>
    /// Returns a copy of this object.
    /// </summary>
    /// <returns>The copy.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion ICloneable implementation

    #region ISerializable implementation

    /// <summary>
    /// Gets the serialization data.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // Pairs with the serialization constructor; renaming the property changes the stored entry
        // name.
        info.AddValue(nameof(PubSubConfigurationAccessMethod), PubSubConfigurationAccessMethod);
    }

    #endregion ISerializable implementation

    #region ComTypes._UAPublisherEndpointResolverParameters implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherEndpointResolverParameters.DisplayString => ToString();

    [IgnoreDataMember]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherEndpointResolverParameters.StandardName
    {
        get => ((BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    Type ComTypes._UAPublisherEndpointResolverParameters.GetType()
    {
        return base.GetType();
    }

    #endregion ComTypes._UAPublisherEndpointResolverParameters implementation

    #region Protected function

    /// <summary>
    /// Determines whether the specified <see cref="UAPublisherEndpointResolverParameters"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UAPublisherEndpointResolverParameters"/> to compare with this instance.</param>
    /// <returns>Value indicating whether the specified <see cref="UAPublisherEndpointResolverParameters"/> is equal to this instance.</returns>
    protected bool Equals([NotNull] UAPublisherEndpointResolverParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // The enum is compared by its underlying value, after base.Equals has compared the
        // inherited resolver settings.
        return base.Equals(other)
               && PubSubConfigurationAccessMethod == other.PubSubConfigurationAccessMethod;
    }

    /// <summary>
    /// Reads data from an XML element.
    /// </summary>
    /// <param name="reader">XML reader created over appropriate parent XML fragment.</param>
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        // A missing element falls back to PreferLoadFromFileNode, the same default as the property
        // initializer and the [DefaultValue] attribute; all of these must change together.
        PubSubConfigurationAccessMethod =
            reader.ReadElementContentAsEnumWithDefault(nameof(PubSubConfigurationAccessMethod), XmlNs,
                UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
    }

    /// <summary>
    /// Writes data to an XML element.
    /// </summary>
    /// <param name="writer">XML writer positioned over appropriate parent XML element to write to.</param>
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        // The default passed here must stay the same one used by ReadXmlElement, so that a value
        // left out on write is restored on read.
        writer.WriteElementStringAsEnumWithDefault(nameof(PubSubConfigurationAccessMethod), XmlNs,
            PubSubConfigurationAccessMethod, UAPubSubConfigurationAccessMethod.PreferLoadFromFileNode);
    }

    #endregion Protected function

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion Private properties

    #region Private functions

    [NotNull]
    private UAPublisherEndpointResolverParameters DeepClone()
    {
        // The copy constructor also copies base state, so the clone equals the source.
        return new UAPublisherEndpointResolverParameters(this);
    }

    #endregion Private functions
}
