/*
 * Exposes the static settings of EasyDAClient as instance properties of a designer component, so
 * they can be edited in a Properties window or set from COM. The adaptable parameters, shared
 * parameters and the three enable flags read and write static EasyDAClient members directly, so
 * every instance of this class sees and changes the same values. A designer drives the object
 * through ISupportInitialize: BeginInit first puts the default provider endpoint descriptor in
 * place, and then the generated code assigns the properties that were serialized. The private
 * ShouldSerialize and Reset methods, found by the component model through their names, and the
 * DefaultValue constants decide which properties get written out and what Reset restores. The
 * explicit COM interface members give COM clients a display string and the runtime type.
 */
namespace BriviNex.EasyOpc.DataAccess;

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;

/// <summary>
/// Allows static configuration of the <see cref="EasyDAClient" /> object.
/// </summary>
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ToolboxBitmap(typeof(EasyDAClientConfiguration))]
[ToolboxItem(
    "BriviNex.EasyOpc.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, " +
    "PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._EasyDAClientConfiguration))]
[ComSourceInterfacesAttribute(typeof(ComTypes.DEasyDAClientConfigurationEvents))]
[ComVisible(true)]
[Description("Allows static configuration of the EasyDAClient object.")]
[Designable]
[Guid("9E15DD64-80EF-4D69-85A0-C3CFECC89514")]
[SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Serializable]
[InheritTesters(false)]
public sealed class EasyDAClientConfiguration : Widget, ComTypes._EasyDAClientConfiguration, ILogging, ISupportInitialize
{
    #region Default Values

    // These constants feed the DefaultValue attributes on the enable flags, so a designer writes a
    // flag out, and shows it as changed, only when its value differs from the constant here.
    public const bool DefaultEnableNativeClient = true;
    // The Api spelling warning is suppressed only for this constant's name; the value itself is an
    // ordinary default of true.
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    public const bool DefaultEnableNetApiClient = true;
    // The service client starts disabled, unlike the other two clients, so a designer writes
    // EnableServiceClient out only after it has been switched on.
    public const bool DefaultEnableServiceClient = false;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public EasyDAClientConfiguration()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="container">An <see cref="IContainer" /> object with which to associate this component.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDAClientConfiguration([NotNull] IContainer container)
    {
        // A null container is rejected by this check before the constructor finishes.
        ContractUtils.RequiresNotNull(container, nameof(container));
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Contains default adaptable parameters for non-isolated clients..
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(
        "BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyDAAdaptableParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Category("Parameters")]
    [Description("Contains default adaptable parameters for non-isolated clients.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public EasyDAAdaptableParameters AdaptableParameters
    {
        // The value comes from the static EasyDAClient property, so two configuration components
        // return the same object.
        get { return EasyDAClient.AdaptableParameters; }
        // Writing here replaces the static value for all EasyDAClient users, not just for this
        // component.
        set { EasyDAClient.AdaptableParameters = value; }
    }

    /// <summary>
    /// Determines whether the OPC client implemented in native code is enabled.
    /// </summary>
    /// <remarks>
    /// NOTE: This property is a "safe" variant of
    /// <see cref="EasyDAClient.EnableNativeClient">EasyDAClient.EnableNativeClient</see> static property.
    /// </remarks>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(DefaultEnableNativeClient)]
    [Description("Determines whether the OPC client implemented in native code is enabled.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool EnableNativeClient
    {
        // Reads the static flag, so the value reflects any change made elsewhere through
        // EasyDAClient.EnableNativeClient.
        get { return EasyDAClient.EnableNativeClient; }
        // Setting false here turns the native client off for the static configuration shared by
        // every EasyDAClient.
        set { EasyDAClient.EnableNativeClient = value; }
    }

    /// <summary>
    /// Determines whether the client implemented using OPC NET API is enabled.
    /// </summary>
    /// <remarks>
    /// NOTE: This property is a "safe" variant of
    /// <see cref="EasyDAClient.EnableNetApiClient">EasyDAClient.EnableNetApiClient</see> static property.
    /// </remarks>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(DefaultEnableNetApiClient)]
    [Description("Determines whether the client implemented using OPC NET API is enabled.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool EnableNetApiClient
    {
        // Forwards to the static flag; with a default of true a designer persists this only when
        // it is set to false.
        get { return EasyDAClient.EnableNetApiClient; }
        // The assignment goes straight to the static EasyDAClient.EnableNetApiClient property.
        set { EasyDAClient.EnableNetApiClient = value; }
    }

    /// <summary>
    /// Determines whether the OPC client implemented through service provider is enabled.
    /// </summary>
    /// <remarks>
    /// NOTE: This property is a "safe" variant of
    /// <see cref="EasyDAClient.EnableServiceClient">EasyDAClient.EnableServiceClient</see> static property.
    /// </remarks>
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [DefaultValue(DefaultEnableServiceClient)]
    [Description("Determines whether the OPC client implemented through service provider is enabled.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool EnableServiceClient
    {
        // Forwards to the static flag; because the default is false, a designer persists this only
        // when it is true.
        get { return EasyDAClient.EnableServiceClient; }
        // Enabling here changes the static EasyDAClient.EnableServiceClient for every client.
        set { EasyDAClient.EnableServiceClient = value; }
    }

    /// <summary>
    /// The client binding used for communication with the provider.
    /// </summary>
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("The client binding used for communication with the provider.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public Binding ServiceClientBinding
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Binding>();
            return default;
        }

        set
        {
            // A null binding fails this contract check before anything else runs in the setter.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Provider endpoint descriptor.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(
        "BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EndpointDescriptor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("Provider endpoint descriptor.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EndpointDescriptor ServiceProviderEndpointDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EndpointDescriptor>();
            return default;
        }
        set
        {
            // A null descriptor fails this check; BeginInit and
            // ResetServiceProviderEndpointDescriptor both come through this setter with the static
            // default.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// A default, shared instance of the client object.
    /// </summary>
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Category("Utility")]
    [Description("A default, shared instance of the client object.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public EasyDAClient SharedInstance
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClient>();
            return default;
        }
        set
        {
            // Null is rejected first, so the equality test below never runs against a null value.
            ContractUtils.RequiresNotNull(value, nameof(value));
            // The check passes only when the assigned object compares equal to the current
            // EasyDAClient.SharedInstance, so this property can be written back with the object it
            // already holds but cannot be used to swap in another client; anything else raises
            // ArgumentException with this message.
            Contract.Requires<ArgumentException>(
                value == EasyDAClient.SharedInstance,
                "Changing the value of EasyDAClient shared instance is not supported.");
        }
    }

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the shared (global) level.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(
        "BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(EasyDASharedParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Category("Parameters")]
    [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public EasyDASharedParameters SharedParameters
    {
        // Returns the static shared parameters object, the same one every instance of this class
        // sees.
        get { return EasyDAClient.SharedParameters; }
        // Replaces the static EasyDAClient.SharedParameters for the whole set of clients.
        set { EasyDAClient.SharedParameters = value; }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Clone only forwards to DeepClone, returning the typed copy as object.
        return DeepClone();
    }

    #endregion

    #region Implementation of ISupportInitialize

    /// <summary>
    /// Indicates that the instance is starting to be initialized.
    /// </summary>
    public void BeginInit()
    {
        // ISupportInitialize callers invoke BeginInit before assigning properties, so setting the
        // default descriptor here means that a descriptor omitted from serialized code, because
        // ShouldSerializeServiceProviderEndpointDescriptor returned false, still ends up at the
        // default.
        ServiceProviderEndpointDescriptor = EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
    }

    /// <summary>
    /// Indicates that the instance is finished being initialized.
    /// </summary>
    public void EndInit()
    {
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Raised for loggable entries originating in the OPC-DA client engine and the EasyDAClient component.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
    [Description("Raised for loggable entries originating in the OPC-DA client engine and the EasyDAClient component.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
    [field: NonSerialized]
    public event LogEntryEventHandler LogEntry;

    #endregion

    #region Interaction with _EasyDAClientConfiguration           

    // COM clients get the same text that ToString gives .NET callers.
    string ComTypes._EasyDAClientConfiguration.DisplayString =>
    ToString();

    // Answers the interface's GetType with the runtime type from the base GetType.
    Type ComTypes._EasyDAClientConfiguration.GetType() =>
        base.GetType();

    #endregion

    #region Private Methods

    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private EasyDAClientConfiguration DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyDAClientConfiguration>();
        return default;
    }

    // Code Contracts calls this invariant method at the exit of public members; its body states no
    // conditions.
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // These are part of the "magic" behind the relation between Properties view and Misc category.

    private void ResetAdaptableParameters() =>
    AdaptableParameters.Reset();

    // With != Default being false, a designer leaves AdaptableParameters out of the generated
    // code.
    private bool ShouldSerializeAdaptableParameters() =>
    AdaptableParameters != EasyDAAdaptableParameters.Default;

    // Goes through the property setter, so the default binding passes the same null check as any
    // assigned value.
    private void ResetServiceClientBinding() =>
    ServiceClientBinding = EasyDAClientStaticData.DefaultServiceClientBinding;

    // Restores the same default that BeginInit installs, so Reset and a fresh initialization
    // agree.
    private void ResetServiceProviderEndpointDescriptor() =>
    ServiceProviderEndpointDescriptor = EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;

    // Pairs with the Reset above: right after a reset this returns false and the descriptor is not
    // persisted.
    private bool ShouldSerializeServiceProviderEndpointDescriptor() =>
    ServiceProviderEndpointDescriptor != EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;

    // The shared client is reset in place, because the SharedInstance setter refuses any other
    // object.
    private void ResetSharedInstance() =>
    SharedInstance.Reset();

    // Decides persistence by comparing settings rather than references, because the shared
    // instance is always a different object from any freshly made one.
    private bool ShouldSerializeSharedInstance()
    {
        // A new EasyDAClient serves only as a reference with default settings; the using
        // declaration disposes it when the method returns.
        using var defaultInstance = new EasyDAClient();
        // If nothing on the shared instance was changed, ValueEquals gives true, the method
        // returns false and a designer omits SharedInstance.
        return !SharedInstance.ValueEquals(defaultInstance);
    }

    // The shared parameters object is reset in place, so the static EasyDAClient.SharedParameters
    // keeps its identity.
    private void ResetSharedParameters() =>
    SharedParameters.Reset();

    // Persisted only while the shared parameters differ from EasyDASharedParameters.Default under
    // the != comparison.
    private bool ShouldSerializeSharedParameters() =>
    SharedParameters != EasyDASharedParameters.Default;
    #endregion
}
