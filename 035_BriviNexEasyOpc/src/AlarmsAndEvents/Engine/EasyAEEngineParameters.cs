using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances
    /// of the OPC Alarms&amp;Events client class, including their inheritors.
    /// </summary>
    /// <seealso cref="EasyEngineParameters"/>
    [Serializable]
    [System.CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEEngineParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("89829C81-6CEA-4D98-A9DF-7AB8E0D723CA")]
    [ComVisible(true)]
    [Designable]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEEngineParameters))]
    [MembersFrom(typeof(_EasyEngineParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAEEngineParameters : EasyEngineParameters, _EasyAEEngineParameters, ICloneable
    {
        #region Constants

        /// <summary>
        /// Default value for the <see cref="P:ClientLruSize"/> property.
        /// </summary>
        public const int DefaultClientLruSize = 200;

        /// <summary>
        /// Default value for the <see cref="P:MaxClientAge"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        public const int DefaultMaxClientAge = 5*1000; // five seconds

        #endregion

        #region Creation and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        // All values not specified explicitly use the constant default values.
        public EasyAEEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">
        /// Object to copy.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(engineParameters)
        {
            // The base copy constructor has already run by this point; this check records the
            // non-null requirement on the argument.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">
        /// Object to copy.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEEngineParameters([NotNull] EasyAEEngineParameters engineParameters)
            : this((EasyEngineParameters) engineParameters)
        {
            // The cast in the chained call selects the base-typed overload. Without it, overload
            // resolution would pick this same constructor.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
            _clientLruSize = engineParameters._clientLruSize;
            _maxClientAge = engineParameters._maxClientAge;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAEEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor reads the inherited state from info before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Predefined instances

        /// <summary>
        /// Returns default parameters.
        /// </summary>
        [NotNull]
        public static EasyAEEngineParameters Default
        {
            // A new instance on every read, so a caller that changes the returned object does not
            // change what later reads of Default return.
            get { return new EasyAEEngineParameters(); }
        }

        #endregion

        #region Operator overloads

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="engineParameters1">
        /// The first object to compare.
        /// </param>
        /// <param name="engineParameters2">
        /// The second object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if objects are equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEEngineParameters engineParameters1,
            [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            if (ReferenceEquals(engineParameters1, engineParameters2)) // both nulls or same references
                return true;
            // From here on at most one side is null.
            if (ReferenceEquals(engineParameters1, null))
                return false;
            if (ReferenceEquals(engineParameters2, null))
                return false;
            // This binds to the protected typed overload, which compares values without the
            // exact-type test that Equals(object) makes.
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="engineParameters1">
        /// The first object to compare.
        /// </param>
        /// <param name="engineParameters2">
        /// The second object to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if objects are not equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEEngineParameters engineParameters1,
            [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            // Defined through ==, so the two operators always give opposite answers.
            return !(engineParameters1 == engineParameters2);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the client maximum age.
        /// Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultMaxClientAge)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [Description("Maximum client age. Number of milliseconds.")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof (ArgumentException))]
        [InvalidValue(-4444, typeof (ArgumentException))]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        [PropertyBehavior(true)]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                // Assigning the current value returns early, so no change notification is raised.
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                // Raised only after the field holds the new value, so handlers that read the
                // property see it.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the client LRU (least recently used) cache size,
        /// i.e. the maximum number of OPC servers the client object can be connected to at a same time.
        /// </summary>
        [DataMember, DefaultValue(DefaultClientLruSize)]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof (ArgumentOutOfRangeException))]
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        public int ClientLruSize
        {
            get { return _clientLruSize; }
            set
            {
                // ObjectInvariant requires at least 1, and the attributes list 0 and negatives as
                // invalid.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", value, "The client LRU size must be at least 1.");
                if (value == _clientLruSize)
                    return;
                _clientLruSize = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Copies all parameters to the specified object.
        /// </summary>
        /// <param name="target">
        /// Target object.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEEngineParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        /// <summary>
        /// Polymorphic test for equality.
        /// </summary>
        /// <param name="obj">
        /// Object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects are equal; <b>false</b> otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Exact runtime type match. A derived instance never equals a base instance with the
            // same values, so the result is the same whichever side is the receiver.
            if (GetType() != obj.GetType())
                return false;
            return Equals((EasyAEEngineParameters) obj);
        }

        /// <summary>
        /// Hash code.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return base.GetHashCode()
                   ^ ClientLruSize.GetHashCode()
                   ^ MaxClientAge.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Goes through the private typed Clone, which uses the copy constructor.
        /// </summary>
        object ICloneable.Clone()
        {
            // call a different, strictly-typed version
            return (EasyAEEngineParameters) Clone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Serializes the object data.
        /// </summary>
        /// <param name="info">
        /// Serialization info.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Explicit _EasyAEEngineParameters interface implementation

        /// <summary>
        /// COM callers get the ToString text through this property.
        /// </summary>
        string _EasyAEEngineParameters.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        string _EasyAEEngineParameters.StandardName
        {
            get
            {
                // Forwards to the _Parameters implementation, so both interfaces read and write
                // one stored name.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Compares this object with another object for value equality.
        /// </summary>
        /// <param name="engineParameters">
        /// The object to compare this object with.
        /// </param>
        /// <returns>
        /// <b>true</b> if the object parameter is considered to be equal to this instance,
        /// <b>false</b> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyAEEngineParameters engineParameters)
        {
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

            // Inherited parameters are compared first. GetHashCode combines these same two values,
            // so equal objects hash alike.
            return base.Equals(engineParameters)
                   && (ClientLruSize == engineParameters.ClientLruSize)
                   && (MaxClientAge == engineParameters.MaxClientAge);
        }

        #endregion

        #region Reading and writing XML

        /// <summary>
        /// Reads the content of the specified XML element.
        /// </summary>
        /// <param name="reader">
        /// XML reader positioned at the element (usually the start tag).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Element order follows WriteXmlElement: base elements first, then ClientLruSize, then
            // MaxClientAge.
            base.ReadXmlElement(reader);
            // Values pass through the property setters, so reading raises change notifications for
            // any value that differs.
            ClientLruSize = reader.ReadElementContentAsIntWithDefault("ClientLruSize", XmlNs, DefaultClientLruSize);
            MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs, DefaultMaxClientAge);
        }

        /// <summary>
        /// Writes all instance parameter to the specified XML element.
        /// </summary>
        /// <param name="writer">
        /// A stream to write to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // The default constants used here are the same ones used when reading. Keep the two
            // sides paired.
            writer.WriteElementStringAsIntWithDefault("ClientLruSize", XmlNs, ClientLruSize, DefaultClientLruSize);
            writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge, DefaultMaxClientAge);
        }

        #endregion

        #region Helper properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                // This is the default data-contract namespace for this CLR namespace, matching the
                // [DataMember] names. It is built from typeof rather than GetType(), so derived
                // classes write under the same namespace.
                return "http://schemas.datacontract.org/2004/07/" + typeof(EasyAEEngineParameters).Namespace;
            }
        }

        #endregion

        #region Rest

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>
        /// Cloned object.
        /// </returns>
        [NotNull]
        private EasyAEEngineParameters Clone()
        {
            // The copy is made through the copy constructor chain, so base parameters are copied
            // as well.
            return new EasyAEEngineParameters(this);
        }

        /// <summary>
        /// Invariant definition.
        /// </summary>
        // ReSharper disable UnusedMember.Local

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Allows no fewer than one cached server connection. The attributes show 0 and
            // negatives as rejected.
            Contract.Invariant(_clientLruSize >= 1);
            // Negative ages other than -1 fail this check according to the ValidValue/InvalidValue
            // attributes. For example, -1 and Int32.MaxValue pass and -4444 fails.
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxClientAge));
        }

        // ReSharper restore UnusedMember.Local
        #endregion

        Type _EasyAEEngineParameters.GetType()
        {
            // base.GetType() returns the runtime type. This member exposes it to COM through the
            // interface.
            return base.GetType();
        }

        /// <summary>
        /// Field initializers run in every constructor, including the deserialization one, so the
        /// invariants hold before any constructor body.
        /// </summary>
        private int _clientLruSize = DefaultClientLruSize;

        private int _maxClientAge = DefaultMaxClientAge;
    }
}
