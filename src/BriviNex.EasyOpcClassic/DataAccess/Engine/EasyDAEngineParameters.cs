using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.
    /// </summary>
    [CLSCompliant(true)]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
    [Designable]
    [DisplayName("Easy OPC-DA Engine Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyDAEngineParameters))]
    [MembersFrom(typeof(EasyOpc.Engine.ComTypes._EasyEngineParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyDAEngineParameters))]
    [ComVisible(true)]
    [Guid("AF0219F3-663C-4163-BAB9-07ECEC3BC17D")]

    [Serializable]
    public sealed class EasyDAEngineParameters :
        EasyEngineParameters,
        ComTypes._EasyDAEngineParameters
    {
        public const int DefaultMaxClientAge = 5000;
        public const int DefaultMaxTopicAge = 1000;

        /// <summary>
        /// Instantiates the object.
        /// </summary>
        public EasyDAEngineParameters()
        {
        }

        #region Constructor with copy semantics

        /// <summary>
        /// Instantiates the object with copied parameters from an existing <see cref="EasyEngineParameters"/> object.
        /// </summary>
        [PublicAPI]
        public EasyDAEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : base(Always.PassThroughNonNull(engineParameters, nameof(engineParameters)))
        {
        }

        /// <summary>
        /// Instantiates the object with copied parameters from an existing <see cref="EasyDAEngineParameters"/> object.
        /// </summary>
        [PublicAPI]
        public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
            : base(Always.PassThroughNonNull(engineParameters, nameof(engineParameters)))
        {
            // Assigning the fields directly skips the setter's validation and change notification;
            // the source instance already holds checked values.
            _maxClientAge = engineParameters.MaxClientAge;
            _maxTopicAge = engineParameters.MaxTopicAge;
        }
        #endregion // Constructor with copy semantics

        #region Constructor for deserialization

        // ReSharper disable once UnusedMember.Local
        private EasyDAEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The property setters run here, so serialized values that fail the timeout check
            // throw ArgumentException instead of being stored silently.
            MaxClientAge = info.GetInt32("MaxClientAge");
            MaxTopicAge = info.GetInt32("MaxTopicAge");
        }
        #endregion // Constructor for deserialization

        #region Public static properties

        /// <summary>
        /// Gets a default EasyOPCEngine parameter set.
        /// </summary>
        [PublicAPI]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyDAEngineParameters Default
        {
            // Each call returns a fresh instance, so callers may modify the result without
            // affecting anyone else's defaults.
            get { return new EasyDAEngineParameters(); }
        }
        #endregion // Public static properties

        #region Public static operators
        /// <summary>
        /// Compares two parameter packages for equality.
        /// </summary>
        [PublicAPI]
        public static bool operator ==(
            [CanBeNull] EasyDAEngineParameters? engineParameters1,
            [CanBeNull] EasyDAEngineParameters? engineParameters2)
        {
            // Covers both operands being null, and the same instance, without calling Equals.
            if (ReferenceEquals(engineParameters1, engineParameters2))
                return true;
            if (engineParameters1 is null || engineParameters2 is null)
                return false;
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Compares two parameter packages for inequality.
        /// </summary>
        [PublicAPI]
        public static bool operator !=(
            [CanBeNull] EasyDAEngineParameters? engineParameters1,
            [CanBeNull] EasyDAEngineParameters? engineParameters2)
        {
            // Defined through == so the two operators can never disagree.
            return !(engineParameters1 == engineParameters2);
        }
        #endregion // Public static operators

        #region Public properties - technology

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maxClientAge = DefaultMaxClientAge;

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaxClientAge)]
        [Description("Maximum client age. Number of milliseconds.")]
        [DisplayName("Maximum Client Age")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int MaxClientAge
        {
            get { return _maxClientAge; }
            set
            {
                // Validation comes before the equality check, so an invalid value throws even when
                // it could never equal the current one. ValidValue(-1) and
                // ValidValue(int.MaxValue) mark values the timeout check accepts, while -4444 and
                // int.MinValue are rejected.
                Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));

                // Setting the same value again raises no PropertyChanged event.
                if (value == _maxClientAge)
                    return;
                _maxClientAge = value;
                OnPropertyChanged(nameof(MaxClientAge));
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maxTopicAge = DefaultMaxTopicAge;

        /// <summary>
        /// Maximum topic age. Number of milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaxTopicAge)]
        [Description("Maximum topic age. Number of milliseconds.")]
        [DisplayName("Maximum Topic Age")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int MaxTopicAge
        {
            get { return _maxTopicAge; }
            set
            {
                // Same rule as MaxClientAge: the check runs first, then a repeated value is
                // ignored without notification.
                Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));

                if (value == _maxTopicAge)
                    return;
                _maxTopicAge = value;
                OnPropertyChanged(nameof(MaxTopicAge));
            }
        }
        #endregion // Public properties - technology

        #region Public methods

        /// <summary>
        /// Returns a value that indicates whether this instance is equal to the specified
        /// engine parameters object.
        /// </summary>
        [PublicAPI]
        public bool Equals([CanBeNull] EasyDAEngineParameters other)
        {
            if (other is null)
                return false;
            // Both age fields take part here and in GetHashCode, so equal objects hash alike.
            return
                base.Equals(other) &&
                other.MaxClientAge == MaxClientAge &&
                other.MaxTopicAge == MaxTopicAge;
        }
        #endregion // Public methods

        #region Overridden public methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            // The exact type must match, not only be assignable, so comparison stays symmetric.
            if (obj is null || GetType() != obj.GetType())
                return false;
            return Equals((EasyDAEngineParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR combining means swapping MaxClientAge and MaxTopicAge values gives the same
            // hash, for example 5000 and 1000 versus 1000 and 5000; that is allowed, since only
            // equal objects must share a hash.
            return
                base.GetHashCode() ^
                MaxClientAge.GetHashCode() ^
                MaxTopicAge.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The copy constructor duplicates base and derived values; both ages are ints, so
            // nothing is shared with the source.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base entries are added first; the names "MaxClientAge" and "MaxTopicAge" must
            // stay in step with the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("MaxClientAge", MaxClientAge);
            info.AddValue("MaxTopicAge", MaxTopicAge);
        }
        #endregion // Overridden public methods

        #region Explicit interface implementations

        #region ComTypes._EasyDAEngineParameters

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyDAEngineParameters.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyDAEngineParameters.StandardName
        {
            // The cast reaches the base class's explicit interface implementation, which this
            // member cannot call directly through base.
            get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// COM clients see the interface, not the inherited object method, so this explicitly
        /// exposes the runtime type.
        /// </summary>
        Type ComTypes._EasyDAEngineParameters.GetType()
        {
            return base.GetType();
        }

        #endregion // ComTypes._EasyDAEngineParameters

        #endregion // Explicit interface implementations

        #region Private methods

        /// <summary>
        /// Produces a "deep clone" of the object.
        /// </summary>
        [NotNull]
        private EasyDAEngineParameters DeepClone()
        {
            // The constructors will take care of copying all values from case to case.
            return new EasyDAEngineParameters(this);
        }
        #endregion // Private methods

        #region Object invariant

        [UsedImplicitlyAttribute]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }
        #endregion // Object invariant

        #region XML serialization/de-serialization

        /// <summary>
        /// Reads XML from given reader.
        /// </summary>
        /// <param name="reader">XML reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Reading goes through the setters, so an invalid value in the XML throws; a missing
            // element falls back to the default. Elements are read in the order written below, and
            // base content must come first because the reader is forward-only.
            MaxClientAge = reader.ReadElementContentAsIntWithDefault("MaxClientAge", XmlNs,
                DefaultMaxClientAge);
            MaxTopicAge = reader.ReadElementContentAsIntWithDefault("MaxTopicAge", XmlNs,
                DefaultMaxTopicAge);
        }

        /// <summary>
        /// Writes XML to given writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // A value equal to its default may be left out of the output, which the defaulting
            // read above restores; the element order here must match ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("MaxClientAge", XmlNs, MaxClientAge,
                DefaultMaxClientAge);
            writer.WriteElementStringAsIntWithDefault("MaxTopicAge", XmlNs, MaxTopicAge,
                DefaultMaxTopicAge);
        }

        /// <summary>
        /// The namespace comes from the data contract of this type, so XML reading and writing use
        /// the same qualified names.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyDAEngineParameters>(this);

        #endregion // XML serialization/de-serialization
    }
}
