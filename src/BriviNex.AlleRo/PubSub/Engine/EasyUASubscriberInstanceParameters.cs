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
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData;
using BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Engine
{

#region EasyUASubscriberInstanceParameters class

/// <summary>
///   Contains parameters that influence the behavior of just this <see cref="EasyUASubscriber"/> instance.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]        // "No ClassInterface attribute" guidance
[ComDefaultInterface(typeof(_EasyUASubscriberInstanceParameters))]        // Keeps CAP not complaining
[ComVisible(true)]
[CLSCompliant(true)]
[Instances(typeof(EasyUASubscriberInstanceParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("Contains parameters that influence the behavior of just this instance of the OPC-UA subscriber component.")]
[DisplayName("AlleRo Subscriber Instance Parameters")]
[Guid("9554FD95-D810-48B2-882B-9DDA95F392AF")]
[Designable]
public sealed class EasyUASubscriberInstanceParameters :
        ComponentParameters, _EasyUASubscriberInstanceParameters
{
    #region Public constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="EasyUASubscriberInstanceParameters"/> class.
    /// </summary>
    public EasyUASubscriberInstanceParameters() : this(true)
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="EasyUASubscriberInstanceParameters"/> class from another
    ///   instance.
    /// </summary>
    /// <param name="subscriberInstanceParameters">Instance to be copied from.</param>
    public EasyUASubscriberInstanceParameters([NotNull] EasyUASubscriberInstanceParameters
            subscriberInstanceParameters) :
            base(Always.PassThroughNonNull(subscriberInstanceParameters, nameof(subscriberInstanceParameters)))
    {
    }

    /// <summary>
    /// The flag is passed to the base constructor. The public parameterless constructor always
    /// passes true, so only internal callers can build an instance without plugins.
    /// </summary>
    internal EasyUASubscriberInstanceParameters(bool withPlugins) : base(withPlugins)
    {
    }

    #region Serialization

    private EasyUASubscriberInstanceParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    #endregion

    #endregion

    #region Public properties

    /// <summary>
    ///   Default EasyUASubscriberInstanceParameters.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This must be named "Default" because of the Instances attribute for testers.
    ///   </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUASubscriberInstanceParameters Default => new EasyUASubscriberInstanceParameters();

    /// <summary>
    ///   Default values of the plugin configurations.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    public static ConfigurationPartCollection DefaultPluginConfigurations => new ConfigurationPartCollection
    {
        new UAComplexDataSubscriberPluginParameters(),
        new UAOpcBinaryDtsParameters(),
        new UAXmlSchemaDtsParameters(),
    };

    /// <summary>
    ///   Preset configuration of selected plugins.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    public static PluginSetupCollection DefaultPluginSetups => new PluginSetupCollection
    {
        new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataSubscriber", true),
        new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts", true),
        new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts", false),
    };

    /// <summary>
    ///   Equality operator for <see cref="EasyUASubscriberInstanceParameters"/>.
    /// </summary>
    public static bool operator ==([CanBeNull] EasyUASubscriberInstanceParameters left,
            [CanBeNull] EasyUASubscriberInstanceParameters right)
    {
        return Equals(left, right);
    }

    /// <summary>
    ///   Negated equality operator for <see cref="EasyUASubscriberInstanceParameters"/>.
    /// </summary>
    public static bool operator !=([CanBeNull] EasyUASubscriberInstanceParameters left,
            [CanBeNull] EasyUASubscriberInstanceParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    ///   COM support infrastructure.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Infrastructure.")]
    [DisplayName("COM Pump Messages")]
    [DefaultValue(true)]
    [ThrowsNothing]
    public bool ComPumpMessages => true;

    #endregion

    #region Public methods

    /// <summary>
    ///   Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required, as in the other parameters classes, so derived types
        // never compare equal.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EasyUASubscriberInstanceParameters) obj);
    }

    /// <summary>
    ///   Determines whether the specified object is equal to the current object.
    /// </summary>
    public bool Equals([CanBeNull] EasyUASubscriberInstanceParameters other)
    {
        if (other == null)
            return false;

        // Only the base values count toward equality, because this class adds no fields of its
        // own.
        return base.Equals(other);
    }

    /// <summary>
    ///   Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // A constant hash still agrees with Equals, since equal objects always hash alike. The
            // cost is that every instance lands in the same hash bucket.
            return 0;
        }
    }

    /// <summary>
    ///   Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    public override string ToString()
    {
        return base.ToString();
    }

    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base call may already store plugin data. The names added below must not collide with
        // names the base uses, or AddValue throws.
        base.GetObjectData(info, context);

        // Add values to "info", using unique names.
        // Warning: Name cannot contain periods.
        info.AddValue("PluginConfigurations", PluginConfigurations);
        info.AddValue("PluginSetups", PluginSetups);
    }

    #endregion

    #region COM methods

    /// <summary>
    ///   Displayed string; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUASubscriberInstanceParameters.DisplayString => ToString()!;

    /// <summary>
    ///   Class name; for COM usage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _EasyUASubscriberInstanceParameters.StandardName { get => ((_Parameters)this).StandardName; set => ((_Parameters)this).StandardName = value; }

    #endregion

    #region Protected properties

    /// <summary>
    /// Through this override the base class gets the presets defined here. Because each read builds
    /// a new collection, the base always receives its own copy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override ConfigurationPartCollection VirtualDefaultPluginConfigurations => DefaultPluginConfigurations;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override PluginSetupCollection VirtualDefaultPluginSetups => DefaultPluginSetups;

    #endregion

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<EasyUASubscriberInstanceParameters>(this);

    #endregion

    #region Private methods

    [NotNull]
    private EasyUASubscriberInstanceParameters DeepClone()
    {
        return new EasyUASubscriberInstanceParameters(this);
    }

    #endregion

    #region COM 'harness' methods

    Type _EasyUASubscriberInstanceParameters.GetType()
    {
        return this.GetType();
    }

    #endregion
}

#endregion

}
