/*
 * Stores eight settings used when working with an OPC server (three reconnect delays, a status
 * check period, an execution context and three COM security switches) and carries them through
 * copying, comparison, cloning, binary serialization and XML serialization. Each public setter
 * checks its value, returns early when the value equals the stored one, and otherwise stores it
 * and raises PropertyChanged through OnPropertyChanged. The copy constructor, CopyTo and
 * ReadXmlElement all write through these setters, so they validate and notify. The serialization
 * constructor and MemberwiseClone write fields directly. GetObjectData and the serialization
 * constructor use the same eight entry names, WriteXmlElement and ReadXmlElement use the same
 * element names, namespace and defaults, and each lets the base class handle its part first.
 */
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Engine
{
// Value equality rests on the eight properties declared here: Equals(object) also demands the same
// runtime type, and GetHashCode mixes the same eight values, so equal instances hash alike. The
// ValidValue and InvalidValue attributes on each property pair sample inputs with an exception
// type, and the inline setter checks match them; for example, ClientReconnectDelay rejects -1 and
// accepts 0, and ExecutionContext rejects uint.MaxValue + 1 but accepts uint.MaxValue.
[System.Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description(@"Contains parameters that influence operations that target a specific OPC server a whole.")]
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.Guid("119D4E99-AD6E-4AF6-939D-FC2389243384")]
[BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.Engine.EasyClientParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Instances(typeof(EasyClientParameters))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public class EasyClientParameters : BriviNex.BaseLib.Parameters, BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters, System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Default client reconnect delay, in milliseconds. (10000)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const int DefaultClientReconnectDelay = 10000;

    /// <summary>
    /// Default execution context. All execution contexts are allowed.  (23)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const long DefaultExecutionContext = 23L;

    /// <summary>
    /// Default server failed reconnect delay, in milliseconds. (10000)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const int DefaultServerFailedReconnectDelay = 10000;

    /// <summary>
    /// Default server shutdown reconnect delay, in milliseconds. (10000)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const int DefaultServerShutdownReconnectDelay = 10000;

    /// <summary>
    /// Default server status check period, in milliseconds. (15000)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const int DefaultServerStatusCheckPeriod = 15000;

    /// <summary>
    /// Default setting for TurnOffActivationSecurity property. (<c>false</c>)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff", Justification = @"Object Factory API")]
    public const bool DefaultTurnOffActivationSecurity = false;

    /// <summary>
    /// Default setting for TurnOffCallSecurity property. (<c>false</c>)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff", Justification = @"Object Factory API")]
    public const bool DefaultTurnOffCallSecurity = false;

    /// <summary>
    /// Default setting for UseCustomSecurity property. (<c>true</c>)
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public const bool DefaultUseCustomSecurity = true;

    // Field storage
    private int _clientReconnectDelay = DefaultClientReconnectDelay;
    // Kept as a long but limited to 0..uint.MaxValue by the setter and ObjectInvariant, so it fits
    // the unsigned value that the COM int accessor reinterprets.
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private long _executionContext = DefaultExecutionContext;
    // Like the other two delays, this field starts at its Default constant, so a new instance
    // matches the DefaultValue attribute on its property without any setter running.
    private int _serverFailedReconnectDelay = DefaultServerFailedReconnectDelay;
    private int _serverShutdownReconnectDelay = DefaultServerShutdownReconnectDelay;
    // The only numeric field whose valid range comes from a helper (IsNonzeroTimeout) rather than
    // an inline comparison.
    private int _serverStatusCheckPeriod = DefaultServerStatusCheckPeriod;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _turnOffActivationSecurity = DefaultTurnOffActivationSecurity;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _turnOffCallSecurity = DefaultTurnOffCallSecurity;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool _useCustomSecurity = DefaultUseCustomSecurity;

    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    [System.Security.SecuritySafeCritical]  // auto-generated
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = @"GetType() is user implementable API.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Not really a problem.")]
    public EasyClientParameters()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="clientParameters">The source object from which to copy parameters.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = @"GetType() is user implementable API.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Not really a problem.")]
    public EasyClientParameters([JetBrains.Annotations.NotNull] EasyClientParameters clientParameters)
        : this()
    {
        // The source is checked before any of its members are read.
        BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
        // Values are copied through this instance's setters, so each one is checked again. Because
        // this() has already set every field to its default, values equal to the defaults are
        // skipped by the setters' equality test.
        clientParameters.CopyTo(this);
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Not really a problem.")]
    // Should not be public because otherwise WSDL generator reports an error
    protected EasyClientParameters([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
        // By this point base(info, context) has already read the base class's own entries from the
        // same info.
        BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
        // Entry names and types must match GetObjectData exactly. SerializationInfo throws a
        // SerializationException for a missing name. The fields are assigned directly, so neither
        // the setter checks nor PropertyChanged run here.
        _clientReconnectDelay = info.GetInt32("ClientReconnectDelay");
        // Read as Int64 because GetObjectData adds the long property. Reading it with GetInt32
        // would need a value that fits an int.
        _executionContext = info.GetInt64("ExecutionContext");
        _serverFailedReconnectDelay = info.GetInt32("ServerFailedReconnectDelay");
        _serverShutdownReconnectDelay = info.GetInt32("ServerShutdownReconnectDelay");
        _serverStatusCheckPeriod = info.GetInt32("ServerStatusCheckPeriod");
        _turnOffActivationSecurity = info.GetBoolean("TurnOffActivationSecurity");
        _turnOffCallSecurity = info.GetBoolean("TurnOffCallSecurity");
        _useCustomSecurity = info.GetBoolean("UseCustomSecurity");
    }

    #endregion

    #region Comparison

    /// <summary>
    /// Equality.
    /// </summary>
    /// <param name="clientParameters1">First parameters object</param>
    /// <param name="clientParameters2">Second parameters object</param>
    /// <returns>Returns true if equal, false if not.</returns>
    [JetBrains.Annotations.CodeTemplate("C1 == clientParameters2 if clientParameters1 == null\n" +
        "clientParameters1 == C2 if clientParameters2 == null\n", Generated = true)]  // auto-generated (but modified)  
    public static bool operator ==([JetBrains.Annotations.CanBeNull] EasyClientParameters clientParameters1, [JetBrains.Annotations.CanBeNull] EasyClientParameters clientParameters2)
    {
        // Handle cases where one or both parameters are null
        if ((object)clientParameters1 == (object)clientParameters2)
            return true;

        // Both-null was already handled by the reference test above, so reaching here with a null
        // means exactly one side is null.
        if ((object)clientParameters1 == null || (object)clientParameters2 == null)
            return false;

        // Both arguments are EasyClientParameters, so this call goes to the protected typed
        // Equals. That method compares the eight properties and does not check runtime type,
        // unlike Equals(object).
        return clientParameters1.Equals(clientParameters2);
    }

    /// <summary>
    /// Inequality.
    /// </summary>
    /// <param name="clientParameters1">First parameters object</param>
    /// <param name="clientParameters2">Second parameters object</param>
    /// <returns>Returns true if different, false if equal.</returns>
    [JetBrains.Annotations.CodeTemplate("!(clientParameters1 == clientParameters2)", Generated = true)]  // auto-generated
    public static bool operator !=([JetBrains.Annotations.CanBeNull] EasyClientParameters clientParameters1, [JetBrains.Annotations.CanBeNull] EasyClientParameters clientParameters2)
    {
        // Defined as the negation of ==, so null handling is identical: two nulls are not unequal,
        // and one null against an instance is.
        return !(clientParameters1 == clientParameters2);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the Client Reconnect Delay. Number of milliseconds.
    /// </summary>
    /// <seealso cref="DefaultClientReconnectDelay"/>
    [System.ComponentModel.Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description(@"Client reconnect delay. Number of milliseconds.")]
    [System.ComponentModel.DisplayName(@"Client Reconnect Delay")]
    [System.ComponentModel.DefaultValue(DefaultClientReconnectDelay)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(0)]  // From ctor
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(int.MinValue, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public int ClientReconnectDelay
    {
        get
        {
            return _clientReconnectDelay;
        }
        // Rejects negative delays. Zero through int.MaxValue are accepted.
        set
        {
            // A violation surfaces as ArgumentOutOfRangeException and leaves the field unchanged.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);

            // Assigning the current value raises no event. For example, setting 10000 on a fresh
            // instance does nothing.
            if (value == _clientReconnectDelay)
                return;

            _clientReconnectDelay = value;
            // CallerMemberName fills in "ClientReconnectDelay" as the event's property name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the 'Execution Context' that determines where the server object methods will be executed.
    /// </summary>
    [System.ComponentModel.Description(@"Indicates execution contexts in which the OPC server object is to be run.")]
    [System.ComponentModel.DisplayName(@"Execution Context")]
    [System.ComponentModel.DefaultValue(DefaultExecutionContext)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(0L)]
    [BriviNex.BaseLib.Testing.ValidValue(1L)]
    [BriviNex.BaseLib.Testing.ValidValue((long)uint.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(long.MinValue, typeof(System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(long.MaxValue, typeof(System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(uint.MaxValue + 1L, typeof(System.ArgumentOutOfRangeException))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public long ExecutionContext
    {
        get
        {
            return _executionContext;
        }
        set
        {
            // The accepted range is exactly that of uint, 0 to 4294967295, so every value survives
            // the unchecked round trip through the COM int accessor.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(
                (value >= 0) && (value <= uint.MaxValue));

            // Same early return as the other setters, so listeners only see real changes.
            if (value == _executionContext)
                return;

            _executionContext = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the Server Failed Reconnect Delay. Number of milliseconds.
    /// </summary>
    /// <seealso cref="DefaultServerFailedReconnectDelay"/>
    [System.ComponentModel.Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description(@"Server failed reconnect delay. Number of milliseconds.")]
    [System.ComponentModel.DisplayName(@"Server Failed Reconnect Delay")]
    [System.ComponentModel.DefaultValue(DefaultServerFailedReconnectDelay)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(0)]  // From ctor
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(int.MinValue, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public int ServerFailedReconnectDelay
    {
        get
        {
            return _serverFailedReconnectDelay;
        }
        set
        {
            // Same rule as ClientReconnectDelay: negative values are rejected and zero is allowed.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);

            if (value == _serverFailedReconnectDelay)
                return;

            // The field is stored before OnPropertyChanged runs, so handlers that read the
            // property see the new value.
            _serverFailedReconnectDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the Server Shutdown Reconnect Delay. Number of milliseconds.
    /// </summary>
    /// <seealso cref="DefaultServerShutdownReconnectDelay"/>
    [System.ComponentModel.Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description(@"Server shutdown reconnect delay. Number of milliseconds.")]
    [System.ComponentModel.DisplayName(@"Server Shutdown Reconnect Delay")]
    [System.ComponentModel.DefaultValue(DefaultServerShutdownReconnectDelay)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(0)]  // From ctor
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(int.MinValue, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public int ServerShutdownReconnectDelay
    {
        get
        {
            return _serverShutdownReconnectDelay;
        }
        set
        {
            // Same non-negative rule as the other two delays.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0);

            if (value == _serverShutdownReconnectDelay)
                return;

            // Store first, then notify, matching the order used by every setter in this class.
            _serverShutdownReconnectDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the 'Server Status Check Period'. Number of milliseconds if it is a nonzero value , or a special value representing infinity.
    /// The default is 15000 (15 seconds).
    /// </summary>
    /// <seealso cref="DefaultServerStatusCheckPeriod"/>
    [System.ComponentModel.Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(System.Drawing.Design.UITypeEditor))]
    [System.ComponentModel.Description(@"Server status check period. Number of milliseconds.")]
    [System.ComponentModel.DisplayName(@"Server Status Check Period")]
    [System.ComponentModel.DefaultValue(DefaultServerStatusCheckPeriod)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(-1)]  // From ctor
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(int.MaxValue)]
    [BriviNex.BaseLib.Testing.InvalidValue(0, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(int.MinValue, typeof (System.ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public int ServerStatusCheckPeriod
    {
        get
        {
            return _serverStatusCheckPeriod;
        }
        // Valid values are whatever IsNonzeroTimeout accepts. This is not a plain range test like
        // the delays use, so 0 being valid for a delay says nothing about this period.
        set
        {
            // The nonzero rule for this period is checked here and also stated in
            // ObjectInvariant.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(
                BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(value));

            // The equality test follows validation, so an invalid value throws even if some path
            // had stored it directly.
            if (value == _serverStatusCheckPeriod)
                return;

            _serverStatusCheckPeriod = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the 'Turn Off Activation Security' value.
    /// When set, it indicates that activation security should be turned off when the OPC server object is created.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff", Justification = @"Object Factory API")]
    [System.ComponentModel.Description(@"Indicates that activation security should be turned off when the OPC server object is created.")]
    [System.ComponentModel.DisplayName("Turn Off Activation Security")]
    [System.ComponentModel.DefaultValue(DefaultTurnOffActivationSecurity)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(true)]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public bool TurnOffActivationSecurity
    {
        get
        {
            return _turnOffActivationSecurity;
        }
        set
        {
            // Boolean settings take no validation. Only a change from the stored value triggers
            // the event.
            if (value == _turnOffActivationSecurity)
                return;

            _turnOffActivationSecurity = value;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Gets or sets the 'Turn Off Call Security' value.
    /// When set, it indicates that security should be turned off so that the authentication level for COM object access is set to none.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff", Justification = @"Object Factory API")]
    [System.ComponentModel.Description(@"Sets the authentication level for COM object access to None.")]
    [System.ComponentModel.DisplayName("Turn Off Call Security")]
    [System.ComponentModel.DefaultValue(DefaultTurnOffCallSecurity)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(true)]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public bool TurnOffCallSecurity
    {
        get
        {
            return _turnOffCallSecurity;
        }
        set
        {
            // As with the other switches, both true and false are accepted.
            if (value == _turnOffCallSecurity)
                return;

            _turnOffCallSecurity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets or sets the 'Use Custom Security' value.
    /// When set, custom security settings are used for COM object access.
    /// </summary>
    [System.ComponentModel.Description(@"Indicates that custom security settings should be used for COM object access.")]
    [System.ComponentModel.DisplayName(@"Use Custom Security")]
    [System.ComponentModel.DefaultValue(DefaultUseCustomSecurity)]
    [System.Runtime.Serialization.DataMember]
    [BriviNex.BaseLib.Testing.ValidValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(true)]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
    public bool UseCustomSecurity
    {
        get
        {
            return _useCustomSecurity;
        }
        set
        {
            // UseCustomSecurity defaults to true, unlike the two TurnOff switches, so a fresh
            // instance notifies only when it is set to false.
            if (value == _useCustomSecurity)
                return;

            _useCustomSecurity = value;
            OnPropertyChanged();
        }
    }

    #endregion

    /// <summary>
    /// Custom member copy.
    /// </summary>
    /// <param name="target">The target object.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [JetBrains.Annotations.CodeTemplate("target.$PROPERTY$ = $PROPERTY$;", Generated = true)]  // auto-generated
    public void CopyTo([JetBrains.Annotations.NotNull] EasyClientParameters target)
    {
        // The target is checked before anything is written to it.
        BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(target, "target");

        // Each assignment goes through the target's setter, so the target raises PropertyChanged
        // once for each property that differs, in this order. Only these eight properties are
        // copied; state held by the base class is not touched here.
        target.ClientReconnectDelay = ClientReconnectDelay;
        target.ExecutionContext = ExecutionContext;
        target.ServerFailedReconnectDelay = ServerFailedReconnectDelay;
        target.ServerShutdownReconnectDelay = ServerShutdownReconnectDelay;
        // The source already satisfies the same rule the target's setter checks, so this
        // assignment passes validation.
        target.ServerStatusCheckPeriod = ServerStatusCheckPeriod;
        target.TurnOffActivationSecurity = TurnOffActivationSecurity;
        target.TurnOffCallSecurity = TurnOffCallSecurity;
        target.UseCustomSecurity = UseCustomSecurity;
    }

    /// <summary>
    /// Equality.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns>Returns true if equal, false if not.</returns>
    [JetBrains.Annotations.CodeTemplate("if ((obj == null) || (this.GetType() != obj.GetType())) return false;\n" +
        "return Equals(($TYPE$)obj);", Generated = true)]  // auto-generated
    public override bool Equals(object obj)
    {
        // Requires an exact runtime type match, so an instance of a derived type never equals an
        // EasyClientParameters through this method, even with identical values.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        // The cast cannot fail because the types were just shown to be identical.
        return Equals((EasyClientParameters)obj);
    }

    /// <summary>
    /// Hash code (based on value).
    /// </summary>
    /// <returns>Returns the hash code.</returns>
    [JetBrains.Annotations.CodeTemplate("$BASE^ ^ $PROPERTY1$.GetHashCode() ^ $PROPERTY2$.GetHashCode() ^ ...", Generated = true)]  // auto-generated
    public override int GetHashCode()
    {
        // XOR of the eight hashes. For the defaults: the three delays of 10000 reduce to 10000,
        // 10000 ^ 23 = 9991, ^ 15000 = 7583, the false switches add 0, and true adds 1, giving
        // 7582. Because the three delays are combined symmetrically, swapping values among them
        // leaves the hash unchanged. The trailing ^ 0 does not alter the result.
        return
            ClientReconnectDelay.GetHashCode() ^
                ExecutionContext.GetHashCode() ^
                ServerFailedReconnectDelay.GetHashCode() ^
                ServerShutdownReconnectDelay.GetHashCode() ^
                ServerStatusCheckPeriod.GetHashCode() ^
                TurnOffActivationSecurity.GetHashCode() ^
                TurnOffCallSecurity.GetHashCode() ^
                UseCustomSecurity.GetHashCode() ^
            0;
    }

    /// <summary>
    /// Clone, typed version.
    /// </summary>
    /// <returns>A separate copy of the object.</returns>
    [JetBrains.Annotations.CodeTemplate("return DeepClone();", Generated = true)]  // auto-generated
    public override object Clone()
    {
        // The result is typed object to satisfy the override. Callers cast it back to
        // EasyClientParameters.
        return DeepClone();
    }

    /// <summary>
    /// <see cref="PropertyChanged"/> event, <see cref="INotifyPropertyChanged"/> implementation.
    /// </summary>
    [field: System.NonSerialized]  // parameters object must be serializable
    [System.ComponentModel.Description(@"Occurs when a property value changes.")]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Writes object data to a serialization info object.
    /// </summary>
    /// <param name="info">Serialization info object to write to.</param>
    /// <param name="context">Streaming context.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0", Justification = @"Not a VB reserved word.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1", Justification = @"Not a VB reserved word.")]
    [System.Security.SecurityCritical]  // auto-generated
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = @"Contract.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = @"Contract Library integration, DevelopmentOnly.")]
    public override void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // The null check on info precedes any write to it.
        BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

        // Base entries go into the same info first. SerializationInfo.AddValue throws on a
        // repeated name, so the names below must differ from any the base class adds.
        base.GetObjectData(info, context);

        // These eight names and their types (int, long and bool) are what the serialization
        // constructor reads back with GetInt32, GetInt64 and GetBoolean.
        info.AddValue("ClientReconnectDelay", ClientReconnectDelay);
        info.AddValue("ExecutionContext", ExecutionContext);
        info.AddValue("ServerFailedReconnectDelay", ServerFailedReconnectDelay);
        info.AddValue("ServerShutdownReconnectDelay", ServerShutdownReconnectDelay);
        info.AddValue("ServerStatusCheckPeriod", ServerStatusCheckPeriod);
        info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
        info.AddValue("TurnOffCallSecurity", TurnOffCallSecurity);
        info.AddValue("UseCustomSecurity", UseCustomSecurity);
    }

    // COM clients get the same text as ToString().
    string BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters.DisplayString
    {
        get { return ToString(); }
    }

    // Passes both directions through to the base class's _Parameters implementation, so this class
    // stores no separate StandardName.
    string BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters.StandardName
    {
        get
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            // The cast to the base COM interface selects its StandardName member rather than this
            // interface's, which avoids calling this accessor again.
            return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
        }
        set
        {
            ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }
    }

    /// <summary>Gets or sets the 'Execution Context' that determines where the server object methods will be executed.</summary>
    [System.ComponentModel.Description(@"Indicates execution contexts in which the OPC server object is to be run.")]
    int BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters.ExecutionContext
    {
        // Unchecked narrowing of the long: values above int.MaxValue come back negative. For
        // example, 4294967295 is returned as -1.
        get { return unchecked((int)(ExecutionContext)); }
        // The reverse reinterpretation: -1 becomes 4294967295 as a uint, then widens to long. Any
        // int therefore lands inside the setter's 0..uint.MaxValue range and never throws.
        set { ExecutionContext = unchecked((uint)value); }
    }

    // Compares only the eight properties declared here, stopping at the first difference.
    // Base-class state and runtime type are not considered.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "clientParameters", Justification = @"Deliberately using different capitalization")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [JetBrains.Annotations.CodeTemplate("if (!base.Equals(clientParameters)) return false;\n" +
        "return $PROPERTY1$ == clientParameters.$PROPERTY1$ &&\n" +
        "$PROPERTY2$ == clientParameters.$PROPERTY2$ &&\n" +
        "$PROPERTY3$ == clientParameters.$PROPERTY3$ &&\n" +
        "$PROPERTYN$ == clientParameters.$PROPERTYN$;", Generated = true)]  // auto-generated
    protected bool Equals([JetBrains.Annotations.NotNull] EasyClientParameters clientParameters)
    {
        // A null argument is rejected here, so callers such as operator == must filter out nulls
        // first, which they do.
        BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(clientParameters, "clientParameters");

        return ClientReconnectDelay == clientParameters.ClientReconnectDelay &&
            ExecutionContext == clientParameters.ExecutionContext &&
            ServerFailedReconnectDelay == clientParameters.ServerFailedReconnectDelay &&
            ServerShutdownReconnectDelay == clientParameters.ServerShutdownReconnectDelay &&
            ServerStatusCheckPeriod == clientParameters.ServerStatusCheckPeriod &&
            TurnOffActivationSecurity == clientParameters.TurnOffActivationSecurity &&
            TurnOffCallSecurity == clientParameters.TurnOffCallSecurity &&
            UseCustomSecurity == clientParameters.UseCustomSecurity;
    }

    /// <summary>
    /// OnPropertyChanged.
    /// </summary>
    /// <param name="propertyName">Name of the property that changed.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] [JetBrains.Annotations.CanBeNull] string propertyName = null)
    {
        // Copying the delegate to a local first means a handler removed on another thread after
        // the null test cannot make the call fail.
        var handler = PropertyChanged;
        // With no subscribers, nothing is allocated or raised.
        if (handler != null)
            handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Custom XML read (for XML serialization).
    /// </summary>
    /// <param name="reader">The System.Xml.XmlReader stream from which the object is deserialized.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        // The null check on the reader precedes any read.
        BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(reader, "reader");

        // The base class reads its own content first, which matches WriteXmlElement calling
        // base.WriteXmlElement before writing these elements.
        base.ReadXmlElement(reader);

        // Each call passes the same element name, namespace and Default constant as the matching
        // writer call. The reads run in the writer's order, so changing either list means changing
        // the other.
        ClientReconnectDelay = reader.ReadElementContentAsIntWithDefault(@"ClientReconnectDelay", XmlNs, DefaultClientReconnectDelay);
        // Read as a long to match WriteElementStringAsLongWithDefault. The setter then enforces
        // the 0..uint.MaxValue range on whatever was read.
        ExecutionContext = reader.ReadElementContentAsLongWithDefault(@"ExecutionContext", XmlNs,
            DefaultExecutionContext);
        ServerFailedReconnectDelay = reader.ReadElementContentAsIntWithDefault(@"ServerFailedReconnectDelay", XmlNs, DefaultServerFailedReconnectDelay);
        ServerShutdownReconnectDelay = reader.ReadElementContentAsIntWithDefault(@"ServerShutdownReconnectDelay", XmlNs, DefaultServerShutdownReconnectDelay);
        // Assigned through the setter, so a value read from XML that the nonzero check refuses
        // throws here rather than being stored.
        ServerStatusCheckPeriod = reader.ReadElementContentAsIntWithDefault(@"ServerStatusCheckPeriod", XmlNs, DefaultServerStatusCheckPeriod);
        TurnOffActivationSecurity = reader.ReadElementContentAsBooleanWithDefault(@"TurnOffActivationSecurity", XmlNs, DefaultTurnOffActivationSecurity);
        TurnOffCallSecurity = reader.ReadElementContentAsBooleanWithDefault(@"TurnOffCallSecurity", XmlNs, DefaultTurnOffCallSecurity);
        // Because every value goes through a setter, reading into an instance raises
        // PropertyChanged for each value that differs from what the instance held before.
        UseCustomSecurity = reader.ReadElementContentAsBooleanWithDefault(@"UseCustomSecurity", XmlNs, DefaultUseCustomSecurity);
    }

    [JetBrains.Annotations.CodeTemplate("return reader.LocalName == \"$CLASSNAME$\" && reader.NamespaceURI == XmlNs;")]  // auto-generated
    [JetBrains.Annotations.NotNull]
    private string XmlNs
    {
        // Every element name in ReadXmlElement and WriteXmlElement is qualified with this one
        // namespace, so changing it changes both sides together.
        get
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            // EnsuresNotNullResult above declares that this result is never null.
            return Namespaces.Compatibility2008;
        }
    }

    /// <summary>
    /// Custom XML write (for XML serialization).
    /// </summary>
    /// <param name="writer">The System.Xml.XmlWriter stream to which the object is serialized.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        // The null check on the writer precedes any output.
        BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(writer, "writer");

        // Base content is written before these elements, in the order ReadXmlElement expects.
        base.WriteXmlElement(writer);

        // Each call receives both the current value and its Default constant, the same constant
        // the reader passes for that element.
        writer.WriteElementStringAsIntWithDefault(@"ClientReconnectDelay", XmlNs, ClientReconnectDelay, DefaultClientReconnectDelay);
        // Uses the long variant because ExecutionContext is stored as a long.
        writer.WriteElementStringAsLongWithDefault(@"ExecutionContext", XmlNs, ExecutionContext, DefaultExecutionContext);
        writer.WriteElementStringAsIntWithDefault(@"ServerFailedReconnectDelay", XmlNs, ServerFailedReconnectDelay, DefaultServerFailedReconnectDelay);
        writer.WriteElementStringAsIntWithDefault(@"ServerShutdownReconnectDelay", XmlNs, ServerShutdownReconnectDelay, DefaultServerShutdownReconnectDelay);
        writer.WriteElementStringAsIntWithDefault(@"ServerStatusCheckPeriod", XmlNs, ServerStatusCheckPeriod, DefaultServerStatusCheckPeriod);
        writer.WriteElementStringAsBooleanWithDefault(@"TurnOffActivationSecurity", XmlNs, TurnOffActivationSecurity, DefaultTurnOffActivationSecurity);
        writer.WriteElementStringAsBooleanWithDefault(@"TurnOffCallSecurity", XmlNs, TurnOffCallSecurity, DefaultTurnOffCallSecurity);
        // This element is written last, and ReadXmlElement reads it last as well.
        writer.WriteElementStringAsBooleanWithDefault(@"UseCustomSecurity", XmlNs, UseCustomSecurity, DefaultUseCustomSecurity);
    }

    // The only call site is Clone.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = @"We use X? = ... ?? defensive copy.")]
    [JetBrains.Annotations.CodeTemplate("var clone = (EasyClientParameters)MemberwiseClone();(clone.$REFERENCETYPEPROPERTY$ = $REFERENCETYPEPROPERTY$?.Clone();)...return clone;", Generated = true, OptOut = true)]  // auto-generated (but modified)
    [JetBrains.Annotations.NotNull]
    private EasyClientParameters DeepClone()
    {
        // Declares that this method never returns null, which MemberwiseClone guarantees.
        BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyClientParameters>();

        // MemberwiseClone copies every field. The eight settings are value types, so the clone's
        // values are independent. Reference fields, including the PropertyChanged delegate and any
        // base-class references, are shared with the original, so handlers subscribed to the
        // original also receive the clone's change events.
        var clone = (EasyClientParameters)MemberwiseClone();
        // No setter runs, so the clone is produced without validation or events.
        return clone;
    }

    // Code Contracts runs this method's checks as object invariants. Each line repeats the rule
    // the matching setter enforces, so a field written directly, as by the serialization
    // constructor, is held to the same limits.
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
        // The three delays share the same non-negative bound as their setters.
        System.Diagnostics.Contracts.Contract.Invariant(_clientReconnectDelay >= 0);
        // The same 0..uint.MaxValue range that the setter and the COM cast rely on.
        System.Diagnostics.Contracts.Contract.Invariant((_executionContext >= 0) && (_executionContext <= uint.MaxValue));
        System.Diagnostics.Contracts.Contract.Invariant(_serverFailedReconnectDelay >= 0);
        System.Diagnostics.Contracts.Contract.Invariant(_serverShutdownReconnectDelay >= 0);
        // Uses the same helper as the ServerStatusCheckPeriod setter, so the two checks cannot
        // drift apart.
        System.Diagnostics.Contracts.Contract.Invariant(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(
            _serverStatusCheckPeriod));
    }

    #region _EasyClientParameters interface implementation

    // Because _Parameters.GetType() can't be hidden
    System.Type BriviNex.EasyOpc.Engine.ComTypes._EasyClientParameters.GetType()
    {
        // Returns the object's runtime type, the same value that Object.GetType gives .NET
        // callers.
        return base.GetType();
    }

    #endregion
}
}
