using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;


namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the smart client level.
    /// </summary>
    [Serializable]
    [Description("Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Instances(typeof(UASmartEngineParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UASmartEngineParametersInstances, BriviNex.EasyOpcFactory")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UASmartEngineParameters))]
    [Guid("5631FC51-ECD0-408A-B48B-BC3D34EAC4E3")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [MembersFrom(typeof(_UAClientEngineParameters))]
    // ReSharper disable once InheritdocConsiderUsage
    public class UASmartEngineParameters: UAClientEngineParameters, _UASmartEngineParameters
    {
        /// <summary>
        /// Default value of the <see cref="GarbageCollectionPeriod"/> property.
        /// </summary>
        public const int DefaultGarbageCollectionPeriod = 2 * 1000;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <seealso cref="Default"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartEngineParameters()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientEngineParameters">Original parameters.</param>
        public UASmartEngineParameters([NotNull] UAClientEngineParameters clientEngineParameters)
            : base(clientEngineParameters)
        {
            // The base constructor runs before this check, so a null argument reaches the base
            // class first; the check here only documents and enforces the precondition for this
            // overload.
            ContractUtils.RequiresNotNull(clientEngineParameters, "clientEngineParameters");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smartEngineParameters">Original parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartEngineParameters([NotNull] UASmartEngineParameters smartEngineParameters)
            : this((UAClientEngineParameters)smartEngineParameters)
        {
            // The cast selects the base-parameters overload, so a copy goes through the same path
            // as construction from plain client engine parameters; GarbageCollectionPeriod is
            // copied separately below.
            ContractUtils.RequiresNotNull(smartEngineParameters, "smartEngineParameters");
            GarbageCollectionPeriod = smartEngineParameters.GarbageCollectionPeriod;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The object that needs to be populated with serialization data.</param>
        /// <param name="context">Contains the source and destination of the serialized stream associated with the component.</param>
        /// <exception cref="System.ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UASmartEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base members are restored by the base constructor; GarbageCollectionPeriod
            // is restored from the stream here.
            ContractUtils.RequiresNotNull(info, "info");
            GarbageCollectionPeriod = info.GetInt32("GarbageCollectionPeriod");
        }


        /// <summary>
        /// The default parameters.
        /// </summary>
        [NotNull]
        public static UASmartEngineParameters Default
        {
            get
            {
                // A new instance is returned on every access, so callers may modify the result
                // without affecting later reads of Default.
                ContractUtils.EnsuresNotNullResult<UASmartEngineParameters>();
                return new UASmartEngineParameters();
            }
        }


        /// <summary>
        /// Compares for equality.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <c>True</c> if left is equal to right, otherwise <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] UASmartEngineParameters left, [CanBeNull]UASmartEngineParameters right)
        {
            // Equals(object, object) handles null on either side and then calls the virtual
            // Equals, so two null operands compare equal and one null operand compares unequal.
            return Equals(left, right);
        }


        /// <summary>
        /// Compares for inequality.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <c>True</c> if left is not equal to right, otherwise <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull]UASmartEngineParameters left, [CanBeNull]UASmartEngineParameters right)
        {
            return !Equals(left, right);
        }


        // ---------------------------------------------------------------------


        /// <summary>
        /// How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultGarbageCollectionPeriod)]
        [Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
        [DisplayName("Garbage Collection Period")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign", typeof(UITypeEditor))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(1)]
        [ValidValue(DefaultGarbageCollectionPeriod)]
        [ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int GarbageCollectionPeriod { get; set; } = DefaultGarbageCollectionPeriod;


        /// <summary>
        /// Determines whether the specified object is equal to this instance. Used by the operating system.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The order matters: null first, then identity, then exact runtime type, so the cast
            // below never fails and a derived instance never equals a base instance.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type comparison keeps equality symmetric across the class hierarchy, which
            // an "is" test would not.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UASmartEngineParameters)obj);
        }


        /// <summary>
        /// Serves as a hash function for this instance. Used by the operating system.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Overflow in the multiplication is expected and must wrap rather than throw, for
            // example when the base hash is near Int32.MaxValue.
            unchecked
            {
                Int32 result = base.GetHashCode();
                // With a base hash of 1 and the default period, the result is (1 * 397) ^ 2000 =
                // 1949.
                result = (result * 397) ^ GarbageCollectionPeriod;
                return result;
            }
        }


        /// <summary>
        /// Resets this instance to its default parameters.
        /// </summary>
        public override void Reset()
        {
            // The base is reset first so that its defaults are in place before this class applies
            // its own.
            base.Reset();
            GarbageCollectionPeriod = DefaultGarbageCollectionPeriod;
        }


        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }


        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The object that needs to be populated with serialization data. Must not be <c>null</c>.</param>
        /// <param name="context">Contains the source and destination of the serialized stream associated with the component.</param>
        /// <exception cref="System.ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call must come before AddValue so the base members are written first under
            // their own names; "GarbageCollectionPeriod" must stay unchanged to remain readable by
            // the XML and binary readers.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("GarbageCollectionPeriod", GarbageCollectionPeriod);
        }


        string _UASmartEngineParameters.DisplayString
        {
            // This exposes ToString to COM clients through the default interface, which cannot
            // reach the inherited member directly.
            get { return ToString(); }
        }


        string _UASmartEngineParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This forwards to the inherited _Parameters implementation so both COM interfaces
                // share one stored name.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }


        //----------------------------------------------------------------------


        /// <summary>
        /// Determines whether this instance is equal to the specified instance.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the parameters are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UASmartEngineParameters other)
        {
            // Callers reach this only with a non-null instance of the same runtime type, because
            // the object overload filters first.
            ContractUtils.RequiresNotNull(other, "other");

            return
                base.Equals(other) &&
                GarbageCollectionPeriod == other.GarbageCollectionPeriod;
        }


        /// <summary>
        /// Reads parameters specific to this class from an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/>.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element falls back to the default, so older XML without this element still
            // loads; the reads must stay in the same order as the writes in WriteXmlElement.
            GarbageCollectionPeriod = reader.ReadElementContentAsIntWithDefault("GarbageCollectionPeriod", XmlNs, DefaultGarbageCollectionPeriod);
        }


        /// <summary>
        /// Writes the parameters specific to this class into an XML element represented by an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/>.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default value is passed so the writer can treat it specially, and it must match
            // the default used when reading.
            writer.WriteElementStringAsIntWithDefault("GarbageCollectionPeriod", XmlNs, GarbageCollectionPeriod, DefaultGarbageCollectionPeriod);
        }


        /// <summary>
        /// The XML namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return Namespaces.AlleRo;
            }
        }


        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        [NotNull]
        private UASmartEngineParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UASmartEngineParameters>();
            // The copy constructor is used, so the copy has the same runtime type only when it is
            // called on this exact class.
            return new UASmartEngineParameters(this);
        }


        /// <summary>
        /// Explicit conversion to System.Type.
        /// </summary>
        Type _UASmartEngineParameters.GetType()
        {
            return GetType();
        }
    }
}
