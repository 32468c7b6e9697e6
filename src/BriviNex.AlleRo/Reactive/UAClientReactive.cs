using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Reactive
{

/// <summary>
/// Base class for OPC Unified Architecture push-based notification providers (observables) and receivers (observers).
/// </summary>
#pragma warning disable 0618
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[Serializable]
[ComVisible(false)]
[Description("Base class for OPC Unified Architecture push-based notification providers (observables) and receivers (observers).")]
[DisplayName("OPC-UA Client Reactive")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
[Instances("BriviNex.EasyOpcFactory.UA.Reactive.UAReactiveInstances, BriviNex.EasyOpcFactory")]
public class UAClientReactive: Info
{
    //
    #region Constructors

    internal UAClientReactive()
        : this(DefaultClientSelector, DefaultAliasProvider)
    {
    } // UAClientReactive


    /// <summary>
    /// Copies the selector, so instances built from the defaults do not share the static one; the alias provider is shared.
    /// </summary>
    internal UAClientReactive([NotNull] EasyUAClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider)
    {
        _aliasProvider = aliasProvider;
        _clientSelector = new EasyUAClientSelector(clientSelector);
    } // UAClientReactive


    /// <summary>
    /// The constructor chained to copies the source's selector, so the copy does not share it, while
    /// the alias provider instance stays shared.
    /// </summary>
    internal UAClientReactive([NotNull] UAClientReactive reactive)
        : this(Check.PassThroughNonNull(reactive, nameof(reactive)).ClientSelector, reactive.AliasProvider)
    {
    } // UAClientReactive

    #endregion

    #region Construction/copy support

    /// <summary>
    /// Implementation of the deserialization constructor so that the object can be deserialized if it needs to.
    /// </summary>
    protected UAClientReactive([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Implementation note: Direct assignment to field is right, to avoid triggering change notification.
        _aliasProvider = info.GetObjectNotNull<IAliasProvider>("AliasProvider");
        // The deserialization constructor throws if either entry is null, keeping both fields
        // non-null.
        _clientSelector = info.GetObjectNotNull<EasyUAClientSelector>("ClientSelector");
    } // UAClientReactive

    #endregion

    #region Public static properties

    /// <summary>
    /// Gets or sets the default value of the <see cref="AliasProvider"/> property.
    /// </summary>
    /// <remarks>
    /// <para>This is a global (static) property.</para>
    /// </remarks>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public static IAliasProvider DefaultAliasProvider
    {
        get => _defaultAliasProvider;
        set => _defaultAliasProvider = Always.PassThroughNonNull(value, nameof(value));
    } // DefaultAliasProvider

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private static IAliasProvider _defaultAliasProvider = AliasingManagement.Instance.AliasRepository;


    /// <summary>
    /// Gets or sets the default value of the <see cref="ClientSelector"/> property.
    /// </summary>
    /// <remarks>
    /// <para>This is a global (static) property.</para>
    /// </remarks>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public static EasyUAClientSelector DefaultClientSelector
    {
        get => _defaultClientSelector;
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            // Only objects constructed afterwards pick up the new default; existing instances keep
            // their selector.
            _defaultClientSelector = value;
        }
    } // DefaultClientSelector

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private static EasyUAClientSelector _defaultClientSelector = new EasyUAClientSelector(typeof(UAClientReactive).FullName ?? "");

    #endregion

    #region Public operators

    public static bool operator ==([CanBeNull] UAClientReactive left, [CanBeNull] UAClientReactive right)
    {
        // Static object.Equals returns true for two nulls and false for one null, then calls the
        // virtual Equals.
        return Equals(left, right);
    } // operator ==


    public static bool operator !=([CanBeNull] UAClientReactive left, [CanBeNull] UAClientReactive right)
    {
        return !Equals(left, right);
    } // operator !=

    #endregion

    #region Class invariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    } // ClassInvariant

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the alias provider to be used for resolving aliases by this reactive object.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("The alias provider to be used for resolving aliases by this reactive object.")]
    [DisplayName("Alias Provider")]
    [NotNull]
    public IAliasProvider AliasProvider => _aliasProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private IAliasProvider _aliasProvider;


    /// <summary>
    /// Gets the selector of the client object that is used for OPC Unified Architecture operations.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("The selector of the client object that is used for OPC Unified Architecture operations.")]
    [DisplayName("Client Selector")]
    [NotNull]
    public EasyUAClientSelector ClientSelector
    {
        get => _clientSelector;
        private set => _clientSelector = value;
    } // ClientSelector

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private EasyUAClientSelector _clientSelector;

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified System.Object is equal to the current System.Object.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires the exact runtime type, so a derived instance never equals a base one, keeping
        // equality symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAClientReactive)obj);
    } // Equals


    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    public override int GetHashCode()
    {
        // Only the selector is hashed. Objects that compare equal have equal selectors, so their
        // hashes still match.
        return ClientSelector.GetHashCode();
    } // GetHashCode


    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    } // Clone


    /// <summary>
    /// Populates a SerializationInfo with the data needed to serialize this instance.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue("AliasProvider", AliasProvider);
        info.AddValue("ClientSelector", ClientSelector);
    } // GetObjectData

    #endregion

    #region Protected methods

    protected bool Equals([NotNull] UAClientReactive other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Selectors are compared by value and alias providers through object.Equals, after the
        // base state matches.
        return base.Equals(other) && ClientSelector.Equals(other.ClientSelector) && Equals(AliasProvider, other.AliasProvider);
    } // Equals


    [NotNull]
    [Throws(typeof(LicensingException))]
    protected IEasyUAClient ObtainClient()
    {
        // The client is resolved from the selector, a licensing context carrying this type, and
        // the alias provider.
        var client = EasyUAClientCoreProvider.Instance.ProvideObject((ClientSelector,
            LicensingContext.Empty.AddContextType(this.GetStaticType()), AliasProvider));
        // This throws LicensingException when the Reactive option is not granted, so a client is
        // returned only after the check passes.
        EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "Reactive",
            "OPC Reactive Extensions (Rx/OPC) for OPC Unified Architecture (OPC-UA) license is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{8EEE8836}");
        return client;
    } // ObtainClient


    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // Base
        base.ReadXmlElement(reader);

        // This element
        ClientSelector = reader.DeserializeWithDefault("ClientSelector", XmlNs, new EasyUAClientSelector(DefaultClientSelector));
    } // ReadXmlElement


    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        // Base
        base.WriteXmlElement(writer);
        // This element
        writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
    } // WriteXmlElement

    #endregion

    #region Private properties

    [NotNull]
    private string XmlNs
    {
        // The namespace comes from the data contract of the runtime type, so derived classes use
        // their own.
        get => ObjectUtilities.DataContractStaticNamespace(this);
    } // XmlNs

    #endregion

    #region Private methods

    [NotNull]
    private UAClientReactive DeepClone()
    {
        return new UAClientReactive(this);
    } // DeepClone


    [UsedImplicitly]
    private void ObjectInvariant()
    {
    } // ObjectInvariant


    // Serialization support for Visual Studio designers.
    private bool ShouldSerializeAliasProvider()
    {
        // This is a reference comparison, so an equal but separate provider instance is still
        // serialized.
        return !ReferenceEquals(AliasProvider, DefaultAliasProvider);
    } // ShouldSerializeAliasProvider


    // Design support.
    private void ResetClientSelector()
    {
        ClientSelector = new EasyUAClientSelector(DefaultClientSelector);
    } // ResetClientSelector


    // Serialization support for Visual Studio designers.
    private bool ShouldSerializeClientSelector()
    {
        return ClientSelector != DefaultClientSelector;
    } // ShouldSerializeClientSelector

    #endregion
}

#pragma warning restore 0618

} // BriviNex.EasyOpc.UA.Reactive
