/*
 * Holds the per-instance Alarms&Events client settings: a hold-periods object and a client-mode
 * object, on top of the inherited instance parameters. Values arrive through the constructors
 * (defaults, given objects stored by reference, copies of another instance, or binary
 * deserialization), through the property setters and through XML reading, and they leave through
 * GetObjectData, XML writing and Clone. Each setter subscribes to the nested object's
 * PropertyChanged and forwards it, so an edit inside a nested object appears to listeners as a
 * change of this object's HoldPeriods or Mode property. Serialization keys and XML element order
 * must match between the write and read paths.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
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
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of component.
    /// </summary>
    [Serializable]
    [System.CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEInstanceParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("13EBB25A-6415-4DD7-9B2E-7780F84FA4E9")]
    [ComVisible(true)]
    [Designable]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [KnownType(typeof (EasyAEClientHoldPeriods))]
    [KnownType(typeof (EasyAEClientMode))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEInstanceParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAEInstanceParameters : EasyInstanceParameters, _EasyAEInstanceParameters, ICloneable
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyAEInstanceParameters()
            : this(EasyAEClientMode.Default, EasyAEClientHoldPeriods.Default)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientMode">
        /// Client mode parameters.
        /// </param>
        /// <param name="holdPeriods">
        /// Hold periods parameters.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEInstanceParameters([NotNull] EasyAEClientMode clientMode, [NotNull] EasyAEClientHoldPeriods holdPeriods)
        {
            // Both null checks run before either setter, so a null argument fails before any
            // handler is attached. The given objects are stored as they are, not copied, so later
            // edits to them raise change events here.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
            ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");
            HoldPeriods = holdPeriods;
            Mode = clientMode;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="instanceParameters">
        /// Object to copy.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEInstanceParameters([NotNull] EasyAEInstanceParameters instanceParameters)
            : base(instanceParameters)
        {
            // Builds new nested objects from the source's through their own copy constructors, so
            // the copy does not share these mutable objects or their event subscriptions with the
            // source. The source is dereferenced here, before the null check two lines below.
            Mode = new EasyAEClientMode(instanceParameters.Mode);
            HoldPeriods = new EasyAEClientHoldPeriods(instanceParameters.HoldPeriods);
            ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
            Contract.Requires(instanceParameters.Mode != null);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAEInstanceParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The keys "HoldPeriods" and "Mode" must match those written by GetObjectData.
            // Assigning through the setters, not the fields, attaches the change handlers to the
            // deserialized objects.
            HoldPeriods = (EasyAEClientHoldPeriods)info.GetValue("HoldPeriods", typeof(EasyAEClientHoldPeriods));
            Mode = (EasyAEClientMode)info.GetValue("Mode", typeof(EasyAEClientMode));
        }

        #endregion

        #region Predefined instances

        /// <summary>
        /// Gets the default value.
        /// </summary>
        [NotNull]
        public static EasyAEInstanceParameters Default
        {
            // A new instance is built on every read, so a caller that modifies the result cannot
            // affect other callers.
            get { return new EasyAEInstanceParameters(); }
        }

        #endregion

        #region Operator overloads

        /// <summary>
        /// Equality operator.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        public static bool operator ==([CanBeNull] EasyAEInstanceParameters left,
            [CanBeNull] EasyAEInstanceParameters right)
        {
            // Resolves to the static object.Equals, which returns true for two nulls or one
            // reference, false when only one side is null, and otherwise calls the virtual Equals
            // on the left operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        public static bool operator !=([CanBeNull] EasyAEInstanceParameters left,
            [CanBeNull] EasyAEInstanceParameters right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies optimization parameters that reduce the load on the OPC server.
        /// </summary>
        [ContractVerification(false)]
        [DataMember]
        [ValidValues(typeof (EasyAEClientHoldPeriods))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        public EasyAEClientHoldPeriods HoldPeriods
        {
            // The setter below does not compare old and new values, so every assignment raises a
            // change notification, even assigning the current instance.
            get { return _holdPeriods; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // The handler is removed before the field is replaced, so the old object stops
                // forwarding its changes to this instance. Assigning the same object again
                // therefore ends with exactly one subscription, not two. The check is needed
                // because the field is still null on the first assignment in a constructor.
                if (HasHoldPeriods())
                    _holdPeriods.PropertyChanged -= HoldPeriodsOnPropertyChanged;
                _holdPeriods = value;
                _holdPeriods.PropertyChanged += HoldPeriodsOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Specifies common parameters.
        /// </summary>
        [DataMember]
        [ValidValues(typeof (EasyAEClientMode))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [Description("Specifies common parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        public EasyAEClientMode Mode
        {
            get { return _mode; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // Same sequence as in HoldPeriods: remove the handler from the old object if there
                // is one, store the new object, subscribe, then notify.
                if (HasMode())
                    _mode.PropertyChanged -= ModeOnPropertyChanged;
                _mode = value;
                _mode.PropertyChanged += ModeOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Comparison (using current settings and values).
        /// </summary>
        /// <param name="obj">
        /// The object to be compared with this one.
        /// </param>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact type check below makes an instance of a derived class unequal to a plain
            // EasyAEInstanceParameters, even with equal values, which keeps equality symmetric.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyAEInstanceParameters) obj);
        }

        /// <summary>
        /// Hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the two nested objects feed the hash. Example: if HoldPeriods hashes to 2 and
            // Mode to 5, the first step gives (0*397)^2 = 2, the second 2*397 = 794, and 794^5 =
            // 799.
            var result = 0;
            // Unchecked lets the multiplication by 397 wrap around on overflow instead of throwing
            // when the project compiles with overflow checking.
            unchecked
            {
                result = (result*397) ^ HoldPeriods.GetHashCode();
                result = (result*397) ^ Mode.GetHashCode();
            }
            return result;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reset.
        /// </summary>
        protected override void Reset(bool withPlugins)
        {
            // The base state is reset first. Then both nested objects are replaced through the
            // setters, which move the subscriptions and raise change events for both properties.
            base.Reset(withPlugins);
            HoldPeriods = EasyAEClientHoldPeriods.Default;
            Mode = EasyAEClientMode.Default;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Forwards to the public Clone override, which uses the copy constructor and so returns an
        /// instance with its own nested objects.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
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
            // The base class adds its values first. The two keys added here are the ones the
            // deserialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("HoldPeriods", HoldPeriods);
            info.AddValue("Mode", Mode);
        }

        #endregion

        #region Explicit _EasyAEInstanceParameters interface implementation

        /// <summary>
        /// Gives COM clients, which use this explicit interface, the same text as ToString.
        /// </summary>
        string _EasyAEInstanceParameters.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Forwards to the _Parameters implementation inherited from the base chain, so the
        /// interface and _Parameters read and write the same value.
        /// </summary>
        string _EasyAEInstanceParameters.StandardName
        {
            get
            {
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Compares this object with another object for value equality.
        /// </summary>
        /// <param name="other">
        /// The object to compare this object with.
        /// </param>
        /// <returns>
        /// <b>true</b> if the object parameter is considered to be equal to this instance,
        /// <b>false</b> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAEInstanceParameters other)
        {
            // The nested objects are compared with the static object.Equals, which handles null
            // and then uses their own value equality.
            ContractUtils.RequiresNotNull(other, "other");
            return base.Equals(other)
                   && Equals(HoldPeriods, other.HoldPeriods)
                   && Equals(Mode, other.Mode);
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
            // The base reads its elements first, then HoldPeriods, then Mode. This order must
            // mirror WriteXmlElement, because the reader moves forward through the elements one by
            // one.
            base.ReadXmlElement(reader);
            HoldPeriods = reader.DeserializeWithDefault(
                "HoldPeriods", XmlNs, EasyAEClientHoldPeriods.Default);
            // Like HoldPeriods, Mode is set through its setter, so the handlers move to the newly
            // read object.
            Mode = reader.DeserializeWithDefault(
                "Mode", XmlNs, EasyAEClientMode.Default);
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
            // Writes in the order ReadXmlElement expects: base elements, then HoldPeriods, then
            // Mode, each in the namespace from XmlNs with its default passed along.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("HoldPeriods", XmlNs, HoldPeriods, EasyAEClientHoldPeriods.Default);
            writer.SerializeWithDefault("Mode", XmlNs, Mode, EasyAEClientMode.Default);
        }

        #endregion

        #region Reset() and ShouldSerialize() and Initialize() methods

        /// <summary>
        /// Resets the HoldPeriods property.
        /// </summary>
        protected void ResetHoldPeriods()
        {
            // The designer finds Reset<Property> and ShouldSerialize<Property> methods by name
            // through reflection. This one restores the default through the setter, so handlers
            // and notification work as for any assignment.
            HoldPeriods = EasyAEClientHoldPeriods.Default;
        }

        /// <summary>
        /// Determines whether the HoldPeriods property should be serialized.
        /// </summary>
        protected bool ShouldSerializeHoldPeriods()
        {
            // Uses the inequality operator of EasyAEClientHoldPeriods to decide whether the value
            // differs from a freshly obtained default.
            return HoldPeriods != EasyAEClientHoldPeriods.Default;
        }

        /// <summary>
        /// Resets the Mode property.
        /// </summary>
        protected void ResetMode()
        {
            Mode = EasyAEClientMode.Default;
        }

        /// <summary>
        /// Determines whether the Mode property should be serialized.
        /// </summary>
        protected bool ShouldSerializeMode()
        {
            // Same pattern as ShouldSerializeHoldPeriods, using the inequality operator of
            // EasyAEClientMode.
            return Mode != EasyAEClientMode.Default;
        }

        #endregion

        #region Helper properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                return "http://schemas.datacontract.org/2004/07/" + typeof(EasyAEInstanceParameters).Namespace;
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
        public override object Clone()
        {
            return new EasyAEInstanceParameters(this);
        }

        /// <summary>
        /// Lets the HoldPeriods setter see the null field that exists before the first assignment,
        /// even though the invariant says the field is never null. Contract verification is turned
        /// off for this method only.
        /// </summary>
        [ContractVerification(false)]
        private bool HasHoldPeriods()
        {
            // ReSharper disable once HeuristicUnreachableCode
            return _holdPeriods != null;
        }

        /// <summary>
        /// Same role as HasHoldPeriods, for the Mode field.
        /// </summary>
        [ContractVerification(false)]
        private bool HasMode()
        {
            // ReSharper disable once HeuristicUnreachableCode
            return _mode != null;
        }

        /// <summary>
        /// Raises a change of the whole HoldPeriods property whenever the nested object reports any
        /// property change, whatever the inner property's name.
        /// </summary>
        private void HoldPeriodsOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            // ReSharper restore AssignNullToNotNullAttribute
            OnPropertyChanged("HoldPeriods");
        }

        /// <summary>
        /// Forwards any change inside the nested client-mode object as a change of Mode.
        /// </summary>
        private void ModeOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            // ReSharper restore AssignNullToNotNullAttribute
            OnPropertyChanged("Mode");
        }

        /// <summary>
        /// Invariant definition.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]

        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Both fields hold objects once construction finishes, because every path that assigns
            // them goes through a setter that rejects null.
            Contract.Invariant(_holdPeriods != null);
            Contract.Invariant(_mode != null);
        }

        #endregion

        /// <summary>
        /// Exposes the runtime type through the COM interface by forwarding to the inherited
        /// GetType.
        /// </summary>
        Type _EasyAEInstanceParameters.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// Hidden from the debugger so that only the HoldPeriods and Mode properties appear when an
        /// instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEClientHoldPeriods _holdPeriods;

        /// <summary>
        /// Hidden like _holdPeriods. It is replaced only through the Mode setter, which keeps the
        /// PropertyChanged subscription attached to the current object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEClientMode _mode;
    }
}
