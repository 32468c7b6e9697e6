using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib
{

/// <summary>
/// Base class for parameters of a component: standard name, and configurations and setups of plug-ins.
/// </summary>
/// <remarks>
/// Derived classes supply their default plug-ins by overriding <see cref="VirtualDefaultPluginConfigurations"/> and
/// <see cref="VirtualDefaultPluginSetups"/>, and add their own values in <see cref="Reset(bool)"/>,
/// <see cref="ReadXmlElement"/> and <see cref="WriteXmlElement"/>.
/// </remarks>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_ComponentParameters))]
[ComVisible(true)]
[Description("Contains parameters that influence the behavior of a generic component.")]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ComponentParameters : Parameters, _ComponentParameters, INotifyPropertyChanged
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentParameters"/> class, with the default plug-ins.
    /// </summary>
    public ComponentParameters() : this(true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentParameters"/> class from another instance.
    /// </summary>
    /// <param name="componentParameters">The instance from which the values are copied.</param>
    public ComponentParameters([NotNull] ComponentParameters componentParameters)
        : base(Always.PassThroughNonNull(componentParameters, nameof(componentParameters)))
    {
        _pluginConfigurations = new ConfigurationPartCollection(componentParameters.PluginConfigurations);
        _pluginSetups = new PluginSetupCollection(componentParameters.PluginSetups);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentParameters"/> class, with or without the default
    /// plug-ins.
    /// </summary>
    /// <param name="withPlugins">
    /// If <see langword="true"/>, the plug-in collections are filled with the defaults; otherwise, they are empty.
    /// </param>
    protected ComponentParameters(bool withPlugins)
    {
        // Virtual call from a constructor: an override of Reset runs before the derived constructor body, so it
        // must not rely on derived fields being set.
        Reset(withPlugins);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentParameters"/> class with serialized data.
    /// </summary>
    protected ComponentParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The keys must match those written in GetObjectData.
        _pluginConfigurations = info.GetObjectNotNull<ConfigurationPartCollection>(PluginConfigurationsKey);
        _pluginSetups = info.GetObjectNotNull<PluginSetupCollection>(PluginSetupsKey);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Configurations of plug-ins for the component instance.
    /// </summary>
    /// <exception cref="ArgumentNullException">The property value is a null reference.</exception>
    [Description("Configurations of plug-ins for the client object instance.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Plug-in Configurations")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public ConfigurationPartCollection PluginConfigurations
    {
        get => _pluginConfigurations;
        set
        {
            // The given collection itself is stored, not a copy.
            Always.RequiresAllNotNull(value, nameof(value));
            _pluginConfigurations = value;
        }
    }

    /// <summary>
    /// Setups of plug-ins for the component instance.
    /// </summary>
    /// <exception cref="ArgumentNullException">The property value is a null reference.</exception>
    [Description("Setups of plug-ins for the client object instance.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Plug-in Setups")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public PluginSetupCollection PluginSetups
    {
        get => _pluginSetups;
        set
        {
            // The given collection itself is stored, not a copy.
            Always.RequiresAllNotNull(value, nameof(value));
            _pluginSetups = value;
        }
    }

    #endregion

    #region Public events

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Description("Occurs when a property value changes.")]
    [DisplayName("Property Changed")]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime type must match, so that the equality stays symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((ComponentParameters) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Sets the object properties back to their defaults, including the default plug-ins.
    /// </summary>
    [ThrowsNothing]
    public void Reset()
    {
        Reset(true);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone() => new ComponentParameters(this);

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the object.
    /// </summary>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(PluginConfigurationsKey, PluginConfigurations);
        info.AddValue(PluginSetupsKey, PluginSetups);
    }

    #endregion

    #region Protected properties

    /// <summary>
    /// The default plug-in configurations. A new collection is returned on every access.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    protected virtual ConfigurationPartCollection VirtualDefaultPluginConfigurations => new ConfigurationPartCollection();

    /// <summary>
    /// The default plug-in setups. A new collection is returned on every access.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    protected virtual PluginSetupCollection VirtualDefaultPluginSetups => new PluginSetupCollection();

    #endregion

    #region Protected methods

    /// <summary>
    /// Determines whether this instance and another instance have the same values.
    /// </summary>
    protected bool Equals([NotNull] ComponentParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other) &&
               PluginConfigurations.Equals(other.PluginConfigurations) &&
               PluginSetups.Equals(other.PluginSetups);
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    /// <param name="withPlugins">
    /// If <see langword="true"/>, the plug-in collections are set to the defaults; otherwise, to empty collections.
    /// </param>
    [ThrowsNothing]
    protected virtual void Reset(bool withPlugins)
    {
        StandardName = GetDefaultStandardName();
        PluginConfigurations = withPlugins ? VirtualDefaultPluginConfigurations : new ConfigurationPartCollection();
        PluginSetups = withPlugins ? VirtualDefaultPluginSetups : new PluginSetupCollection();
    }

    /// <summary>
    /// Reads the elements of this class from the XML reader.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // An absent element gives a fresh default collection, so that the derived defaults apply.
        PluginConfigurations = reader.DeserializeWithDefault("PluginConfigurations", XmlNs, VirtualDefaultPluginConfigurations);
        PluginSetups = reader.DeserializeWithDefault("PluginSetups", XmlNs, VirtualDefaultPluginSetups);
    }

    /// <summary>
    /// Writes the elements of this class into the XML writer.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("PluginConfigurations", XmlNs, PluginConfigurations, VirtualDefaultPluginConfigurations);
        writer.SerializeWithDefault("PluginSetups", XmlNs, PluginSetups, VirtualDefaultPluginSetups);
    }

    #endregion

    #region Explicit interface implementations

    string _ComponentParameters.DisplayString => ToString();

    string _ComponentParameters.StandardName
    {
        get => StandardName;
        set => StandardName = value ?? "";
    }

    Type _ComponentParameters.GetType() => GetType();

    #endregion

    #region Private members

    // Own keys, so that derived classes can still add values under the plain property names.
    private const string PluginConfigurationsKey = "ComponentPluginConfigurations";
    private const string PluginSetupsKey = "ComponentPluginSetups";

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<ComponentParameters>(this);

    // Used by the designer through the Reset/ShouldSerialize naming pattern.
    private void ResetPluginConfigurations() => PluginConfigurations = VirtualDefaultPluginConfigurations;

    private bool ShouldSerializePluginConfigurations() => PluginConfigurations != VirtualDefaultPluginConfigurations;

    private void ResetPluginSetups() => PluginSetups = VirtualDefaultPluginSetups;

    private bool ShouldSerializePluginSetups() => PluginSetups != VirtualDefaultPluginSetups;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private ConfigurationPartCollection _pluginConfigurations;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private PluginSetupCollection _pluginSetups;

    #endregion
}

}
