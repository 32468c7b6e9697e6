/*
 * Keeps four nested setting objects for one Data Access client instance (client mode, update
 * rates, timeouts and hold periods) on top of the base class's own instance parameters. Each
 * property setter moves its change handler from the old child object to the new one and then
 * raises a change notification, so an edit made inside a child surfaces here as a change of the
 * named property. Construction, copying, binary serialization, XML reading and writing, reset and
 * equality all handle the same four members, always after the base class has handled its own part.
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
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    // ========================================================================

    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true), ComDefaultInterface(typeof(_EasyDAInstanceParameters))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [Designable]
    [Guid("F1C78CF6-F18A-43EA-9F74-182CFFE6FAE0")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAInstanceParameters))]
    [KnownType(typeof(EasyDAClientMode))]
    [KnownType(typeof(EasyDAClientUpdateRates))]
    [KnownType(typeof(EasyDAClientTimeouts))]
    [KnownType(typeof(EasyDAClientHoldPeriods))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAInstanceParameters : EasyInstanceParameters, _EasyDAInstanceParameters, ICloneable
    {
        /// <summary>
        /// Chains to the four-argument constructor with each child type's Default, so the
        /// parameterless base constructor runs and every setter attaches its handler exactly as for
        /// explicit arguments.
        /// </summary>
        public EasyDAInstanceParameters()
            : this(EasyDAClientMode.Default, EasyDAClientUpdateRates.Default, EasyDAClientTimeouts.Default, EasyDAClientHoldPeriods.Default)
        {
        }

        /// <summary>
        /// Takes the four child objects as given and keeps them by reference, so later edits made
        /// through the caller's references raise this instance's change notifications.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAInstanceParameters(
            [NotNull] EasyDAClientMode clientMode,
            [NotNull] EasyDAClientUpdateRates updateRates,
            [NotNull] EasyDAClientTimeouts timeouts,
            [NotNull] EasyDAClientHoldPeriods holdPeriods)
        {
            // All four arguments are checked before any assignment, so a null in any position
            // fails before a single handler is attached.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
            ContractUtils.RequiresNotNull(updateRates, "updateRates");
            ContractUtils.RequiresNotNull(timeouts, "timeouts");
            ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");

            // On these first assignments the backing fields are still null, so each setter skips
            // the unsubscribe step and only subscribes; each assignment also raises a change
            // notification during construction.
            Mode = clientMode;
            UpdateRates = updateRates;
            Timeouts = timeouts;
            HoldPeriods = holdPeriods;
        }

        /// <summary>
        /// Copy constructor: the base constructor receives the argument before the null check below
        /// runs, then each child is copied through its own copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAInstanceParameters([NotNull] EasyDAInstanceParameters instanceParameters)
            : base(instanceParameters)
        {
            ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
            Contract.Requires(instanceParameters.Mode != null);
            // Because new child objects are created, the copy's handlers attach to them and not to
            // the source's children, so later edits to either instance do not notify the other.
            Mode = new EasyDAClientMode(instanceParameters.Mode);
            UpdateRates = new EasyDAClientUpdateRates(instanceParameters.UpdateRates);
            Timeouts = new EasyDAClientTimeouts(instanceParameters.Timeouts);
            HoldPeriods = new EasyDAClientHoldPeriods(instanceParameters.HoldPeriods);
        }

        /// <summary>
        /// Deserialization constructor; the keys read here must stay identical to those written in
        /// GetObjectData, and assigning through the setters re-attaches the change handlers, which
        /// binary deserialization does not restore by itself.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAInstanceParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            HoldPeriods = (EasyDAClientHoldPeriods)info.GetValue("HoldPeriods", typeof(EasyDAClientHoldPeriods));
            Mode = (EasyDAClientMode)info.GetValue("Mode", typeof(EasyDAClientMode));
            Timeouts = (EasyDAClientTimeouts)info.GetValue("Timeouts", typeof(EasyDAClientTimeouts));
            UpdateRates = (EasyDAClientUpdateRates)info.GetValue("UpdateRates", typeof(EasyDAClientUpdateRates));
        }

        /// <summary>
        /// Builds a new instance on every call, so code comparing against Default must use Equals
        /// or ==, which compare contents, not references.
        /// </summary>
        [NotNull]
        public static EasyDAInstanceParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAInstanceParameters>();
                return new EasyDAInstanceParameters();
            }
        }

        /// <summary>
        /// Uses the static object.Equals: both null gives true, exactly one null gives false,
        /// otherwise the virtual Equals(object) override below decides.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyDAInstanceParameters left, [CanBeNull] EasyDAInstanceParameters right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] EasyDAInstanceParameters left, [CanBeNull] EasyDAInstanceParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Setter rejects null; the InvalidValue attribute declares the matching
        /// ArgumentNullException for a null value.
        /// </summary>
        [ContractVerification(false)]
        [DataMember]
        [Description("Specifies optimization parameters that reduce the load on the OPC server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDAClientHoldPeriods))]
        public EasyDAClientHoldPeriods HoldPeriods
        {
            get { return _holdPeriods; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // Detaching from the old object stops it from forwarding its later changes to this
                // instance; if the same object is assigned again it is detached and re-attached,
                // leaving exactly one subscription.
                if (HasHoldPeriods())
                    _holdPeriods.PropertyChanged -= HoldPeriodsOnPropertyChanged;
                _holdPeriods = value;
                _holdPeriods.PropertyChanged += HoldPeriodsOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same replace-and-resubscribe pattern as HoldPeriods, with ModeOnPropertyChanged as the
        /// forwarding handler.
        /// </summary>
        [ContractVerification(false)]
        [DataMember]
        [Description("Specifies common parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientModeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDAClientMode))]
        public EasyDAClientMode Mode
        {
            get { return _mode; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (HasMode())
                    _mode.PropertyChanged -= ModeOnPropertyChanged;
                _mode = value;
                _mode.PropertyChanged += ModeOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same replace-and-resubscribe pattern, forwarding changes through
        /// TimeoutsOnPropertyChanged.
        /// </summary>
        [DataMember]
        [Description("Specifies the maximum amount of time the various operations are allowed to take.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDAClientTimeouts))]
        public EasyDAClientTimeouts Timeouts
        {
            get { return _timeouts; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (HasTimeouts())
                    _timeouts.PropertyChanged -= TimeoutsOnPropertyChanged;
                _timeouts = value;
                _timeouts.PropertyChanged += TimeoutsOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same replace-and-resubscribe pattern, forwarding changes through
        /// UpdateRatesOnPropertyChanged.
        /// </summary>
        [DataMember]
        [Description("Specifies the \"hints\" for OPC update rates used when other explicit information is missing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDAClientUpdateRates))]
        public EasyDAClientUpdateRates UpdateRates
        {
            get { return _updateRates; }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (HasUpdateRates())
                    _updateRates.PropertyChanged -= UpdateRatesOnPropertyChanged;
                _updateRates = value;
                _updateRates.PropertyChanged += UpdateRatesOnPropertyChanged;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived class never equals a
        /// plain EasyDAInstanceParameters even with identical settings.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyDAInstanceParameters)obj);
        }

        /// <summary>
        /// Folds the four child hashes in a fixed order; with child hashes 1, 2, 3 and 4 the steps
        /// give 1, then 397 XOR 2 = 399, then 158403 XOR 3 = 158400, then 62884800 XOR 4 =
        /// 62884804. The result follows the children's current values, so editing a child changes
        /// the hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;
            hashCode = (hashCode * 397) ^ HoldPeriods.GetHashCode();
            hashCode = (hashCode * 397) ^ Mode.GetHashCode();
            hashCode = (hashCode * 397) ^ Timeouts.GetHashCode();
            hashCode = (hashCode * 397) ^ UpdateRates.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// The base part is reset first; each member is then replaced through its setter, so
        /// handlers move to the new default objects and one notification is raised per member.
        /// </summary>
        protected override void Reset(bool withPlugins)
        {
            base.Reset(withPlugins);
            HoldPeriods = EasyDAClientHoldPeriods.Default;
            Mode = EasyDAClientMode.Default;
            Timeouts = EasyDAClientTimeouts.Default;
            UpdateRates = EasyDAClientUpdateRates.Default;
        }

        #region System.ICloneable interface implementation

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // Delegates to the public Clone, which copies through the copy constructor.
            return Clone();
        }

        #endregion // System.ICloneable interface implementation

        /// <summary>
        /// Writes the base data first and then the four members under the keys that the
        /// deserialization constructor reads back.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("HoldPeriods", HoldPeriods);
            info.AddValue("Mode", Mode);
            info.AddValue("Timeouts", Timeouts);
            info.AddValue("UpdateRates", UpdateRates);
        }

        /// <summary>
        /// Returns ToString() of this instance for COM clients.
        /// </summary>
        string _EasyDAInstanceParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return ToString();
            }
        }

        /// <summary>
        /// Forwards both get and set to the base class's explicit _Parameters implementation by
        /// casting this, so both interfaces share one stored name.
        /// </summary>
        string _EasyDAInstanceParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface; base.GetType() still returns the
        /// actual runtime type, including derived classes.
        /// </summary>
        Type _EasyDAInstanceParameters.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// Compares the base part first and then each child with the equality operator of the
        /// child's own type, so the result depends on how those types define ==.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDAInstanceParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return base.Equals(other)
                && HoldPeriods == other.HoldPeriods
                && Mode == other.Mode
                && Timeouts == other.Timeouts
                && UpdateRates == other.UpdateRates;
        }

        /// <summary>
        /// The base elements are read first; each member is read by element name in the same order
        /// WriteXmlElement writes them, with its type's Default passed as the fallback value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            HoldPeriods = reader.DeserializeWithDefault("HoldPeriods", XmlNs, EasyDAClientHoldPeriods.Default);
            Mode = reader.DeserializeWithDefault("Mode", XmlNs, EasyDAClientMode.Default);
            Timeouts = reader.DeserializeWithDefault("Timeouts", XmlNs, EasyDAClientTimeouts.Default);
            UpdateRates = reader.DeserializeWithDefault("UpdateRates", XmlNs, EasyDAClientUpdateRates.Default);
        }

        /// <summary>
        /// Writes the base elements first, then each member under this type's namespace, passing
        /// the type's Default alongside the current value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("HoldPeriods", XmlNs, HoldPeriods, EasyDAClientHoldPeriods.Default);
            writer.SerializeWithDefault("Mode", XmlNs, Mode, EasyDAClientMode.Default);
            writer.SerializeWithDefault("Timeouts", XmlNs, Timeouts, EasyDAClientTimeouts.Default);
            writer.SerializeWithDefault("UpdateRates", XmlNs, UpdateRates, EasyDAClientUpdateRates.Default);
        }

        /// <summary>
        /// ResetX and ShouldSerializeX pairs follow the System.ComponentModel naming pattern that
        /// property descriptors locate by reflection to reset a property and decide whether it
        /// differs from its default.
        /// </summary>
        protected void ResetHoldPeriods()
        {
            HoldPeriods = EasyDAClientHoldPeriods.Default;
        }

        /// <summary>
        /// Returns false when HoldPeriods compares equal to a freshly obtained Default, so an
        /// unchanged value reports nothing to persist.
        /// </summary>
        protected bool ShouldSerializeHoldPeriods()
        {
            return HoldPeriods != EasyDAClientHoldPeriods.Default;
        }

        protected void ResetMode()
        {
            Mode = EasyDAClientMode.Default;
        }

        /// <summary>
        /// Uses the != operator of the child type against its Default, as for the other members.
        /// </summary>
        protected bool ShouldSerializeMode()
        {
            return Mode != EasyDAClientMode.Default;
        }

        protected void ResetTimeouts()
        {
            Timeouts = EasyDAClientTimeouts.Default;
        }

        protected bool ShouldSerializeTimeouts()
        {
            return Timeouts != EasyDAClientTimeouts.Default;
        }

        protected void ResetUpdateRates()
        {
            UpdateRates = EasyDAClientUpdateRates.Default;
        }

        protected bool ShouldSerializeUpdateRates()
        {
            return UpdateRates != EasyDAClientUpdateRates.Default;
        }

        /// <summary>
        /// XML namespace for the four elements: the CLR namespace of this type, or an empty string
        /// if the runtime reports none.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return typeof(EasyDAInstanceParameters).Namespace ?? string.Empty;
            }
        }

        /// <summary>
        /// Builds a copy through the copy constructor, so the copy owns new child objects and its
        /// own handler subscriptions.
        /// </summary>
        public override object Clone()
        {
            return new EasyDAInstanceParameters(this);
        }

        /// <summary>
        /// Static contract checking is switched off here because this null test runs in the setters
        /// during construction, before the non-null invariant holds.
        /// </summary>
        [ContractVerification(false)]
        private bool HasHoldPeriods()
        {
            return _holdPeriods != null;
        }

        [ContractVerification(false)]
        private bool HasMode()
        {
            return _mode != null;
        }

        [ContractVerification(false)]
        private bool HasTimeouts()
        {
            return _timeouts != null;
        }

        [ContractVerification(false)]
        private bool HasUpdateRates()
        {
            return _updateRates != null;
        }

        /// <summary>
        /// Forwards any change inside the hold-periods object as a change of HoldPeriods, without
        /// passing on which inner property changed.
        /// </summary>
        private void HoldPeriodsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            OnPropertyChanged("HoldPeriods");
        }

        /// <summary>
        /// Forwards any change inside the mode object as a change of Mode.
        /// </summary>
        private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            OnPropertyChanged("Mode");
        }

        /// <summary>
        /// After construction all four backing fields must be non-null; the setters keep this by
        /// rejecting null values.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_holdPeriods != null);
            Contract.Invariant(_mode != null);
            Contract.Invariant(_timeouts != null);
            Contract.Invariant(_updateRates != null);
        }

        /// <summary>
        /// Forwards any change inside the timeouts object as a change of Timeouts.
        /// </summary>
        private void TimeoutsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            OnPropertyChanged("Timeouts");
        }

        /// <summary>
        /// Forwards any change inside the update-rates object as a change of UpdateRates.
        /// </summary>
        private void UpdateRatesOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
            OnPropertyChanged("UpdateRates");
        }

        /// <summary>
        /// Backing fields are assigned only through the property setters, which keeps each field
        /// paired with exactly one subscribed handler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAClientHoldPeriods _holdPeriods;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAClientMode _mode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAClientTimeouts _timeouts;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAClientUpdateRates _updateRates;
    }

    // ========================================================================
}
