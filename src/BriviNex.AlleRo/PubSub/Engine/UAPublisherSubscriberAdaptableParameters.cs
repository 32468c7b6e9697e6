using BriviNex.BaseLib;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <summary>
/// Values that differentiate the OPC-UA subscribers.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UAPublisherSubscriberAdaptableParameters))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("9B8C3689-164F-4FC1-8551-E986C18F9116")]
[Description("Values that differentiate the OPC-UA subscribers.")]
[DisplayName("OPC UA Publisher/Subscriber Adaptable Parameters")]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.PubSub.Engine.UAPublisherSubscriberAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAPublisherSubscriberAdaptableParameters))]
[Serializable]
public class UAPublisherSubscriberAdaptableParameters : Parameters, ComTypes._UAPublisherSubscriberAdaptableParameters
{
    /// <summary>
    /// Parameters of managed security groups used to retrieve security keys.
    /// </summary>
    [Description("Parameters of managed security groups used to retrieve security keys.")]
    [DisplayName("Managed Security Group Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(IsRoundTrip = true)]
    public ManagedSecurityGroupParameters ManagedSecurityGroupParameters
    {
        get => _managedSecurityGroupParameters;
        // Null is rejected with ArgumentNullException, which keeps the field non-null for
        // GetHashCode and the copy constructor.
        set => _managedSecurityGroupParameters = Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// The default value for the <see cref="UAPublisherSubscriberAdaptableParameters"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAPublisherSubscriberAdaptableParameters Default => new();


    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherSubscriberAdaptableParameters"/> class.
    /// </summary>
    public UAPublisherSubscriberAdaptableParameters()
    {
    }

    #region Copy construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherSubscriberAdaptableParameters"/> class.
    /// </summary>
    public UAPublisherSubscriberAdaptableParameters(
        [NotNull] UAPublisherSubscriberAdaptableParameters publisherSubscriberAdaptableParameters)
        : base(Always.PassThroughNonNull(publisherSubscriberAdaptableParameters,
            nameof(publisherSubscriberAdaptableParameters)))
    {
        // The nested parameters are cloned rather than shared, so changing the copy's security
        // group settings never affects the source.
        _managedSecurityGroupParameters = publisherSubscriberAdaptableParameters.ManagedSecurityGroupParameters
            .TypedClone();
    }

    #endregion Copy construction

    #region Serialization constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherSubscriberAdaptableParameters"/> class.
    /// </summary>
    protected UAPublisherSubscriberAdaptableParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The GetObjectNotNull call keeps the non-null invariant when loading binary-serialized
        // data.
        _managedSecurityGroupParameters =
            info.GetObjectNotNull<ManagedSecurityGroupParameters>(nameof(ManagedSecurityGroupParameters));
    }

    #endregion Serialization constructor

    #endregion Construction

    #region Operators

    /// <summary>
    /// Determines whether the left <see cref="UAPublisherSubscriberAdaptableParameters"/> points to the same
    /// set of values as the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="UAPublisherSubscriberAdaptableParameters"/> points to the same
    /// set of values as the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator==([CanBeNull] UAPublisherSubscriberAdaptableParameters left,
        [CanBeNull] UAPublisherSubscriberAdaptableParameters right)
    {
        // Delegates to object.Equals, which handles nulls and then calls the virtual Equals.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the left <see cref="UAPublisherSubscriberAdaptableParameters"/> points to the different
    /// set of values than the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="UAPublisherSubscriberAdaptableParameters"/> points to the different
    /// set of values than the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator!=([CanBeNull] UAPublisherSubscriberAdaptableParameters left,
        [CanBeNull] UAPublisherSubscriberAdaptableParameters right)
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

        // An exact runtime type match is required, so derived instances never equal this class.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UAPublisherSubscriberAdaptableParameters)obj);
    }

    /// <summary>
    /// Gets the hash code for this instance.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // Multiplying by 397 before combining mixes the base hash with the nested parameters'
            // hash, and the unchecked block lets overflow wrap instead of throwing. This relies on
            // ManagedSecurityGroupParameters hashing by value, consistent with the == comparison
            // in Equals.
            result = (result * 397) ^ _managedSecurityGroupParameters.GetHashCode();
            return result;
        }
    }

    #endregion

    /// <summary>
    /// Resets all parameters to their default values.
    /// </summary>
    public void Reset()
    {
        // Resets only the security group parameters; inherited base state is left as it is.
        ResetManagedSecurityGroupParameters();
    }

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
        // The field is written directly; it is never null, so the constructor's non-null read
        // succeeds.
        info.AddValue(nameof(ManagedSecurityGroupParameters), _managedSecurityGroupParameters);
    }

    #endregion ISerializable implementation

    #region ComTypes._UAPublisherSubscriberAdaptableParameters implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherSubscriberAdaptableParameters.DisplayString => ToString();

    [IgnoreDataMember]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherSubscriberAdaptableParameters.StandardName
    {
        get => ((BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    Type ComTypes._UAPublisherSubscriberAdaptableParameters.GetType()
    {
        return base.GetType();
    }

    #endregion ComTypes._UAPublisherSubscriberAdaptableParameters implementation

    #region Protected function

    /// <summary>
    /// Determines whether the specified <see cref="UAPublisherSubscriberAdaptableParameters"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UAPublisherSubscriberAdaptableParameters"/> to compare with this instance.</param>
    /// <returns>Value indicating whether the specified <see cref="UAPublisherSubscriberAdaptableParameters"/> is equal to this instance.</returns>
    protected bool Equals([NotNull] UAPublisherSubscriberAdaptableParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Compares the nested parameters with ManagedSecurityGroupParameters' == operator, so
        // equality depends on how that type defines it.
        return base.Equals(other)
               && ManagedSecurityGroupParameters == other.ManagedSecurityGroupParameters;
    }

    /// <summary>
    /// Reads data from an XML element.
    /// </summary>
    /// <param name="reader">XML reader created over appropriate parent XML fragment.</param>
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);

        // A missing element yields ManagedSecurityGroupParameters.Default. The assignment goes
        // through the setter, so a null result throws.
        ManagedSecurityGroupParameters = reader.DeserializeWithDefault(
            nameof(ManagedSecurityGroupParameters),
            XmlNs, ManagedSecurityGroupParameters.Default);
    }

    /// <summary>
    /// Writes data to an XML element.
    /// </summary>
    /// <param name="writer">XML writer positioned over appropriate parent XML element to write to.</param>
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);

        // The default passed here must match the one in ReadXmlElement.
        writer.SerializeWithDefault(
            nameof(ManagedSecurityGroupParameters),
            XmlNs, ManagedSecurityGroupParameters, ManagedSecurityGroupParameters.Default);
    }

    #endregion Protected function

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion Private properties

    #region Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ManagedSecurityGroupParameters _managedSecurityGroupParameters = new();

    #endregion Fields

    [NotNull]
    private UAPublisherSubscriberAdaptableParameters DeepClone()
    {
        return new UAPublisherSubscriberAdaptableParameters(this);
    }

    #region Private functions

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void ResetManagedSecurityGroupParameters() // Intentionally non-static
    {
        // Assigns whatever ManagedSecurityGroupParameters.Default returns; if that property builds
        // a new instance on each access, this instance does not share state with others.
        ManagedSecurityGroupParameters = ManagedSecurityGroupParameters.Default;
    }

    private bool ShouldSerializeManagedSecurityGroupParameters() // Intentionally non-static
    {
        // Designer serialization writes the property only when it differs from the default,
        // measured with ManagedSecurityGroupParameters' != operator. The method is found by
        // reflection from its name.
        return ManagedSecurityGroupParameters != ManagedSecurityGroupParameters.Default;
    }

    #endregion Private functions
}
