/*
 * Holds the settings for operations aimed at a computer rather than at one OPC server: whether
 * browsing for servers may read the registry or go through categories, a reconnect delay in
 * milliseconds, and the COM instantiation parameters. Each setting lives in a private field seeded
 * from a default. It changes through a setter that raises PropertyChanged only when the value
 * really changes. The same four settings pass, in the same order, through binary serialization,
 * XML reading and writing, copying and equality. The copy constructor is the only cloning path.
 */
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
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Engine.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;

// ReSharper disable All

#pragma warning disable 1591
namespace BriviNex.EasyOpc.Engine
{
    // Mutable parameter object that is also exposed to COM. Value equality comes from Equals, ==,
    // != and GetHashCode. Notifications come from INotifyPropertyChanged.
    [Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyMachineParameters))]
    [ComVisible(true)]
    [System.ComponentModel.Description(@"Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [DesignableAttribute]
    [System.ComponentModel.DisplayName(@"Easy OPC Machine Parameters")]
    [Guid("0A13EC70-7D4B-4155-9AD7-C0401DD3DDC1")]
    [Instances("BriviNex.EasyOpcFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyMachineParameters))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyMachineParameters: Parameters, ComTypes._EasyMachineParameters, INotifyPropertyChanged
    {
        // Default values
        public const bool DefaultBrowseFromRegistry = true;
        // Seeds the field and is the fallback value in ReadXmlElement and WriteXmlElement. The
        // DefaultValue attribute on BrowseViaCategories repeats true as a literal, so the two must
        // be changed together, as must DefaultBrowseFromRegistry and its property.
        public const bool DefaultBrowseViaCategories = true;
        // 5000 milliseconds is 5 seconds. The DefaultValue attribute on MachineReconnectDelay names
        // this constant, so designers and the default-value testers agree with it.
        public const int DefaultMachineReconnectDelay = 5000;

        #region Class straight members

        // Constructors
        public EasyMachineParameters()
        {
        }

        // Copy constructor used by DeepClone. The nested ComInstantiationParameters is rebuilt
        // through its own copy constructor, so the copy never shares that object with the source.
        // PassThroughNonNull hands the argument to the base constructor, which runs before this
        // body.
        public EasyMachineParameters([NotNull] EasyMachineParameters machineParameters)
            : base(Always.PassThroughNonNull(machineParameters, nameof(machineParameters)))
        {
            Always.RequiresNotNull(machineParameters, nameof(machineParameters));
            _browseFromRegistry = machineParameters.BrowseFromRegistry;
            _browseViaCategories = machineParameters.BrowseViaCategories;
            // Copying here matters: sharing the source's instance would let a change made through
            // one object show up in the other.
            _comInstantiationParameters = new ComInstantiationParameters(machineParameters.ComInstantiationParameters);
            _machineReconnectDelay = machineParameters.MachineReconnectDelay;
        }

        // Binary deserialization constructor. It reads the same keys that GetObjectData writes.
        // Any key renamed on one side must be renamed on the other.
        protected EasyMachineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Goes through the property setters, so MachineReconnectDelay rejects a negative
            // stored value. PropertyChanged is a non-serialized field and has no subscribers yet,
            // so the events raised here reach no one.
            BrowseFromRegistry = info.GetBoolean("BrowseFromRegistry");
            BrowseViaCategories = info.GetBoolean("BrowseViaCategories");
            // Assigned to the field directly, so the setter's null check and event are skipped.
            _comInstantiationParameters = info.GetObjectNotNull<ComInstantiationParameters>("ComInstantiationParameters");
            MachineReconnectDelay = info.GetInt32("MachineReconnectDelay");
        }

        // Returns a new instance on each call, so callers may change what they get without
        // affecting other callers.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull()]
        public static EasyMachineParameters Default
        {
            get
            {
                return new EasyMachineParameters();
            }
        }

        // Built fresh on each call, as is Default. The field initializer,
        // ResetComInstantiationParameters and the XML defaults each get their own object, so none
        // of them can change another's default.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull()]
        public static ComInstantiationParameters DefaultComInstantiationParameters
        {
            get
            {
                return new ComInstantiationParameters
                {
                    ExecutionContext = 20
                };
            }
        }

        [UsedImplicitly()]
        private void ObjectInvariant()
        {
        }

        // Both null, or the same reference, gives true. Exactly one null gives false. Otherwise
        // the result comes from Equals(object), which also requires both to have the same runtime
        // type.
        public static bool operator ==([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
        {
            if (ReferenceEquals(machineParameters1, machineParameters2))
            {
                return true;
            }

            if (machineParameters1 is null || machineParameters2 is null)
            {
                return false;
            }

            return machineParameters1.Equals(machineParameters2);
        }

        // Defined as the negation of ==, so the two operators always agree, including on nulls.
        public static bool operator !=([CanBeNull] EasyMachineParameters machineParameters1, [CanBeNull] EasyMachineParameters machineParameters2)
        {
            return !(machineParameters1 == machineParameters2);
        }

        // Properties
        [DataMember()]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [System.ComponentModel.Description(@"Contains parameters that influence instantiation of OPCEnum.")]
        [System.ComponentModel.DisplayName(@"COM Instantiation Parameters")]
        public ComInstantiationParameters ComInstantiationParameters
        {
            // Never returns null when the object is built by a constructor shown here: the default
            // and the copy start from a new instance.
            get
            {
                return _comInstantiationParameters;
            }
            // Null is checked before the equality test. The equality test uses the == of
            // ComInstantiationParameters, so an equal replacement is ignored and raises no event.
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                if (value == this._comInstantiationParameters)
                {
                    return;
                }

                _comInstantiationParameters = value;
                OnPropertyChanged(nameof(ComInstantiationParameters));
            }
        }

        [DataMember()]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2_222)]
        [ValidValue(33_333_333)]
        [ValidValue(2_147_483_647)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [DefaultValue(DefaultMachineReconnectDelay)]
        [System.ComponentModel.Description(@"Machine reconnect delay. Number of milliseconds.")]
        [System.ComponentModel.DisplayName(@"Machine Reconnect Delay")]
        [System.ComponentModel.Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public int MachineReconnectDelay
        {
            // Delay in milliseconds. Zero is accepted, and so is any positive int up to
            // 2,147,483,647.
            get
            {
                return _machineReconnectDelay;
            }
            set
            {
                // Rejects negative values before comparing, so -1 and int.MinValue fail even
                // though the stored value is unchanged.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0);

                if (value == this._machineReconnectDelay)
                {
                    return;
                }

                _machineReconnectDelay = value;
                OnPropertyChanged(nameof(MachineReconnectDelay));
            }
        }

        [DataMember()]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(true)]
        [System.ComponentModel.Description(@"Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
        [System.ComponentModel.DisplayName(@"Browse Via Categories")]
        public bool BrowseViaCategories
        {
            get
            {
                return _browseViaCategories;
            }
            // Raises PropertyChanged only when the stored value actually flips. Setting the same
            // value twice raises the event once.
            set
            {
                if (value == this._browseViaCategories)
                {
                    return;
                }

                _browseViaCategories = value;
                OnPropertyChanged(nameof(BrowseViaCategories));
            }
        }

        [DataMember()]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(true)]
        [System.ComponentModel.Description(@"Allows direct registry access (local or remote) when browsing for OPC servers.")]
        [System.ComponentModel.DisplayName(@"Browse From Registry")]
        public bool BrowseFromRegistry
        {
            get
            {
                return _browseFromRegistry;
            }
            // Same change-only pattern as BrowseViaCategories.
            set
            {
                if (value == this._browseFromRegistry)
                {
                    return;
                }

                _browseFromRegistry = value;
                OnPropertyChanged(nameof(BrowseFromRegistry));
            }
        }

        // Methods
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain EasyMachineParameters, in either direction.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }

            // The cast makes overload resolution pick the protected Equals(EasyMachineParameters),
            // not this method again.
            return Equals((EasyMachineParameters) obj);
        }

        [System.ComponentModel.Description(@"Determines the effective COM instantiation parameters.")]
        public ComInstantiationParameters GetEffectiveComInstantiationParameters()
        {
            // Starts from a copy of the process-wide configuration's parameters. The override then
            // changes only the copy, and the shared configuration stays as it was.
            var result = new ComInstantiationParameters(ComManagement.Instance.Configuration.InstantiationParameters);
            result.OverrideBy(ComInstantiationParameters);
            return result;
        }

        // Leaves out ComInstantiationParameters and the base state. Objects that are equal still
        // hash the same, but those fields do not spread the hash. Example: true, true and 5000
        // give 1 ^ 1 ^ 5000 = 5000, the same as false, false and 5000.
        public override int GetHashCode()
        {
            return BrowseFromRegistry.GetHashCode()
                   ^ BrowseViaCategories.GetHashCode()
                   ^ MachineReconnectDelay.GetHashCode()
                   ^ 0;
        }
        #endregion

        #region Class nested members

        #region explicit ComTypes._EasyMachineParameters interface implementation
        // COM clients see the object's ToString text here.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyMachineParameters.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        // Forwards to the base class's COM interface, so both interfaces read and write the same
        // StandardName.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyMachineParameters.StandardName
        {
            get
            {
                return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            }
            set
            {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        // Gives COM callers the runtime type through the interface, since the interface member
        // hides object.GetType.
        System.Type ComTypes._EasyMachineParameters.GetType()
        {
            return base.GetType();
        }

        // COM variant that takes the configuration as an object, which must be a ComConfiguration
        // or the cast throws. It calls OverrideBy directly on that configuration's
        // InstantiationParameters and returns the result, without first making the copy that the
        // public overload makes.
        ComInstantiationParameters ComTypes._EasyMachineParameters.GetEffectiveComInstantiationParameters(object comConfiguration)
        {
            Always.RequiresNotNull(comConfiguration, nameof(comConfiguration));
            return ((ComConfiguration)comConfiguration).InstantiationParameters.OverrideBy(ComInstantiationParameters);
        }
        #endregion

        // Clone is a deep copy because DeepClone goes through the copy constructor.
        public override object Clone()
        {
            return DeepClone();
        }

        // Kept out of serialization by the NonSerialized field attribute, so subscribers are never
        // serialized with the parameters.
        [System.ComponentModel.Description(@"Occurs when a property value changes.")]
        [System.ComponentModel.DisplayName(@"Property Changed")]
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        // The base writes its data first. The keys below must match those read by the
        // deserialization constructor.
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("BrowseFromRegistry", BrowseFromRegistry);
            info.AddValue("BrowseViaCategories", BrowseViaCategories);
            info.AddValue("ComInstantiationParameters", ComInstantiationParameters);
            info.AddValue("MachineReconnectDelay", MachineReconnectDelay);
        }

        // The base comparison runs first. ComInstantiationParameters is compared with static
        // object.Equals, which treats two nulls as equal and otherwise defers to that type's
        // Equals.
        protected bool Equals([NotNull] EasyMachineParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other)
                   && other.BrowseFromRegistry == BrowseFromRegistry
                   && other.BrowseViaCategories == BrowseViaCategories
                   && Equals(other.ComInstantiationParameters, ComInstantiationParameters)
                   && other.MachineReconnectDelay == MachineReconnectDelay;
        }

        // CallerMemberName fills in the calling property's name when no argument is given. The
        // null-conditional call does nothing when there are no subscribers.
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Elements are read one after another, so this order must match WriteXmlElement. Each read
        // falls back to its default when the element is absent, and values pass through the
        // setters and their checks.
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            BrowseFromRegistry = reader.ReadElementContentAsBooleanWithDefault("BrowseFromRegistry", XmlNs, DefaultBrowseFromRegistry);
            BrowseViaCategories = reader.ReadElementContentAsBooleanWithDefault("BrowseViaCategories", XmlNs, DefaultBrowseViaCategories);
            ComInstantiationParameters = reader.DeserializeWithDefault<ComInstantiationParameters>("ComInstantiationParameters", XmlNs, DefaultComInstantiationParameters);
            MachineReconnectDelay = reader.ReadElementContentAsIntWithDefault("MachineReconnectDelay", XmlNs, DefaultMachineReconnectDelay);
        }

        // The base content is written first, then the four elements in the order ReadXmlElement
        // expects. The default passed with each value is the same one the reader uses as its
        // fallback.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("BrowseFromRegistry", XmlNs, BrowseFromRegistry, DefaultBrowseFromRegistry);
            writer.WriteElementStringAsBooleanWithDefault("BrowseViaCategories", XmlNs, BrowseViaCategories, DefaultBrowseViaCategories);
            writer.SerializeWithDefault("ComInstantiationParameters", XmlNs, ComInstantiationParameters, DefaultComInstantiationParameters);
            writer.WriteElementStringAsIntWithDefault("MachineReconnectDelay", XmlNs, MachineReconnectDelay, DefaultMachineReconnectDelay);
        }

        // Class private pseudoproperties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull()]
        private string XmlNs
        {
            // Element namespace taken from the data-contract namespace worked out for this object,
            // so reader and writer use the same one.
            get
            {
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        // Methods
        [NotNull()]
        private EasyMachineParameters DeepClone()
        {
            return new EasyMachineParameters(this);
        }

        // Found by component-model designers through its ResetComInstantiationParameters name. It
        // restores a fresh default instance through the setter, which raises PropertyChanged if
        // the value differs.
        private void ResetComInstantiationParameters()
        {
            ComInstantiationParameters = DefaultComInstantiationParameters;
        }

        // Designers check this before writing the property. The result depends on the != of
        // ComInstantiationParameters against a freshly built default.
        private bool ShouldSerializeComInstantiationParameters()
        {
            return ComInstantiationParameters != DefaultComInstantiationParameters;
        }

        // Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseFromRegistry = DefaultBrowseFromRegistry;

        // Starts from its Default constant, so a default-constructed object matches the values
        // that the XML reader uses when elements are missing.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseViaCategories = DefaultBrowseViaCategories;

        // Each instance gets its own default object from DefaultComInstantiationParameters, so
        // instances never share it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull()]
        private ComInstantiationParameters _comInstantiationParameters = DefaultComInstantiationParameters;

        // Holds milliseconds and stays at or above zero, because every path in through a setter,
        // or the deserialization constructor, checks the sign.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _machineReconnectDelay = DefaultMachineReconnectDelay;

        #endregion
    }
}
#pragma warning restore 1591
