using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// An element that represents the PubSub configuration: its enabled state and the security key services
/// (the connections and published datasets are held by <see cref="UAPubSubConfigurationData"/>).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_UAPubSubConfigurationElement))]
[ComVisible(true)]
[Description("An element that represents the PubSub configuration.")]
[Designable]
[DisplayName("OPC UA PubSub Configuration Element")]
[Guid("4C5A2B87-1E3D-4F0A-9B6C-7D2E8F1A3B54")]
public class UAPubSubConfigurationElement : Info, _UAPubSubConfigurationElement
{
	/// <summary>
	/// Initializes a new instance of the class.
	/// </summary>
	public UAPubSubConfigurationElement()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="pubSubConfigurationElement">The source object.</param>
	public UAPubSubConfigurationElement([NotNull] UAPubSubConfigurationElement pubSubConfigurationElement)
		: base(pubSubConfigurationElement.PassThroughNonNull(nameof(pubSubConfigurationElement)))
	{
		Enabled = pubSubConfigurationElement.Enabled;
		_securityKeyServices = new UADiscoveryElementCollection(pubSubConfigurationElement.SecurityKeyServices
			.Select(discoveryElement => (UADiscoveryElement)discoveryElement.Clone()));
	}

	/// <summary>
	/// The enabled state of the PubSub configuration.
	/// </summary>
	[Description("The enabled state of the PubSub configuration.")]
	[DefaultValue(true)]
	[DisplayName("Enabled")]
	public bool Enabled { get; set; } = true;

	/// <summary>
	/// Defines one or more security key servers (SKS) that manage the security keys for the PubSub configuration.
	/// </summary>
	[Description("Defines one or more security key servers (SKS) that manage the security keys for the PubSub configuration.")]
	[DisplayName("Security Key Services")]
	[NotNull, ItemNotNull]
	public UADiscoveryElementCollection SecurityKeyServices
	{
		get => _securityKeyServices;
		set => _securityKeyServices = value.PassThroughNonNull(nameof(value));
	}

	/// <inheritdoc/>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((UAPubSubConfigurationElement)obj);
	}

	/// <inheritdoc/>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ Enabled.GetHashCode();
			hashCode = (hashCode * 397) ^ SecurityKeyServices.Count;
			return hashCode;
		}
	}

	/// <inheritdoc/>
	public override string ToString() =>
		$"Enabled={Enabled}, SecurityKeyServices=[{string.Join(", ", SecurityKeyServices)}]";

	/// <inheritdoc/>
	public override object Clone() => new UAPubSubConfigurationElement(this);

	/// <summary>
	/// Determines whether the other element has the same values as this one.
	/// </summary>
	protected bool Equals([NotNull] UAPubSubConfigurationElement other)
	{
		other.RequiresNotNull(nameof(other));
		return base.Equals(other) && Enabled == other.Enabled && SecurityKeyServices.SequenceEqual(other.SecurityKeyServices);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull, ItemNotNull]
	private UADiscoveryElementCollection _securityKeyServices = new();

	#region _UAPubSubConfigurationElement Members

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAPubSubConfigurationElement.DisplayString => ToString();

	Type _UAPubSubConfigurationElement.GetType() => GetType();

	#endregion
}
