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
    /// Contains parameters that influence the behavior of the component on the smart session level.
    /// </summary>
    [Serializable]
    [Description("Contains parameters that influence the behavior of the component on the smart session level.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Instances(typeof(UASmartSessionParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UASmartSessionParametersInstances, BriviNex.EasyOpcFactory")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UASmartSessionParameters))]
    [Guid("C1B2536E-266B-49F2-81F4-7FB0613BAD2E")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // ReSharper disable once InheritdocConsiderUsage
    public class UASmartSessionParameters : UAEnhancedSessionParameters, _UASmartSessionParameters
    {
        /// <summary>
        /// Default value of the <see cref="HoldPeriod"/> property.
        /// </summary>
        public const int DefaultHoldPeriod = 5 * 1000;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <seealso cref="Default"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartSessionParameters()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="enhancedSessionParameters">Original parameters.</param>
        public UASmartSessionParameters([NotNull] UAEnhancedSessionParameters enhancedSessionParameters)
            : base(enhancedSessionParameters)
        {
            // The base constructor runs before this check, so a null argument reaches the base
            // class first.
            ContractUtils.RequiresNotNull(enhancedSessionParameters, "enhancedSessionParameters");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smartSessionParameters">Original parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASmartSessionParameters([NotNull] UASmartSessionParameters smartSessionParameters)
            : this((UAEnhancedSessionParameters)smartSessionParameters)
        {
            // The cast selects the enhanced-parameters overload; HoldPeriod is copied
            // explicitly below.
            ContractUtils.RequiresNotNull(smartSessionParameters, "smartSessionParameters");
            HoldPeriod = smartSessionParameters.HoldPeriod;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">The object that needs to be populated with serialization data.</param>
        /// <param name="context">Contains the source and destination of the serialized stream associated with the component.</param>
        /// <exception cref="System.ArgumentNullException"><c>info</c> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UASmartSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base members are restored by the base constructor; HoldPeriod is restored
            // from the stream here.
            ContractUtils.RequiresNotNull(info, "info");
            HoldPeriod = info.GetInt32("HoldPeriod");
        }


        /// <summary>
        /// The default parameters.
        /// </summary>
        [NotNull]
        public static UASmartSessionParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
                // A new instance is returned on every access, so callers may modify it freely.
                return new UASmartSessionParameters();
            }
        }


        /// <summary>
        /// Parameters conforming to recommendations as specified by the OPC Foundation.
        /// </summary>
        [NotNull]
        public static UASmartSessionParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
                // This is a fresh instance that differs from Default only in HoldPeriod, which is
                // 60000 ms instead of 5000.
                return new UASmartSessionParameters
                {
                    HoldPeriod = 60 * 1000,
                };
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
        public static bool operator ==([CanBeNull] UASmartSessionParameters left, [CanBeNull]UASmartSessionParameters right)
        {
            // Equals(object, object) makes two nulls equal and one null unequal before the virtual
            // Equals is called.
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
        public static bool operator !=([CanBeNull]UASmartSessionParameters left, [CanBeNull]UASmartSessionParameters right)
        {
            return !Equals(left, right);
        }


        // ---------------------------------------------------------------------


        /// <summary>
        /// After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.
        /// </summary>
        [DefaultValue(DefaultHoldPeriod)]
        [Description("After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.")]
        [DisplayName("Hold Period")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign", typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int HoldPeriod { get; set; } = DefaultHoldPeriod;


        /// <summary>
        /// Determines whether the specified object is equal to this instance. Used by the operating system.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is checked first, then identity, then exact runtime type, so the cast below is
            // always valid.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UASmartSessionParameters)obj);
        }


        /// <summary>
        /// Serves as a hash function for this instance. Used by the operating system.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Overflow must wrap rather than throw.
            unchecked
            {
                Int32 result = base.GetHashCode();
                // With a base hash of 1 and the default hold, the result is (1 * 397) ^ 5000.
                result = (result * 397) ^ HoldPeriod;
                return result;
            }
        }


        /// <summary>
        /// Resets this instance to its default parameters.
        /// </summary>
        public override void Reset()
        {
            // The base is reset first, then the hold period is restored to 5000.
            base.Reset();
            HoldPeriod = DefaultHoldPeriod;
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
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // The key "HoldPeriod" must stay stable for existing serialized data to remain
            // readable.
            info.AddValue("HoldPeriod", HoldPeriod);
        }


        string _UASmartSessionParameters.DisplayString
        {
            // This exposes ToString to COM clients through the default interface.
            get { return ToString(); }
        }


        string _UASmartSessionParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This forwards to the inherited _Parameters implementation so both interfaces
                // share one name.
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
        protected bool Equals([NotNull] UASmartSessionParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return
                base.Equals(other) &&
                HoldPeriod == other.HoldPeriod;
        }


        /// <summary>
        /// Reads parameters specific to this class from an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/>.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element yields 5000, so XML without it still loads; the reads must stay in
            // the same order as the writes.
            HoldPeriod = reader.ReadElementContentAsIntWithDefault("HoldPeriod", XmlNs, DefaultHoldPeriod);
        }


        /// <summary>
        /// Writes the parameters specific to this class into an XML element represented by an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/>.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default passed here must match the one used in ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("HoldPeriod", XmlNs, HoldPeriod, DefaultHoldPeriod);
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
        private UASmartSessionParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UASmartSessionParameters>();
            // The copy constructor also carries HoldPeriod.
            return new UASmartSessionParameters(this);
        }


        /// <summary>
        /// Explicit conversion to System.Type.
        /// </summary>
        Type _UASmartSessionParameters.GetType()
        {
            return GetType();
        }
    }
}
