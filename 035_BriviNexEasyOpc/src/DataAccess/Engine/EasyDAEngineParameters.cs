/*
 * Adds four integer settings to the state inherited from EasyEngineParameters: a maximum age for
 * clients and one for topics, both in milliseconds, plus LRU sizes for clients and topics. Each
 * setting starts at its class constant and raises a change notification only when a setter
 * actually changes it. The copy constructor runs the base copy first, then CopyTo copies the base
 * state again along with the four values. XML reading and writing, equality and hashing each
 * handle the base part first, then these four values. A display string shows the values that
 * differ from a fresh default instance, and ObjectInvariant states the allowed ranges.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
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

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAEngineParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
    [Designable]
    [Guid("AF0219F3-663C-4163-BAB9-07ECEC3BC17D")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAEngineParameters))]
    [MembersFrom(typeof(_EasyEngineParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAEngineParameters : EasyEngineParameters, _EasyDAEngineParameters, ICloneable
    {
        /// <summary>
        /// The default maximum client age, in ms.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        public const int DefaultMaxClientAge = 5000;
        /// <summary>
        /// The default maximum topic age, in ms.
        /// </summary>
        public const int DefaultMaxTopicAge = 1000;
        /// <summary>
        /// The default client LRU size.
        /// </summary>
        public const int DefaultClientLruSize = 200;
        /// <summary>
        /// The default topic LRU size.
        /// </summary>
        public const int DefaultTopicLruSize = 100000;

        /// <summary>
        /// Field initializers give each new instance the four defaults: 5000 and 1000 milliseconds
        /// for the ages, and 200 and 100000 for the LRU sizes.
        /// </summary>
        private int _maxClientAge = DefaultMaxClientAge;
        private int _maxTopicAge = DefaultMaxTopicAge;
        private int _clientLruSize = DefaultClientLruSize;
        private int _topicLruSize = DefaultTopicLruSize;



        // This constructor does not specify "System.Security.SecuritySafeCriticalAttribute"
        // since it is not needed.

        public EasyDAEngineParameters()
        {
        }


        /// <summary>
        /// Initializes a new instance of this type using provided parameters.
        /// </summary>
        /// <param name="engineParameters">Parameters to be copied to the new instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once PossibleNullReferenceException
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(engineParameters)
        {
            // The base constructor has already run with this argument by the time this check runs;
            // this body adds nothing of its own beyond the base copy.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }

        /// <summary>
        /// Initializes a new instance of this type using provided parameters.
        /// </summary>
        /// <param name="engineParameters">Parameters to be copied to the new instance.</param>
        // ReSharper disable once PossibleNullReferenceException
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
            : this((EasyEngineParameters)engineParameters)
        {
            // After the chained constructor has copied the base state, CopyTo copies it once more
            // along with the four values declared here.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
            engineParameters.CopyTo(this);
        }

        /// <summary>
        /// Only the base class reads from info here; this constructor adds no keys of its own.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }


        /// <summary>
        /// Returns a <see cref="EasyDAEngineParameters"/> instance with default property values (no customization).
        /// </summary>
        [NotNull]
        public static EasyDAEngineParameters Default
        {
            get
            {
                // Returns a new instance on every get, so callers can change it freely without
                // affecting later reads.
                ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();

                return new EasyDAEngineParameters();
            }
        }


        public static bool operator ==([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // Reference equality covers the same object and the case where both sides are null; if
            // exactly one side is null, the result is false.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                return true;

            if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null))
                return false;

            // This binds to the protected Equals(EasyDAEngineParameters) overload, which compares
            // values without the exact-type check of Equals(object).
            return engineParameters1.Equals(engineParameters2);
        }

        public static bool operator !=([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
        {
            // Defined through == so the two operators always give opposite results.
            return !(engineParameters1 == engineParameters2);
        }



        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaxClientAge)]
        [Description("Maximum client age. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(-2147483648, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        // ReSharper disable once InconsistentNaming
        public int MaxClientAge
        {
            get
            {
                return _maxClientAge;
            }
            set
            {
                // The setter stores any int; the allowed range is the one ObjectInvariant states
                // through TimeoutUtilities.IsValidTimeout, and assigning the current value raises
                // no notification.
                if (value == _maxClientAge) return;
                _maxClientAge = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maximum topic age. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaxTopicAge)]
        [Description("Maximum topic age. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(-2147483648, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int MaxTopicAge
        {
            get
            {
                return _maxTopicAge;
            }
            set
            {
                // Same pattern as MaxClientAge: no range check in the setter, and no notification
                // when the value does not change.
                if (value == _maxTopicAge) return;
                _maxTopicAge = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultClientLruSize)]
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int ClientLruSize
        {
            get
            {
                return _clientLruSize;
            }
            set
            {
                // Any int is stored here, while ObjectInvariant requires the field to be at least
                // 1; the attributes list 0 and -1 among the invalid values.
                if (value == _clientLruSize) return;
                _clientLruSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTopicLruSize)]
        [Description("Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.")]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int TopicLruSize
        {
            get
            {
                return _topicLruSize;
            }
            set
            {
                // Same rule as ClientLruSize: ObjectInvariant requires at least 1, and an
                // unchanged value raises no notification.
                if (value == _topicLruSize) return;
                _topicLruSize = value;
                OnPropertyChanged();
            }
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        // ReSharper disable once PossibleNullReferenceException
        public void CopyTo([NotNull] EasyDAEngineParameters target)
        {
            // The target must not be null; base-class state is copied first, then the four values
            // go through the target's setters, so the target is notified only for values that
            // change.
            ContractUtils.RequiresNotNull(target, "target");
            base.CopyTo((EasyEngineParameters)target);
            target.ClientLruSize = ClientLruSize;
            target.MaxClientAge = MaxClientAge;
            target.MaxTopicAge = MaxTopicAge;
            target.TopicLruSize = TopicLruSize;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance through this overload.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals((EasyDAEngineParameters)obj);
        }

        public override int GetHashCode()
        {
            // Combines the base hash with the four values by XOR; the four defaults XOR to 103944,
            // which is then XORed with the base hash.
            return
                base.GetHashCode() ^
                ClientLruSize.GetHashCode() ^
                MaxClientAge.GetHashCode() ^
                MaxTopicAge.GetHashCode() ^
                TopicLruSize.GetHashCode();
        }


        /// <summary>
        /// Exposes the private Clone through ICloneable as a memberwise copy typed as object.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }



        // CX: Recommended workaround. No suppression is recognized.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the base class writes to info; this override adds no keys for the four values
            // declared here.
            ContractUtils.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
        }


        string _EasyDAEngineParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Each part is appended only when it differs from a fresh default instance, with
                // no separator between parts.
                string result = "";
                // ReSharper disable once ArrangeObjectCreationWhenTypeNotEvident
                var parameters = new EasyDAEngineParameters();

                // The parts are added in the fixed order b, c, d, t; for example, MaxTopicAge 2000
                // with ClientLruSize 50 gives "b=2000c=50".
                if (MaxTopicAge != parameters.MaxTopicAge)
                    result += "b=" + MaxTopicAge;

                if (ClientLruSize != parameters.ClientLruSize)
                    result += "c=" + ClientLruSize;

                if (MaxClientAge != parameters.MaxClientAge)
                    result += "d=" + MaxClientAge;

                if (TopicLruSize != parameters.TopicLruSize)
                    result += "t=" + TopicLruSize;

                // When all four values match the defaults, the string would be empty, so
                // "(default)" is used instead.
                if (result == "")
                    result = "(default)";
                return result;

            }
        }


        // CXtemp: ReSharper adds shadowing "new" modifier, but doing so causes CC error.
        string _EasyDAEngineParameters.StandardName
        {
            // Forwards to the _Parameters implementation, so both interfaces share one name.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // ReSharper disable once PossibleNullReferenceException
                return ((_Parameters)this).StandardName;
            }
            set
            {
                // ReSharper disable once PossibleNullReferenceException
                ((_Parameters)this).StandardName = value;
            }
        }



        /// <overloads>
        /// <summary>
        /// Determines whether two instances of this class have the same values.
        /// </summary>
        /// </overloads>
        /// <inheritdoc cref="CustomOpcEngineParameters.Equals(CustomOpcEngineParameters)" />
        /// 
        // ReSharper disable once InheritdocInvalidUsage
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyDAEngineParameters engineParameters)
        {
            // Callers screen out null first: Equals(object) checks for it, and == handles null
            // before calling.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

            // The base comparison runs first and short-circuits, so the four values are compared
            // only when the base state already matches.
            return
                base.Equals(engineParameters) &&
                ClientLruSize == engineParameters.ClientLruSize &&
                (MaxClientAge == engineParameters.MaxClientAge) &&
                (MaxTopicAge == engineParameters.MaxTopicAge) &&
                TopicLruSize == engineParameters.TopicLruSize;
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements are read first, then these four in the order ClientLruSize,
            // MaxClientAge, MaxTopicAge, TopicLruSize, matching WriteXmlElement.
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);

            // The default constant passed with each element name is the fallback value; values
            // read here go through the setters, so they can raise notifications.
            ClientLruSize = reader.ReadElementContentAsIntWithDefault("ClientLruSize", XmlNs, DefaultClientLruSize);
            MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs, DefaultMaxClientAge);
            MaxTopicAge = reader.ReadElementContentAsIntWithDefault("MaxTopicAge", XmlNs, DefaultMaxTopicAge);
            TopicLruSize = reader.ReadElementContentAsIntWithDefault("TopicLruSize", XmlNs, DefaultTopicLruSize);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes the base elements first, then the four values in the order ReadXmlElement
            // reads them, each passed with its default constant.
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsIntWithDefault("ClientLruSize", XmlNs, ClientLruSize, DefaultClientLruSize);
            writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge, DefaultMaxClientAge);
            writer.WriteElementStringAsIntWithDefault("MaxTopicAge", XmlNs, MaxTopicAge, DefaultMaxTopicAge);
            writer.WriteElementStringAsIntWithDefault("TopicLruSize", XmlNs, TopicLruSize, DefaultTopicLruSize);
        }



        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The same namespace serves both reading and writing, so the two must stay in
                // agreement.
                return @"http://BriviNex.com/OpcStudio/V5/EasyDAEngineParameters";
            }
        }



        [NotNull]
        private EasyDAEngineParameters Clone()
        {
            // MemberwiseClone copies every field, including any state held by the base class,
            // without running a constructor.
            ContractUtils.EnsuresNotNullResult<EasyDAEngineParameters>();

            // ReSharper disable once ExceptionNotDocumented
            return (EasyDAEngineParameters)MemberwiseClone();
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both ages must satisfy TimeoutUtilities.IsValidTimeout; the setters themselves do
            // not enforce this.
            System.Diagnostics.Contracts.Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxClientAge), @"TimeoutUtilities.IsValidTimeout(_maxClientAge)");
            System.Diagnostics.Contracts.Contract.Invariant(TimeoutUtilities.IsValidTimeout(_maxTopicAge), @"TimeoutUtilities.IsValidTimeout(_maxTopicAge)");
            // Both LRU sizes must be at least 1, so the defaults of 200 and 100000 satisfy this
            // rule.
            System.Diagnostics.Contracts.Contract.Invariant((_clientLruSize >= 1), @"_clientLruSize >= 1");
            System.Diagnostics.Contracts.Contract.Invariant((_topicLruSize >= 1), @"_topicLruSize >= 1");
        }


        /// <summary>
        /// Returns the runtime type through object.GetType, so a derived instance reports its own
        /// type.
        /// </summary>
        Type _EasyDAEngineParameters.GetType()
        {
            return GetType();
        }
    }
}
