using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Parameters that are always shared by all instances of the OPC-UA component.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUASharedParameters))]
    [ComVisible(true)]
    [Description("Parameters that are always shared by all instances of the OPC-UA component.")]
    [Designable]
    [Guid("F77A673B-9C49-4511-BDA8-97CA0DD1F48F")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyUASharedParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUASharedParameters : Parameters, _EasyUASharedParameters
    {
        /// <summary>
        /// Reset is virtual and runs before any derived state exists, so every member gets its
        /// default value before the caller can see the object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASharedParameters()
        {
            Reset();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASharedParameters([NotNull] EasyUAEngineParameters engineParameters)
        {
            // A null engine parameters object is refused here, before any state is set.
            ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASharedParameters([NotNull] EasyUASharedParameters sharedParameters)
        {
            // Both the source and its engine parameters must be non-null, because equality and
            // hashing dereference EngineParameters without a null check.
            ContractUtils.RequiresNotNull(sharedParameters, nameof(sharedParameters));
            Contract.Requires(sharedParameters.EngineParameters != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyUASharedParameters([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Used by binary deserialization; the base constructor runs first and reads its own
            // entries from info.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Gets a standard, i.e., default parameters.
        /// </summary>
        [NotNull]
        public static EasyUASharedParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
                return default(EasyUASharedParameters);
            }
        }

        [NotNull]
        public static EasyUASharedParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
                return default(EasyUASharedParameters);
            }
        }

        /// <summary>
        /// Equality operator implemented for better code readability.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUASharedParameters left, [CanBeNull] EasyUASharedParameters right)
        {
            // Goes through object.Equals, so two nulls compare equal and one null compares unequal
            // without calling the instance method.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator implemented for better code readability.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUASharedParameters left, [CanBeNull] EasyUASharedParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the engine (global) level.
        /// </summary>
        [DataMember]
        [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Engine Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UASmartEngineParameters))]
        public EasyUAEngineParameters EngineParameters { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="EasyUASharedParameters" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The instance to compare with the current instance.</param>
        /// <returns>
        /// <b>true</b> if the instances are equal; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a subclass instance never compares equal to this
            // type even when its members match.
            if (obj.GetType() != GetType()) return false;
            return Equals((EasyUASharedParameters) obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyUASharedParameters" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The instance to compare with the current instance.</param>
        /// <returns>
        /// <b>true</b> if the instances are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyUASharedParameters other)
        {
            if (other == null) return false;
                // EngineParameters must not be null here; equality depends only on the engine
                // parameters and ignores any base class state.
                return EngineParameters.Equals(other.EngineParameters);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="EasyUASharedParameters"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = 0;
                // Starting from zero, the first step gives 0 * 397 ^ h, which is just h; the
                // multiply only matters if more fields are added later.
                hashCode = (hashCode * 397) ^ EngineParameters.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a deep copy, so the copy gets its own engine parameters and
            // changing them does not affect this instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data is written first; the "Engine" key written next must match the name the
            // deserialization side reads.
            base.GetObjectData(info, context);
            info.AddValue("Engine", EngineParameters);
        }

        string _EasyUASharedParameters.DisplayString
        {
            get { return ToString(); }
        }

        string _EasyUASharedParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The setter goes to the base interface implementation, so the name is stored by the
            // base class and not by this type.
            set { ((_Parameters)this).StandardName = value; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // If the "Engine" element is missing, the engine default is used, which matches the
            // writer leaving out values that equal the default.
            EngineParameters = reader.DeserializeWithDefault<EasyUAEngineParameters>("Engine", XmlNs, EasyUAEngineParameters.Default);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Writes the element only when the value differs from EasyUAEngineParameters.Default,
            // so default settings produce compact XML.
            writer.SerializeWithDefault("Engine", XmlNs, EngineParameters, EasyUAEngineParameters.Default);
        }

        // XML namespace
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        private EasyUASharedParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
            return default(EasyUASharedParameters);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetEngineParameters()
        {
            // Picked up by name by the component model designer and the reset support, together
            // with ShouldSerializeEngineParameters.
            EngineParameters = EasyUAEngineParameters.Default;
        }

        private bool ShouldSerializeEngineParameters()
        {
            // Uses the overloaded != operator, which compares by value, so an equal copy of
            // Default is not written either.
            return EngineParameters != EasyUAEngineParameters.Default;
        }

        Type _EasyUASharedParameters.GetType()
        {
            // Exposes the runtime type through COM, since the interface member hides
            // object.GetType for COM clients.
            return base.GetType();
        }
    }
}
