/*
 * Holds the parameters that all Alarms&Events client instances share: an engine, a machine, a
 * client and a link part, plus the plug-in data kept by the ComponentParameters base. Each part
 * sits behind a property that rejects null and raises PropertyChanged, and the public
 * constructors, Reset and XML reading all assign through those properties. Equality and hashing
 * combine the four parts, and ToString uses that equality to print "(Default)" for an instance
 * that matches a freshly built default. Cloning goes through the copy constructor, which builds
 * new part objects, so a clone can be edited without touching its source.
 */
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes;
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
#region Used namespaces

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.Engine;

#endregion

/// <summary>
/// The easy way of using OPC Alarms&amp;Events servers.
/// </summary>
/// <remarks>
/// <para>
/// The <b>EasyAESharedParameters</b> structure provides parameters that are shared by all
/// instances of the <see cref="EasyOpc.AlarmsAndEvents.EasyAEClient"/>component.
/// </para>
/// </remarks>

#region Attributes

[Serializable]

[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_EasyAESharedParameters))]
[ComVisible(true)]
[Description("Parameters that are always shared by all instances of the component.")]
[Designable]

[Guid("7822C234-2EB1-4B5D-926D-B0B565719E8E")]

[Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(EasyAESharedParameters))]

[KnownType(typeof(EasyAEEngineParameters))]
[KnownType(typeof(EasyMachineParameters))]
[KnownType(typeof(EasyAEClientParameters))]
[KnownType(typeof(EasyAELinkParameters))]
[MembersFrom(typeof(_Parameters))]

[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[TypeConverter(typeof(ExpandableObjectConverter))]


#endregion
public partial class EasyAESharedParameters : ComponentParameters, _EasyAESharedParameters, ICloneable, INotifyPropertyChanged
{
#region Private Fields

	/// <summary>
	/// Backing field for ClientParameters; ObjectInvariant requires it to be non-null, and only the
	/// property setter assigns it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EasyAEClientParameters _clientParameters;

	/// <summary>
	/// Backing field for EngineParameters; it is kept non-null in the same way as the client part.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EasyAEEngineParameters _engineParameters;

	/// <summary>
	/// Backing field for LinkParameters; it is kept non-null in the same way as the other parts.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EasyAELinkParameters _linkParameters;

	/// <summary>
	/// Backing field for MachineParameters; it is kept non-null in the same way as the other parts.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private EasyMachineParameters _machineParameters;

#endregion

#region Constructors and Destructor

	/// <summary>
	/// Chains to the four-part constructor with each part's Default, so a new instance compares
	/// equal to Default as long as those parts compare equal to their own defaults.
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public EasyAESharedParameters() :
		this(EasyAEEngineParameters.Default, EasyMachineParameters.Default, EasyAEClientParameters.Default, EasyAELinkParameters.Default)
	{
	}

	/// <summary>
	/// Each argument is stored as given, not copied, so the caller and this instance share the part
	/// objects; the copy constructor relies on this by passing in freshly built copies.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public EasyAESharedParameters([NotNull] EasyAEEngineParameters engineParameters, [NotNull] EasyMachineParameters machineParameters,
		[NotNull] EasyAEClientParameters clientParameters, [NotNull] EasyAELinkParameters linkParameters)
	{
		{
			// All four null checks run before any field is set, so a failure leaves no partly
			// built instance.
			ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
			ContractUtils.RequiresNotNull(machineParameters, "machineParameters");
			ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
			ContractUtils.RequiresNotNull(linkParameters, "linkParameters");
		}
		// Assigning through the properties raises PropertyChanged four times, but no handler can
		// be attached yet while the constructor runs, so nothing is notified.
		EngineParameters = engineParameters;
		MachineParameters = machineParameters;
		ClientParameters = clientParameters;
		LinkParameters = linkParameters;
	}

	/// <summary>
	/// Builds a copy whose four parts are new objects made by each part type's copy constructor, so
	/// later changes to the copy's parts do not reach the source.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public EasyAESharedParameters([NotNull] EasyAESharedParameters sharedParameters)
		: this(new EasyAEEngineParameters(sharedParameters.EngineParameters),
		new EasyMachineParameters(sharedParameters.MachineParameters),
		new EasyAEClientParameters(sharedParameters.ClientParameters),
		new EasyAELinkParameters(sharedParameters.LinkParameters))
	{
		{
			ContractUtils.RequiresNotNull(sharedParameters, "sharedParameters");
			Contract.Requires(sharedParameters.EngineParameters != null);
			// The plug-in configurations and setups are put into new collection objects built from
			// the source's collections, so adding to or removing from them on the copy does not
			// change the source's collections.
			PluginConfigurations = new BriviNex.BaseLib.Configuration.Abstract.ConfigurationPartCollection(sharedParameters.PluginConfigurations);
			PluginSetups = new BriviNex.BaseLib.Extensibility.PluginSetupCollection(sharedParameters.PluginSetups);
			Contract.Requires(sharedParameters.MachineParameters != null);
			Contract.Requires(sharedParameters.ClientParameters != null);
			Contract.Requires(sharedParameters.LinkParameters != null);
		}
	}

	/// <summary>
	/// Used for runtime serialization; it passes info and context to the base constructor and sets
	/// none of the four part fields itself.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	protected EasyAESharedParameters([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
	{
		{
			ContractUtils.RequiresNotNull(info, "info");
		}
	}
#endregion

	/// <summary>
	/// Gets the default value of the structure, as obtained via implicit conversion from <b>null</b>. The result of a non-graphical
	/// access to a <see cref="EasyAESharedParameters">EasyAESharedParameters</see> property that is of type
	/// <b>EasyAESharedParameters</b> is always the same as this default value.
	/// </summary>
	/// <value>
	/// The default value.
	/// </value>
	[NotNull]
	public static EasyAESharedParameters Default
	{
		// Returns a new instance on each access, so callers can change the result without
		// affecting later reads; comparisons against it are therefore by value, never by
		// reference.
		get
		{
			ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
			return new EasyAESharedParameters();
		}
	}

	/// <summary>
	/// object.Equals returns true when both are null or the same reference, false when exactly one
	/// is null, and otherwise calls the overridden Equals(object), which compares the four parts.
	/// </summary>
	public static bool operator ==([CanBeNull] EasyAESharedParameters left, [CanBeNull] EasyAESharedParameters right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Negation of the same null-aware comparison, so two distinct instances with equal parts are
	/// not unequal.
	/// </summary>
	public static bool operator !=([CanBeNull] EasyAESharedParameters left, [CanBeNull] EasyAESharedParameters right)
	{
		return !Equals(left, right);
	}

/// <summary>
/// Gets the <b>ClientParameters</b> property, i.e. parameters for various aspects of working with server objects.
/// </summary>

#region Attributes


	[DataMember]
	[Description("Contains parameters that influence operations that target a specific OPC server as a whole.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEClientParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ValidValues(typeof(EasyAEClientParameters))]

#endregion
	public EasyAEClientParameters ClientParameters
	{
		// Never null, because the setter and the constructors reject null values.
		get { return _clientParameters; }
		set
		{
			// Throws on null before the field changes, which keeps the invariant; the event is
			// raised on every set, even when the new value equals the old one, and
			// CallerMemberName supplies "ClientParameters" as the property name.
			ContractUtils.RequiresNotNull(value, "value");
			_clientParameters = value;
			OnPropertyChanged();
		}
	}

/// <summary>
/// Gets the <b>EngineParameters</b> property, i.e. parameters for global (component-wide) aspects of the component.
/// </summary>

#region Attributes


	[ContractVerification(false)]
	[DataMember]
	[Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAEEngineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ValidValues(typeof(EasyAEEngineParameters))]

#endregion
	public EasyAEEngineParameters EngineParameters
	{
		get { return _engineParameters; }
		set
		{
			// Same pattern as ClientParameters: reject null, store, then notify with the name
			// "EngineParameters".
			ContractUtils.RequiresNotNull(value, "value");
			_engineParameters = value;
			OnPropertyChanged();
		}
	}

/// <summary>
/// Gets the <b>LinkParameters</b> property, i.e. parameters for the "link".
/// </summary>
/// <remarks>
/// <para>
/// The "Link" is an object that manages lifetime of a particular OPC event subscription.
/// </para>
/// </remarks>

#region Attributes


	[DataMember]
	[Description("A \"link\" represents a live subscription connection to OPC events. Contains parameters that influence how EasyOPC works with OPC event subscriptions.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyOPC")]
	[ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.Engine.EasyAELinkParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ValidValues(typeof(EasyAELinkParameters))]

#endregion
	public EasyAELinkParameters LinkParameters
	{
		get { return _linkParameters; }
		set
		{
			// Same pattern as the other parts: reject null, store, then notify with the name
			// "LinkParameters".
			ContractUtils.RequiresNotNull(value, "value");
			_linkParameters = value;
			OnPropertyChanged();
		}
	}

/// <summary>
/// Gets the <b>MachineParameters</b> property, i.e. parameters for various aspects of working with a computer
/// (for example browsing for OPC servers).
/// </summary>

#region Attributes


	[DataMember]
	[Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcClassicFactory.Engine.EasyMachineParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ValidValues(typeof(EasyMachineParameters))]

#endregion
	public EasyMachineParameters MachineParameters
	{
		get { return _machineParameters; }
		set
		{
			// Same pattern as the other parts: reject null, store, then notify with the name
			// "MachineParameters".
			ContractUtils.RequiresNotNull(value, "value");
			_machineParameters = value;
			OnPropertyChanged();
		}
	}

	public override bool Equals([CanBeNull] object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// Requires the exact same runtime type, so an instance of a derived type never equals a
		// base instance even when all four parts match.
		if (obj.GetType() != base.GetType())
			return false;
		return this.Equals((EasyAESharedParameters) obj);
	}

	/// <summary>
	/// Combines the four parts' hashes in a fixed order; unchecked lets the multiplication wrap on
	/// overflow. Because * binds before ^, each step is (result * 397) ^ hash. Example with part
	/// hashes 1 and 2: 0 * 397 ^ 1 = 1, then 1 * 397 ^ 2 = 399. The value changes whenever a part
	/// is replaced, so an instance should not be changed while it is a key in a hash table.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			var result = 0;
			result = result * 397 ^ ClientParameters.GetHashCode();
			result = result * 397 ^ EngineParameters.GetHashCode();
			result = result * 397 ^ MachineParameters.GetHashCode();
			result = result * 397 ^ LinkParameters.GetHashCode();
			return result;
		}
	}

	/// <summary>
	/// Hides the base Reset and always asks for the plug-ins to be reset as well.
	/// </summary>
	public new void Reset()
	{
		Reset(true);
	}

	/// <summary>
	/// Resets the plug-ins (through the base) and the parameter parts to their defaults.
	/// </summary>
	protected override void Reset(bool withPlugins)
	{
		// The base runs first, then the four parts are set to their defaults through the setters,
		// so PropertyChanged is raised once for each part.
		base.Reset(withPlugins);
		ResetClientParameters();
		ResetEngineParameters();
		ResetMachineParameters();
		ResetLinkParameters();
	}

	[NotNull]
	public override string ToString()
	{
		// Uses the value equality of operator ==, so any instance whose four parts equal their
		// defaults prints "(Default)", even if it was built separately.
		if (this == Default)
			return "(Default)";
		return base.ToString();
	}

	/// <summary>
	/// Explicit ICloneable implementation; it returns a new object made by the copy constructor.
	/// </summary>
	object ICloneable.Clone()
	{
		return Clone();
	}

	/// <summary>
	/// Not serialized, so subscribers are not carried into a deserialized copy.
	/// </summary>
	[Description("Occurs when a property value changes.")]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	[SecurityCritical]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		{
			// Checks info before the base writes the serialized state.
			ContractUtils.RequiresNotNull(info, "info");
		}
		base.GetObjectData(info, context);
	}

#region Protected Methods

	/// <summary>
	/// Compares the parts in the order client, engine, machine, link and stops at the first
	/// mismatch; the result depends on each part type's own Equals.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected bool Equals([NotNull] EasyAESharedParameters other)
	{
		{
			ContractUtils.RequiresNotNull(other, "other");
		}
		return ClientParameters.Equals(other.ClientParameters) &&
			EngineParameters.Equals(other.EngineParameters) &&
			MachineParameters.Equals(other.MachineParameters) &&
			LinkParameters.Equals(other.LinkParameters);
	}

	[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
	protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
	{
		// Reads the event into a local first, so a handler removed between the null check and the
		// call cannot cause a null invocation.
		var handler = PropertyChanged;
		if (handler != null)
			handler(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Reads the base content first, then the four parts as child elements named Client, Engine,
	/// Machine and Link, passing each part's Default as the fallback.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void ReadXmlElement(XmlReader reader)
	{
		NoContract.RequiresNotNull(reader, "reader");
		// The base content must be read before the children, and the children in the same order
		// that WriteXmlElement writes them, because an XmlReader only moves forward; keep both
		// methods in step when adding a part.
		base.ReadXmlElement(reader);
		// Assigned through the setters, so each read raises PropertyChanged and a null result
		// would be rejected.
		ClientParameters = reader.DeserializeWithDefault("Client", XmlNs, EasyAEClientParameters.Default);
		EngineParameters = reader.DeserializeWithDefault("Engine", XmlNs, EasyAEEngineParameters.Default);
		MachineParameters = reader.DeserializeWithDefault("Machine", XmlNs, EasyMachineParameters.Default);
		LinkParameters = reader.DeserializeWithDefault("Link", XmlNs, EasyAELinkParameters.Default);
	}

	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	protected override void WriteXmlElement(XmlWriter writer)
	{
		// Writes the base content, then the four parts in the order that ReadXmlElement expects,
		// passing each part's Default for comparison.
		NoContract.RequiresNotNull(writer, "writer");
		base.WriteXmlElement(writer);
		writer.SerializeWithDefault("Client", XmlNs, ClientParameters, EasyAEClientParameters.Default);
		writer.SerializeWithDefault("Engine", XmlNs, EngineParameters, EasyAEEngineParameters.Default);
		writer.SerializeWithDefault("Machine", XmlNs, MachineParameters, EasyMachineParameters.Default);
		writer.SerializeWithDefault("Link", XmlNs, LinkParameters, EasyAELinkParameters.Default);
	}

	/// <summary>
	/// ResetXxx and ShouldSerializeXxx follow the component model naming pattern that property
	/// descriptors find by name, which lets designers reset a part and decide whether to persist
	/// it.
	/// </summary>
	protected void ResetClientParameters()
	{
		ClientParameters = EasyAEClientParameters.Default;
	}

	/// <summary>
	/// True when the client part differs from a freshly built default, using the comparison of the
	/// part's own type.
	/// </summary>
	protected bool ShouldSerializeClientParameters()
	{
		return ClientParameters != EasyAEClientParameters.Default;
	}

	protected void ResetEngineParameters()
	{
		EngineParameters = EasyAEEngineParameters.Default;
	}

	protected bool ShouldSerializeEngineParameters()
	{
		return EngineParameters != EasyAEEngineParameters.Default;
	}

	protected void ResetLinkParameters()
	{
		LinkParameters = EasyAELinkParameters.Default;
	}

	protected bool ShouldSerializeLinkParameters()
	{
		return LinkParameters != EasyAELinkParameters.Default;
	}

	protected void ResetMachineParameters()
	{
		MachineParameters = EasyMachineParameters.Default;
	}

	protected bool ShouldSerializeMachineParameters()
	{
		return MachineParameters != EasyMachineParameters.Default;
	}

#endregion

#region Private Properties

	/// <summary>
	/// Built on each access from a fixed data contract prefix plus this class's CLR namespace; it
	/// uses typeof(EasyAESharedParameters) rather than the runtime type, so derived classes read
	/// and write under the same namespace.
	/// </summary>
	[NotNull]
	private string XmlNs
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return "http://schemas.datacontract.org/2004/07/" + typeof(EasyAESharedParameters).Namespace;
		}
	}

#endregion

#region Private Methods

	/// <summary>
	/// Backs ICloneable.Clone; the copy constructor gives the clone its own part objects and
	/// plug-in collections.
	/// </summary>
	[NotNull]
	private EasyAESharedParameters Clone()
	{
		ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
		return new EasyAESharedParameters(this);
	}

	/// <summary>
	/// Only checks that both arguments are non-null.
	/// </summary>
	private void ClientParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
	}

	private void EngineParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
	}

	/// <summary>
	/// Reads the field directly rather than through the property; the result is true whenever the
	/// invariant holds.
	/// </summary>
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
	private bool HasLink()
	{
		return _linkParameters != null;
	}

	[ContractVerification(false)]
	private bool HasMachine()
	{
		return _machineParameters != null;
	}

	private void LinkParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
	}

	private void MachineParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
	}

	/// <summary>
	/// States the rule that the setters and the public constructors keep: all four part fields are
	/// non-null.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(_clientParameters != null);
		Contract.Invariant(_engineParameters != null);
		Contract.Invariant(_machineParameters != null);
		Contract.Invariant(_linkParameters != null);
	}

#endregion

#region Implementation of interface _EasyAESharedParameters

	/// <summary>
	/// Gets the parameters' display string, which is suitable for displaying the parameters in a user interface.
	/// </summary>
	/// <value>
	/// The display string.
	/// </value>
	string _EasyAESharedParameters.DisplayString
	{
		// Returns ToString, so the default configuration is displayed as "(Default)".
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString();
		}
	}

	/// <summary>
	/// Forwards to the base class's _Parameters implementation of StandardName, in both directions.
	/// </summary>
	string _EasyAESharedParameters.StandardName
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ((_Parameters)this).StandardName;
		}
		set
		{
			((_Parameters)this).StandardName = value;
		}
	}

	/// <summary>
	/// Returns the runtime type of the instance, because object.GetType is not virtual and always
	/// reports the actual type.
	/// </summary>
	Type _EasyAESharedParameters.GetType()
	{
		return base.GetType();
	}

#endregion
}
}
