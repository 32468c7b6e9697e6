namespace BriviNex.EasyOpc.UA
{
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Comparability;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Management of <see cref="EasyUAClient"/> object.
/// </summary>
/// <remarks>
/// <para>Added in version 5.40.</para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ToolboxBitmap(typeof(EasyUAClientManagement)),
Description("Allows static management and configuration of the EasyUAClient object."),
DisplayName("AlleRo Client Management"),
TypeConverter(typeof(ExpandableObjectConverter)),
Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[ClassInterface(ClassInterfaceType.None)]
[ComSourceInterfaces(typeof(ComTypes.DEasyUAClientManagementEvents))]
[ComDefaultInterface(typeof(ComTypes._EasyUAClientManagement))]
[Guid("1C412549-B3D4-498C-92CB-17030BFCE5F3")]
[ComVisible(true)]
// ReSharper disable once RedundantExtendsListEntry
public sealed class EasyUAClientManagement : Widget, ComTypes._EasyUAClientManagement,
    ILoggingHandler
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This constructor creates a concrete, configurable instance of <b>EasyUAClientManagement</b>
    /// component.
    /// </para>
    /// <para>
    /// It can be used with a form designer, shared (global) instances of business objects
    /// and configuration files.
    /// For simple creation of instances from program code, it is easier to use the static
    /// methods of the <see cref="EasyUAClient"/> class.
    /// </para>
    /// </remarks>
    public EasyUAClientManagement()
    {
        // Hooks the engine's log event. The copy constructor does not call Construct, so a copied
        // instance does not forward log entries on its own.
        Construct();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="clientManagement">
    /// Object that contains configuration to be copied into the new object.
    /// </param>
    public EasyUAClientManagement([NotNull] EasyUAClientManagement clientManagement)
        : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
    {
    }

    /// <summary>
    /// Constructor that adds the new object to the specified container.
    /// </summary>
    public EasyUAClientManagement([NotNull] IContainer container)
    {
        Always.RequiresNotNull(container, nameof(container));
        // The log hookup runs after argument validation and before the instance is added to the
        // container, so a null container subscribes nothing.
        Construct();
        container.Add(this);
    }

    #endregion

    #region ICloneable methods

    /// <summary>
    /// Cloning is not supported because every instance exposes the same static client state.
    /// Calling this always throws NotSupportedException.
    /// </summary>
    [NotNull]
    private static EasyUAClientManagement DeepClone()
    {
        // SKIPPING CODE ANALYSIS BECAUSE: Isolation of an object not supported.
        throw new NotSupportedException();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Contains default adaptable parameters for non-isolated clients.
    /// </summary>
    [Category("Parameters"),
    Description("Contains default adaptable parameters for non-isolated clients."),
    DisplayName("Adaptable Parameters"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyUAAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [PropertyBehavior(true)]
    public EasyUAAdaptableParameters AdaptableParameters
    {
        // The getter and setter read and write the static EasyUAClient state. A change made
        // through any instance is visible through every other instance.
        get => EasyUAClient.AdaptableParameters;
        set
        {
            // Null is rejected here so that the shared static settings are never cleared.
            Always.RequiresNotNull(value, nameof(value));
            EasyUAClient.AdaptableParameters = value;
        }
    }

    /// <summary>
    /// A default, shared instance of the client object.
    /// </summary>
    [Category("Utility"),
    Description("A default, shared instance of the client object."),
    DisplayName("Shared Instance"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(false)]
    public EasyUAClient SharedInstance
    {
        get => EasyUAClient.SharedInstance;
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            // The setter exists only so designers and serializers can assign the property back. It
            // accepts only the same object that the getter returns, and any other instance raises
            // ArgumentException instead of replacing the shared client.
            Always.Requires<ArgumentException>(ReferenceEquals(value, EasyUAClient.SharedInstance),
                "Changing the value of EasyUAClient shared instance is not supported.");
        }
    }

    /// <summary>
    /// Contains parameters that influence the behavior of the component
    /// on the shared (global) level.
    /// </summary>
    [Category("Parameters"),
    Description("Contains parameters that influence the behavior of the component on the shared (global) level."),
    DisplayName("Shared Parameters"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues(typeof(EasyUASharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [PropertyBehavior(true)]
    public EasyUASharedParameters SharedParameters
    {
        get => EasyUAClient.SharedParameters;
        set
        {
            // Null is rejected before the global shared parameters are replaced. The replacement
            // affects every client that reads the shared level.
            Always.RequiresNotNull(value, nameof(value));
            EasyUAClient.SharedParameters = value;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method is typically called by services outside the component
    /// when they need to request a particular service from it.
    /// User code typically does not call this method.
    /// </para>
    /// </remarks>
    public override object GetService(System.Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));
        // The shared service provider is asked first. Only when it returns null does the request
        // fall back to the base component's own services, so a service registered in both places
        // resolves to the shared one.
        var serviceFromSharedProvider = EasyUAClient.SharedServiceProvider.GetService(serviceType);
        if (serviceFromSharedProvider != null)
            return serviceFromSharedProvider;

        return base.GetService(serviceType);
    }

    /// <summary>
    /// Creates a new object that is a deep copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a deep copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // Clone always ends in NotSupportedException through DeepClone.
        return DeepClone();
    }

    /// <summary>
    /// Raised for loggable entries originating in the OPC-UA client engine
    /// and the <see cref="EasyUAClient" /> component.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For details, see <see cref="EasyUAClient.LogEntry"/>.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    [Description("Raised for loggable entries originating in the OPC-UA client engine and the " + nameof(EasyUAClient) + " component."),
    DisplayName("Log Entry")]
    public event LogEntryEventHandler? LogEntry;

    #endregion

    #region ComTypes._EasyUAClientManagement implementation

    /// <summary>
    /// A string that describes the object and its settings.
    /// </summary>
    /// <remarks>
    /// This property is typically used in log entries to identify the specific object.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyUAClientManagement.DisplayString => ToString();

    /// <summary>
    /// Gets the service object based on its name.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method is typically called by services outside the component when they need to request
    /// a particular service from it.
    /// User code typically does not call this method.
    /// </para>
    /// <para>Added in version 5.53.</para>
    /// </remarks>
    object? ComTypes._EasyUAClientManagement.GetServiceByName(string? serviceTypeName) =>
        ((IServiceProvider) this).GetServiceByName(serviceTypeName ?? "");

    /// <summary>
    /// A text string provided by the user to be associated with the object instance.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If no custom reference has been explicitly set, the property returns an empty string.
    /// </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._EasyUAClientManagement.CustomReference
    {
        [ThrowsNothing]
        get => CustomReference;
        // A null value from a COM caller is stored as an empty string, so the getter never hands
        // null back to COM.
        [ThrowsNothing]
        set => CustomReference = value ?? "";
    }

    /// <summary>
    /// Gets the type of the current instance.
    /// </summary>
    System.Type ComTypes._EasyUAClientManagement.GetType() => base.GetType();

    #endregion


    #region Private and internal methods

    private void Construct()
    {
        // Subscribes to the static EasyUAClient.LogEntry event, so the shared client holds a
        // reference to this instance for as long as the subscription lasts. Nothing shown
        // unsubscribes, so each constructed instance keeps receiving and forwarding entries.
        EasyUAClient.LogEntry += EasyUAClientOnLogEntry;
    }

    private void EasyUAClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // Re-raises the entry with this component as the sender, so subscribers see the management
        // object rather than the engine. The null-conditional call skips the raise when nobody has
        // subscribed.
        LogEntry?.Invoke(this, logEntryEventArgs);
    }

    private void ResetAdaptableParameters()
    {
        // Resets the shared parameter object in place rather than assigning a new one, so existing
        // references to it see the reset.
        AdaptableParameters.Reset();
    }

    private bool ShouldSerializeAdaptableParameters()
    {
        // Serialization is skipped while the parameters equal the static default, which keeps
        // unchanged settings out of designer output and configuration files.
        return AdaptableParameters != EasyUAAdaptableParameters.Default;
    }

    private void ResetSharedInstance()
    {
        // Resets the global shared client in place. Every user of EasyUAClient.SharedInstance is
        // affected.
        SharedInstance.Reset();
    }

    private bool ShouldSerializeSharedInstance()
    {
        // A freshly constructed client serves as the reference for default settings. It is
        // disposed right after the comparison, so each designer check creates and releases one
        // client.
        using (var defaultObject = new EasyUAClient())
        {
            // The shared instance is serialized only when its settings differ from a default
            // client's settings by value.
            return ! SharedInstance.ValueEquals(defaultObject);
        }
    }

    private void ResetSharedParameters()
    {
        SharedParameters.Reset();
    }

    private bool ShouldSerializeSharedParameters()
    {
        // Follows the same rule as the adaptable parameters: write the value only when it differs
        // from EasyUASharedParameters.Default.
        return SharedParameters != EasyUASharedParameters.Default;
    }

    #endregion
}

}

#region _EasyUAClientManagement interface implementation

namespace BriviNex.EasyOpc.UA.ComTypes
{
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Allows static management and configuration of the
/// <see cref="EasyUAClient" /> object.
/// </summary>
/// <remarks>
/// <para>Added in version 5.40.</para>
/// </remarks>
[ComVisible(true)]
[EditorBrowsable(EditorBrowsableState.Never)]
[Description("Allows static management and configuration of the EasyUAClient object.")]
[Guid("ECFF658C-32A9-438F-BCB5-1172C32FF909")]
public partial interface _EasyUAClientManagement
{
}

}
#endregion
