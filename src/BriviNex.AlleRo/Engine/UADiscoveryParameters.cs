/*
 * Holds the settings for OPC-UA server discovery: whether to check the application description,
 * the discovery timeout, parallel discovery and same-site address replacement. Every constructor
 * path sets the four values through the properties, so the timeout check runs on each of them. The
 * values move through copy construction, binary serialization (GetObjectData paired with the
 * protected constructor) and XML (WriteXmlElement paired with ReadXmlElement), and each pair must
 * agree on names and order. Equality, hashing and cloning all work on the same four values plus
 * the base state. COM clients reach the type through explicit _UADiscoveryParameters members that
 * forward to the public ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Contains parameters that influence the behavior of the component for OPC-UA discovery.
/// </summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UADiscoveryParameters))]
[Serializable]
[Guid("3234D872-0EBC-4A15-A54F-CA438898F7A3")]
[Description("Contains parameters that influence the behavior of the component for OPC-UA discovery.")]
[Designable]
[DisplayName("OPC-UA Discovery Parameters")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Instances(typeof(UADiscoveryParameters))]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.UADiscoveryParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UADiscoveryParameters : Parameters, _UADiscoveryParameters
{
    #region Default values

    /// <summary>
    /// Default value for the CheckApplicationDescription property.
    /// </summary>
    public const bool DefaultCheckApplicationDescription = false;

    /// <summary>
    /// Default value for the DiscoveryTimeout property (in milliseconds).
    /// </summary>
    public const int DefaultDiscoveryTimeout = 15000;

    /// <summary>
    /// Default value for the ParallelDiscovery property.
    /// </summary>
    public const bool DefaultParallelDiscovery = true;

    /// <summary>
    /// Default value for the ReturnSameSites property.
    /// </summary>
    public const bool DefaultReturnSameSites = true;

    #endregion

    #region Private Constant and Static Data

    /// <summary>
    /// Backing store for DiscoveryTimeout, so that the setter can validate a value before it is
    /// stored.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _discoveryTimeout;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructs a new instance of the class.
    /// </summary>
    [ThrowsNothing]
    public UADiscoveryParameters()
    {
        // Sets the four settings to their defaults. Reset is virtual, so an override in a derived
        // class also runs here.
        Reset();
    }

    /// <summary>
    /// Constructs a new instance of the class with values copied from the specified
    /// <see cref="UADiscoveryParameters"/> object.
    /// </summary>
    /// <param name="discoveryParameters">
    /// The object to take the values from.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UADiscoveryParameters([NotNull] UADiscoveryParameters discoveryParameters)
        : base(Always.PassThroughNonNull(discoveryParameters, nameof(discoveryParameters)))
    {
        Always.RequiresNotNull(discoveryParameters, nameof(discoveryParameters));

        // Starts from defaults before copying, so the object is fully set even if copying a later
        // property throws.
        Reset();

        CheckApplicationDescription = discoveryParameters.CheckApplicationDescription;
        // Goes through the validating setter, so the copy keeps the same timeout range rule as the
        // source.
        DiscoveryTimeout = discoveryParameters.DiscoveryTimeout;
        ParallelDiscovery = discoveryParameters.ParallelDiscovery;
        ReturnSameSites = discoveryParameters.ReturnSameSites;
    }

    #endregion

    #region Serialization

    /// <exclude />
    [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
    protected UADiscoveryParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Unlike the other constructors, this one does not call Reset. Each value must be present
        // in info, and SerializationInfo throws SerializationException for a missing name. The
        // names must match those written in GetObjectData.
        CheckApplicationDescription = info.GetBoolean("CheckApplicationDescription");
        // Runs the DiscoveryTimeout setter, so a stored timeout that fails validation raises
        // ArgumentOutOfRangeException during deserialization.
        DiscoveryTimeout = info.GetInt32("DiscoveryTimeout");
        ParallelDiscovery = info.GetBoolean("ParallelDiscovery");
        ReturnSameSites = info.GetBoolean("ReturnSameSites");
    }

    #endregion

    #region System.Object overrides

    /// <summary>
    /// Determines whether two object references are equal.
    /// </summary>
    /// <returns>
    /// True if the objects are considered to be equal; otherwise, false.
    /// </returns>
    /// <param name="obj">The object to compare with the current object.</param>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Compares exact runtime types, so a derived-class instance with the same values is never
        // equal to a plain instance. This keeps Equals symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        // The cast is safe because the types match. The protected overload then compares the base
        // state and the four settings.
        return Equals((UADiscoveryParameters) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Combines the base hash with each setting, multiplying by 397 between steps; overflow
        // wraps in the default unchecked context. Since * binds tighter than ^, with defaults and
        // base hash h the result is (((((h*397)^0)*397^15000)*397)^1)*397^1, because
        // bool.GetHashCode gives 1 for true and 0 for false.
        return ((((((base.GetHashCode()*397) ^ CheckApplicationDescription.GetHashCode())*397) ^ DiscoveryTimeout)*397) ^
               ParallelDiscovery.GetHashCode())*397 ^ ReturnSameSites.GetHashCode();
    }

    /// <summary>
    /// Resets the object to its original default state.
    /// </summary>
    [ThrowsNothing]
    public virtual void Reset()
    {
        // These assignments must stay in step with the Default constants, which XML reading and
        // the DefaultValue attributes rely on.
        CheckApplicationDescription = false;
        DiscoveryTimeout = DefaultDiscoveryTimeout;
        ParallelDiscovery = true;
        ReturnSameSites = true;
    }

    /// <summary>
    /// Returns a String that represents the current Object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    public override string ToString()
    {
        // Shows only DiscoveryTimeout and ParallelDiscovery. The doubled braces print literal
        // braces, so defaults give "{DiscoveryTimeout=15000, ParallelDiscovery=True}".
        return String.Format(CultureInfo.CurrentCulture, "{{DiscoveryTimeout={0}, ParallelDiscovery={1}}}",
            DiscoveryTimeout, ParallelDiscovery);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UADiscoveryParameters.DisplayString
    {
        // Gives COM clients the same text as ToString.
        get => ToString();
    }

    /// <summary>
    /// Exposes the runtime type through the COM interface, where the inherited GetType cannot be
    /// reached.
    /// </summary>
    Type _UADiscoveryParameters.GetType() => GetType();

    #endregion

    #region System.ICloneable implementation

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so a clone has the same four values and base
        // state passed on by that constructor.
        return DeepClone();
    }

    #endregion

    #region ISerializable isolated interface

    /// <exclude />
    [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base data is written first, then this class's four values under the same names the
        // serialization constructor reads.
        base.GetObjectData(info, context);

        info.AddValue("CheckApplicationDescription", CheckApplicationDescription);
        info.AddValue("DiscoveryTimeout", DiscoveryTimeout);
        info.AddValue("ParallelDiscovery", ParallelDiscovery);
        info.AddValue("ReturnSameSites", ReturnSameSites);
    }

    #endregion

    #region _Parameters explicit interface implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UADiscoveryParameters.StandardName
    {
        // Forwards to the _Parameters implementation, so both COM interfaces read and write one
        // StandardName value.
        [ThrowsNothing]
        get => ((_Parameters) this).StandardName;

        [Throws(typeof(ArgumentException))]
        set => ((_Parameters) this).StandardName = value;
    }

    #endregion


    #region Statics and operators

    /// <summary>
    /// Each access builds a fresh instance, so a caller that changes it does not affect later
    /// callers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UADiscoveryParameters Default
    {
        [ThrowsNothing]
        get => new UADiscoveryParameters();
    }

    /// <summary>
    /// Starts from the defaults set by the constructor and changes two of them, so DiscoveryTimeout
    /// stays 15000 and ParallelDiscovery stays true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UADiscoveryParameters OpcCompliance
    {
        [ThrowsNothing]
        get => new UADiscoveryParameters
        {
            CheckApplicationDescription = true,
            ReturnSameSites = false
        };
    }

    /// <summary>
    /// Static object.Equals gives true when both sides are null and false when only one is;
    /// otherwise it calls the overridden Equals.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UADiscoveryParameters left, [CanBeNull] UADiscoveryParameters right)
        => Equals(left, right);

    /// <summary>
    /// Negation of the equality operator, with the same null handling.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UADiscoveryParameters left, [CanBeNull] UADiscoveryParameters right)
        => !Equals(left, right);

    #endregion


    #region Properties

    /// <summary>
    /// Check the application description.
    /// </summary>
    [DataMember, DefaultValue(DefaultCheckApplicationDescription)]
    [Description("Check the application description.")]
    [DisplayName("Check Application Description")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing, ValidValue(false), ValidValue(true)]
    public bool CheckApplicationDescription { get; set; }

    /// <summary>
    /// A maximum time a server discovery can take.
    /// </summary>
    [DataMember, DefaultValue(DefaultDiscoveryTimeout)]
    [Description("A maximum time a server discovery can take (in milliseconds).")]
    [DisplayName("Discovery Timeout")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValues("BriviNex.BaseLibFactory.Threading.TimeoutInvalidValues, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [UnitOfMeasure("ms")]
    [ValidValues("BriviNex.BaseLibFactory.Threading.TimeoutValidValues, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValueLimits(-1, int.MaxValue)]
    public int DiscoveryTimeout
    {
        // Returns the last value that passed validation, which is 15000 after Reset.
        [ThrowsNothing]
        get => _discoveryTimeout;

        // Rejected values throw before the assignment, so the field keeps its previous value.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The range rule lives in TimeoutUtilities.IsValidTimeout; the ValueLimits attribute
            // above only describes it to designers.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _discoveryTimeout = value;
        }
    }

    /// <summary>
    /// When set to true, server discovery will be made separately for each specified endpoint scheme.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(true)]
    [Description("When set to true, server discovery will be made separately for each specified endpoint scheme.")]
    [DisplayName("Get Endpoints By Scheme")]
    [ThrowsNothing]
    public bool GetEndpointsByScheme => true;

    /// <summary>
    /// When set to true, the server discovery will be attempted on configured discovery endpoints simultaneously.
    /// </summary>
    [DataMember, DefaultValue(DefaultParallelDiscovery)]
    [Description("When set to true, the server discovery will be attempted on configured discovery endpoints simultaneously.")]
    [DisplayName("Parallel Discovery")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing, ValidValue(false), ValidValue(true)]
    public bool ParallelDiscovery { get; set; }

    /// <summary>
    /// When set to true, the network addresses in endpoint URLs returned from discovery will be replaced by
    /// that of a discovery endpoint.
    /// </summary>
    [DataMember, DefaultValue(DefaultReturnSameSites)]
    [Description("When set to true, the network addresses in endpoint URLs returned from discovery will be replaced by that of a discovery endpoint.")]
    [DisplayName("Return Same Sites")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing, ValidValue(false), ValidValue(true)]
    public bool ReturnSameSites { get; set; }

    #endregion


    #region Protected methods

    /// <summary>
    /// Compares the base state and the four settings. GetEndpointsByScheme is left out because it
    /// is a constant. A null argument throws ArgumentNullException rather than returning false,
    /// which is why the public Equals filters out null first.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UADiscoveryParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));

        return base.Equals(other) && CheckApplicationDescription == other.CheckApplicationDescription &&
               DiscoveryTimeout == other.DiscoveryTimeout && ParallelDiscovery.Equals(other.ParallelDiscovery) &&
               ReturnSameSites.Equals(other.ReturnSameSites);
    }

    #endregion


    #region Protected overridables

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // The base elements come before this class's elements, matching the order in
        // WriteXmlElement.
        base.ReadXmlElement(reader);

        // The four elements are read in the same order WriteXmlElement writes them, and the
        // Default constants are passed as fallbacks. Add, remove or reorder elements in both
        // methods together.
        CheckApplicationDescription = reader.ReadElementContentAsBooleanWithDefault(
            "CheckApplicationDescription", XmlNs, DefaultCheckApplicationDescription);
        // Assigned through the validating setter, so an out-of-range timeout in the XML throws
        // ArgumentOutOfRangeException.
        DiscoveryTimeout = reader.ReadElementContentAsIntWithDefault(
            "DiscoveryTimeout", XmlNs, DefaultDiscoveryTimeout);
        ParallelDiscovery = reader.ReadElementContentAsBooleanWithDefault(
            "ParallelDiscovery", XmlNs, DefaultParallelDiscovery);
        ReturnSameSites = reader.ReadElementContentAsBooleanWithDefault(
            "ReturnSameSites", XmlNs, DefaultReturnSameSites);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // The base content is written first, since ReadXmlElement reads the base before these four
        // elements.
        base.WriteXmlElement(writer);

        // Each call receives both the current value and its Default constant, the same constant
        // the reader uses as its fallback, which keeps a written and re-read object equal.
        writer.WriteElementStringAsBooleanWithDefault(
            "CheckApplicationDescription", XmlNs, CheckApplicationDescription, DefaultCheckApplicationDescription);
        writer.WriteElementStringAsIntWithDefault(
            "DiscoveryTimeout", XmlNs, DiscoveryTimeout, DefaultDiscoveryTimeout);
        writer.WriteElementStringAsBooleanWithDefault(
            "ParallelDiscovery", XmlNs, ParallelDiscovery, DefaultParallelDiscovery);
        writer.WriteElementStringAsBooleanWithDefault(
            "ReturnSameSites", XmlNs, ReturnSameSites, DefaultReturnSameSites);
    }

    #endregion


    #region Private methods

    [NotNull]
    [ThrowsNothing]
    private UADiscoveryParameters DeepClone()
    {
        // Relies on the copy constructor, which resets and then copies each value. A new
        // serialized property must be added there too, or clones will lose it.
        return new UADiscoveryParameters(this);
    }

    [UsedImplicitly, ThrowsNothing]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    #endregion

    /// <summary>
    /// The XML namespace is looked up on each access from this type's data contract and shared by
    /// reading and writing, so both use the same namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace<UADiscoveryParameters>(this);
    }
}
