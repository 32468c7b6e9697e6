#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using System.Xml;
using BriviNex.BaseLib.Xml;

#endregion


namespace BriviNex.EasyOpc.Engine
{
/// <summary>
///   Contains parameters that influence operations that target a specific OPC server a whole.
/// </summary>
/// <remarks>
///   Note that an instance of the <see cref="EasyClientParameters"/> class is generally used only for specific hosts and not for a process as a whole. However, the instances
///   <see cref="EasyDAClient.InstanceParameters"/>, <see cref="EasyDAClient.DefaultInstanceParameters"/>, <see cref="EasyAEClient.InstanceParameters"/>, and
///   <see cref="EasyAEClient.DefaultInstanceParameters"/> serve this purpose.
/// </remarks>
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Instances(typeof(EasyClientParameters))]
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
[MembersFrom(typeof(_Parameters))]
[Guid("119D4E99-AD6E-4AF6-939D-FC2389243384")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyClientParameters))]
[ComVisible(true)]
[CLSCompliant(true)]
[Designable]
[Instances("BriviNex.EasyOpcClassicFactory.Engine.EasyClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[Serializable]
public class EasyClientParameters : Parameters, _EasyClientParameters, ICloneable, INotifyPropertyChanged
{
    /// <summary>
    ///   The default value for the <see cref="ClientReconnectDelay"/> property.
    /// </summary>
    public const int DefaultClientReconnectDelay = 10000;  // ms

    /// <summary>
    ///   The default value for the <see cref="ExecutionContext"/> property.
    /// </summary>
    // This cannot be a reference to OpcConsts.OpcExecutionContext.All because custom attributes in here
    // would prevent serialization support.
    // This is "All" (see OpcConsts.OpcExecutionContext.All)
    public const long DefaultExecutionContext = 23;

    /// <summary>
    ///   The default value for the <see cref="ServerFailedReconnectDelay"/> property.
    /// </summary>
    public const int DefaultServerFailedReconnectDelay = 10000;  // ms

    /// <summary>
    ///   The default value for the <see cref="ServerShutdownReconnectDelay"/> property.
    /// </summary>
    public const int DefaultServerShutdownReconnectDelay = 10000;  // ms

    /// <summary>
    ///   The default value for the <see cref="ServerStatusCheckPeriod"/> property.
    /// </summary>
    public const int DefaultServerStatusCheckPeriod = 15000;  // ms

    /// <summary>
    ///   The default value for the <see cref="TurnOffActivationSecurity"/> property.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    public const bool DefaultTurnOffActivationSecurity = false;

    /// <summary>
    ///   The default value for the <see cref="TurnOffCallSecurity"/> property.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    public const bool DefaultTurnOffCallSecurity = false;

    /// <summary>
    ///   The default value for the <see cref="UseCustomSecurity"/> property.
    /// </summary>
    public const bool DefaultUseCustomSecurity = true;

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _turnOffActivationSecurity;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _turnOffCallSecurity;
    private int _clientReconnectDelay = DefaultClientReconnectDelay;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _executionContext = DefaultExecutionContext;
    private int _serverFailedReconnectDelay = DefaultServerFailedReconnectDelay;
    private int _serverShutdownReconnectDelay = DefaultServerShutdownReconnectDelay;
    private int _serverStatusCheckPeriod = DefaultServerStatusCheckPeriod;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useCustomSecurity = DefaultUseCustomSecurity;

    #endregion


    #region Construction and Destruction

    /// <summary>
    ///   Constructor.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyClientParameters()
    {
    }

    /// <summary>
    ///   Copy constructor.
    /// </summary>
    /// <param name="clientParameters">
    ///   The parameters object to be copied.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyClientParameters([NotNull] EasyClientParameters clientParameters)
        : this()
    {
        // Contract
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");

        clientParameters.CopyTo(this);
    }

#if CONTRACTS_FULL
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
	    Contract.Invariant(_clientReconnectDelay >= 0);
	    Contract.Invariant(_executionContext >= 0 && _executionContext <= uint.MaxValue);
	    Contract.Invariant(_serverFailedReconnectDelay >= 0);
	    Contract.Invariant(_serverShutdownReconnectDelay >= 0);
	    Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_serverStatusCheckPeriod));
    }
#endif

    /// <summary>
    ///   Deserialization constructor.
    /// </summary>
    /// <param name="info">
    ///   The serialization data.
    /// </param>
    /// <param name="context">
    ///   The streaming context.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyClientParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Contract
        ContractUtils.RequiresNotNull(info, "info");

        _clientReconnectDelay = info.GetInt32("ClientReconnectDelay");
        _executionContext = info.GetInt64("ExecutionContext");
        _serverFailedReconnectDelay = info.GetInt32("ServerFailedReconnectDelay");
        _serverShutdownReconnectDelay = info.GetInt32("ServerShutdownReconnectDelay");
        _serverStatusCheckPeriod = info.GetInt32("ServerStatusCheckPeriod");
        _turnOffActivationSecurity = info.GetBoolean("TurnOffActivationSecurity");
        _turnOffCallSecurity = info.GetBoolean("TurnOffCallSecurity");
        _useCustomSecurity = info.GetBoolean("UseCustomSecurity");
    }

    /// <summary>
    ///   Operator ==.
    /// </summary>
    /// <param name="clientParameters1">
    ///   First object.
    /// </param>
    /// <param name="clientParameters2">
    ///   Second object.
    /// </param>
    /// <returns>
    ///   True if the objects are the same or are considered equal, false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull]EasyClientParameters clientParameters1, [CanBeNull]EasyClientParameters clientParameters2)
    {
        if (ReferenceEquals(clientParameters1, clientParameters2))
            return true;
        if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null))
            return false;
        return clientParameters1.Equals(clientParameters2);
    }

    /// <summary>
    ///   Operator !=.
    /// </summary>
    /// <param name="clientParameters1">
    ///   First object.
    /// </param>
    /// <param name="clientParameters2">
    ///   Second object.
    /// </param>
    /// <returns>
    ///   True if the objects are not the same or are not considered equal, false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull]EasyClientParameters clientParameters1, [CanBeNull]EasyClientParameters clientParameters2)
    {
        return !(clientParameters1 == clientParameters2);
    }

    #endregion


    #region Public Properties

    /// <summary>
    ///   Client reconnect delay. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultClientReconnectDelay)]
    [Description("Client reconnect delay. Number of milliseconds.")]
    #region Tests

    #region Invalid Values

    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]

    #endregion

    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]

    #endregion

    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ClientReconnectDelay
    {
        get
        {
            return _clientReconnectDelay;
        }
        set
        {
            if (value == _clientReconnectDelay)
                return;
            _clientReconnectDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Indicates execution contexts in which the OPC server object is to be run.
    /// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
    [DataMember]
    [DefaultValue(DefaultExecutionContext)]
    [Description("Indicates execution contexts in which the OPC server object is to be run.")]
    #region Tests

    #region Invalid Values

    [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(uint.MaxValue + (long) 1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]

    #endregion

    [PropertyBehavior(true)]
    [ValidValue(0L)]
    [ValidValue(1L)]
    [ValidValue((long) uint.MaxValue)]

    #endregion

    public long ExecutionContext
    {
        get
        {
            return _executionContext;
        }
        set
        {
            // Contract
            Contract.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= uint.MaxValue));

            if (value == _executionContext)
                return;
            _executionContext = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Server failed reconnect delay. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultServerFailedReconnectDelay)]
    [Description("Server failed reconnect delay. Number of milliseconds.")]
    #region Tests

    #region Invalid Values

    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]

    #endregion

    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]

    #endregion

    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerFailedReconnectDelay
    {
        get
        {
            return _serverFailedReconnectDelay;
        }
        set
        {
            if (value == _serverFailedReconnectDelay)
                return;
            _serverFailedReconnectDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Server shutdown reconnect delay. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultServerShutdownReconnectDelay)]
    [Description("Server shutdown reconnect delay. Number of milliseconds.")]
    #region Tests

    #region Invalid Values

    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]

    #endregion

    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]

    #endregion

    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerShutdownReconnectDelay
    {
        get
        {
            return _serverShutdownReconnectDelay;
        }
        set
        {
            if (value == _serverShutdownReconnectDelay)
                return;
            _serverShutdownReconnectDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Server status check period. Number of milliseconds.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultServerStatusCheckPeriod)]
    [Description("Server status check period. Number of milliseconds.")]
    #region Tests

    #region Invalid Values

    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]

    #endregion

    [PropertyBehavior(true)]
    [ValidValue(-1)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]

    #endregion

    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public int ServerStatusCheckPeriod
    {
        get
        {
            return _serverStatusCheckPeriod;
        }
        set
        {
            if (value == _serverStatusCheckPeriod)
                return;
            _serverStatusCheckPeriod = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Indicates that activation security should be turned off when the OPC server object is created.
    /// </summary>
    [DataMember]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [DefaultValue(DefaultTurnOffActivationSecurity)]
    [Description("Indicates that activation security should be turned off when the OPC server object is created.")]
    #region Tests

    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]

    #endregion

    public bool TurnOffActivationSecurity
    {
        get
        {
            return _turnOffActivationSecurity;
        }
        set
        {
            if (value == _turnOffActivationSecurity)
                return;
            _turnOffActivationSecurity = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Sets the authentication level for COM object access to None.
    /// </summary>
    [DataMember]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [DefaultValue(DefaultTurnOffCallSecurity)]
    [Description("Sets the authentication level for COM object access to None.")]
    #region Tests

    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]

    #endregion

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
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///   Indicates that custom security settings should be used for COM object access.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultUseCustomSecurity)]
    [Description("Indicates that custom security settings should be used for COM object access.")]
    #region Tests

    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]

    #endregion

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
            OnPropertyChanged();
        }
    }

    #endregion

    #region Public Methods

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyClientParameters target)
    {
        // Contract
        ContractUtils.RequiresNotNull(target, "target");

        // Perform

        // This must be the first; when insufficient for fully defining a parameters object, throws exceptions for clients that have been built against older version of this library.
        target.StandardName = StandardName;

        target.ClientReconnectDelay = ClientReconnectDelay;
        target.ExecutionContext = ExecutionContext;
        target.ServerFailedReconnectDelay = ServerFailedReconnectDelay;
        target.ServerShutdownReconnectDelay = ServerShutdownReconnectDelay;
        target.ServerStatusCheckPeriod = ServerStatusCheckPeriod;
        target.TurnOffActivationSecurity = TurnOffActivationSecurity;
        target.TurnOffCallSecurity = TurnOffCallSecurity;
        target.UseCustomSecurity = UseCustomSecurity;
    }

    #endregion

    #region Overridden Object Methods

    /// <summary>
    ///   Indicates whether the current <see cref="T:System.Object"/> is equal to another <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    ///   True if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
    /// </returns>
    /// <param name="obj">
    ///   The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.
    /// </param>
    public override bool Equals(object obj)
    {
        // Handle obj null
        if (ReferenceEquals(obj, null))
            return false;

        // Handle same type the cheap way (most likely case)
        if (this.GetType() == obj.GetType())
            return Equals((EasyClientParameters) obj);  // strongly typed

        // Normal inheritance-ready path
        return false;
    }

    /// <summary>
    ///   Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    ///   A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        var resultHash = 0;
        resultHash ^= ClientReconnectDelay.GetHashCode();
        resultHash ^= ExecutionContext.GetHashCode();
        resultHash ^= ServerFailedReconnectDelay.GetHashCode();
        resultHash ^= ServerShutdownReconnectDelay.GetHashCode();
        resultHash ^= ServerStatusCheckPeriod.GetHashCode();
        resultHash ^= TurnOffActivationSecurity.GetHashCode();
        resultHash ^= TurnOffCallSecurity.GetHashCode();
        resultHash ^= UseCustomSecurity.GetHashCode();
        return resultHash;
    }

    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
        return Clone();
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    ///   Occurs when a property value changes.
    /// </summary>
    [Description("Occurs when a property value changes.")]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ISerializable Support

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Contract
        NoContract.RequiresNotNull(info, "info");
        // ... otherwise CA1062: Validate arguments of public methods

        // Perform          
        base.GetObjectData(info, context);

        info.AddValue("ClientReconnectDelay", ClientReconnectDelay);
        info.AddValue("ExecutionContext", ExecutionContext);
        info.AddValue("ServerFailedReconnectDelay", ServerFailedReconnectDelay);
        info.AddValue("ServerShutdownReconnectDelay", ServerShutdownReconnectDelay);
        info.AddValue("ServerStatusCheckPeriod", ServerStatusCheckPeriod);
        info.AddValue("TurnOffActivationSecurity", TurnOffActivationSecurity);
        info.AddValue("TurnOffCallSecurity", TurnOffCallSecurity);
        info.AddValue("UseCustomSecurity", UseCustomSecurity);
    }

    #endregion // ISerialization

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Contract
        NoContract.RequiresNotNull(reader, "reader");

        // Perform
        base.ReadXmlElement(reader);

        ClientReconnectDelay = reader.ReadElementContentAsIntWithDefault("ClientReconnectDelay", XmlNs,
            DefaultClientReconnectDelay);
        ExecutionContext = reader.ReadElementContentAsLongWithDefault("ExecutionContext", XmlNs,
            DefaultExecutionContext);
        ServerFailedReconnectDelay = reader.ReadElementContentAsIntWithDefault("ServerFailedReconnectDelay", XmlNs,
            DefaultServerFailedReconnectDelay);
        ServerShutdownReconnectDelay = reader.ReadElementContentAsIntWithDefault("ServerShutdownReconnectDelay", XmlNs,
            DefaultServerShutdownReconnectDelay);
        ServerStatusCheckPeriod = reader.ReadElementContentAsIntWithDefault("ServerStatusCheckPeriod", XmlNs,
            DefaultServerStatusCheckPeriod);
        TurnOffActivationSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs,
            DefaultTurnOffActivationSecurity);
        TurnOffCallSecurity = reader.ReadElementContentAsBooleanWithDefault("TurnOffCallSecurity", XmlNs,
            DefaultTurnOffCallSecurity);
        UseCustomSecurity = reader.ReadElementContentAsBooleanWithDefault("UseCustomSecurity", XmlNs, DefaultUseCustomSecurity);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Contract
        NoContract.RequiresNotNull(writer, "writer");

        // Perform
        base.WriteXmlElement(writer);

        writer.WriteElementStringAsIntWithDefault("ClientReconnectDelay", XmlNs, ClientReconnectDelay,
            DefaultClientReconnectDelay);
        writer.WriteElementStringAsLongWithDefault("ExecutionContext", XmlNs, ExecutionContext,
            DefaultExecutionContext);
        writer.WriteElementStringAsIntWithDefault("ServerFailedReconnectDelay", XmlNs, ServerFailedReconnectDelay,
            DefaultServerFailedReconnectDelay);
        writer.WriteElementStringAsIntWithDefault("ServerShutdownReconnectDelay", XmlNs, ServerShutdownReconnectDelay,
            DefaultServerShutdownReconnectDelay);
        writer.WriteElementStringAsIntWithDefault("ServerStatusCheckPeriod", XmlNs, ServerStatusCheckPeriod,
            DefaultServerStatusCheckPeriod);
        writer.WriteElementStringAsBooleanWithDefault("TurnOffActivationSecurity", XmlNs, TurnOffActivationSecurity,
            DefaultTurnOffActivationSecurity);
        writer.WriteElementStringAsBooleanWithDefault("TurnOffCallSecurity", XmlNs, TurnOffCallSecurity,
            DefaultTurnOffCallSecurity);
        writer.WriteElementStringAsBooleanWithDefault("UseCustomSecurity", XmlNs, UseCustomSecurity,
            DefaultUseCustomSecurity);
    }

    #region Implementation of _EasyClientParameters

    string _EasyClientParameters.DisplayString
    {
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);

            return ((_Parameters)this).DisplayString;
        }
    }

    string _EasyClientParameters.StandardName
    {
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);

            return base.StandardName;
        }
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    }

    /// <summary>
    ///   Indicates execution contexts in which the OPC server object is to be run.
    /// </summary>
    [Description("Indicates execution contexts in which the OPC server object is to be run.")]
    int _EasyClientParameters.ExecutionContext
    {
        set
        {
            ExecutionContext = (uint) value;
        }
        get
        {
            return (int) ExecutionContext;
        }
    }

    Type _EasyClientParameters.GetType()
    {
        return GetType();
    }

    #endregion

    #region Other Non-public Methods

    /// <summary>
    ///   Returns true if the specified object is equal to the current one.
    /// </summary>
    /// <param name="clientParameters">
    ///   The parameter object to compare with.
    /// </param>
    /// <returns>
    ///   True if the specified object is equal to the current one, false otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] EasyClientParameters clientParameters)
    {
        // Contract
        ContractUtils.RequiresNotNull(clientParameters, "clientParameters");

        return ClientReconnectDelay == clientParameters.ClientReconnectDelay
        && ExecutionContext == clientParameters.ExecutionContext
        && ServerFailedReconnectDelay == clientParameters.ServerFailedReconnectDelay
        && ServerShutdownReconnectDelay == clientParameters.ServerShutdownReconnectDelay
        && ServerStatusCheckPeriod == clientParameters.ServerStatusCheckPeriod
        && TurnOffActivationSecurity == clientParameters.TurnOffActivationSecurity
        && TurnOffCallSecurity == clientParameters.TurnOffCallSecurity
        && UseCustomSecurity == clientParameters.UseCustomSecurity;
    }

    /// <summary>
    ///   Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">
    ///   Name of the property whose changing triggered this event.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged([CallerMemberName]  [CanBeNull] string propertyName = null)
    {
        var handler = PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion Other Non-public Methods

    #region Other Non-public Properties

    [NotNull]
    private string XmlNs
    {
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);

            return XmlSerializerDecorationDefaults.Namespace;
        }
    }

    #endregion

    #region Other Non-public Methods

    /// <summary>
    ///   Creates an instance of the <see cref="EasyClientParameters"/> object.
    /// </summary>
    /// <returns>
    ///   The new object.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private EasyClientParameters Clone()
    {
        EasyClientParameters result;
        CopyTo(result = new EasyClientParameters());
        return result;
    }

    #endregion
}

}
