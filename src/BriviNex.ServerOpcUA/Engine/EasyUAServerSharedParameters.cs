using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Settings shared by every server component instance; serialized as binary, as XML and through the
/// designer, and all three paths must carry the engine parameters under the name "Engine".
/// </summary>
[DesignableAttribute]
[DisplayName("AlleRo Server Shared Parameters")]
[Description(@"Parameters that are always shared by all instances of the OPC-UA server component.")]
[ExceptionContractAnnotation(true)]
[Guid("9CAAE44C-ED47-47C4-8949-FC1713C37310")]
[ComVisible(false)]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[CLSCompliant(true)]
[System.Serializable]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUAServerSharedParameters : ComponentParameters
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    [ThrowsNothing]
    public EasyUAServerSharedParameters()
        : this(true)
    {
    }

    /// <summary>
    /// Constructor with parameter values.
    /// </summary>
    /// <param name="engineParameters">Parameters of the engine instance to use on creation.
    /// If <c>null</c>, <c>ArgumentNullException</c> is thrown.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAServerSharedParameters([NotNull] EasyUAServerEngineParameters engineParameters)
        : this()
    {
        Always.RequiresNotNull(engineParameters, nameof(engineParameters));

        // The default constructor already set up plug-ins and assigned nothing here, so this
        // assignment is what makes the field non-null for this overload.
        _engineParameters = engineParameters;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="sharedParameters">Parameters of the component to create a copy of.
    /// If <c>null</c>, <c>ArgumentNullException</c> is thrown.</param>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAServerSharedParameters([NotNull] EasyUAServerSharedParameters sharedParameters)
        : base(Always.PassThroughNonNull(sharedParameters, nameof(sharedParameters)))
    {
        // The engine parameters are copied rather than shared, so changing the copy's engine
        // settings leaves the source unchanged.
        _engineParameters = new EasyUAServerEngineParameters(sharedParameters.EngineParameters);
    }

    /// <summary>
    /// Internal constructor that lets the caller choose whether plug-ins are initialized.
    /// </summary>
    [ThrowsNothing]
    internal EasyUAServerSharedParameters(bool withPlugins)
        : base(withPlugins)
    {
    }
    #endregion

    #region Construction from serialization
    /// <summary>
    /// Serialization constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof (SerializationException))]
    private EasyUAServerSharedParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(
            Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key "Engine" must match the one written in GetObjectData, or deserialization throws.
        _engineParameters = info.GetObjectNotNull<EasyUAServerEngineParameters>("Engine");
    }
    #endregion

    #region Own properties - object collections
    /// <summary>
    /// Default plug-in configuration parts to be filled in the default constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    public static ConfigurationPartCollection DefaultPluginConfigurations
    {
        [ThrowsNothing]
        get
        {
            // A new collection is built on each read, so callers can modify the result without
            // affecting later defaults.
            ConfigurationPartCollection result = new ConfigurationPartCollection
            {
                new ConsoleInteractionParameters(),
                new WindowsFormsInteractionParameters()
            };
            return result;
        }
    }

    /// <summary>
    /// Default plug-in setups to be filled in the default constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    public static PluginSetupCollection DefaultPluginSetups
    {
        [ThrowsNothing]
        get
        {
            // The console interaction setup passes false while the Windows Forms one uses the
            // constructor's default.
            PluginSetupCollection result = new PluginSetupCollection
            {
                new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction", false),
                new PluginSetup("http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction"),
            };
            return result;
        }
    }
    #endregion

    #region Own properties:
    /// <summary>
    /// Default properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAServerSharedParameters Default
    {
        [ThrowsNothing]
        get { return new EasyUAServerSharedParameters(); }
    }

    /// <summary>
    /// OPC Foundation-compliant interoperability properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAServerSharedParameters OpcCompliance
    {
        [ThrowsNothing]
        get
        {
            // Each preset returns a fresh instance, so changing a returned preset never alters
            // what the next read returns.
            return new EasyUAServerSharedParameters { EngineParameters = EasyUAServerEngineParameters.OpcCompliance };
        }
    }

    /// <summary>
    /// Interoperability-oriented properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAServerSharedParameters Interoperability
    {
        // This preset builds the same object as Default.
        [ThrowsNothing]
        get { return new EasyUAServerSharedParameters(); }
    }

    /// <summary>
    /// Properties oriented towards testing against environments, in which it is known that
    /// security is not an issue.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static EasyUAServerSharedParameters TestingInsecure
    {
        [ThrowsNothing]
        get { return new EasyUAServerSharedParameters { EngineParameters = EasyUAServerEngineParameters.TestingInsecure }; }
    }
    #endregion

    #region Equality operators
    /// <summary>
    /// Equality operator.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] EasyUAServerSharedParameters left, [CanBeNull] EasyUAServerSharedParameters right)
    {
        // This calls static object.Equals, which treats two nulls as equal, one null as unequal,
        // and otherwise dispatches to the virtual Equals override.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] EasyUAServerSharedParameters left, [CanBeNull] EasyUAServerSharedParameters right)
    {
        return !Equals(left, right);
    }
    #endregion

    #region Overrideable Property Defaults
    /// <summary>
    /// Default <c>EngineParameters</c> that, if matched, result in the <c>EngineParameters</c> property
    /// not being serialized at all.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static EasyUAServerEngineParameters DefaultEngineParameters
    {
        // Engine parameters are compared by value, so a fresh Default instance on each read still
        // matches an unchanged value.
        [ThrowsNothing]
        get { return EasyUAServerEngineParameters.Default; }
    }
    #endregion

    #region Own Properties
    /// <summary>
    /// Server engine parameters.
    /// </summary>
    /// <remarks>
    /// If the value is <c>null</c> on assignment, the <c>ArgumentNullException</c> exception is thrown.
    /// </remarks>
    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Engine Parameters")]
    [Description(@"Contains parameters that influence the behavior of the component on the engine (global) level.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAServerEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(EasyUAServerEngineParameters))]
    public EasyUAServerEngineParameters EngineParameters
    {
        [Pure]
        [ThrowsNothing]
        get { return _engineParameters; }

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // The field is never null, so Equals, GetHashCode and serialization dereference it
            // without checks.
            Always.RequiresNotNull(value, nameof(value));

            _engineParameters = value;
        }
    }
    #endregion

    #region Other methods: overrides
    [ThrowsNothing]
    public override
    bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type comparison keeps equality symmetric with a derived or unrelated type.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EasyUAServerSharedParameters) obj);
    }

    [ThrowsNothing]
    public bool Equals([CanBeNull] EasyUAServerSharedParameters other)
    {
        // With operator == overloaded here, this comparison goes through static object.Equals and
        // does not recurse into this method.
        if (other == null)
            return false;
        return
            base.Equals(other) &&
            EngineParameters.Equals(other.EngineParameters);
    }

    [ThrowsNothing]
    public override
        int GetHashCode()
    {
        unchecked
        {
            // Multiplying by the prime 397 before the XOR keeps swapped base and engine hashes
            // from cancelling out; unchecked lets the product wrap on overflow.
            return base.GetHashCode() * 397 ^ EngineParameters.GetHashCode();
        }
    }

    [ThrowsNothing]
    public override
        object Clone()
    {
        // Clone returns a deep copy through the copy constructor, which also copies the engine
        // parameters.
        return DeepClone();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override
        void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        info.AddValue("Engine", EngineParameters);
    }

    #endregion

    #region Protected Methods
    /// <summary>
    /// Default plug-in configuration parts to be filled in the default constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    protected override
        ConfigurationPartCollection VirtualDefaultPluginConfigurations
    {
        get { return DefaultPluginConfigurations; }
    }

    /// <summary>
    /// Default plug-in setups to be filled in the default constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    protected override PluginSetupCollection VirtualDefaultPluginSetups
    {
        get { return DefaultPluginSetups; }
    }

    /// <summary>
    /// When overridden in a derived class, deserializes one XML element
    /// that represents the internal part of this object.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override
        void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // A missing "Engine" element yields the default engine parameters, which matches the
        // writer leaving the element out when it equals the default.
        EngineParameters = reader.DeserializeWithDefault("Engine", XmlNs, EasyUAServerEngineParameters.Default);
    }

    /// <summary>
    /// Resets the object to its default values.
    /// </summary>
    [ThrowsNothing]
    protected override
        void Reset(bool withPlugins)
    {
        base.Reset(withPlugins);
        // The base reset runs first, then the engine parameters are replaced with a fresh default
        // instance.
        ResetEngineParameters();
    }

    /// <summary>
    /// When overridden in a derived class, serializes the internal part of this object,
    /// in the form of single XML element.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override
        void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // The element is written only when the value differs from the default; the reader fills
        // that default back in.
        writer.SerializeWithDefault("Engine", XmlNs, EngineParameters, EasyUAServerEngineParameters.Default);
    }
    #endregion

    #region Private Properties
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }
    #endregion

    #region Private Methods
    [NotNull]
    [ThrowsNothing]
    private EasyUAServerSharedParameters DeepClone()
    {
        return new EasyUAServerSharedParameters(this);
    }

    /// <summary>
    /// Found by reflection rather than called directly, so it must keep this name and signature.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private
        void ObjectInvariant()
    {
    }

    [ThrowsNothing]
    private
        void ResetEngineParameters()
    {
        EngineParameters = DefaultEngineParameters;
    }

    [ThrowsNothing]
    private
        bool ShouldSerializeEngineParameters()
    {
        // Found by name through the designer's ShouldSerialize convention; renaming the
        // EngineParameters property means renaming this too.
        return EngineParameters != DefaultEngineParameters;
    }
    #endregion

    #region Private Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAServerEngineParameters _engineParameters;
    #endregion
}
