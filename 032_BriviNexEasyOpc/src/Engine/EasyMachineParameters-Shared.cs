using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Setup;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    ///     Contains the engine types.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Contains parameters related to operations that target a specific computer
    /// but not a specific OPC server, such as browsing for OPC servers using various methods.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyMachineParameters))]
    [Designable]
    [Guid("0A13EC70-7D4B-4155-9AD7-C0401DD3DDC1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server," +
        " such as browsing for OPC servers using various methods.")]
    [Instances(typeof(EasyMachineParameters))]
    [Instances("BriviNex.EasyOpcFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof(_Parameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1"
        + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyMachineParameters : Parameters, _EasyMachineParameters, System.ComponentModel.INotifyPropertyChanged
    {
        #region Public Constants

        /// <summary>
        ///     Default value of the <see cref="BrowseFromRegistry" /> property.
        /// </summary>
        public const bool DefaultBrowseFromRegistry = true;

        /// <summary>
        ///     Default value of the <see cref="BrowseViaCategories" /> property.
        /// </summary>
        public const bool DefaultBrowseViaCategories = true;

        /// <summary>
        ///     Default value of the <see cref="ExecutionContext" /> property.
        /// </summary>
        public const long DefaultExecutionContext = 20;

        /// <summary>
        ///     Default value of the <see cref="MachineReconnectDelay" /> property.
        /// </summary>
        public const int DefaultMachineReconnectDelay = 5000;

        /// <summary>
        ///     Default value of the <see cref="TurnOffActivationSecurity" /> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        public const bool DefaultTurnOffActivationSecurity = false;

        /// <summary>
        ///     Default value of the <see cref="TurnOffCallSecurity" /> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        public const bool DefaultTurnOffCallSecurity = false;

        /// <summary>
        ///     Default value of the <see cref="UseCustomSecurity" /> property.
        /// </summary>
        public const bool DefaultUseCustomSecurity = true;

        #endregion

        #region Private Fields

        // These two security flags start false through the bool default rather than an
        // initializer, which matches DefaultTurnOffActivationSecurity and
        // DefaultTurnOffCallSecurity.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _turnOffActivationSecurity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _turnOffCallSecurity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseFromRegistry = DefaultBrowseFromRegistry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseViaCategories = DefaultBrowseViaCategories;

        // This is held as long so the public property can span the full 0 to uint.MaxValue range
        // while the class stays CLS-compliant. ObjectInvariant keeps it inside that range.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _executionContext = DefaultExecutionContext;

        // ObjectInvariant requires this to stay non-negative; zero is a valid delay.
        private int _machineReconnectDelay = DefaultMachineReconnectDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _useCustomSecurity = DefaultUseCustomSecurity;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="EasyMachineParameters"/> class.
        /// </summary>
        // ReSharper disable once RedundantEmptyObjectCreationArgumentList
        public EasyMachineParameters()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EasyMachineParameters"/> class.
        ///     Initializes its property values based on the given instance.
        /// </summary>
        /// <param name="machineParameters">Parameters whose values will be copied to the new object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyMachineParameters([NotNull] EasyMachineParameters machineParameters)
        {
            {
                // A null source fails here with the contract's argument exception.
                ContractUtils.RequiresNotNull(machineParameters, "machineParameters");
            }
            _browseFromRegistry = machineParameters.BrowseFromRegistry;
            _browseViaCategories = machineParameters.BrowseViaCategories;
            _executionContext = machineParameters.ExecutionContext;
            _machineReconnectDelay = machineParameters.MachineReconnectDelay;
            _turnOffActivationSecurity = machineParameters.TurnOffActivationSecurity;
            _turnOffCallSecurity = machineParameters.TurnOffCallSecurity;
            _useCustomSecurity = machineParameters.UseCustomSecurity;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EasyMachineParameters"/> class.
        ///     Supplies the serialization engine with data needed to fully describe this object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyMachineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            {
                ContractUtils.RequiresNotNull(info, "info");
            }
            _browseFromRegistry = info.GetBoolean("BrowseFromRegistry");
            _browseViaCategories = info.GetBoolean("BrowseViaCategories");
            _executionContext = info.GetInt64("ExecutionContext");
            _machineReconnectDelay = info.GetInt32("MachineReconnectDelay");
            _turnOffActivationSecurity = info.GetBoolean("TurnOffActivationSecurity");
            _turnOffCallSecurity = info.GetBoolean("TurnOffCallSecurity");
            _useCustomSecurity = info.GetBoolean("UseCustomSecurity");
        }

        /// <summary>
        ///     Gets a new instance of the <see cref="EasyMachineParameters"/> class initialized
        ///     with default values.
        /// </summary>
        [NotNull]
        public static EasyMachineParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
                // A default registered with Setup.Provider takes precedence. Otherwise a fresh
                // instance is built on every call, so changing the result never affects later
                // callers.
                return Setup.Provider.EasyMachineParametersDefault ??
                   new EasyMachineParameters()
                   {
                       BrowseFromRegistry = DefaultBrowseFromRegistry,
                       BrowseViaCategories = DefaultBrowseViaCategories,
                       ExecutionContext = (uint) DefaultExecutionContext,
                       MachineReconnectDelay = DefaultMachineReconnectDelay,
                       TurnOffActivationSecurity = DefaultTurnOffActivationSecurity,
                       TurnOffCallSecurity = DefaultTurnOffCallSecurity,
                       UseCustomSecurity = DefaultUseCustomSecurity
                   };
            }
        }

        /// <summary>
        ///     Compares two value of type <see cref="EasyMachineParameters"/> for equality.
        /// </summary>
        /// <param name="machineParameters1">
        ///     The first <see cref="EasyMachineParameters"/> value to compare, or <see langword="null"/>.
        ///     </param>
        /// <param name="machineParameters2">
        ///     Second <see cref="EasyMachineParameters"/> value to compare, or <see langword="null"/>.
        ///     </param>
        /// <returns>
        ///     <see langword="true" /> if the two values are equivalent, otherwise <see langword="false" /> .
        ///     </returns>
        public static bool operator ==([CanBeNull] EasyMachineParameters machineParameters1,
            [CanBeNull] EasyMachineParameters machineParameters2)
        {
            // The operands are cast to object so these comparisons use reference equality and do
            // not re-enter this overloaded operator. Identical references, including two nulls,
            // are equal.
            if (((object) machineParameters1) == ((object) machineParameters2))
            {
                return true;
            }
            // Exactly one operand is null at this point, and null never equals an instance.
            if (((object) machineParameters1) == null || ((object) machineParameters2) == null)
            {
                return false;
            }
            // This is reached only with two distinct non-null references, so the field-by-field
            // comparison decides.
            return machineParameters1.Equals(machineParameters2);
        }

        /// <summary>
        ///     Compares two value of type <see cref="EasyMachineParameters"/> for inequality.
        /// </summary>
        /// <param name="machineParameters1">
        ///     The first <see cref="EasyMachineParameters"/> value to compare, or <see langword="null"/>.
        ///     </param>
        /// <param name="machineParameters2">
        ///     Second <see cref="EasyMachineParameters"/> value to compare, or <see langword="null"/>.
        ///     </param>
        /// <returns>
        ///     <see langword="true" /> if the two values are not equivalent, otherwise <see langword="false" /> .
        ///     </returns>
        public static bool operator !=(
            [CanBeNull] EasyMachineParameters machineParameters1,
            [CanBeNull] EasyMachineParameters machineParameters2)
        {
            // Inequality is defined through the == operator, so the two operators can never
            // disagree.
            return !(machineParameters1 == machineParameters2);
        }

        #region Public Properties

        /// <summary>
        ///     Indicates execution contexts in which the OPCEnum object is to be run.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultExecutionContext)]
        [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
        [DisplayName("Execution Context")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPCEnum")]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [PropertyBehavior(true)]
        [InvalidValue((long) -9223372036854775808, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue((long) uint.MaxValue)]
        [InvalidValue((long) 4294967296, typeof (ArgumentOutOfRangeException))]
        [InvalidValue((long) 9223372036854775807, typeof (ArgumentOutOfRangeException))]
        public long ExecutionContext
        {
            get { return _executionContext; }
            set
            {
                // The accepted range is 0 to 4294967295 inclusive. For example, 4294967296 and -1
                // both throw ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= uint.MaxValue));
                if (value == _executionContext)
                    return;
                _executionContext = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Gets or sets machine reconnect delay, in milliseconds.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMachineReconnectDelay)]
        [Description("Machine reconnect delay. Number of milliseconds.")]
        [DisplayName("Machine Reconnect Delay")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1"
            + ", Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        public int MachineReconnectDelay
        {
            get { return _machineReconnectDelay; }
            set
            {
                // An unchanged value returns early, so PropertyChanged fires only on a real
                // change; the other property setters follow the same pattern.
                if (value == _machineReconnectDelay)
                    return;
                _machineReconnectDelay = value;
                // With no argument, CallerMemberName supplies "MachineReconnectDelay" as the
                // property name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether activation security should be turned off
        ///   when the OPCEnum object is created.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTurnOffActivationSecurity)]
        [Description("Indicates that activation security should be turned off when the OPCEnum object" +
            " is created.")]
        [DisplayName("Turn Off Activation Security")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPCEnum")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool TurnOffActivationSecurity
        {
            get { return _turnOffActivationSecurity; }
            set
            {
                if (value == _turnOffActivationSecurity)
                    return;
                _turnOffActivationSecurity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether custom security settings should be used for
        ///   COM object access.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultUseCustomSecurity)]
        [Description("Indicates that custom security settings should be used for COM object access.")]
        [DisplayName("Use Custom Security")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool UseCustomSecurity
        {
            get { return _useCustomSecurity; }
            set
            {
                if (value == _useCustomSecurity)
                    return;
                _useCustomSecurity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether authentication level for COM
        ///   object access should be set to None.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultTurnOffCallSecurity)]
        [Description("Sets the authentication level for COM object access to None.")]
        [DisplayName("Turn Off Call Security")]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool TurnOffCallSecurity
        {
            get { return _turnOffCallSecurity; }
            set
            {
                if (value == _turnOffCallSecurity)
                    return;
                _turnOffCallSecurity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether server can be browsed using OPCEnum object (local
        ///   or remote).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBrowseViaCategories)]
        [Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
        [DisplayName("Browse Via Categories")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPCEnum")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool BrowseViaCategories
        {
            get { return _browseViaCategories; }
            set
            {
                if (value == _browseViaCategories)
                    return;
                _browseViaCategories = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether server can be browsed using direct registry access
        ///   (local or remote).
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultBrowseFromRegistry)]
        [Description("Allows direct registry access (local or remote)" +
            " when browsing for OPC servers.")]
        [DisplayName("Browse From Registry")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool BrowseFromRegistry
        {
            get { return _browseFromRegistry; }
            set
            {
                if (value == _browseFromRegistry)
                    return;
                _browseFromRegistry = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        ///     Copies property values from this instance to the target instance.
        /// </summary>
        /// <param name="target">Target instance to copy property values to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyMachineParameters target)
        {
            {
                ContractUtils.RequiresNotNull(target, "target");
            }
        }

        /// <summary>
        ///     Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///     <see langword="true" /> if the objects are equivalent, otherwise <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            // If obj is null, or the exact type does not match, then the objects are NOT equal.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // Return true if the fields match:
            return Equals((EasyMachineParameters) obj);
        }

        /// <summary>
        ///     Retrieves a hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // XOR of the fields keeps equal instances hashing alike. Matching bool flags cancel
            // out, since true hashes to 1; two set flags XOR to 0, the same as two clear ones.
            return
                BrowseFromRegistry.GetHashCode() ^
                BrowseViaCategories.GetHashCode() ^
                ExecutionContext.GetHashCode() ^
                MachineReconnectDelay.GetHashCode() ^
                TurnOffActivationSecurity.GetHashCode() ^
                TurnOffCallSecurity.GetHashCode() ^
                UseCustomSecurity.GetHashCode() ^
                0;
        }

        #region _EasyMachineParameters Members

        string _EasyMachineParameters.DisplayString
        {
            // The COM display text is the same as ToString.
            get { return ToString(); }
        }

        string _EasyMachineParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This forwards to the _Parameters implementation, so both COM interfaces share
                // one StandardName value.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        // Duplicated property - signed properties (COM does not have uint type)
        [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_OPCEnum")]
        int _EasyMachineParameters.ExecutionContext
        {
            // In an unchecked context, values above int.MaxValue wrap to negative numbers; for
            // example, 4294967295 reads as -1.
            get { return (int) ExecutionContext; }
            // This reverses the getter's wrap: -1 becomes 4294967295. Any int therefore maps into
            // the accepted 0 to uint.MaxValue range.
            set { ExecutionContext = (uint) value; }
        }

        // ReSharper disable InconsistentNaming

        Type _EasyMachineParameters.GetType()
        {
            return GetType();
        }

        // ReSharper restore InconsistentNaming

        #endregion

        public override object Clone()
        {
            // Clone goes through the copy constructor, so it always returns a new instance and
            // never this one.
            return DeepClone();
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable Members

        // These key names make up the binary serialized form. Renaming a key, or changing a
        // value's type, changes what is written for that field.
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            { // Code Contracts
                NoContract.RequiresNotNull(info, "info");
            }
            // The base entries are added first, so a derived type's keys sit alongside those of
            // Parameters in the same SerializationInfo.
            base.GetObjectData(info, context);
            info.AddValue("BrowseFromRegistry", BrowseFromRegistry);
            info.AddValue("BrowseViaCategories", BrowseViaCategories);
            // This is written as long, the public property type, not as the int seen by COM.
            info.AddValue("ExecutionContext", ExecutionContext);
            info.AddValue("MachineReconnectDelay", MachineReconnectDelay);
            info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
            info.AddValue("TurnOffCallSecurity", TurnOffCallSecurity);
            info.AddValue("UseCustomSecurity", UseCustomSecurity);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        ///     Compares two instances for equality.
        /// </summary>
        /// <param name="machineParameters">Instance to compare to.</param>
        /// <returns>
        ///     <see langword="true" /> if the two instances are equivalent, otherwise <see langword="false" />.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] EasyMachineParameters machineParameters)
        {
            {
                // Callers reach this only after a type check, so a null argument here means a
                // direct misuse.
                ContractUtils.RequiresNotNull(machineParameters, "machineParameters");
            }

            // The actual comparison:
            return
                BrowseFromRegistry.Equals(machineParameters.BrowseFromRegistry) &&
                BrowseViaCategories.Equals(machineParameters.BrowseViaCategories) &&
                ExecutionContext.Equals(machineParameters.ExecutionContext) &&
                MachineReconnectDelay.Equals(machineParameters.MachineReconnectDelay) &&
                TurnOffActivationSecurity.Equals(machineParameters.TurnOffActivationSecurity) &&
                TurnOffCallSecurity.Equals(machineParameters.TurnOffCallSecurity) &&
                UseCustomSecurity.Equals(machineParameters.UseCustomSecurity) &&
                true;
        }

        /// <summary>
        ///     Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        /// <devdoc>
        ///     Raises the PropertyChanged event, if the event exists on the class that uses this method
        ///     as a helper. This method supports the BriviNex infrastructure and is not intended to be used
        ///     directly from your code.
        ///     </devdoc>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // The handler is copied to a local so that an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Protected Internal Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            {
                NoContract.RequiresNotNull(reader, "reader");
            }
            // The elements are read in sequence, so this order must match the order in
            // WriteXmlElement; the base element content comes first in both.
            base.ReadXmlElement(reader);
            // Each value is assigned through its property setter, so reading XML raises
            // PropertyChanged for every value that differs and applies the setter's checks.
            BrowseFromRegistry = reader.ReadElementContentAsBooleanWithDefault("BrowseFromRegistry", XmlNs, DefaultBrowseFromRegistry);
            BrowseViaCategories = reader.ReadElementContentAsBooleanWithDefault("BrowseViaCategories", XmlNs, DefaultBrowseViaCategories);
            // Because this goes through the ExecutionContext setter, an XML value outside 0 to
            // uint.MaxValue throws ArgumentOutOfRangeException.
            ExecutionContext = reader.ReadElementContentAsLongWithDefault("ExecutionContext", XmlNs, DefaultExecutionContext);
            MachineReconnectDelay = reader.ReadElementContentAsIntWithDefault("MachineReconnectDelay", XmlNs, DefaultMachineReconnectDelay);
            TurnOffActivationSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs, DefaultTurnOffActivationSecurity);
            TurnOffCallSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffCallSecurity", XmlNs, DefaultTurnOffCallSecurity);
            UseCustomSecurity = reader.ReadElementContentAsBooleanWithDefault("UseCustomSecurity", XmlNs, DefaultUseCustomSecurity);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            {
                NoContract.RequiresNotNull(writer, "writer");
            }
            base.WriteXmlElement(writer);
            // Each write passes the matching Default constant, the same one ReadXmlElement uses as
            // its fallback for that element.
            writer.WriteElementStringAsBooleanWithDefault("BrowseFromRegistry", XmlNs, BrowseFromRegistry, DefaultBrowseFromRegistry);
            writer.WriteElementStringAsBooleanWithDefault("BrowseViaCategories", XmlNs, BrowseViaCategories, DefaultBrowseViaCategories);
            writer.WriteElementStringAsLongWithDefault("ExecutionContext", XmlNs, ExecutionContext, DefaultExecutionContext);
            writer.WriteElementStringAsIntWithDefault("MachineReconnectDelay", XmlNs, MachineReconnectDelay, DefaultMachineReconnectDelay);
            writer.WriteElementStringAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs, TurnOffActivationSecurity, DefaultTurnOffActivationSecurity);
            writer.WriteElementStringAsBooleanWithDefault("TurnOffCallSecurity", XmlNs, TurnOffCallSecurity, DefaultTurnOffCallSecurity);
            writer.WriteElementStringAsBooleanWithDefault("UseCustomSecurity", XmlNs, UseCustomSecurity, DefaultUseCustomSecurity);
        }

        #endregion

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The namespace comes from Assistant, so reads and writes use the same namespace
                // as the base class elements.
                return Assistant.XmlNs;
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyMachineParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
            // The copy constructor always allocates, so the result is never this instance.
            return new EasyMachineParameters(this);
        }

        #endregion Private Methods

        #region ObjectInvariant

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // ExecutionContext should be uint, but we need backward compatibility with .NET 3 and .NET 4 (COM)
            Contract.Invariant((0 <= _executionContext) && (_executionContext <= uint.MaxValue));
            // A negative reconnect delay breaks this invariant even though zero is allowed.
            Contract.Invariant(_machineReconnectDelay >= 0);
        }
        #endregion
    }
}
