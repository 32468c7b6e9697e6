using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server a whole.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("119D4E99-AD6E-4AF6-939D-FC2389243384")]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [DisplayName("Easy OPC Client Parameters")]
    [ComDefaultInterface(typeof(ComTypes._EasyClientParameters))]
    [Instances(typeof(EasyClientParameters))]
    [Instances("BriviNex.EasyOpcFactory.Engine.EasyClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]  // To have subproperties appear without the need of expanding '+' sign in PropertyGrid
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true)]
    public class EasyClientParameters : Parameters, ComTypes._EasyClientParameters, INotifyPropertyChanged
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyClientParameters"/> class.
        /// </summary>
        [ThrowsNothing]
        public EasyClientParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyClientParameters"/> class,
        /// using specified parameters.
        /// </summary>
        /// <param name="clientParameters">The parameters whose particular values are copied to the new instance.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyClientParameters([NotNull] EasyClientParameters clientParameters)
                : base(Always.PassThroughNonNull(clientParameters))
        {
            Always.RequiresNotNull(clientParameters);

            // Fields are assigned directly, which skips validation and change notification. The
            // source instance could only hold values its own setters accepted, so they need no
            // second check. No PropertyChanged subscribers exist yet during construction.
            _clientReconnectDelay = clientParameters.ClientReconnectDelay;
            // The COM instantiation parameters are copied into a new object rather than shared, so
            // the copy and the source never refer to the same mutable instance. DeepClone and
            // Clone rely on this.
            _comInstantiationParameters = new ComInstantiationParameters(clientParameters.ComInstantiationParameters);
            _serverFailedReconnectDelay = clientParameters.ServerFailedReconnectDelay;
            _serverShutdownReconnectDelay = clientParameters.ServerShutdownReconnectDelay;
            _serverStatusCheckPeriod = clientParameters.ServerStatusCheckPeriod;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyClientParameters"/> class from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> holding the serialized data.</param>
        /// <param name="context">The source of this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyClientParameters([NotNull] SerializationInfo info, StreamingContext context)
                : base(Always.PassThroughNonNull(info), context)
        {
            // The serialized values go through the property setters rather than the fields, so
            // stored data is validated again: a negative reconnect delay or a status check period
            // of 0 throws here instead of producing an invalid object. Field initializers have
            // already run before the base constructor, so each setter first compares against the
            // default value.
            ClientReconnectDelay = info.GetInt32("ClientReconnectDelay");
            // This value is assigned to the field directly, so it skips the null check and change
            // notification that the property setter performs.
            _comInstantiationParameters = info.GetObjectNotNull<ComInstantiationParameters>("ComInstantiationParameters");
            ServerFailedReconnectDelay = info.GetInt32("ServerFailedReconnectDelay");
            ServerShutdownReconnectDelay = info.GetInt32("ServerShutdownReconnectDelay");
            ServerStatusCheckPeriod = info.GetInt32("ServerStatusCheckPeriod");
        }

        #endregion

        #region Constants

        /// <summary>
        /// A default value of the <see cref="ClientReconnectDelay"/> property.
        /// </summary>
        public const int DefaultClientReconnectDelay = 10000;

        /// <summary>
        /// A default value of the <see cref="ServerFailedReconnectDelay"/> property.
        /// </summary>
        public const int DefaultServerFailedReconnectDelay = 10000;

        /// <summary>
        /// A default value of the <see cref="ServerShutdownReconnectDelay"/> property.
        /// </summary>
        public const int DefaultServerShutdownReconnectDelay = 10000;

        /// <summary>
        /// A default value of the <see cref="ServerStatusCheckPeriod"/> property.
        /// </summary>
        public const int DefaultServerStatusCheckPeriod = 15000;

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _clientReconnectDelay = DefaultClientReconnectDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComInstantiationParameters _comInstantiationParameters = DefaultComInstantiationParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverFailedReconnectDelay = DefaultServerFailedReconnectDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverShutdownReconnectDelay = DefaultServerShutdownReconnectDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverStatusCheckPeriod = DefaultServerStatusCheckPeriod;

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets a new instance with default parameter values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        public static EasyClientParameters Default
        {
            // A new instance is created on each read, so changes made to the result never affect
            // later defaults.
            get { return new EasyClientParameters(); }
        }

        /// <summary>
        /// The default COM instantiation parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        public static ComInstantiationParameters DefaultComInstantiationParameters
        {
            // A new object is built on every read so that no caller can alter a shared default.
            // Callers must therefore never compare against it by reference.
            get { return new ComInstantiationParameters(); }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Compares two instances of <see cref="EasyClientParameters"/> class for equality.
        /// </summary>
        /// <param name="clientParameters1">
        /// An instance of <see cref="EasyClientParameters"/> class to compare.
        /// </param>
        /// <param name="clientParameters2">
        /// Another instance of <see cref="EasyClientParameters"/> class to compare.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are equal; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasyClientParameters clientParameters1,
                [CanBeNull] EasyClientParameters clientParameters2)
        {
            // Handle nulls quickly
            if (ReferenceEquals(clientParameters1, clientParameters2))
                return true;
            // Both nulls were handled above by ReferenceEquals, so only one side can be null here.
            if (clientParameters1 is null)
                return false;
            if (clientParameters2 is null)
                return false;

            // Equals(object) also requires the same runtime type on both sides.
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Compares two instances of <see cref="EasyClientParameters"/> class for disequality.
        /// </summary>
        /// <param name="clientParameters1">
        /// An instance of <see cref="EasyClientParameters"/> class to compare.
        /// </param>
        /// <param name="clientParameters2">
        /// Another instance of <see cref="EasyClientParameters"/> class to compare.
        /// </param>
        /// <returns>
        /// <c>true</c> if the instances are not equal; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasyClientParameters clientParameters1,
                [CanBeNull] EasyClientParameters clientParameters2)
        {
            // Defined through == so that the two operators cannot disagree.
            return !(clientParameters1 == clientParameters2);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Client reconnect delay. Number of milliseconds.
        /// </summary>
        [DefaultValue(DefaultClientReconnectDelay)]
        [Description("Client reconnect delay. Number of milliseconds.")]
        [DisplayName("Client Reconnect Delay")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [DataMember]
        public int ClientReconnectDelay
        {
            [ThrowsNothing]
            get
            {
                return _clientReconnectDelay;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // 0 is a valid delay; only negative values throw. For example, -1 is rejected,
                // while 0 and Int32.MaxValue are both stored.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);

                // Assigning the value the field already holds raises no PropertyChanged event, so
                // listeners only see real changes.
                if (value == _clientReconnectDelay)
                    return;  // No change
                _clientReconnectDelay = value;

                // Notify about the change
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// COM instantiation parameters.
        /// </summary>
        [Description("Contains parameters that influence instantiation of OPC servers.")]
        [DisplayName("COM Instantiation Parameters")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DataMember]
        public ComInstantiationParameters ComInstantiationParameters
        {
            [ThrowsNothing]
            get
            {
                return _comInstantiationParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value);

                // Assigning an equal value raises no event. Whether a different object with the
                // same contents counts as equal depends on the == operator of
                // ComInstantiationParameters.
                if (value == _comInstantiationParameters)
                    return;  // No change
                _comInstantiationParameters = value;

                // Notify about the change
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Server failed reconnect delay. Number of milliseconds.
        /// </summary>
        [DefaultValue(DefaultServerFailedReconnectDelay)]
        [Description("Server failed reconnect delay. Number of milliseconds.")]
        [DisplayName("Server Failed Reconnect Delay")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [DataMember]
        public int ServerFailedReconnectDelay
        {
            [ThrowsNothing]
            get
            {
                return _serverFailedReconnectDelay;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);

                if (value == _serverFailedReconnectDelay)
                    return;  // No change
                _serverFailedReconnectDelay = value;

                // Notify about the change
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Server shutdown reconnect delay. Number of milliseconds.
        /// </summary>
        [DefaultValue(DefaultServerShutdownReconnectDelay)]
        [Description("Server shutdown reconnect delay. Number of milliseconds.")]
        [DisplayName("Server Shutdown Reconnect Delay")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [DataMember]
        public int ServerShutdownReconnectDelay
        {
            [ThrowsNothing]
            get
            {
                return _serverShutdownReconnectDelay;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);

                if (value == _serverShutdownReconnectDelay)
                    return;  // No change
                _serverShutdownReconnectDelay = value;

                // Notify about the change
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Server status check period. Number of milliseconds.
        /// </summary>
        [DefaultValue(DefaultServerStatusCheckPeriod)]
        [Description("Server status check period. Number of milliseconds.")]
        [DisplayName("Server Status Check Period")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
                "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [ValueLimits(-1, Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentException))]
        [InvalidValue(0, typeof(ArgumentException))]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [DataMember]
        public int ServerStatusCheckPeriod
        {
            [ThrowsNothing]
            get
            {
                return _serverStatusCheckPeriod;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            [Throws(typeof(ArgumentException))]
            set
            {
                // Unlike the reconnect delays, 0 is rejected here and -1 is accepted, matching
                // ValueLimits(-1, Int32.MaxValue). For example, -1, 1 and 15000 pass, while 0 and
                // Int32.MinValue throw.
                TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));

                if (value == _serverStatusCheckPeriod)
                    return;  // No change
                _serverStatusCheckPeriod = value;

                // Notify about the change
                OnPropertyChanged();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so an instance of a derived class never equals a
            // plain EasyClientParameters even when every shared value agrees; this also keeps the
            // cast below from failing.
            if ((obj is null) || (GetType() != obj.GetType()))
                return false;
            return Equals((EasyClientParameters)obj);
        }

        /// <summary>
        /// Determines the effective COM instantiation parameters.
        /// </summary>
        [Description("Determines the effective COM instantiation parameters.")]
        [NotNull]
        [ThrowsNothing]
        public ComInstantiationParameters GetEffectiveComInstantiationParameters(
                [NotNull] ComConfiguration comConfiguration)
        {
            Always.RequiresNotNull(comConfiguration);

            // The parameters held by this instance are applied over those of the given
            // configuration. The configuration itself is not replaced.
            return comConfiguration.InstantiationParameters.OverrideBy(ComInstantiationParameters);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Microsoft recommends combining hash codes using XOR
            return ClientReconnectDelay.GetHashCode() ^
                   ServerFailedReconnectDelay.GetHashCode() ^
                   ServerShutdownReconnectDelay.GetHashCode() ^
                   ServerStatusCheckPeriod.GetHashCode() ^
                   0;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Event PropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param><param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info);

            // Base data is added before this class's values; the names used here must match those
            // read in the serialization constructor.
            base.GetObjectData(info, context); // Should always be called when overriding
            info.AddValue("ClientReconnectDelay", ClientReconnectDelay);
            info.AddValue("ComInstantiationParameters", ComInstantiationParameters);
            info.AddValue("ServerFailedReconnectDelay", ServerFailedReconnectDelay);
            info.AddValue("ServerShutdownReconnectDelay", ServerShutdownReconnectDelay);
            info.AddValue("ServerStatusCheckPeriod", ServerStatusCheckPeriod);
        }

        #endregion

        #region Explicit Members of _EasyClientParameters

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._EasyClientParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._EasyClientParameters.StandardName
        {
            [ThrowsNothing]
            get => ((_Parameters)this).StandardName;
            [Throws(typeof(ArgumentException))]
            set => ((_Parameters)this).StandardName = value;
        }

        ComInstantiationParameters ComTypes._EasyClientParameters.GetEffectiveComInstantiationParameters(object comConfiguration)
        {
            // COM callers pass an untyped object, so null is rejected here before the cast.
            Always.RequiresNotNull(comConfiguration);

            // A non-null argument that is not a ComConfiguration throws InvalidCastException at
            // this cast.
            return GetEffectiveComInstantiationParameters((ComConfiguration)comConfiguration);
        }

        Type ComTypes._EasyClientParameters.GetType()
        {
            // This returns the runtime type, so COM clients see a derived class when this is an
            // instance of one.
            return GetType();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Tests for equality with another instance, a copy.
        /// </summary>
        /// <param name="other">Another instance to compare with.</param>
        /// <returns>
        /// <c>true</c> if this instance equals to the other instance; otherwise, <c>false</c>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] EasyClientParameters other)
        {
            // Equals(object) only calls this after a non-null check of matching type.
            Always.RequiresNotNull(other);

            // The base part is compared first. The COM instantiation parameters use static Equals,
            // which treats two nulls as equal and otherwise uses their own Equals.
            return base.Equals(other) &&
                   (other.ClientReconnectDelay == ClientReconnectDelay) &&
                   Equals(other.ComInstantiationParameters, ComInstantiationParameters) &&
                   (other.ServerFailedReconnectDelay == ServerFailedReconnectDelay) &&
                   (other.ServerShutdownReconnectDelay == ServerShutdownReconnectDelay) &&
                   (other.ServerStatusCheckPeriod == ServerStatusCheckPeriod);
        }

        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="propertyName">Name of the property.</param>
        [ThrowsNothing]
        protected virtual void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
        {
            // The event is not serialized, so a deserialized or copied instance starts with no
            // subscribers. CallerMemberName supplies the name of the setter's property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Reads value of this instance from the given <paramref name="reader"/> XML element.
        /// </summary>
        /// <param name="reader">
        /// An <see cref="XmlReader"/>.
        /// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            // The base part is read first because WriteXmlElement writes it first.
            base.ReadXmlElement(reader); // Should always be called when overriding

            // Elements are read in the same order WriteXmlElement writes them, and XmlReader moves
            // forward only, so reordering one side without the other breaks reading. Values pass
            // through the setters, so they are validated and raise PropertyChanged when they
            // differ.
            ClientReconnectDelay = reader.ReadElementContentAsIntWithDefault("ClientReconnectDelay",
                    XmlNs, DefaultClientReconnectDelay);
            ComInstantiationParameters = reader.DeserializeWithDefault<ComInstantiationParameters>(
                    "ComInstantiationParameters", XmlNs, DefaultComInstantiationParameters);
            ServerFailedReconnectDelay = reader.ReadElementContentAsIntWithDefault("ServerFailedReconnectDelay",
                    XmlNs, DefaultServerFailedReconnectDelay);
            ServerShutdownReconnectDelay = reader.ReadElementContentAsIntWithDefault("ServerShutdownReconnectDelay",
                    XmlNs, DefaultServerShutdownReconnectDelay);
            ServerStatusCheckPeriod = reader.ReadElementContentAsIntWithDefault("ServerStatusCheckPeriod",
                    XmlNs, DefaultServerStatusCheckPeriod);
        }

        /// <summary>
        /// Writes this instance to the given <paramref name="writer"/> as XML element.
        /// </summary>
        /// <param name="writer">
        /// An <see cref="XmlWriter"/>.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);

            base.WriteXmlElement(writer); // Should always be called when overriding

            // This order must stay in step with ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("ClientReconnectDelay",
                    XmlNs, ClientReconnectDelay, DefaultClientReconnectDelay);
            writer.SerializeWithDefault("ComInstantiationParameters",
                    XmlNs, ComInstantiationParameters, DefaultComInstantiationParameters);
            writer.WriteElementStringAsIntWithDefault("ServerFailedReconnectDelay",
                    XmlNs, ServerFailedReconnectDelay, DefaultServerFailedReconnectDelay);
            writer.WriteElementStringAsIntWithDefault("ServerShutdownReconnectDelay",
                    XmlNs, ServerShutdownReconnectDelay, DefaultServerShutdownReconnectDelay);
            writer.WriteElementStringAsIntWithDefault("ServerStatusCheckPeriod",
                    XmlNs, ServerStatusCheckPeriod, DefaultServerStatusCheckPeriod);
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<EasyClientParameters>(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clones this instance so that the resulting instance does not share any state
        /// with this instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyClientParameters DeepClone()
        {
            // The copy constructor copies the nested COM instantiation parameters, so the clone
            // shares no state with this instance.
            return new EasyClientParameters(this);
        }

        /// <summary>
        /// Object invariant
        /// </summary>
        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private void ResetComInstantiationParameters()
        {
            // A new default instance is assigned each time, so a reset never shares its object
            // with other instances.
            ComInstantiationParameters = DefaultComInstantiationParameters;
        }

        [ThrowsNothing]
        private bool ShouldSerializeComInstantiationParameters()
        {
            // DefaultComInstantiationParameters returns a new instance on every read, so this
            // result depends on a value comparison; a pure reference comparison would always
            // report a difference.
            return ComInstantiationParameters != DefaultComInstantiationParameters;
        }

        #endregion
    }
}
