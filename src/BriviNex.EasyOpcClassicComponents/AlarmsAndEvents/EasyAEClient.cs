using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;

using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// This class is the main object that allows simple access to OPC Alarms and Events servers.
    /// </summary>
    /// <remarks>
    /// This component can be configured via standard .NET configuration mechanism
    /// (appsettings.json file, for example) by using
    /// <a href="~/api/BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient.html">EasyAEClient</a> configuration section.
    /// </remarks>
    [CLSCompliant(true)]
    [Serializable]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [DisplayName("Easy OPC-A&E Client")]
    [System.Drawing.ToolboxBitmap(typeof(EasyAEClient))]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyAEClient))]
    [ComSourceInterfaces(typeof(ComTypes.DEasyAEClientEvents))]
    [ComVisible(true)]
    [Guid("3643545B-221F-4960-BF47-8A4DDEC81A67")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.EasyAEClientInstances, BriviNex.EasyOpcFactory")]
    [InheritTesters(false)]
    [MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._NotifyingWidget))]
    public sealed class EasyAEClient : EasyAEClientCore,
        ComTypes._EasyAEClient
    {
        /// <summary>
        /// A static singleton shared instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public static EasyAEClient SharedInstance
        {
            // Reading the shared instance creates it on first use, so the first caller pays for
            // construction.
            [ThrowsNothing]
            get { return LazySharedInstance.Value; }
        }

        #region Private fields. Object lifecycle

        // Lazy with its default mode builds the shared instance once, on first access, even when
        // several threads race. Later reads all return that same object.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<EasyAEClient> LazySharedInstance
            = new Lazy<EasyAEClient>(() => new EasyAEClient());

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyAEClient()
        {
            // Only when the object is created through COM is the licensing context tagged with the
            // COM interface type. Instances built from .NET code keep the context they get from
            // the base class.
            if (Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._EasyAEClient));
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasyAEClient([NotNull] EasyAEClient client)
            : base(Always.PassThroughNonNull(client, nameof(client)))
        {
        }

        /// <summary>
        /// Constructor that from the configuration obtains the information needed to construct the
        /// component in its initial state.
        /// </summary>
        [CLSCompliant(false)]
        [Throws(typeof(ArgumentNullException))]
        public EasyAEClient([NotNull] IConfiguration configuration)
            : base(Always.PassThroughNonNull(configuration, nameof(configuration)))
        {
        }

        /// <summary>
        /// Constructor that supports the use of the container.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasyAEClient([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private EasyAEClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Factory method to create a new instance of this class.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static EasyAEClient Create()
        {
            // Creating an instance this way is the same as using the default constructor,
            // including its COM licensing step.
            return new EasyAEClient();
        }

        #region Overridden ICloneable methods

        /// <summary>
        /// Clones the object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning always goes through the copy constructor, so a clone holds the state the
            // base class copies.
            return DeepClone();
        }

        [NotNull]
        [ThrowsNothing]
        private EasyAEClient DeepClone()
        {
            // This builds the copy from the current instance, so it is never null.
            return new EasyAEClient(this);
        }

        #endregion

        #region DesignTime methods

        [ThrowsNothing]
        private void ResetSharedInstance()
        {
            // Resetting here acts on the process-wide shared instance, not on this object.
            SharedInstance.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeSharedInstance()
        {
            // A plain core instance is built only to compare against and is disposed right after.
            using (EasyAEClientCore sharedDefaultInstance = new EasyAEClientCore())
            {
                // The comparison is by reference against a newly built object.
                return !ReferenceEquals(SharedInstance, sharedDefaultInstance);
            }
        }

        #endregion

        #region ComTypes._EasyAEClient Members

        // Every COM-facing member calls this helper after checking its arguments and before the
        // core work.
        private void ComMethodProlog()
        {
            // When the instance parameters ask for it, every COM entry point runs the background
            // message loop before its work. This matters for callers on COM threads that need
            // messages pumped while the call blocks. Keep the prolog call in any new COM member.
            if (InstanceParameters.ComPumpMessages)
                Globals.ComBackgroundMessageLoop();
        }

        /// <summary>
        /// Returns a string that describes the data in the instance. The COM interface version.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyAEClient.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Address space alias provider.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _AliasProvider ComTypes._EasyAEClient.AliasProvider
        {
            // The getter assumes the current provider also implements the COM alias interface. Any
            // other provider makes the cast throw InvalidCastException. The setter refuses null
            // before casting, so a null from COM surfaces as ArgumentNullException rather than a
            // null provider.
            get { return (_AliasProvider)AliasProvider; }
            set { AliasProvider = (IAliasProvider)Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Specifies a custom reference to be reported in <see cref="AEEventNotification.CustomReference">CustomReference</see>
        /// property of the event notification items.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyAEClient.CustomReference
        {
            [ThrowsNothing]
            get { return CustomReference; }
            [ThrowsNothing]
            set { CustomReference = value ?? ""; }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValidValues(typeof(EasyAEInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        EasyAEInstanceParameters ComTypes._EasyAEClient.InstanceParameters
        {
            get { return InstanceParameters; }
            set
            {
                // Null is refused here so COM callers get ArgumentNullException, as the
                // InvalidValue attribute above declares.
                Always.RequiresNotNull(value, nameof(value));
                InstanceParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValidValues(typeof(EasyAEAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        EasyAEAdaptableParameters ComTypes._EasyAEClient.IsolatedParameters
        {
            get { return IsolatedParameters; }
            set
            {
                // Null is refused for the same reason as InstanceParameters: the attribute
                // declares ArgumentNullException for it.
                Always.RequiresNotNull(value, nameof(value));
                IsolatedParameters = value;
            }
        }

        /// <inheritdoc/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValueLimits(0, Int32.MaxValue)]
        int ComTypes._EasyAEClient.PullNotificationQueueCapacity
        {
            get { return PullNotificationQueueCapacity; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is accepted and is the lower bound. Only negative values throw, which
                // matches the ValueLimits of 0 to Int32.MaxValue.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                PullNotificationQueueCapacity = value;
            }
        }

        /// <summary>
        /// Acknowledges condition.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server containing the item.</param>
        /// <param name="sourceDescriptor">The source node descriptor that identifies the source containing the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="activeTime">Time that the condition became active. In some OPC servers, this is required
        /// to be supplied (not null) to identify the active instance of the condition to acknowledge.</param>
        /// <param name="cookie">Cookie that identifies the subscription or condition-related category to acknowledge. The behavior of specifying
        /// both cookie and condition name is not well defined.</param>
        /// <param name="acknowledgerId">Acknowledger ID.</param>
        /// <param name="comment">Comment.</param>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="sourceDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not acknowledge conditions.</exception>
        void ComTypes._EasyAEClient.AcknowledgeCondition(object serverDescriptor, object sourceDescriptor, string conditionName,
            DateTime activeTime, int cookie, string acknowledgerId, string comment)
        {
            // Arguments are checked before ComMethodProlog, so a call with bad arguments fails at
            // once without running the background message loop.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            ComMethodProlog();

            try
            {
                // Note: Long is necessary because Integer is signed and we need an unsigned
                ServerDescriptor serverDescriptor2 = (ServerDescriptor)serverDescriptor;
                AENodeDescriptor sourceDescriptor2 = (AENodeDescriptor)sourceDescriptor;
                // Null strings from COM become empty strings, so the core call never sees null for
                // the name, the acknowledger or the comment.
                var conditionName2 = conditionName ?? "";
                // The DateTime from COM goes through OADateRoundtrip and is marked as UTC before
                // it reaches the core call. Any comparison with a server-side active time
                // therefore sees a UTC value.
                DateTime activeTime2 = OADateRoundtrip.Take(activeTime, DateTimeKind.Utc);
                // COM has no unsigned 32-bit integer, so the cookie arrives signed and its bits
                // are reinterpreted. In the default unchecked context, -1 becomes 4294967295 and 0
                // stays 0. No value throws here.
                var cookie2 = (UInt32)cookie;
                var acknowledgerId2 = acknowledgerId ?? "";
                var comment2 = comment ?? "";
                AcknowledgeCondition(serverDescriptor2, sourceDescriptor2, conditionName2, activeTime2, cookie2, acknowledgerId2, comment2);
            }
            catch (OperationException exception)
            {
                // COM callers get the innermost cause rather than the OperationException wrapper,
                // so the error they see is the real failure. The null-forgiving operator assumes
                // every OperationException raised here carries an inner exception. If one does
                // not, this line throws NullReferenceException in place of the original error.
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Browses the areas of the specified server.
        /// </summary>
        /// <param name="machineName">The name or address of the machine where the server resides, or an
        /// empty string for local machine.</param>
        /// <param name="serverClass">Class of server to look for, or an empty string to look for all servers.</param>
        /// <param name="parentQualifiedName">The fully-qualified name of the parent of the areas to browse, to typically define
        /// a sub-area hierarchy within the address space. Specify an empty string to browse the root fully-qualified areas.</param>
        /// <returns>Information for a respective area of the area browse tree.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method blocks the caller until the connection handshake to the selected server is completed. It does not
        /// block the caller for the time of actual browsing.</para>
        /// <para>This method does not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="machineName"/>, <paramref name="serverClass"/>, or <paramref name="parentQualifiedName"/> is <c>null</c>.</exception>
        /// <returns>Information for a respective area of the area browse tree.</returns>
        /// <exception cref="EasyOperationException">Could not browse the server.</exception>
        AENodeElementCollection ComTypes._EasyAEClient.BrowseAreas(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string machineName, string serverClass, string parentQualifiedName)
        {
            ComMethodProlog();

            try
            {
                // Null strings become empty strings, and empty means the local machine, all server
                // classes and the root respectively. So these COM calls never throw
                // ArgumentNullException for these three arguments.
                return this.BrowseAreas(machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Navigates a server address space.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server to browse.</param>
        /// <param name="parentNodeDescriptor">Description of the parent node of the nodes to browse.
        /// Specify a node descriptor with null <see cref="AENodeDescriptor.QualifiedName">QualifiedName</see> and null
        /// <see cref="AENodeDescriptor.Source">Source</see> property to browse starting at the root of the address space.</param>
        /// <param name="browseParameters">Parameters of the browse operation. Specify null to perform the default browsing
        /// (of all child nodes).</param>
        /// <returns>Nodes that passed the specified filter.</returns>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or
        /// <paramref name="parentNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not browse the address space.</exception>
        /// <returns>Nodes that passed the specified filter.</returns>
        AENodeElementCollection ComTypes._EasyAEClient.BrowseNodes(object serverDescriptor, object parentNodeDescriptor,
            object browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            // Null browse parameters mean the default browsing. The cast that follows requires an
            // AEBrowseParameters instance, and any other type throws InvalidCastException.
            ComMethodProlog();

            try
            {
                return BrowseNodes((ServerDescriptor)serverDescriptor, (AENodeDescriptor)parentNodeDescriptor,
                    (AEBrowseParameters)browseParameters ?? AEBrowseParameters.Default);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Browses the specified machine for available OPC Alarms and Events servers.
        /// </summary>
        /// <param name="location">Location of the servers to browse. Supported locations are:
        /// <list type="">
        /// <item>specified computer (using UNC or DNS name),
        /// or an empty string for local machine.</item>
        /// </list>
        /// </param>
        /// <returns>Information for a respective server.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method blocks the caller until the off-process server manufacturer has been
        /// created and his interface queried.</para>
        /// <para>This method does not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="location"/> is <c>null</c>.</exception>
        /// <returns>Information for a respective server.</returns>
        /// <exception cref="EasyOperationException">Could not browse the server.</exception>
        ServerElementCollection ComTypes._EasyAEClient.BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location)
        {
            ComMethodProlog();

            try
            {
                // A null location from COM becomes an empty string, which stands for the local
                // machine.
                return this.BrowseServers(location ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Browses the sources of the specified server.
        /// </summary>
        /// <param name="machineName">The name or address of the machine where the server resides, or an
        /// empty string for local machine.</param>
        /// <param name="serverClass">Class of server to look for, or an empty string to look for all servers.</param>
        /// <param name="parentQualifiedName">The fully-qualified name of the parent of the sources to browse, to typically define
        /// a sub-source hierarchy within the address space. Specify an empty string to browse the root fully-qualified sources.</param>
        /// <returns>Information for a respective source of the source browse tree.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method blocks the caller until the connection handshake to the selected server is completed. It does not
        /// block the caller for the time of actual browsing.</para>
        /// <para>This method does not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="machineName"/>, <paramref name="serverClass"/>, or <paramref name="parentQualifiedName"/> is <c>null</c>.</exception>
        /// <returns>Information for a respective source of the source browse tree.</returns>
        /// <exception cref="EasyOperationException">Could not browse the server.</exception>
        AENodeElementCollection ComTypes._EasyAEClient.BrowseSources(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string machineName, string serverClass, string parentQualifiedName)
        {
            ComMethodProlog();

            try
            {
                // Nulls map to empty strings, with the same meanings as in BrowseAreas.
                return this.BrowseSources(machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Changes an existing event subscription.
        /// </summary>
        /// <param name="handle">A number that identifies the event subscription.</param>
        /// <param name="notificationRate">Notification rate in milliseconds.</param>
        /// <param name="filter">Subscription filter parameters.</param>
        /// <param name="active">Specifies, whether the subscription should be activated or deactivated.</param>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the asynchronous subscription is permanently active.
        /// It may call user callback functions (notably an event handler subscribed to
        /// <see cref="_EasyAEClient.Notification"/> event).
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="filter"/> is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not change the subscription.</exception>
        void ComTypes._EasyAEClient.ChangeEventSubscription(int handle, int notificationRate, object filter, bool active)
        {
            // The rate is validated before the filter null check, so a bad rate is reported first
            // when both are wrong. This method has no exception unwrapping: OperationException
            // reaches the COM caller unchanged.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            Always.RequiresNotNull(filter, nameof(filter));
            ComMethodProlog();
            // Because there is no try/catch here, errors reach COM in their wrapped form, unlike
            // the acknowledge and browse methods.
            ChangeEventSubscription(handle, notificationRate, (AESubscriptionFilter)filter, active);
        }

        /// <summary>
        /// Gets the values and qualities of attributes of a condition.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server containing the item.</param>
        /// <param name="sourceDescriptor">The source node descriptor that identifies the source containing the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="attributes">Indexes of condition state attributes.</param>
        /// <returns>Condition state.</returns>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/>, <paramref name="sourceDescriptor"/> or <paramref name="attributes"/> is <c>null</c>, or an element in <paramref name="attributes"/> array is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not get the condition attributes.</exception>
        /// <returns>Condition state.</returns>
        AEConditionState ComTypes._EasyAEClient.GetConditionState(object serverDescriptor, object sourceDescriptor,
            string conditionName, object attributes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(attributes, nameof(attributes));
            // This check runs on the value as an IEnumerable, so null elements are refused before
            // any conversion. Without it, Convert.ToInt32 would turn a null element into 0 without
            // complaint.
            Always.RequiresAllNotNull((IEnumerable)attributes, nameof(attributes));
            ComMethodProlog();

            try
            {
                // Each element is read as a 32-bit integer with the invariant culture and then
                // reinterpreted as unsigned before widening to long. Negative inputs therefore
                // wrap instead of being rejected: -1 becomes 4294967295, not -1L. The cast to
                // object[] means only an array passes here, so the IList variant has to turn its
                // list into an array first.
                long[] attributes2 = ((object[])attributes).Select(o => (long)(UInt32)Convert.ToInt32(o, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return GetConditionState((ServerDescriptor)serverDescriptor, (AENodeDescriptor)sourceDescriptor,
                    conditionName ?? "", attributes2);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Gets the values and qualities of attributes of a condition, returned as a typed object.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server containing the item.</param>
        /// <param name="sourceDescriptor">The source node descriptor that identifies the source containing the condition.</param>
        /// <param name="conditionName">Condition name.</param>
        /// <param name="attributes">A list of attributes. Each element of the list must be of one of the four valid
        /// types.</param>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/>, <paramref name="sourceDescriptor"/> or <paramref name="attributes"/> is <c>null</c>, or any of the elements in <paramref name="attributes"/> array is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not get the condition attributes.</exception>
        /// <returns>Condition state.</returns>
        AEConditionState ComTypes._EasyAEClient.GetConditionStateList(object serverDescriptor,
            object sourceDescriptor, string conditionName, IList attributes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            // Unlike the array overload, there is no separate null check for the list itself here.
            // The null rule for attributes rests on RequiresAllNotNull.
            Always.RequiresAllNotNull((IEnumerable)attributes, nameof(attributes));
            ComMethodProlog();

            // The list is copied into an object array because the array overload below casts its
            // argument to object[]. The call goes through the interface because that overload is
            // an explicit implementation, and a plain call would bind to the core method. Its
            // validation and exception unwrapping then apply to this path too.
            var attributes2 = attributes.Cast<object>().ToArray();
            return ((ComTypes._EasyAEClient)this).GetConditionState(serverDescriptor, sourceDescriptor,
                conditionName, attributes2);
        }

        /// <summary>
        /// Gets the service of the requested type provided by the component, based
        /// on the service name only.
        /// </summary>
        /// <param name="serviceTypeName">Name of the required service type.</param>
        /// <remarks>
        /// This method is mainly designed for COM clients and scripts.
        /// This method is thread-safe
        /// and will not block the caller for any significant amount of time.
        /// This method will not call any user callbacks.
        /// </remarks>
        /// <returns>
        /// The service of the requested type.
        /// Currently only "IAliasProvider" service type
        /// is supplied by this method.
        /// </returns>
        object ComTypes._EasyAEClient.GetServiceByName(string serviceTypeName)
        {
            ComMethodProlog();
            // A null name becomes an empty string before the service lookup.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        /// <summary>
        /// Obtains event categories.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server to query.</param>
        /// <param name="eventTypes">Desired event types, any combination of several event category types.</param>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="eventTypes"/> argument is out of range.</exception>
        /// <exception cref="EasyOperationException">Could not query event categories.</exception>
        /// <returns>Event categories.</returns>
        AECategoryElementCollection ComTypes._EasyAEClient.QueryEventCategories(object serverDescriptor, int eventTypes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ComMethodProlog();

            try
            {
                // The event type mask is reinterpreted as unsigned in the same way, so a mask with
                // the top bit set comes in as a negative int and keeps all its bits when cast to
                // AEEventType.
                return QueryEventCategories((ServerDescriptor)serverDescriptor, (AEEventType)(UInt32)eventTypes);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Obtains information about conditions available at a source.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the server to query.</param>
        /// <param name="sourceNodeDescriptor">Descriptor of the source node to query.</param>
        /// <remarks>
        /// This method is thread-safe.
        /// This method blocks the caller until the connection handshake is completed.
        /// This method does not call any user callback functions.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or
        /// <paramref name="sourceNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not query conditions.</exception>
        /// <returns>Conditions available at the specified source.</returns>
        AEConditionElementCollection ComTypes._EasyAEClient.QuerySourceConditions(object serverDescriptor, object sourceNodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            ComMethodProlog();

            try
            {
                return QuerySourceConditions((ServerDescriptor)serverDescriptor, (AENodeDescriptor)sourceNodeDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException!.GetBaseException();
            }
        }

        /// <summary>
        /// Establishes a new event subscription.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor that identifies the OPC server.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="refreshWhenActive">Specifies, whether the client wants the server to fire
        /// <see cref="AENotificationEventArgs.Refresh"/> notification when the subscription is first established/activated.
        /// Regardless of the value of this argument, the Refresh is fired when
        /// something reactivates the subscription after its deactivation (manually through
        /// <see cref="EasyAEClientCore.ChangeEventSubscription">ChangeSubscription</see> method, or automatically
        /// when the component's
        /// properties controlling re-activation change - for example the <see cref="EasyAEClientCore.Enabled">Enabled</see> property).</param>
        /// <param name="state">User-defined state object that will be passed to the callback when it is invoked.</param>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method blocks the caller until the asynchronous subscription is
        /// permanently established (until it is successfully activated, if the subscription
        /// is initially inactive).</para>
        /// <para>This method may call user callbacks: <see cref="_EasyAEClient.Notification"/> event.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or
        /// <paramref name="subscriptionParameters"/> is <c>null</c>.</exception>
        /// <exception cref="EasyOperationException">Could not subscribe events.</exception>
        /// <returns>The handle that identifies the newly created subscription in future calls to <see cref="_EasyAEClient.ChangeEventSubscription"/>,
        /// <see cref="_EasyAEClient.UnsubscribeEvents"/> and provided as <see cref="EasyAEClientCore.Handle"/>
        /// property of <see cref="AENotificationEventArgs"/> that specifies an asynchronous notification on this
        /// subscription.</returns>
        int ComTypes._EasyAEClient.SubscribeEvents(object serverDescriptor, object subscriptionParameters,
            bool refreshWhenActive, object state)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            ComMethodProlog();
            // No callback is passed, so with this overload notifications are delivered through the
            // component's event or the pull queue. The user state is still attached to the
            // subscription. Errors are not unwrapped here.
            return this.SubscribeEvents((ServerDescriptor)serverDescriptor, (AESubscriptionParameters)subscriptionParameters,
                refreshWhenActive, null, state);
        }

        /// <summary>
        /// Waits until an event notification is available, then returns the notification,
        /// or times out.
        /// </summary>
        /// <param name="millisecondsTimeout">Specifies the amount of time (in milliseconds) to wait for
        /// a notification to arrive.</param>
        /// <returns>An event arguments object (an object of <see cref="AENotificationEventArgs"/>
        /// type, always non-<c>null</c>) instance if a notification arrived during
        /// the specified time. Otherwise, a <c>null</c> value is returned.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method will block the caller until the handshake with the remote server is completed, if
        /// this has not already happened earlier on, and the remote server is instructed to recommence notifications,
        /// if applicable.</para>
        /// <para>This method will not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout"/> represents a value
        /// that is neither one of the permissible special values, nor non-negative.</exception>
        /// <exception cref="EasyOperationException">Could not pull the notification.</exception>
        BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs ComTypes._EasyAEClient.PullNotification(
            int millisecondsTimeout)
        {
            // The timeout must be a value TimeoutUtilities accepts, which covers its special
            // values and non-negative numbers. Anything else fails before the message loop runs.
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            ComMethodProlog();
            // A null result means that no notification arrived within the timeout. It is passed
            // back to COM as null.
            return this.PullNotification(millisecondsTimeout);
        }

        /// <summary>
        /// Waits until at least one event notification is available and returns
        /// one to a given number of available notifications, or, in the case that
        /// no event notification arrives during the time
        /// specified, returns <c>null</c>.
        /// </summary>
        /// <param name="maximumCount">The maximum number of notifications that the
        /// caller wishes to retrieve.</param>
        /// <param name="millisecondsTimeout">The amount of time, in milliseconds,
        /// to wait for a notification if none is available when the method is called.</param>
        /// <returns>Event arguments, each of <see cref="AENotificationEventArgs"/>
        /// type, always non-zero-length if not <c>null</c>,
        /// if at least one notification arrived during the specified time.
        /// Otherwise, a <c>null</c> value is returned.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method will block the caller until the handshake with the remote server is completed, if
        /// this has not already happened earlier on, and the remote server is instructed to recommence notifications,
        /// if applicable.</para>
        /// <para>This method will not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumCount"/> argument is out of range.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout"/> represents a value
        /// that is neither one of the permissible special values, nor non-negative.</exception>
        /// <exception cref="EasyOperationException">Could not pull the notifications.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector ComTypes._EasyAEClient.PullNotificationList([ValueLimits(1, Int32.MaxValue)] int maximumCount,
            int millisecondsTimeout)
        {
            // maximumCount is checked before the timeout, so a count of 0 is reported even when
            // the timeout is also invalid.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            ComMethodProlog();
            var notifications = this.PullMultipleNotifications(maximumCount, millisecondsTimeout);
            // Null means the timeout elapsed with nothing queued. Callers get null, not an empty
            // vector.
            if (notifications is not null)
            {
                // This relies on array covariance: the typed notification array is viewed as
                // object[] without copying, and the vector is built over it.
                object[] result = notifications;
                return new ElasticVector(result);
            }
            return null;
        }

        /// <summary>
        /// Waits until at least one event notification is available and returns
        /// one to a given number of available notifications, or, in the case that
        /// no event notification arrives during the time
        /// specified, returns <c>null</c>.
        /// </summary>
        /// <param name="maximumCount">The maximum number of notifications that the
        /// caller wishes to retrieve.</param>
        /// <param name="millisecondsTimeout">The amount of time, in milliseconds,
        /// to wait for a notification if none is available when the method is called.</param>
        /// <returns>Event arguments, each of <see cref="AENotificationEventArgs"/>
        /// type, always non-zero-length if not <c>null</c>,
        /// if at least one notification arrived during the specified time.
        /// Otherwise, a <c>null</c> value is returned.</returns>
        /// <remarks>
        /// <para>This method is thread-safe.</para>
        /// <para>This method will block the caller until the handshake with the remote server is completed, if
        /// this has not already happened earlier on, and the remote server is instructed to recommence notifications,
        /// if applicable.</para>
        /// <para>This method will not call any user callback functions.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumCount"/> argument is out of range.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout"/> represents a value
        /// that is neither one of the permissible special values, nor non-negative.</exception>
        /// <exception cref="EasyOperationException">Could not pull the notifications.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] ComTypes._EasyAEClient.PullMultipleNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount,
            int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            ComMethodProlog();
            var result = this.PullMultipleNotifications(maximumCount, millisecondsTimeout);
            // A timeout gives null. Otherwise the result holds at least one item.
            if (result is null)
                return null;
            // The notifications are copied into a fresh object array because COM callers need a
            // plain array of objects.
            return result.Cast<object>().ToArray();
        }

        // The explicit implementation forwards to the runtime type, so COM clients see
        // EasyAEClient rather than the interface type.
        Type ComTypes._EasyAEClient.GetType()
        {
            return GetType();
        }

        void ComTypes._EasyAEClient.Reset()
        {
            // This forwards to the inherited Reset. The name matches the interface member, which
            // would otherwise be shadowed here.
            Reset();
        }

        #endregion
    }
}
