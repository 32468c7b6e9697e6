/*
 * Exposes the static, process-wide settings of EasyUAClient as an instance component that
 * designers, property grids and COM callers can work with. Each property getter and setter
 * forwards to a static member of EasyUAClient, so every configuration object reads and writes the
 * same shared state. Construct subscribes the instance to the static EasyUAClient.LogEntry event
 * and re-raises each entry through its own LogEntry event. Service lookups go to the engine's
 * shared service provider first and to the base container second. The private Reset and
 * ShouldSerialize methods follow the ComponentModel naming pattern that designer tooling finds by
 * reflection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sessions;
#pragma warning disable CS0436

namespace BriviNex.EasyOpc.UA
{
    #region Aggregate class EasyUAClientConfiguration

    /// <summary>
    /// Allows static configuration of the <see cref="EasyUAClient"/> object.
    /// </summary>
    [Guid("4F0F5C25-2E2B-406F-9526-75F35F90C87F")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ToolboxBitmap(typeof(EasyUAClientConfiguration))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.61.343.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("Allows static configuration of the EasyUAClient object.")]
    [DisplayName("AlleRo Client Configuration")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyUAClientConfiguration))]
    [ComSourceInterfaces(typeof(DEasyUAClientConfigurationEvents))]
    [System.CLSCompliant(true)]
    [Serializable]
    public sealed class EasyUAClientConfiguration : Widget, _EasyUAClientConfiguration, ILoggingHandler
    {
        [NotNull]
        private static EasyUAClientConfiguration DeepClone()
        {
            throw new NotSupportedException();
        }

        #region Constructor and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUAClientConfiguration()
        {
            // Subscribes this instance to the static EasyUAClient log event, so its LogEntry event
            // can relay engine entries.
            Construct();
        }

        /// <summary>
        /// A copying constructor that references the same remote-side object.
        /// </summary>
        /// <param name="clientConfiguration">An instance of the <see cref="T:BriviNex.EasyOpc.UA.EasyUAClientConfiguration" /> object
        /// to copy the internal configuration state from.</param>
        public EasyUAClientConfiguration([NotNull] EasyUAClientConfiguration clientConfiguration)
            : base(Always.PassThroughNonNull(clientConfiguration, nameof(clientConfiguration)))
        {
        }

        /// <summary>
        /// Constructor that registers the instance with the specified component container.
        /// </summary>
        public EasyUAClientConfiguration([NotNull] IContainer container)
        {
            // The argument is checked before subscribing, so a null container leaves no handler
            // attached to the static event.
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            // Adding the instance to the container gives it a site, and disposing the container
            // disposes this component.
            container.Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DisplayName("Adaptable Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            // Reads static state of EasyUAClient, so two configuration objects always see the same
            // value and a change through one shows in the other.
            get => EasyUAClient.AdaptableParameters;
            set
            {
                // A null value is rejected before the static property is touched, so the shared
                // parameters are never left null by this setter.
                Always.RequiresNotNull(value, nameof(value));
                EasyUAClient.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        /// <remarks>
        /// <note>Accessing the property instantiates the shared object.</note>
        /// </remarks>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DisplayName("Shared Instance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        public EasyUAClient SharedInstance
        {
            get => EasyUAClient.SharedInstance;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The setter stores nothing and accepts only the instance that is already shared.
                // Assigning SharedInstance back to itself, as a designer or deserializer writing
                // back the current value would, passes. Assigning a new EasyUAClient is rejected.
                Always.Requires<ArgumentException>(value == EasyUAClient.SharedInstance, "Changing the value of EasyUAClient shared instance is not supported.");
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DisplayName("Shared Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EasyUASharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyUASharedParameters SharedParameters
        {
            // Like AdaptableParameters, this is one static value shared by every configuration
            // object.
            get => EasyUAClient.SharedParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                EasyUAClient.SharedParameters = value;
            }
        }

        #endregion

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        public override object? GetService(Type serviceType)
        {
            // The engine's shared provider is asked first, and base.GetService is consulted only
            // when that lookup returns null. A type the engine supplies can therefore never come
            // from the component's own container.
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // First, give the engine networking services a chance to offer their services (certificate store provider service, etc.)
            return EasyUAClient.SharedServiceProvider.GetService(serviceType) ??
                // Nobody offered this service - forward the request to the default service container
                base.GetService(serviceType);
        }

        #endregion

        #region Clone implementation

        /// <summary>
        /// Make a deep copy of the object.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region _EasyUAClientConfiguration implementation

        /// <summary>
        /// Hidden from the debugger because it only repeats ToString for COM clients.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientConfiguration.DisplayString => ToString();

        object _EasyUAClientConfiguration.GetServiceByName(string serviceTypeName)
        {
            // A null name from a COM caller is turned into an empty string before the lookup.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUAClientConfiguration.CustomReference
        {
            // Marked as not throwing because the getter and setter only pass the value through to
            // the base property.
            [ThrowsNothing]
            get => base.CustomReference;
            [ThrowsNothing]
            set => base.CustomReference = value ?? "";
        }

        /// <summary>
        /// Lets COM clients obtain the runtime type through the default interface.
        /// </summary>
        Type _EasyUAClientConfiguration.GetType() => base.GetType();

        #endregion

        #region Implementation of ILoggingHandler

        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.
        /// </summary>
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler? LogEntry;

        #endregion

        #region Private methods

        // ReSharper disable UnusedMember.Local

        private void Construct()
        {
            // The handler is attached to a static event, so entries from the EasyUAClient engine
            // reach this instance regardless of which client produced them.
            EasyUAClient.LogEntry += EasyUAClientOnLogEntry;
        }

        private void EasyUAClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The entry is re-raised with this configuration object as the sender. When no handler
            // is attached, the null-conditional call makes this a no-op.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        // Component designer tools

        // More info: http://msdn.microsoft.com/library/en-us/cpref/html/frlrfsystemcomponentmodeldesignserializationvisibilityclasstopic.asp
        private void ResetAdaptableParameters()
        {
            // Resets the existing static parameters object in place rather than replacing it, so
            // the reset affects every user of the shared value.
            AdaptableParameters.Reset();
        }

        private bool ShouldSerializeAdaptableParameters()
        {
            // The parameters are written by the designer only when the current value is unequal to
            // EasyUAAdaptableParameters.Default under that type's != operator.
            return AdaptableParameters != EasyUAAdaptableParameters.Default;
        }


        private void ResetSharedInstance()
        {
            // Resets the shared client in place, because the SharedInstance setter never replaces
            // it.
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A fresh client serves as the baseline of default values, and the using declaration
            // disposes it when the method returns. ValueEquals compares the shared instance with
            // it by content, so the shared instance is serialized only when some setting differs
            // from a newly constructed client.
            using var temporary = new EasyUAClient();
            return !SharedInstance.ValueEquals(temporary);
        }


        private void ResetSharedParameters()
        {
            // Like the adaptable parameters, the shared parameters are reset in place on the
            // single static object.
            SharedParameters.Reset();
        }

        private bool ShouldSerializeSharedParameters()
        {
            // The shared parameters are written only when they are unequal to
            // EasyUASharedParameters.Default under that type's != operator.
            return SharedParameters != EasyUASharedParameters.Default;
        }

        #pragma warning restore CS0436

        // ReSharper restore UnusedMember.Local

        #endregion
    }

    #endregion
}
