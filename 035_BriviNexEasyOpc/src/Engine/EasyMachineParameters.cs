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
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.Engine
{
    /// <summary>
    /// Contains parameters related to operations that target a specific computer
    /// but not a specific OPC server, such as browsing for OPC servers using various methods.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyMachineParameters))]
    [ComVisible(true)]
    [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [DesignableAttribute]
    [Guid("0A13EC70-7D4B-4155-9AD7-C0401DD3DDC1")]
    [Instances("BriviNex.EasyOpcClassicFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyMachineParameters))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyMachineParameters : Parameters, _EasyMachineParameters, ICloneable, INotifyPropertyChanged
    {
        #region Predefined Constant Values

        /// <summary>
        /// Predefined constant value: <c>true</c>.
        /// </summary>
        public const bool DefaultBrowseFromRegistry = true;

        /// <summary>
        /// Predefined constant value: <c>true</c>.
        /// </summary>
        public const bool DefaultBrowseViaCategories = true;

        /// <summary>
        /// Predefined constant value: <c>20</c>.
        /// </summary>
        public const long DefaultExecutionContext = 20L;

        /// <summary>
        /// Predefined constant value: <c>5 000</c>.
        /// </summary>
        public const int DefaultMachineReconnectDelay = 5000;

        /// <summary>
        /// Predefined constant value: <c>false</c>.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        public const bool DefaultTurnOffActivationSecurity = false;

        /// <summary>
        /// Predefined constant value: <c>false</c>.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        public const bool DefaultTurnOffCallSecurity = false;

        /// <summary>
        /// Predefined constant value: <c>true</c>.
        /// </summary>
        public const bool DefaultUseCustomSecurity = true;

        #endregion


        #region Instance Fields

        /// <summary>
        /// Field for <c>TurnOffActivationSecurity</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _turnOffActivationSecurity;

        /// <summary>
        /// Field for <c>TurnOffCallSecurity</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _turnOffCallSecurity;

        /// <summary>
        /// Field for <c>BrowseFromRegistry</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseFromRegistry = true;

        /// <summary>
        /// Field for <c>BrowseViaCategories</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _browseViaCategories = true;

        /// <summary>
        /// Field for <c>ExecutionContext</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _executionContext = 20L;

        /// <summary>
        /// Field for <c>MachineReconnectDelay</c> property.
        /// </summary>
        private int _machineReconnectDelay = 5000;

        /// <summary>
        /// Field for <c>UseCustomSecurity</c> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _useCustomSecurity = true;

        #endregion


        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyMachineParameters()
        {
            // Yes, we need this explicitly declared, so that it can be called from public derived classes
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="machineParameters">Another parameter object to create a copy of.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyMachineParameters([JetBrains.Annotations.NotNull] EasyMachineParameters machineParameters)
        {
            // A null source fails here, before any field is written, so no half-copied object is
            // produced.
            ContractUtils.RequiresNotNull(machineParameters, nameof(machineParameters));

            // Reads through the public getters, so the copy gets the source's current values. No
            // PropertyChanged is raised, and the new object starts with no subscribers. Only the
            // seven fields declared in this class are set here. Base class state comes from the
            // implicitly called parameterless base constructor, not from the source.
            _turnOffActivationSecurity = machineParameters.TurnOffActivationSecurity;
            _turnOffCallSecurity = machineParameters.TurnOffCallSecurity;
            _useCustomSecurity = machineParameters.UseCustomSecurity;
            _machineReconnectDelay = machineParameters.MachineReconnectDelay;
            _browseFromRegistry = machineParameters.BrowseFromRegistry;
            _browseViaCategories = machineParameters.BrowseViaCategories;
            _executionContext = machineParameters.ExecutionContext;
        }


        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyMachineParameters([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(info, nameof(info));

            // Keys must match the names written in GetObjectData exactly. Lookup is by name, so
            // order does not matter, but a missing key throws SerializationException. Values go
            // straight into the fields, so the ExecutionContext range check and PropertyChanged
            // are bypassed.
            _turnOffActivationSecurity = info.GetBoolean("TurnOffActivationSecurity");
            _turnOffCallSecurity = info.GetBoolean("TurnOffCallSecurity");
            _useCustomSecurity = info.GetBoolean("UseCustomSecurity");
            _machineReconnectDelay = info.GetInt32("MachineReconnectDelay");
            _browseFromRegistry = info.GetBoolean("BrowseFromRegistry");
            _browseViaCategories = info.GetBoolean("BrowseViaCategories");
            _executionContext = info.GetInt64("ExecutionContext");
        }

        #endregion


        #region Object Invariant

        /// <summary>
        /// Object invariant assertions.
        /// To successfully pass the JIT Debugging dialog, the "Fail fast if invariant fails for contract violations" checkbox
        /// has to be checked in the Debugging &gt; JIT node of the "Options" dialog (from the "Tools" menu).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ExecutionContext is stored as a long but must fit an unsigned 32-bit value (0 to
            // 4294967295), the range the COM-facing int property can carry.
            Contract.Invariant((0 <= _executionContext) && (_executionContext <= uint.MaxValue));
            // The reconnect delay is a count of milliseconds and must not be negative.
            Contract.Invariant(_machineReconnectDelay >= 0);
        }

        #endregion


        #region Public Statics

        /// <summary>
        /// Gets default-valued instance of this class.
        /// </summary>
        /// <value>New instance with default constructor.</value>
        [JetBrains.Annotations.NotNull]
        public static EasyMachineParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
                // Every call builds a fresh instance, so a caller may modify the result without
                // affecting anyone else's defaults.
                return new EasyMachineParameters();
            }
        }

        #endregion


        #region Public Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="machineParameters1">First object or <c>null</c> to compare. If <c>null</c>, <c>null</c> is expected on parameter <paramref name="machineParameters2"/>.</param>
        /// <param name="machineParameters2">Second object or <c>null</c> to compare. If <c>null</c>, <c>null</c> is expected on parameter <paramref name="machineParameters1"/>.</param>
        /// <returns>
        /// <c>true</c> if both objects are <c>null</c> references (<c>Nothing</c> in Visual Basic), or <c>Equals()</c> method returns <c>true</c>; otherwise <c>false</c>.
        /// </returns>
        public static bool operator ==([JetBrains.Annotations.CanBeNull] EasyMachineParameters machineParameters1, [JetBrains.Annotations.CanBeNull] EasyMachineParameters machineParameters2)
        {
            // If both are null or both are the same instance, return true.
            if (ReferenceEquals(machineParameters1, machineParameters2))
                return true;

            // If one is null, but not both, return false.
            if ((object)machineParameters1 == null || (object)machineParameters2 == null)
                return false;

            // Return true if the fields match
            return machineParameters1.Equals(machineParameters2);
        }


        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="machineParameters1">First object or <c>null</c> to compare. If <c>null</c>, <c>null</c> is expected on parameter <paramref name="machineParameters2"/>.</param>
        /// <param name="machineParameters2">Second object or <c>null</c> to compare. If <c>null</c>, <c>null</c> is expected on parameter <paramref name="machineParameters1"/>.</param>
        /// <returns>
        /// <c>false</c> if both objects are <c>null</c> references (<c>Nothing</c> in Visual Basic), or <c>Equals()</c> method returns <c>true</c>; otherwise <c>true</c>.
        /// </returns>
        public static bool operator !=([JetBrains.Annotations.CanBeNull] EasyMachineParameters machineParameters1, [JetBrains.Annotations.CanBeNull] EasyMachineParameters machineParameters2)
        {
            // Defined through == so null handling and the field comparison stay in one place.
            return !(machineParameters1 == machineParameters2);
        }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// Gets or sets a value that indicates execution contexts in which the OPCEnum object is to be run.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>20</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultExecutionContext"/>;
        /// see the remarks. The valid range is from 0 to 4294967295.
        /// </value>
        /// <remarks>
        /// Valid values are (the values are taken the from CTX_FLAGS enumeration): CLSCTX_REMOTE_SERVER=16 and
        /// CLSCTX_LOCAL_SERVER=4. Both values at the same time
        /// mean to first try running the object as a CLSCTX_LOCAL_SERVER and if that fails with REGDB_E_CLASSNOTREG,
        /// to try running it using the CLSCTX_REMOTE_SERVER context.
        /// </remarks>
        [DataMember]
        [DefaultValue(20L)]
        [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(4294967295L)]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public long ExecutionContext
        {
            get
            {
                return _executionContext;
            }
            set
            {
                // Values outside 0..uint.MaxValue throw ArgumentOutOfRangeException. For example,
                // -1 and 4294967296 fail, while 0 and 4294967295 pass.
                Contract.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= uint.MaxValue));
                if (value == _executionContext)
                    return;
                _executionContext = value;
                OnPropertyChanged(nameof(ExecutionContext));
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates machine reconnect delay. Number of milliseconds.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>5 000</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultMachineReconnectDelay"/>;
        /// see the remarks. The valid range is from 0 to 2147483647.
        /// </value>
        [DataMember]
        [DefaultValue(5000)]
        [Description("Machine reconnect delay. Number of milliseconds.")]
        [EditorAttribute("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int MachineReconnectDelay
        {
            get
            {
                return _machineReconnectDelay;
            }
            set
            {
                // Returning early on an unchanged value keeps PropertyChanged from firing for
                // no-op assignments, such as ReadXmlElement assigning the value already held.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
                if (value == _machineReconnectDelay)
                    return;
                _machineReconnectDelay = value;
                // nameof keeps the event's property name in step with a rename.
                OnPropertyChanged(nameof(MachineReconnectDelay));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether activation security should be turned off when the OPCEnum object is created.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>false</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultTurnOffActivationSecurity"/>;
        /// see the remarks.
        /// </value>
        /// <remarks>
        /// This is implemented for running the OPCEnum object from a network share, something that would
        /// otherwise fail with an error 0x800706D9.
        /// </remarks>
        [DataMember]
        [DefaultValue(false)]
        [Description("Indicates that activation security should be turned off when the OPCEnum object is created.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
        [ValidValue(false)]
        [ValidValue(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool TurnOffActivationSecurity
        {
            get
            {
                return _turnOffActivationSecurity;
            }
            set
            {
                // Same guard as in MachineReconnectDelay: no event unless the value really
                // changes. The other bool setters below follow the same pattern.
                if (value == _turnOffActivationSecurity)
                    return;
                _turnOffActivationSecurity = value;
                OnPropertyChanged(nameof(TurnOffActivationSecurity));
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates that custom security settings should be used for COM object access.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>true</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultUseCustomSecurity"/>;
        /// see the remarks.
        /// </value>
        [DataMember]
        [DefaultValue(true)]
        [Description("Indicates that custom security settings should be used for COM object access.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool UseCustomSecurity
        {
            get
            {
                return _useCustomSecurity;
            }
            set
            {
                if (value == _useCustomSecurity)
                    return;
                _useCustomSecurity = value;
                OnPropertyChanged(nameof(UseCustomSecurity));
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates the authentication level for COM object access.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>false</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultTurnOffCallSecurity"/>;
        /// see the remarks.
        /// </value>
        /// <remarks>
        /// Set to <c>true</c> to specify authentication level <c>RPC_C_AUTHN_LEVEL_NONE</c>.
        /// </remarks>
        [DataMember]
        [DefaultValue(false)]
        [Description("Sets the authentication level for COM object access to None.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool TurnOffCallSecurity
        {
            get
            {
                return _turnOffCallSecurity;
            }
            set
            {
                if (value == _turnOffCallSecurity)
                    return;
                _turnOffCallSecurity = value;
                OnPropertyChanged(nameof(TurnOffCallSecurity));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether allows use of OPCEnum object (local or remote) when browsing for OPC servers.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>true</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultBrowseViaCategories"/>;
        /// see the remarks.
        /// </value>
        [DataMember]
        [DefaultValue(true)]
        [Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool BrowseViaCategories
        {
            get
            {
                return _browseViaCategories;
            }
            set
            {
                if (value == _browseViaCategories)
                    return;
                _browseViaCategories = value;
                OnPropertyChanged(nameof(BrowseViaCategories));
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether allows direct registry access (local or remote) when browsing for OPC servers.
        /// </summary>
        /// <value>
        /// New value of the property. Default is <c>true</c> (the predefined constant value <see cref="EasyMachineParameters.DefaultBrowseFromRegistry"/>;
        /// see the remarks.
        /// </value>
        [DataMember]
        [DefaultValue(true)]
        [Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool BrowseFromRegistry
        {
            get
            {
                return _browseFromRegistry;
            }
            set
            {
                if (value == _browseFromRegistry)
                    return;
                _browseFromRegistry = value;
                OnPropertyChanged(nameof(BrowseFromRegistry));
            }
        }


        #endregion


        #region Public Instance Methods

        /// <summary>
        /// Copies all values from this object to a target object.
        /// </summary>
        /// <param name="target">Object to be copied to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([JetBrains.Annotations.NotNull] EasyMachineParameters target)
        {
            // A null target fails before any of its fields is overwritten.
            ContractUtils.RequiresNotNull(target, nameof(target));

            // Writes the target's fields directly, so the target raises no PropertyChanged even
            // for values that change, and setter checks are skipped. The source already satisfies
            // the same ranges through its invariant. Only fields declared in this class are
            // copied.
            target._turnOffActivationSecurity = _turnOffActivationSecurity;
            target._turnOffCallSecurity = _turnOffCallSecurity;
            target._useCustomSecurity = _useCustomSecurity;
            target._machineReconnectDelay = _machineReconnectDelay;
            target._browseFromRegistry = _browseFromRegistry;
            target._browseViaCategories = _browseViaCategories;
            target._executionContext = _executionContext;
        }


        /// <summary>
        /// Determines whether the specified object instance is considered equal to another object.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns><c>true</c> if obj is a <c>EasyMachineParameters</c> and its value is the same as this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // If parameter is null or not of correct type, return false.
            if (obj == null || GetType() != obj.GetType())
                return false;


            // Return true if the fields match
            return Equals((EasyMachineParameters)obj);
        }


        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // XOR of the same seven fields that Equals compares, so equal objects hash equally. A
            // bool hashes to 1 or 0, and a long folds its high half into its low half. With the
            // defaults: 0 ^ 0 ^ 1 ^ 5000 ^ 1 ^ 1 ^ 20 = 5021. Every property is settable and the
            // hash follows the values, so an instance used as a dictionary key must not be
            // modified while stored.
            return
                // Notice that the result is always zero if this class is empty.
                _turnOffActivationSecurity.GetHashCode()
                ^ _turnOffCallSecurity.GetHashCode()
                ^ _useCustomSecurity.GetHashCode()
                ^ _machineReconnectDelay.GetHashCode()
                ^ _browseFromRegistry.GetHashCode()
                ^ _browseViaCategories.GetHashCode()
                ^ _executionContext.GetHashCode()
                ^ 0;
        }

        #endregion


        #region Private and Protected Instance Methods

        // Explicit interface member, reachable only through _EasyMachineParameters, for example by
        // COM clients.
        string _EasyMachineParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return Get_DisplayString();
            }
        }

        /// <summary>
        /// Gets the standard name of this object.
        /// </summary>
        string _EasyMachineParameters.StandardName
        {
            // The cast reaches the base class's _Parameters implementation. Going through
            // _EasyMachineParameters here instead would call this same property again.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Yes, it is a pass through but we need this separatelly declared for interop.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                // Yes, it is a pass through but we need this separatelly declared for interop.
                ((_Parameters)this).StandardName = value;
            }
        }


        /// <summary>
        /// Gets or sets a value that indicates execution contexts in which the OPCEnum object is to be run.
        /// </summary>
        [Description("Indicates execution contexts in which the OPCEnum object is to be run.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OPCEnum")]
        int _EasyMachineParameters.ExecutionContext
        {
            get
            {
                // The COM view is a 32-bit int. In the default unchecked context, values above
                // int.MaxValue come back negative: 4294967295 reads as -1, and 3000000000 reads as
                // -1294967296.
                return (int) ExecutionContext;
            }
            set
            {
                // The uint cast maps a negative int back into the unsigned range, so -1 stores
                // 4294967295 and a get/set round trip keeps the value. The public setter then
                // applies its range check.
                ExecutionContext = (uint) value;
            }
        }


        object ICloneable.Clone()
        {
            // Returns a new object built by the copy constructor; it has no PropertyChanged
            // subscribers.
            return Clone();
        }


        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Populates a data structure with the data that is required to serialize the target object.
        /// </summary>
        /// <param name="info">SerializationInfo structure.</param>
        /// <param name="context">StreamingContext structure.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(
            [JetBrains.Annotations.NotNull] SerializationInfo info,
            StreamingContext context
            )
        {
            // Subscribers to PropertyChanged are never written, so a deserialized instance starts
            // with none.
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data is written first, mirroring the serialization constructor, which chains to
            // the base constructor before reading these keys.
            base.GetObjectData(info, context);

            // These key strings must stay identical to the ones read in the serialization
            // constructor. Renaming a property without keeping its key breaks reading data stored
            // earlier.
            info.AddValue("BrowseFromRegistry", BrowseFromRegistry);
            info.AddValue("BrowseViaCategories", BrowseViaCategories);
            info.AddValue("ExecutionContext", ExecutionContext);
            info.AddValue("MachineReconnectDelay", MachineReconnectDelay);
            info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
            info.AddValue("TurnOffCallSecurity", TurnOffCallSecurity);
            info.AddValue("UseCustomSecurity", UseCustomSecurity);
        }


        /// <summary>
        /// Determines whether the specified machine parameters are considered equal to this instance.
        /// </summary>
        /// <param name="machineParameters">The machine parameters to compare with this instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([JetBrains.Annotations.NotNull] EasyMachineParameters machineParameters)
        {
            // Compares only the fields declared in this class; state held by Parameters plays no
            // part. Equals(object) calls this only after a null check and an exact type match, so
            // a derived instance never equals a base one.
            ContractUtils.RequiresNotNull(machineParameters, nameof(machineParameters));

            return
                _turnOffActivationSecurity.Equals(machineParameters._turnOffActivationSecurity)
                && _turnOffCallSecurity.Equals(machineParameters._turnOffCallSecurity)
                && _useCustomSecurity.Equals(machineParameters._useCustomSecurity)
                && _machineReconnectDelay.Equals(machineParameters._machineReconnectDelay)
                && _browseFromRegistry.Equals(machineParameters._browseFromRegistry)
                && _browseViaCategories.Equals(machineParameters._browseViaCategories)
                && _executionContext.Equals(machineParameters._executionContext)
                && true;
        }


        /// <summary>
        /// Raises the <c>PropertyChanged</c> event.
        /// </summary>
        /// <param name="propertyName">Name of the property. Can be <c>null</c>.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged(
            [CallerMemberName]
            [JetBrains.Annotations.CanBeNull]
            string propertyName = null
            )
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// The inverse function of WriteXmlElement.
        /// </summary>
        /// <param name="reader">A XML reader where the XML element is to be read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Base content is read first, matching WriteXmlElement, which writes base content
            // first.
            base.ReadXmlElement(reader);
            // Assigns through the setters, so PropertyChanged fires for each value that differs
            // from the current one. Element names, order and fallback values mirror
            // WriteXmlElement; keep them in step.
            BrowseFromRegistry = reader.ReadElementContentAsBooleanWithDefault("BrowseFromRegistry", XmlNs, true);
            BrowseViaCategories = reader.ReadElementContentAsBooleanWithDefault("BrowseViaCategories", XmlNs, true);
            // An ExecutionContext outside 0..4294967295 in the XML makes the setter throw
            // ArgumentOutOfRangeException, so reading stops at this element.
            ExecutionContext = reader.ReadElementContentAsLongWithDefault("ExecutionContext", XmlNs, DefaultExecutionContext);
            MachineReconnectDelay = reader.ReadElementContentAsIntWithDefault("MachineReconnectDelay", XmlNs, DefaultMachineReconnectDelay);
            TurnOffActivationSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs, false);
            TurnOffCallSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffCallSecurity", XmlNs, false);
            UseCustomSecurity = reader.ReadElementContentAsBooleanWithDefault("UseCustomSecurity", XmlNs, true);
        }


        /// <summary>
        /// The inverse function of ReadXml.
        /// </summary>
        /// <param name="writer">A XML writer where the XML element is to be written to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // The last argument is the same fallback ReadXmlElement uses for this element. The
            // bool fallbacks are literals rather than the Default constants, so changing a Default
            // constant also means changing them here and in ReadXmlElement.
            writer.WriteElementStringAsBooleanWithDefault("BrowseFromRegistry", XmlNs, BrowseFromRegistry, true);
            writer.WriteElementStringAsBooleanWithDefault("BrowseViaCategories", XmlNs, BrowseViaCategories, true);
            writer.WriteElementStringAsLongWithDefault("ExecutionContext", XmlNs, ExecutionContext, DefaultExecutionContext);
            writer.WriteElementStringAsIntWithDefault("MachineReconnectDelay", XmlNs, MachineReconnectDelay, DefaultMachineReconnectDelay);
            writer.WriteElementStringAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs, TurnOffActivationSecurity, false);
            writer.WriteElementStringAsBooleanWithDefault("TurnOffCallSecurity", XmlNs, TurnOffCallSecurity, false);
            writer.WriteElementStringAsBooleanWithDefault("UseCustomSecurity", XmlNs, UseCustomSecurity, true);
        }


        /// <summary>
        /// XML namespace of all elements in this class.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both the reader and the writer use this namespace, so changing it stops existing
                // XML from being read.
                return Constants.EngineXmlNs;
            }
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [JetBrains.Annotations.NotNull]
        private EasyMachineParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
            // Full copy through the copy constructor; see there for what is and is not copied.
            return new EasyMachineParameters(this);
        }


        Type _EasyMachineParameters.GetType()
        {
            // Returns the runtime type, so a derived instance reports the derived type to COM
            // callers.
            return base.GetType();
        }

        #endregion
    }
}
