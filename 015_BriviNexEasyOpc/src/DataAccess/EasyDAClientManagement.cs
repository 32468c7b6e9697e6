/*
 * Exposes process-wide settings of EasyDAClient as instance properties of a designable,
 * COM-visible component, so a designer, a property grid or a COM caller can edit them. Each
 * property getter and setter reads or writes a static member of EasyDAClient, so every instance of
 * this class sees and changes the same shared state. The private ResetX and ShouldSerializeX pairs
 * follow the .NET designer naming pattern for the property of the same name and decide what is
 * reset and what is written out. Construct subscribes each instance to the static
 * EasyDAClient.LogEntry event and re-raises those entries through its own LogEntry event until the
 * instance is disposed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Allows static management configuration of the <see cref="EasyDAClient"/> object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyDAClientManagement))]
    [ComSourceInterfaces(typeof(DEasyDAClientManagementEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9E15DD64-80EF-4D69-85A0-C3CFECC89514")]
    [Description("Allows static management configuration of the EasyDAClient object.")]
    [DisplayName("Easy OPC-DA Client Management")]
    [ToolboxBitmap(typeof(EasyDAClientManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Serializable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyDAClientManagement : Widget, _EasyDAClientManagement, ILoggingHandler, ISupportInitialize
    {
        /// <summary>
        /// Instantiates a new instance with default parameters.
        /// </summary>
        public EasyDAClientManagement()
        {
            Construct();
        }

        /// <summary>
        /// Instantiates a copy of an existing instance.
        /// </summary>
        public EasyDAClientManagement([NotNull] EasyDAClientManagement clientManagement)
            : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
        {
            // The base constructor copies the other instance, but the log subscription belongs to
            // each object, so Construct must still run here.
            Construct();
        }

        /// <summary>
        /// Instantiates a new instance with default parameters, connects it to a container.
        /// </summary>
        public EasyDAClientManagement([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            // Subscribing before joining the container means the instance already forwards log
            // entries when the container first sees it.
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.DataAccess.Engine.EasyDAEngine.AdaptableParameters"/>.
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DisplayName("Adaptable Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // Tools and sample instances
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyDAAdaptableParameters AdaptableParameters
        {
            // This reads the static value, so two instances of this class always return the same
            // object.
            get { return EasyDAClient.AdaptableParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Assigning replaces the static value for all non-isolated clients in the process,
                // not just for this instance.
                EasyDAClient.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Service provider endpoint descriptor.
        /// </summary>
        [Description("Service provider endpoint descriptor.")]
        [DisplayName("Service Provider Endpoint Descriptor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EndpointDescriptor))]
        [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // Tools and sample instances
                [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            // The same static descriptor is shared by every instance, and BeginInit overwrites it
            // with the default.
            get { return EasyDAClient.ServiceProviderEndpointDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                EasyDAClient.ServiceProviderEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.DataAccess.EasyDAClient.SharedInstance"/>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DisplayName("Shared Instance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyDAClient SharedInstance
        {
            get { return EasyDAClient.SharedInstance; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Only the current shared client is accepted, and assigning it changes nothing;
                // any other non-null client is rejected with ArgumentException.
                Always.Requires<ArgumentException>(value == EasyDAClient.SharedInstance,
                    "Changing the value of EasyDAClient shared instance is not supported.");
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.DataAccess.Engine.EasyDAEngine.SharedParameters"/>
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DisplayName("Shared Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EasyDASharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")] // Tools and sample instances
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyDASharedParameters SharedParameters
        {
            get { return EasyDAClient.SharedParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Like the other setters, this replaces process-wide state that all instances
                // share.
                EasyDAClient.SharedParameters = value;
            }
        }

        /// <summary>
        /// Cloning of this object is not supported.
        /// </summary>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public override object Clone()
        {
            // DeepClone throws NotSupportedException, so every call to Clone ends in that
            // exception.
            return DeepClone();
        }

        private void ResetAdaptableParameters()
        {
            // Reset is applied to the existing shared object in place rather than assigning a new
            // one.
            AdaptableParameters.Reset();
        }

        private bool ShouldSerializeAdaptableParameters()
        {
            // The property is written out only when it differs from the Default instance by this
            // inequality.
            return AdaptableParameters != EasyDAAdaptableParameters.Default;
        }

        private void ResetServiceProviderEndpointDescriptor()
        {
            // Going through the property setter means the same null check applies, and the static
            // descriptor is replaced for all instances.
            ServiceProviderEndpointDescriptor = EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
        }

        private bool ShouldSerializeServiceProviderEndpointDescriptor()
        {
            return ServiceProviderEndpointDescriptor != EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
        }

        private void ResetSharedInstance()
        {
            // The shared client is reset in place, since the SharedInstance setter does not allow
            // replacing it.
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A freshly constructed client serves as the baseline; the using block disposes it
            // once the comparison is done.
            using (var emptyInstance = new EasyDAClient())
            {
                // This returns true, so the property is serialized, whenever the shared client's
                // values differ from those of a newly created client.
                return !SharedInstance.ValueEquals(emptyInstance);
            }
        }

        private void ResetSharedParameters()
        {
            // Reset acts on the shared parameters object itself, so every client that uses it sees
            // the change.
            SharedParameters.Reset();
        }

        private bool ShouldSerializeSharedParameters()
        {
            // Serialization is skipped when the shared parameters still compare equal to the
            // Default instance.
            return SharedParameters != EasyDASharedParameters.Default;
        }

        [NotNull]
        private EasyDAClientManagement DeepClone()
        {
            // Reached from Clone, which matches the summary saying cloning is not supported.
            throw new NotSupportedException();
        }

        private void Construct()
        {
            // The handler is attached to a static event and detached again when the component is
            // disposed.
            EasyDAClient.LogEntry += EasyDAClientOnLogEntry;
            ((IComponent)this).Disposed += (sender, args) => EasyDAClient.LogEntry -= EasyDAClientOnLogEntry;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        object _EasyDAClientManagement.GetServiceByName(string serviceTypeName)
        {
            // A null name is replaced with an empty string before the lookup, so COM callers
            // passing null do not hit the null path.
            return this.GetServiceByName(serviceTypeName??"");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClientManagement.DisplayString
        {
            // COM clients get the same text as the .NET ToString override.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClientManagement.CustomReference
        {
            [ThrowsNothing]
            get { return base.CustomReference; }
            // A null value is stored as an empty string, so the getter never returns null through
            // this interface.
            [ThrowsNothing]
            set { base.CustomReference = value??""; }
        }

        Type _EasyDAClientManagement.GetType()
        {
            // This gives COM callers the runtime type through the interface, which does not
            // otherwise expose Object.GetType.
            return base.GetType();
        }

        private void EasyDAClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The entry is re-raised with this component as sender while keeping the original
            // arguments, so the engine's sender is not passed on. When nothing is subscribed, the
            // null-conditional call does nothing.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        /// <summary>
        /// Raised for loggable entries originating in the OPC-DA client engine and the <see cref="EasyDAClient" /> component.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised for loggable entries originating in the OPC-DA client engine and the EasyDAClient component.")]
        [DisplayName("Log Entry")]
        public event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Used to implement the ISupportInitialize interface.
        /// </summary>
        public void BeginInit()
        {
            // Starting initialization puts the process-wide endpoint descriptor back to its
            // default, so any value set during initialization starts from that default. This also
            // affects every other instance.
            ServiceProviderEndpointDescriptor = EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
        }

        /// <summary>
        /// Used to implement the ISupportInitialize interface.
        /// </summary>
        public void EndInit()
        {
        }
    }
}
