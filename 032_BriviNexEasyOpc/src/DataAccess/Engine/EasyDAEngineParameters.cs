using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    #region Class
    // ReSharper disable EventExceptionNotDocumented
    // ReSharper disable MemberCanBePrivate.Global
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AF0219F3-663C-4163-BAB9-07ECEC3BC17D")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyDAEngineParameters))]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAEngineParameters))]
    [MembersFrom(typeof(_EasyEngineParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class EasyDAEngineParameters: EasyEngineParameters, _EasyDAEngineParameters
    {
        #region Constants

        /// <summary>
        /// These constants are used by the field initializers, the DefaultValue attributes and both
        /// XML methods. Changing one changes the default in all of those places at once. The ages
        /// are in milliseconds.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        public const int DefaultMaxClientAge = 5000;
        public const int DefaultMaxTopicAge = 1000;
        public const int DefaultClientLruSize = 200;
        public const int DefaultTopicLruSize = 100000;
        #endregion

        #region Private state

        /// <summary>
        /// Instance field initializers run before the base constructor. Every constructor therefore
        /// starts from the Default* values before any base copying or deserialization happens.
        /// </summary>
        private int _maxClientAge = EasyDAEngineParameters.DefaultMaxClientAge;
        private int _maxTopicAge = EasyDAEngineParameters.DefaultMaxTopicAge;
        private int _clientLruSize = EasyDAEngineParameters.DefaultClientLruSize;
        private int _topicLruSize = EasyDAEngineParameters.DefaultTopicLruSize;
        #endregion

        #region Constructors and finalizers

        /// <summary>
        /// Initializes a new instance of the object.
        /// </summary>
        // ReSharper disable once EmptyConstructor
        public EasyDAEngineParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the object.
        /// </summary>
        /// <param name="engineParameters">Source object to be copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(engineParameters)
        {
            // This check runs only after base(engineParameters) has already received the argument.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }

        /// <summary>
        /// Initializes a new instance of the object.
        /// </summary>
        /// <param name="engineParameters">Source object to be copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
            : this((EasyEngineParameters) engineParameters)
        {
            // The cast picks the EasyEngineParameters overload. Without it, this constructor would
            // call itself.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }

        /// <summary>
        /// Initializes a new instance of the object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        // ReSharper disable once UnusedParameter.Local
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Public non-virtual members

        #region Structural

        /// <summary>
        /// Default value.
        /// </summary>
        [NotNull]
        public static EasyDAEngineParameters Default
        {
            // ReSharper disable once EmptyGetter
            // ReSharper disable once ExceptionNotDocumented
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();
                return default(EasyDAEngineParameters);
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Checks whether two structures represent the same value.
        /// </summary>
        /// <param name="engineParameters1">Operator parameter.</param>
        /// <param name="engineParameters2">Operator parameter.</param>
        /// <returns>
        /// True if the values of operands are equal; false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator ==([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                {return true;}

            // If one is null, but not both, return false.
            if (((object)engineParameters1 == null) || ((object)engineParameters2 == null))
                {return false;}

            // Return true if the fields match:
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Checks whether two structures represent a different value.
        /// </summary>
        /// <param name="engineParameters1">Operator parameter.</param>
        /// <param name="engineParameters2">Operator parameter.</param>
        /// <returns>
        /// True if the values of operands differ; false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator !=([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // Defined through ==, so null handling and field comparison stay in one place.
            return !(engineParameters1 == engineParameters2);
        }

        #endregion

        #region Methods

        #region Externals

        /// <summary>
        /// Copies the properties of this object to the <paramref name="target"/>.
        /// </summary>
        /// <param name="target">Target of the copying.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAEngineParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion

        #region Comparisons

        /// <summary>
        /// Checks whether the other structure has the same value; overridden to be strongly typed.
        /// </summary>
        /// <param name="other">Value to compare with.</param>
        /// <returns>True if equal, false if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool Equals([CanBeNull] EasyDAEngineParameters other)
        {
            // Are the other and this equal?
            if ((object)other == null)
                {return false;}
            // Base fields are compared first, so two instances with equal DA fields but different
            // base parameters are still unequal.
            return
                (base.Equals(other)) &&
                (other.ClientLruSize == ClientLruSize) &&
                (other.MaxClientAge == MaxClientAge) &&
                (other.MaxTopicAge == MaxTopicAge) &&
                (other.TopicLruSize == TopicLruSize) &&
                true;
        }

        /// <summary>
        /// The exact type comparison rejects any object that is not precisely
        /// EasyDAEngineParameters before the cast below. The class is sealed, so this matches an
        /// "is" check.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If the instances reference null, return false.
            if ((obj == null) || (GetType() != obj.GetType()))
                {return false;}
            // Try treating it as our own type:
            return Equals((EasyDAEngineParameters) obj);
        }

        public override int GetHashCode()
        {
            // Combines the base hash with the hash of each field that Equals compares, so
            // instances that are equal always hash the same. If a field is added to Equals, add it
            // here too.
            int hashCode = base.GetHashCode();

            // Int32.GetHashCode returns the value itself, and XOR cancels equal terms. For
            // example, ClientLruSize = 7 and MaxClientAge = 7 give 7 ^ 7 = 0, so those two fields
            // contribute nothing. This only affects how well the hash spreads, not whether it is
            // correct.
            hashCode ^= ClientLruSize.GetHashCode();
            hashCode ^= MaxClientAge.GetHashCode();
            hashCode ^= MaxTopicAge.GetHashCode();
            hashCode ^= TopicLruSize.GetHashCode();

            return hashCode;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Clone returns the result of DeepClone and is typed as object to satisfy the base
        /// override.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0"), SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Validate parameters.
            ContractUtils.RequiresNotNull(info, "info");
        }
        #endregion

        #region Xml methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Call the base (important!).
            base.ReadXmlElement(reader);

            // The reader consumes these elements in sequence, so this order must match the order
            // used in WriteXmlElement. Each call supplies the same Default* constant that the
            // writer is given.
            ClientLruSize = reader.ReadElementContentAsIntWithDefault("ClientLruSize", XmlNs, DefaultClientLruSize);
            MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs, DefaultMaxClientAge);
            MaxTopicAge = reader.ReadElementContentAsIntWithDefault("MaxTopicAge", XmlNs, DefaultMaxTopicAge);
            TopicLruSize = reader.ReadElementContentAsIntWithDefault("TopicLruSize", XmlNs, DefaultTopicLruSize);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Call the base (important!).
            base.WriteXmlElement(writer);

            // The order here must match the order in ReadXmlElement. The base writes its own
            // elements first, and the base reader expects them first as well.
            writer.WriteElementStringAsIntWithDefault("ClientLruSize", XmlNs, ClientLruSize, DefaultClientLruSize);
            writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge, DefaultMaxClientAge);
            writer.WriteElementStringAsIntWithDefault("MaxTopicAge", XmlNs, MaxTopicAge, DefaultMaxTopicAge);
            writer.WriteElementStringAsIntWithDefault("TopicLruSize", XmlNs, TopicLruSize, DefaultTopicLruSize);
        }
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        /// <seealso cref="EasyDAEngineParameters.MaxClientAge"/>
        [DataMember]
        [DefaultValue(DefaultMaxClientAge)]
        [Description("Maximum client age. Number of milliseconds.")]
        [DisplayName("Maximum Client Age")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(-1), ValidValue(0), ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(2147483647)]
        [InvalidValue(-2147483648, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                // Assigning an unchanged value returns early, so PropertyChanged is raised only on
                // a real change.
                if (!TimeoutUtilities.IsValidTimeout(value))
                    throw new ArgumentException("The value must be a valid timeout.", "value");
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                OnPropertyChanged("MaxClientAge");
            }
        }

        /// <summary>
        /// Maximum topic age. Number of milliseconds.
        /// </summary>
        /// <seealso cref="EasyDAEngineParameters.MaxTopicAge"/>
        [DataMember]
        [DefaultValue(DefaultMaxTopicAge)]
        [Description("Maximum topic age. Number of milliseconds.")]
        [DisplayName("Maximum Topic Age")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(-1), ValidValue(0), ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(2147483647)]
        [InvalidValue(-2147483648, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        public int MaxTopicAge
        {
            get { return _maxTopicAge; }
            set
            {
                // Same early return as MaxClientAge: no notification when the value is unchanged.
                if (!TimeoutUtilities.IsValidTimeout(value))
                    throw new ArgumentException("The value must be a valid timeout.", "value");
                if (value == _maxTopicAge)
                    return;
                _maxTopicAge = value;
                OnPropertyChanged("MaxTopicAge");
            }
        }

        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        /// <seealso cref="EasyDAEngineParameters.ClientLruSize"/>
        [DataMember]
        [DefaultValue(DefaultClientLruSize)]
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        [DisplayName("Client LRU Size")]
        [PropertyBehavior(true)]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(2147483647)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        public int ClientLruSize
        {
            get { return _clientLruSize; }
            set
            {
                // Same early return: no notification when the value is unchanged.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", value, "The value must be at least 1.");
                if (value == _clientLruSize)
                    return;
                _clientLruSize = value;
                OnPropertyChanged("ClientLruSize");
            }
        }

        /// <summary>
        /// Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.
        /// </summary>
        /// <seealso cref="EasyDAEngineParameters.TopicLruSize"/>
        [DataMember]
        [DefaultValue(DefaultTopicLruSize)]
        [Description("Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.")]
        [DisplayName("Topic LRU Size")]
        [PropertyBehavior(true)]
        [ValidValue(1), ValidValue(2222), ValidValue(33333333), ValidValue(2147483647)]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        public int TopicLruSize
        {
            get { return _topicLruSize; }
            set
            {
                // Same early return: no notification when the value is unchanged.
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", value, "The value must be at least 1.");
                if (value == _topicLruSize)
                    return;
                _topicLruSize = value;
                OnPropertyChanged("TopicLruSize");
            }
        }

        /// <summary>
        /// This is an explicit implementation for the COM default interface, so it is reachable
        /// only through _EasyDAEngineParameters. It returns the same text as ToString.
        /// </summary>
        string _EasyDAEngineParameters.DisplayString
        {
            get { return ToString(); }
        }
        string _EasyDAEngineParameters.StandardName
        {
            // ReSharper disable once ExceptionNotDocumented
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The setter forwards through the _Parameters interface rather than storing a value in
            // this class.
            set { ((_Parameters) this).StandardName = value; }
        }
        /// <summary>
        /// Exposes the runtime type through the COM interface. It returns the same result as
        /// object.GetType.
        /// </summary>
        Type _EasyDAEngineParameters.GetType()
        {
            return base.GetType();
        }
        #endregion

        #endregion

        #region XmlNs property

        [NotNull]
        private string XmlNs
        {
            // ReSharper disable once ExceptionNotDocumented
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns a new deep copy of the instance.
        /// </summary>
        /// <returns>A new deep copy of the instance.</returns>
        [NotNull]
        private EasyDAEngineParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();
            return default(EasyDAEngineParameters);
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// UsedImplicitly marks this as reached only by the contract rewriter, never by a direct
        /// call in this class.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks these after every public member runs. The ValidValue and
            // InvalidValue attributes on the two age properties mark -1, 0 and int.MaxValue as
            // valid and -4444 and int.MinValue as invalid, so the timeout rule must keep accepting
            // -1 while rejecting other negatives.
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxClientAge));
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxTopicAge));
            // Both LRU sizes must be at least 1. The attributes on ClientLruSize and TopicLruSize
            // mark 0, -1 and int.MinValue as invalid, with ArgumentOutOfRangeException.
            Contract.Invariant(_clientLruSize >= 1);
            Contract.Invariant(_topicLruSize >= 1);
        }

        #endregion
    }
    // ReSharper restore EventExceptionNotDocumented
    // ReSharper restore MemberCanBePrivate.Global
    #endregion
}
