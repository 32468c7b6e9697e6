#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine
{

#region EasyUASubscriberSharedParameters class

/// <summary>
///   Parameters that are always shared by all instances of the <see cref="EasyUASubscriber"/> component.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]        // "No ClassInterface attribute" guidance
[ComDefaultInterface(typeof(_EasyUASubscriberSharedParameters))]        // Keeps CAP not complaining
[ComVisible(true)]
[CLSCompliant(true)]
[Instances(typeof(EasyUASubscriberSharedParameters))]
[Description("Parameters that are always shared by all instances of the OPC-UA subscriber component.")]
[DisplayName("AlleRo Subscriber Shared Parameters")]
[Guid("F6A3E4E3-CBF9-441A-96B6-8F65E8A1707A")]
[Designable]
public sealed class EasyUASubscriberSharedParameters :
        ComponentParameters, _EasyUASubscriberSharedParameters
{
    #region Public constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="EasyUASubscriberSharedParameters"/> class.
    /// </summary>
    public EasyUASubscriberSharedParameters() : this(true)
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="EasyUASubscriberSharedParameters"/> class from another
    ///   instance.
    /// </summary>
    /// <param name="subscriberSharedParameters">Instance to be copied from.</param>
    public EasyUASubscriberSharedParameters([NotNull] EasyUASubscriberSharedParameters
            subscriberSharedParameters) :
            base(Always.PassThroughNonNull(subscriberSharedParameters, nameof(subscriberSharedParameters)))
    {
    }

    /// <summary>
    /// The flag is passed to the base constructor. The public parameterless constructor always
    /// passes true, so only internal callers can skip the preset plugins.
    /// </summary>
    internal EasyUASubscriberSharedParameters(bool withPlugins) : base(withPlugins)
    {
    }

    #region Serialization

    private EasyUASubscriberSharedParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    #endregion

    #endregion

    #region Public properties

    /// <summary>
    ///   Default EasyUASubscriberSharedParameters.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This must be named "Default" because of the Instances attribute for testers.
    ///   </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUASubscriberSharedParameters Default => new EasyUASubscriberSharedParameters();

    /// <summary>
    ///   Default values of the plugin configurations.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    public static ConfigurationPartCollection DefaultPluginConfigurations => new ConfigurationPartCollection
    {
        new CertificateSecurityParameters(),
        new ConsoleInteractionParameters(),
        new WindowsFormsInteractionParameters(),
    };

    /// <summary>
    ///   Preset configuration of selected plugins.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    public static PluginSetupCollection DefaultPluginSetups => new PluginSetupCollection
    {
        new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction", true),
        new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction", true),
        new PluginSetup("http://brivinex.com/Plugins/CertificateSecurity", true),
    };

    /// <summary>
    ///   Equality operator for <see cref="EasyUASubscriberSharedParameters"/>.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyUASubscriberSharedParameters left,
            [CanBeNull] EasyUASubscriberSharedParameters right)
    {
        return Equals(left, right);
    }

    /// <summary>
    ///   Negated equality operator for <see cref="EasyUASubscriberSharedParameters"/>.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyUASubscriberSharedParameters left,
            [CanBeNull] EasyUASubscriberSharedParameters right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public methods

    /// <summary>
    ///   Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, so instances of other parameters classes never compare
        // equal, even when their base values match.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((EasyUASubscriberSharedParameters) obj);
    }

    /// <summary>
    ///   Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Hashing uses only the base hash, which agrees with Equals because equality also uses
            // only the base values.
            return base.GetHashCode();
        }
    }

    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// There is no state of its own to add. The override is kept so that serialization still goes
    /// through the null check and the base call.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
    }

    #endregion

    #region COM methods

    /// <summary>
    ///   Displayed string; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUASubscriberSharedParameters.DisplayString => ToString()!;

    /// <summary>
    ///   Class name; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _EasyUASubscriberSharedParameters.StandardName { get => ((_Parameters)this).StandardName; set => ((_Parameters)this).StandardName = value; }

    #endregion

    #region Protected properties

    /// <summary>
    /// This is how the base class finds the shared presets. It receives a new collection on every
    /// read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override ConfigurationPartCollection VirtualDefaultPluginConfigurations => DefaultPluginConfigurations;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override PluginSetupCollection VirtualDefaultPluginSetups => DefaultPluginSetups;

    #endregion

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyUASubscriberSharedParameters>(this);

    #endregion

    #region Private methods

    [NotNull]
    private EasyUASubscriberSharedParameters DeepClone()
    {
        return new EasyUASubscriberSharedParameters(this);
    }

    private bool Equals([NotNull] EasyUASubscriberSharedParameters other)
    {
        return base.Equals(other);
    }

    #endregion

    #region COM 'harness' methods

    Type _EasyUASubscriberSharedParameters.GetType()
    {
        return this.GetType();
    }

    #endregion
}

#endregion

}
