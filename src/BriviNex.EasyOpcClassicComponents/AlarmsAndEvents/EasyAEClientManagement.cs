using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// Allows static management and configuration of the <b>EasyAEClient</b> object.
/// </summary>
[Serializable]
[ComSourceInterfaces(typeof(DEasyAEClientManagementEvents))]
[ComDefaultInterface(typeof(_EasyAEClientManagement))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("E6D21611-6B20-4A3C-84C5-194A3C36D155")]
[CLSCompliant(true)]
[ComVisible(true)]
[DesignableAttribute]
[Description("Allows static management and configuration of the EasyAEClient object.")]
[DisplayName("Easy OPC-A&E Client Management")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(EasyAEClientManagement))]
[global::System.ComponentModel.TypeConverter(typeof(global::System.ComponentModel.ExpandableObjectConverter))]

public sealed class EasyAEClientManagement : EasyAEClientManagementCore, _EasyAEClientManagement
{

    #region Public constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyAEClientManagement"/> class.
    /// </summary>
    [ThrowsNothing]
    public EasyAEClientManagement()
    {
        // intentionally no code
    }

    /// <summary>
    /// Creates a deep copy of another <see cref="EasyAEClientManagement"/> instance.
    /// </summary>
    /// <param name="clientManagement">The instance of <see cref="EasyAEClientManagement"/> that is the source of the copy operation.</param>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public EasyAEClientManagement([NotNull] EasyAEClientManagement clientManagement)
        : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
    {
        // intentionally no code
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyAEClientManagement"/> class.
    /// </summary>
    /// <param name="container">An <see cref="System.ComponentModel.IContainer"/> that represents the container for the component.</param>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    public EasyAEClientManagement([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container, nameof(container)))
    {
        // intentionally no code
    }

    #endregion

    #region Public properties

    /// <summary>
    /// A default, shared instance of the client object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This instance can be used directly as it is, without a need for any instance creation,
    /// but the component also implements configuration properties, and this instance shows the
    /// property values in the Visual Studio property grid.
    /// </para>
    /// <para>
    /// If you design your application to be configurable in terms of automation properties,
    /// servers to access, and similar, using the <b>SharedInstance</b> is the fastest way to
    /// achieve that functionality.
    /// </para>
    /// </remarks>
    [Description("A default, shared instance of the client object.")]
    [Category("Utility")]
    [DisplayName("Shared Instance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(false)]
    public EasyAEClient SharedInstance
    {
        // Reads pass straight through to the process-wide client, so every instance of this
        // component shows and edits the same object.
        [ThrowsNothing]
        get => EasyAEClient.SharedInstance;
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        set
        {
            // Null is refused before the identity check, so a null value gives
            // ArgumentNullException rather than ArgumentException.
            Always.RequiresNotNull(value, nameof(value));
            // Only the existing shared instance is accepted; assigning it back is allowed so a
            // designer or serializer that writes the property again does not fail.
            Always.Requires(ReferenceEquals(value, EasyAEClient.SharedInstance), "Changing the value of EasyAEClient shared instance is not supported.");

            // Do nothing - there is nothing meaningful we could (and should) do with the value provided.
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Gets a clone of this instance, as an <see cref="object"/>.
    /// </summary>
    /// <returns>A new instance of <see cref="EasyAEClientManagement"/>
    /// having all relevant (not "service") properties cloned from the current instance.</returns>
    [ThrowsNothing]
    public override object Clone() => DeepClone();

    #endregion

    #region Private methods

    /// <summary>
    /// Clone forwards here; the copy constructor makes the copy, so cloning does not throw.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private EasyAEClientManagement DeepClone()
    {
        return new EasyAEClientManagement(this);
    }

    #endregion

    #region _EasyAEClientManagement Member

    /// <summary>
    /// The explicit interface members give COM callers access to members that .NET callers reach
    /// directly.
    /// </summary>
    [ThrowsNothing]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyAEClientManagement.DisplayString
    {
        get => ToString();
    }

    /// <summary>
    /// COM may pass a null string; it is turned into an empty name before the lookup.
    /// </summary>
    [ThrowsNothing]
    object _EasyAEClientManagement.GetServiceByName(string serviceTypeName) => this.GetServiceByName(serviceTypeName ?? "");

    /// <summary>
    /// Calls the base GetType so the interface method returns the runtime type instead of recursing
    /// into itself.
    /// </summary>
    System.Type _EasyAEClientManagement.GetType() => base.GetType();

    EasyAEAdaptableParameters _EasyAEClientManagement.AdaptableParameters
    {
        get => AdaptableParameters;
        set => AdaptableParameters = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyAEClientManagement.CustomReference
    {
        // The COM getter returns the managed value unchanged; only the setter maps null.
        [ThrowsNothing]
        get => CustomReference;
        // A null from COM is stored as an empty string, so the managed property never receives
        // null through this path.
        [ThrowsNothing]
        set => CustomReference = value ?? "";
    }

    EasyAESharedParameters _EasyAEClientManagement.SharedParameters
    {
        get => SharedParameters;
        set => SharedParameters = value;
    }

    /// <summary>
    /// Exposed through the _EasyAEClient COM interface, read-only here, because the managed setter
    /// accepts only the same instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    _EasyAEClient _EasyAEClientManagement.SharedInstance => SharedInstance;

    #endregion

    /// <summary>
    /// Found by name by the component model as the reset action for SharedInstance; it resets the
    /// shared client itself, affecting every user in the process.
    /// </summary>
    [ThrowsNothing]
    private void ResetSharedInstance() => SharedInstance.Reset();

    /// <summary>
    /// Found by name by the component model; the shared client is serialized only when it differs
    /// from a freshly built default.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeSharedInstance()
    {
        // The temporary default client is disposed when the method returns, so each check creates
        // and releases one instance.
        using var defaults = new EasyAEClientCore();
        return !SharedInstance.ValueEquals(defaults);
    }
}
}
