#region Using directives
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;

using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.Engine;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;
#endregion

namespace BriviNex.EasyOpc.DataAccess.Engine
{
/// Contains parameters that usually do not need to be specified in the instances of the component.
/// They are typically specified at the component class configuration level.
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyDASharedParameters))]
[Guid("2DDD07B1-E93E-4ECF-A88C-3E44AD7300B9")]
[CLSCompliant(true)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Description("Parameters that are always shared by all instances of the component.")]
[BriviNex.BaseLib.Annotations.Designable]
[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyDASharedParameters))]
[KnownType(typeof(EasyDAEngineParameters))]
[KnownType(typeof(EasyMachineParameters))]
[KnownType(typeof(EasyDAClientParameters))]
[KnownType(typeof(EasyDATopicParameters))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
public class EasyDASharedParameters : ComponentParameters, _EasyDASharedParameters, ICloneable, INotifyPropertyChanged
{
    #region Constructors
    /// Constructor. Initializes the object with default values.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDASharedParameters() : this
        (EasyDAEngineParameters.Default, EasyMachineParameters.Default, EasyDAClientParameters.Default, EasyDATopicParameters.Default) {}

    /// Constructor.
    /// <param name="engineParameters">
    ///   Engine parameters.</param>
    /// <param name="machineParameters">
    ///   Machine parameters.</param>
    /// <param name="clientParameters">
    ///   Client parameters.</param>
    /// <param name="topicParameters">
    ///   Topic parameters.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDASharedParameters([NotNull] EasyDAEngineParameters engineParameters,
        [NotNull] EasyMachineParameters machineParameters, [NotNull] EasyDAClientParameters clientParameters,
            [NotNull] EasyDATopicParameters topicParameters)
    {
        ContractUtils.RequiresNotNull(engineParameters, nameof(engineParameters));
        ContractUtils.RequiresNotNull(machineParameters, nameof(machineParameters));
        ContractUtils.RequiresNotNull(clientParameters, nameof(clientParameters));
        ContractUtils.RequiresNotNull(topicParameters, nameof(topicParameters));
        EngineParameters = engineParameters;
        MachineParameters = machineParameters;
        ClientParameters = clientParameters;
        TopicParameters = topicParameters;
    }

    /// Copy constructor.
    /// <param name="sharedParameters">
    /// The object to copy the values from. </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDASharedParameters([NotNull] EasyDASharedParameters sharedParameters) : this
        (new EasyDAEngineParameters(sharedParameters.EngineParameters), new EasyMachineParameters(
            sharedParameters.MachineParameters), new EasyDAClientParameters(sharedParameters.ClientParameters),
                new EasyDATopicParameters(sharedParameters.TopicParameters))
    {
        ContractUtils.RequiresNotNull(sharedParameters, nameof(sharedParameters));
        PluginConfigurations = new BriviNex.BaseLib.Configuration.Abstract.ConfigurationPartCollection(sharedParameters.PluginConfigurations);
        PluginSetups = new BriviNex.BaseLib.Extensibility.PluginSetupCollection(sharedParameters.PluginSetups);
        Contract.Requires(sharedParameters.EngineParameters != null);
        Contract.Requires(sharedParameters.MachineParameters != null);
        Contract.Requires(sharedParameters.ClientParameters != null);
        Contract.Requires(sharedParameters.TopicParameters != null);
    }

    /// Constructor.
    /// <param name="info">
    /// An object that holds all the data needed to serialize or deserialize the object. </param>
    /// <param name="context">
    /// A structure that indicates the source or destination of the serialization stream.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected EasyDASharedParameters([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
    }
    #endregion

    #region Public Instance Properties
    /// Gets the default value as specified by this type. (Static property.)
    /// <returns>
    /// The default value as specified by this type.</returns>
    [NotNull]
    public static EasyDASharedParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
            return new EasyDASharedParameters();
        }
    }
    #endregion

    #region Public Static Operators
    /// Checks for equality of the objects by comparing their values. (Static operator.)
    /// <param name="left">
    /// The first object to compare.</param>
    /// <param name="right">
    /// The second object to compare.</param>
    /// <returns>
    /// true if the objects are considered to have the same value; false otherwise.</returns>
    public static bool operator ==([CanBeNull] EasyDASharedParameters left, [CanBeNull] EasyDASharedParameters right)
    {
        return Equals(left, right);
    }

    /// Checks for inequality of the objects by comparing their values. (Static operator.)
    /// <param name="left">
    /// The first object to compare.</param>
    /// <param name="right">
    /// The second object to compare.</param>
    /// <returns>
    /// true if the objects are not considered to have the same value; false otherwise.</returns>
    public static bool operator !=([CanBeNull] EasyDASharedParameters left, [CanBeNull] EasyDASharedParameters right)
    {
        return (!Equals(left, right));
    }
    #endregion

    #region Public Instance Members - Properties
    /// Contains parameters that influence operations that target a specific OPC server as a whole.
#if INTEROP
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC server as a whole.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This property is read-only and returns an interface of type <see cref="_EasyDAClientParameters"/>.</para>
    /// <para> </para>
    /// </summary>
#endif
    [DataMember]
    [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyDAClientParameters))]
    public EasyDAClientParameters ClientParameters
    {
        get { return _clientParameters; }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _clientParameters = value;
            OnPropertyChanged();
        }
    }

    /// Contains parameters that influence the behavior of the component on the engine (global) level.
#if INTEROP
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the engine (global) level.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This property is read-only and returns an interface of type <see cref="_EasyDAEngineParameters"/>.</para>
    /// <para> </para>
    /// </summary>
#endif
    [DataMember]
    [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyDAEngineParameters))]
    public EasyDAEngineParameters EngineParameters
    {
        get { return _engineParameters; }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _engineParameters = value;
            OnPropertyChanged();
        }
    }

    /// Contains parameters related to operations that target a specific computer but not
    /// a specific OPC server, such as browsing for OPC servers using various methods.
#if INTEROP
    /// <summary>
    /// Contains parameters related to operations that target a specific computer but not
    /// a specific OPC server, such as browsing for OPC servers using various methods.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This property is read-only and returns an interface of type <see cref="_EasyMachineParameters"/>.</para>
    /// <para> </para>
    /// </summary>
#endif
    [DataMember]
    [Description("Contains parameters related to operations that target a specific computer but " +
        "not a specific OPC server, such as browsing for OPC servers using various methods.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyMachineParameters))]
    public EasyMachineParameters MachineParameters
    {
        get { return _machineParameters; }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _machineParameters = value;
            OnPropertyChanged();
        }
    }

    /// Contains parameters that influence operations that target a specific OPC item.
#if INTEROP
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This property is read-only and returns an interface of type <see cref="_EasyDATopicParameters"/>.</para>
    /// <para> </para>
    /// </summary>
#endif
    [ContractVerification(false)]
    [DataMember]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDATopicParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyDATopicParameters))]
    public EasyDATopicParameters TopicParameters
    {
        get { return _topicParameters; }
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            _topicParameters = value;
            OnPropertyChanged();
        }
    }
    #endregion

    #region Public Instance Methods
    /// Determines whether the specifies object is equal to the object.
    /// <param name="obj">
    /// The object to compare to.</param>
    /// <returns>
    /// true if the objects are considered equal; false otherwise.</returns>
    public override bool Equals([CanBeNull] Object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != this.GetType())
            return false;

        return Equals((EasyDASharedParameters)obj);
    }

    /// Serves as a hash function for a particular type.
    /// <returns>
    /// A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyFieldInGetHashCode
        int hashCode = 0;
        unchecked
        {
            hashCode = (hashCode * 397) ^ ClientParameters.GetHashCode();
            hashCode = (hashCode * 397) ^ EngineParameters.GetHashCode();
            hashCode = (hashCode * 397) ^ MachineParameters.GetHashCode();
            hashCode = (hashCode * 397) ^ TopicParameters.GetHashCode();
        }
        return hashCode;
        // ReSharper restore NonReadonlyFieldInGetHashCode
    }

    /// Resets object values to their defaults.
    public new void Reset()
    {
        Reset(true);
    }

    /// Resets the plug-ins (through the base) and the parameter parts to their defaults.
    protected override void Reset(bool withPlugins)
    {
        base.Reset(withPlugins);
        ResetClientParameters();
        ResetEngineParameters();
        ResetMachineParameters();
        ResetTopicParameters();
    }

    /// Returns a string that represents the current object.
    /// <returns>
    /// A string that represents the current object.</returns>
    /// <remarks>
    /// The result may be empty or null, depending on how the specific type chooses to interpret the concept
    /// of a string representation.
    /// </remarks>
    [NotNull]
    public override string ToString()
    {
        if (this == Default)
            return "(Default)";
        return base.ToString();
    }

    /// Makes a deep copy of this object. (Method already implemented inline as interface implementation.)
    /// <returns>
    /// The copy.</returns>
    Object ICloneable.Clone() { return this.Clone(); }

    /// Occurs when a property value changes.
    [Description("Occurs when a property value changes.")]
#pragma warning disable 67
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67

    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> object with the data needed
    /// to serialize the target object. (Method already implemented inline as interface implementation.)
    /// <permission cref="System.Security.Permissions.SecurityPermission">
    /// for immediate callers; requires SerializationFormatter to serialize. </permission>
    /// <param name="info">
    /// The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
    /// <param name="context">
    /// The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        ContractUtils.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
    }

    /// User-friendly parameters' display string.
    string _EasyDASharedParameters.DisplayString
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ToString();
        }
    }

    /// Name of this entity in a standard format.
    /// <remarks>
    /// This functionality is meant as an alternative to having an individual public field and a string constant
    /// in BriviNex.EasyOpc.UA.UANames namespace for each and every URL, applicable to various entities (standard
    /// categories, standard properties, etc.). By encapsulating this knowledge into the parameters object,
    /// parameters from various areas can be unified, or a generic service that has no notion of the actual entity
    /// types can still operate with these parameters.
    /// </remarks>
    string _EasyDASharedParameters.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ((_Parameters)this).StandardName;
        }
        set { ((_Parameters)this).StandardName = value; }
    }

    /// Returns the type of this instance. (Shadows the method inherited from Object.)
    /// <returns>
    /// The exact run-time type of the current instance.</returns>
    Type _EasyDASharedParameters.GetType() { return base.GetType(); }
    #endregion

    #region Protected Instance Methods
    /// Indicates whether the current object is equal to another object of the same type.
    /// <param name="other">
    /// An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] EasyDASharedParameters other)
    {
        ContractUtils.RequiresNotNull(other, nameof(other));
        return ClientParameters.Equals(other.ClientParameters) &&
            EngineParameters.Equals(other.EngineParameters) &&
            MachineParameters.Equals(other.MachineParameters) &&
            TopicParameters.Equals(other.TopicParameters);
    }

    /// Raises the PropertyChanged event.
    /// <param name="propertyName">
    /// The name of the changed property. This is an optional parameter - if not specified, the compiler will supply
    /// the name of the calling property or other member.</param>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
    {
        PropertyChangedEventHandler propertyChangedEventHandler = PropertyChanged;
        if (propertyChangedEventHandler != null)
            propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// Reads object data from XML in a parent (custom) format.
    /// <param name="reader">
    /// <see cref="XmlReader"/> to read the data from.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        EngineParameters = reader.DeserializeWithDefault<EasyDAEngineParameters>("Engine", XmlNs, EasyDAEngineParameters.Default);
        MachineParameters = reader.DeserializeWithDefault<EasyMachineParameters>("Machine", XmlNs, EasyMachineParameters.Default);
        ClientParameters = reader.DeserializeWithDefault<EasyDAClientParameters>("Client", XmlNs, EasyDAClientParameters.Default);
        TopicParameters = reader.DeserializeWithDefault<EasyDATopicParameters>("Topic", XmlNs, EasyDATopicParameters.Default);
    }

    /// Writes the XML in a parent (custom) format.
    /// <param name="writer">
    /// <see cref="XmlWriter"/> to write the data to.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("Engine", XmlNs, EngineParameters, EasyDAEngineParameters.Default);
        writer.SerializeWithDefault("Machine", XmlNs, MachineParameters, EasyMachineParameters.Default);
        writer.SerializeWithDefault("Client", XmlNs, ClientParameters, EasyDAClientParameters.Default);
        writer.SerializeWithDefault("Topic", XmlNs, TopicParameters, EasyDATopicParameters.Default);
    }

    /// Reset ClientParameters property to default value.
#if INTEROP
    /// <summary>
    /// Reset ClientParameters property to default value.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected void ResetClientParameters()
    {
        ClientParameters = EasyDAClientParameters.Default;
    }

    /// Returns value indicating whether the ClientParameters property should be serialized.
#if INTEROP
    /// <summary>
    /// Returns value indicating whether the ClientParameters property should be serialized.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected bool ShouldSerializeClientParameters()
    {
        return ClientParameters != EasyDAClientParameters.Default;
    }

    /// Reset EngineParameters property to default value.
#if INTEROP
    /// <summary>
    /// Reset EngineParameters property to default value.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected void ResetEngineParameters()
    {
        EngineParameters = EasyDAEngineParameters.Default;
    }

    /// Returns value indicating whether the EngineParameters property should be serialized.
#if INTEROP
    /// <summary>
    /// Returns value indicating whether the EngineParameters property should be serialized.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected bool ShouldSerializeEngineParameters()
    {
        return EngineParameters != EasyDAEngineParameters.Default;
    }

    /// Reset MachineParameters property to default value.
#if INTEROP
    /// <summary>
    /// Reset MachineParameters property to default value.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected void ResetMachineParameters()
    {
        MachineParameters = EasyMachineParameters.Default;
    }

    /// Returns value indicating whether the MachineParameters property should be serialized.
#if INTEROP
    /// <summary>
    /// Returns value indicating whether the MachineParameters property should be serialized.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected bool ShouldSerializeMachineParameters()
    {
        return MachineParameters != EasyMachineParameters.Default;
    }

    /// Reset TopicParameters property to default value.
#if INTEROP
    /// <summary>
    /// Reset TopicParameters property to default value.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected void ResetTopicParameters()
    {
        TopicParameters = EasyDATopicParameters.Default;
    }

    /// Returns value indicating whether the TopicParameters property should be serialized.
#if INTEROP
    /// <summary>
    /// Returns value indicating whether the TopicParameters property should be serialized.
    /// <para><b>Automation Interoperability:</b></para>
    /// <para>This method is meant to be called from within the Automation environments only.</para>
    /// <para> </para>
    /// </summary>
#endif
    protected bool ShouldSerializeTopicParameters()
    {
        return TopicParameters != EasyDATopicParameters.Default;
    }

    #endregion

    #region Private Instance Properties
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ObjectUtilities.DataContractStaticNamespace(this);
        }
    }
    #endregion

    #region Private Instance Methods
    /// Makes a deep copy of this object.
    /// <returns>
    /// The copy.</returns>
    [NotNull]
    private EasyDASharedParameters Clone()
    {
        ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();

        return new EasyDASharedParameters(this);
    }

    private void ClientParametersOnPropertyChanged([NotNull] Object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }

    private void EngineParametersOnPropertyChanged([NotNull] Object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }

    [ContractVerification(false)]
    private bool HasClient()
    {
        return _clientParameters != null;
    }

    [ContractVerification(false)]
    private bool HasEngine()
    {
        return _engineParameters != null;
    }

    [ContractVerification(false)]
    private bool HasMachine()
    {
        return _machineParameters != null;
    }

    [ContractVerification(false)]
    private bool HasTopic()
    {
        return _topicParameters != null;
    }

    private void MachineParametersOnPropertyChanged([NotNull] Object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }

    private void TopicParametersOnPropertyChanged([NotNull] Object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }
    #endregion

    #region ObjectInvariant
    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        Contract.Invariant(_clientParameters != null);
        Contract.Invariant(_engineParameters != null);
        Contract.Invariant(_machineParameters != null);
        Contract.Invariant(_topicParameters != null);
    }
    #endregion

    #region Data members
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyDAClientParameters _clientParameters;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyDAEngineParameters _engineParameters;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyMachineParameters _machineParameters;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyDATopicParameters _topicParameters;
    #endregion
}
}
