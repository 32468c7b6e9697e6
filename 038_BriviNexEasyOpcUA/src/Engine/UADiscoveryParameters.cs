using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using System.ComponentModel;
using System.Drawing.Design;

namespace BriviNex.EasyOpc.UA.Engine
{
    #region Class UADiscoveryParameters

    /// <summary>
    /// Represents a structure with parameters that influence the behavior of the component for OPC-UA discovery.
    /// </summary>
    [Description("Contains parameters that influence the behavior of the component for OPC-UA discovery.")]
    [Designable]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADiscoveryParameters))]
    [ComVisible(true)]
    [Guid("3234D872-0EBC-4A15-A54F-CA438898F7A3")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UADiscoveryParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Instances(typeof(UADiscoveryParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UADiscoveryParameters : Parameters, _UADiscoveryParameters
    {
        #region Public Constants

        /// <summary>
        /// Default value of the <see cref="CheckApplicationDescription"/> property.
        /// </summary>
        public const bool DefaultCheckApplicationDescription = false;

        /// <summary>
        /// Default value of the <see cref="DiscoveryTimeout"/> property.
        /// </summary>
        /// <remarks>
        /// Corresponds to 15 seconds.
        /// </remarks>
        public const int DefaultDiscoveryTimeout = 15000;

        /// <summary>
        /// Default value of the <see cref="ParallelDiscovery"/> property.
        /// </summary>
        public const bool DefaultParallelDiscovery = true;

        /// <summary>
        /// Default value of the <see cref="ReturnSameSites"/> property.
        /// </summary>
        public const bool DefaultReturnSameSites = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UADiscoveryParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADiscoveryParameters() : base()
        {
            // Reset is virtual, so an override in a derived class runs here before that class's
            // own constructor body has run.
            Reset();
        }

        /// <summary>
        /// Initializes a new, deep copy instance of the <see cref="UADiscoveryParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADiscoveryParameters([NotNull] UADiscoveryParameters discoveryParameters)
            : base(discoveryParameters)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(discoveryParameters, "discoveryParameters");

            // The base constructor copies the base part. All four properties of this class are
            // assigned from the source, so every field is set without calling Reset first. A
            // property added later must also be copied here, or copies will silently keep the
            // type's zero value.
            CheckApplicationDescription = discoveryParameters.CheckApplicationDescription;
            DiscoveryTimeout = discoveryParameters.DiscoveryTimeout;
            ParallelDiscovery = discoveryParameters.ParallelDiscovery;
            ReturnSameSites = discoveryParameters.ReturnSameSites;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UADiscoveryParameters"/> class.
        /// </summary>
        /// <param name="info"> A <see cref="SerializationInfo"/> object containing the information to deserialize
        /// the instance. </param>
        /// <param name="context"> A <see cref="StreamingContext"/> object containing the source and destination
        /// of the serialized stream associated with the instance. </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        protected UADiscoveryParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base state is restored by the base constructor. These four properties are read
            // from the stream under the keys used in GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            CheckApplicationDescription = info.GetBoolean("CheckApplicationDescription");
            DiscoveryTimeout = info.GetInt32("DiscoveryTimeout");
            ParallelDiscovery = info.GetBoolean("ParallelDiscovery");
            ReturnSameSites = info.GetBoolean("ReturnSameSites");
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets an instance of the <see cref="UADiscoveryParameters"/> class containing the default parameters.
        /// </summary>
        [NotNull]
        public static UADiscoveryParameters Default
        {
            // A new instance is built on each read, so callers may change the result without
            // affecting anyone else's defaults.
            get
            {
                ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();
                return new UADiscoveryParameters();
            }
        }

        /// <summary>
        /// Gets an instance of the <see cref="UADiscoveryParameters"/> class containing parameters
        /// tailored to comply with OPC specifications.
        /// </summary>
        [NotNull]
        public static UADiscoveryParameters OpcCompliance
        {
            // A fresh instance on each read, like Default. The values are given literally rather
            // than from the Default constants, so changing a constant does not change this
            // profile. At present the two profiles hold the same values.
            get
            {
                ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();
                return new UADiscoveryParameters
                {
                    CheckApplicationDescription = false,
                    DiscoveryTimeout = 15000,
                    ParallelDiscovery = true,
                    ReturnSameSites = false
                };
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] UADiscoveryParameters left, [CanBeNull] UADiscoveryParameters right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals below, so these operators never throw
            // on null.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns>True if the instances are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] UADiscoveryParameters left, [CanBeNull] UADiscoveryParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Gets or sets a value indicating whether to check the application description.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [Description("Check the application description.")]
        [DisplayName("Check Application Description")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckApplicationDescription { get; set; }

        /// <summary>
        /// Gets or sets the discovery timeout.
        /// </summary>
        [DataMember]
        [DefaultValue(15000)]
        [Description("A maximum time a server discovery can take (in milliseconds).")]
        [DisplayName("Discovery Timeout")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValues("BriviNex.BaseLibFactory.Threading.TimeoutInvalidValues, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.Threading.TimeoutValidValues, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public int DiscoveryTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the discovery will be attempted in parallel on configured discovery
        /// endpoints.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        [Description("When set to true, the server discovery will be attempted on configured discovery endpoints simultaneously.")]
        [DisplayName("Parallel Discovery")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ParallelDiscovery { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether discovery should return the same network sites.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [Description("When set to true, the network addresses in endpoint URLs returned from discovery will be replaced by that of a discovery endpoint.")]
        [DisplayName("Return Same Sites")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool ReturnSameSites { get; set; }

        #endregion

        #region Overridable Methods
        #region Reset methods

        /// <summary>
        /// Resets all the fields to default values.
        /// </summary>
        public virtual void Reset()
        {
            // The constructor calls this, so the Default constants are what a new instance starts
            // with. The same constants are used as fallbacks when reading XML.
            CheckApplicationDescription = DefaultCheckApplicationDescription;
            DiscoveryTimeout = DefaultDiscoveryTimeout;
            ParallelDiscovery = DefaultParallelDiscovery;
            ReturnSameSites = DefaultReturnSameSites;
        }

        #endregion
        #endregion


        #region Object Overrides

        /// <summary>
        /// Compares the object with a specified object.
        /// </summary>
        /// <param name="obj">An object to compare to the current instance.</param>
        /// <returns>True in case that the specified object is equal to the current instance;
        /// otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, so the protected overload below is only reached with
            // a non-null instance.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly. A derived instance is never equal to a base
            // instance even if all four values agree, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UADiscoveryParameters)obj);
        }

        /// <summary>
        /// Returns a hash code.
        /// </summary>
        /// <returns> A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // Overflow is expected while mixing and must wrap instead of throwing. With the
            // defaults (false, 15000, true, false) the steps give 0, then 15000, then 5955001,
            // then 2364135397. That last value wraps to -1930831899, and XOR with 0 leaves it
            // unchanged.
            unchecked
            {
                int result = 0;
                // Multiplying by 397 before each XOR makes the result depend on field order, so
                // swapping the values of two bool fields changes the hash. The fields hashed here
                // must be the same ones compared in Equals, so that equal instances always hash
                // alike.
                result = (result * 397) ^ CheckApplicationDescription.GetHashCode();
                result = (result * 397) ^ DiscoveryTimeout;
                result = (result * 397) ^ ParallelDiscovery.GetHashCode();
                result = (result * 397) ^ ReturnSameSites.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns a string that represents the current instance.
        /// </summary>
        /// <returns> A string that represents the current instance.</returns>
        [NotNull]
        public override string ToString()
        {
            // Doubled braces produce literal braces around the list. The current culture formats
            // the numbers, so the output can differ between machines. Only two of the four
            // properties appear in the text.
            return string.Format(CultureInfo.CurrentCulture, "{{DiscoveryTimeout={0}, ParallelDiscovery={1}}}",
                DiscoveryTimeout, ParallelDiscovery);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns> A new object that is a copy of this instance. </returns>
        public override object Clone()
        {
            // The clone goes through the copy constructor, so the clone and the original share no
            // mutable state. They compare equal until one of them changes.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the instance.
        /// </summary>
        /// <param name="info"> A <see cref="SerializationInfo"/> object containing the information required
        /// to serialize the instance.</param>
        /// <param name="context"> A <see cref="StreamingContext"/> object containing the source and destination
        /// of the serialized stream associated with the instance. </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Contracts
            NoContract.RequiresNotNull(info, "info");

            // Method body
            base.GetObjectData(info, context);
            // The names used here are the keys in the binary stream. Renaming one breaks reading
            // of data that was already saved under the old name.
            info.AddValue("CheckApplicationDescription", CheckApplicationDescription);
            info.AddValue("DiscoveryTimeout", DiscoveryTimeout);
            info.AddValue("ParallelDiscovery", ParallelDiscovery);
            info.AddValue("ReturnSameSites", ReturnSameSites);
        }

        #endregion

        #region _UADiscoveryParameters Members

        /// <summary>
        /// For COM clients this property gives the same text as ToString.
        /// </summary>
        string _UADiscoveryParameters.DisplayString
        {
            get { return ToString(); }
        }

        string _UADiscoveryParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This goes through the base _Parameters interface, so the COM-visible name and
                // the base class share a single stored value.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Gets the specified <see cref="Type"/> of the current instance.
        /// </summary>
        /// <returns> Type instance. </returns>
        Type _UADiscoveryParameters.GetType()
        {
            // base.GetType gives the runtime type of the instance, so a derived class is reported
            // as itself and not as this class.
            return base.GetType();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other"> Another instance to compare to. </param>
        /// <returns>
        /// True if <paramref name="other"/> and this instance are the same type and represent
        /// the same value; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UADiscoveryParameters other)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(other, "other");

            // The comparison uses the same four properties as GetHashCode. A property added later
            // must be added to both, or equal instances could end up with different hash codes.
            bool result =
                CheckApplicationDescription.Equals(other.CheckApplicationDescription) &&
                DiscoveryTimeout.Equals(other.DiscoveryTimeout) &&
                ParallelDiscovery.Equals(other.ParallelDiscovery) &&
                ReturnSameSites.Equals(other.ReturnSameSites);
            return result;
        }

        /// <summary>
        /// Reads XML element when deserializing.
        /// </summary>
        /// <param name="reader"> <see cref="XmlReader"/> from which to read the Xml element. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first because XmlReader moves forward only. The element
            // order here must match the order in WriteXmlElement, and a missing element falls back
            // to its Default constant.
            base.ReadXmlElement(reader);
            CheckApplicationDescription = reader.ReadElementContentAsBooleanWithDefault("CheckApplicationDescription", XmlNs, DefaultCheckApplicationDescription);
            DiscoveryTimeout = reader.ReadElementContentAsIntWithDefault("DiscoveryTimeout", XmlNs, DefaultDiscoveryTimeout);
            ParallelDiscovery = reader.ReadElementContentAsBooleanWithDefault("ParallelDiscovery", XmlNs, DefaultParallelDiscovery);
            ReturnSameSites = reader.ReadElementContentAsBooleanWithDefault("ReturnSameSites", XmlNs, DefaultReturnSameSites);
        }

        /// <summary>
        /// Writes XML element when serializing.
        /// </summary>
        /// <param name="writer"> <see cref="XmlWriter"/> to which to write the Xml element. </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements are written first, then the four values in the same order that
            // ReadXmlElement expects. Each value is passed together with its default.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("CheckApplicationDescription", XmlNs, CheckApplicationDescription, DefaultCheckApplicationDescription);
            writer.WriteElementStringAsIntWithDefault("DiscoveryTimeout", XmlNs, DiscoveryTimeout, DefaultDiscoveryTimeout);
            writer.WriteElementStringAsBooleanWithDefault("ParallelDiscovery", XmlNs, ParallelDiscovery, DefaultParallelDiscovery);
            writer.WriteElementStringAsBooleanWithDefault("ReturnSameSites", XmlNs, ReturnSameSites, DefaultReturnSameSites);
        }

        #endregion

        #region Private Instance Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // All elements are read and written in this namespace. If it changes, XML that was
                // saved before will no longer match the expected element names.
                return AlleRoUtilities.GetXmlNamespace();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a new instance that is a deep copy of this object.
        /// </summary>
        /// <returns>New deep copy.</returns>
        [NotNull]
        private UADiscoveryParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();
            // All copying goes through the copy constructor, so the result has the exact type
            // UADiscoveryParameters even when this instance is of a derived type.
            return new UADiscoveryParameters(this);
        }

        #endregion

        #region Contract invariants

        /// <summary>
        /// Invariant assertions.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Under Code Contracts this check runs after public members, so DiscoveryTimeout must
            // always satisfy TimeoutUtilities.IsValidTimeout. The default of 15000 ms is assumed
            // to pass that check.
            System.Diagnostics.Contracts.Contract.Invariant(TimeoutUtilities.IsValidTimeout(DiscoveryTimeout));
        }

        #endregion
    }

    #endregion
}
