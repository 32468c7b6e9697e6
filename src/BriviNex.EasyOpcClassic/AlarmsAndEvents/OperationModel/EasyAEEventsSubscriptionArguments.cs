using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.
    /// </summary>
    // We mimic COM on COM-visible .NET types by explicitly indicating this attribute, although this same behavior
    // is an implicit one for all COM-visible types not in .NET Framework assembly.
    [ClassInterface(ClassInterfaceType.None)]
    // The designation of default interface is a convention followed for COM-visible .NET class (even in .NET Framework) - even though when compiling
    // Visual C# or Visual Basic code, the default COM interface of a ".NET class created using Component Services" will be the first
    // interface indicated by implicit implementation, that is IEasyAEEventsSubscriptionArguments. If using IL, we can rely that the
    // default interface will be set the the first interface explicitly implemented, that is _EasyAEEventsSubscriptionArguments.
    [ComDefaultInterface(typeof(ComTypes._EasyAEEventsSubscriptionArguments))]
    [ComVisible(true)]
    [Designable]
    [CLSCompliant(true)] // derives from a CLS-compliant class
    [Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]
    [DisplayName("Easy OPC-A&E Events Subscription Arguments")]
    [Serializable]
    [Guid("5F7F0F43-DD9F-4F74-A0F7-90057400D531")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyAEEventsSubscriptionArguments))]
    public sealed class EasyAEEventsSubscriptionArguments :
        AEEventsSubscriptionArguments,
        ComTypes._EasyAEEventsSubscriptionArguments
    {
        #region Construction
        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class, with default contents.
        /// </summary>
        /// <remarks>
        /// This constructor is mainly useful in COM/VBA context, where setting of the server info and subscription
        /// parameters needs to be done in subsequent steps.
        /// Note that the callback is initialized to <c>null</c>, as opposed to the possible set-get default behavior.
        /// </remarks>
        public EasyAEEventsSubscriptionArguments() :
            this(BriviNex.EasyOpc.ServerDescriptor.Null, AESubscriptionParameters.Default, true, null, null)
        {
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized with the values of another event subscription arguments class instance, and callback.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Other event subscription arguments class instance.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments, [CanBeNull] EasyAENotificationEventHandler callback)
            : base(Always.PassThroughNonNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments)))
        {
            // Callback is not part of the base arguments, so it is set here. A null value means
            // notifications are taken only through the EventNotification event.
            Callback = callback;
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized with the values of another event subscription arguments class instance.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// Other event subscription arguments class instance.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
            : base(Always.PassThroughNonNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments)))
        {
            // The delegate reference is copied, so the copy and the source invoke the same
            // callback.
            Callback = eventsSubscriptionArguments.Callback;
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values, including callback and state arguments.
        /// </summary>
        /// <param name="serverDescriptor">
        /// The server descriptor to be used.
        /// </param>
        /// <param name="subscriptionParameters">
        /// The subscription parameters to be used.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Value indicating the value to be assigned to the <see cref="AEEventsSubscriptionArguments.RefreshWhenActive"/> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state)
            : base(
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)),
                refreshWhenActive, state)
        {
            // Every constructor chain that takes values ends here, so this is the single place
            // where Callback gets its value on those paths.
            Callback = callback;
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="serverDescriptor">
        /// The server descriptor to be used.
        /// </param>
        /// <param name="subscriptionParameters">
        /// The subscription parameters to be used.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Value indicating the value to be assigned to the <see cref="AEEventsSubscriptionArguments.RefreshWhenActive"/> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
                Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)),
                refreshWhenActive, null, state)
        {
            this.ServerDescriptor = serverDescriptor;
            SubscriptionParameters = subscriptionParameters;
            RefreshWhenActive = refreshWhenActive;
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values, including callback and state arguments.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        /// <param name="active">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Active">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Active</see> property.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Value indicating the value to be assigned to the <see cref="AEEventsSubscriptionArguments.RefreshWhenActive"/> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate, [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active,
            bool refreshWhenActive)
            : this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
                    Always.PassThroughNonNull(serverClass, nameof(serverClass))),
                   new AESubscriptionParameters(active, notificationRate,
                    Always.PassThroughNonNull(filter, nameof(filter)),
                    Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory))),
                   refreshWhenActive, callback, state)
        {
            // Runs after the chained constructor has already built the descriptor and parameters.
            // An out-of-range rate therefore throws at this point, naming notificationRate.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        /// <param name="active">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Active">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Active</see> property.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Value indicating the value to be assigned to the <see cref="AEEventsSubscriptionArguments.RefreshWhenActive"/> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory, bool active,
            bool refreshWhenActive)
            : this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)),
                    Always.PassThroughNonNull(serverClass, nameof(serverClass))),
                   new AESubscriptionParameters(active, notificationRate,
                    Always.PassThroughNonNull(filter, nameof(filter)),
                    Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory))),
                   refreshWhenActive, null, state)
        {
            // Same rule as the variant with a callback; the callback is null here.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <remarks>
        /// This constructor variant also allows initialization of the callback argument.
        /// </remarks>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        /// <param name="active">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Active">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Active</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, callback, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)), active, true)
        {
            // The chained constructor has already checked the rate. This check throws with this
            // constructor's parameter name. Here refreshWhenActive is fixed to true.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        /// <param name="active">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Active">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Active</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, null, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)), active, true)
        {
            // Callback null and refreshWhenActive true are passed to the chained constructor. The
            // rate is checked after the chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <remarks>
        /// This constructor variant also allows initialization of the callback argument.
        /// </remarks>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, callback, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)), true)
        {
            // Here active and refreshWhenActive are both true. The rate is checked after the chain
            // completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///  The value to be set for the <see cref="AESubscriptionParameters.ReturnedAttributesByCategory">EasyAEEventsSubscriptionArguments.SubscriptionParameters.ReturnedAttributesByCategory</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, null, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)), true)
        {
            // Callback null, active true and refreshWhenActive true. The rate is checked after the
            // chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <remarks>
        /// This constructor variant also allows initialization of the callback argument.
        /// </remarks>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, callback, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                new AEAttributeSetDictionary())
        {
            // An empty attribute dictionary is supplied, so no attributes are requested for any
            // category. The rate is checked after the chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        /// <param name="filter">
        ///  The value to be set for the <see cref="AESubscriptionParameters.Filter">EasyAEEventsSubscriptionArguments.SubscriptionParameters.Filter</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, null, state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                new AEAttributeSetDictionary())
        {
            // Callback null with an empty attribute dictionary. The rate is checked after the
            // chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <remarks>
        /// This constructor variant also allows initialization of the callback argument.
        /// </remarks>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="callback">
        /// Callback to be invoked to handle event notifications. If <c>null</c>, caller will have to monitor <c>EventNotification</c> event directly.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, callback, null, new AESubscriptionFilter())
        {
            // A new default filter is used and State is null. The rate is checked after the chain
            // completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, null, null, new AESubscriptionFilter())
        {
            // Callback and State are both null, and a default filter is used. The rate is checked
            // after the chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Create a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class,
        /// initialized to specified values.
        /// </summary>
        /// <param name="machineName">
        ///  The value to be set for the <see cref="ServerDescriptor.MachineName">EasyAEEventsSubscriptionArguments.ServerDescriptor.MachineName</see> property.
        /// </param>
        /// <param name="serverClass">
        ///  The value to be set for the <see cref="ServerDescriptor.ServerClass">EasyAEEventsSubscriptionArguments.ServerDescriptor.ServerClass</see> property.
        /// </param>
        /// <param name="notificationRate">
        ///  The value to be set for the <see cref="AESubscriptionParameters.NotificationRate">EasyAEEventsSubscriptionArguments.SubscriptionParameters.NotificationRate</see> property.
        /// </param>
        /// <param name="state">
        ///  The value to be set for the <see cref="OperationArguments.State"/> property.
        /// </param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate, null, state, new AESubscriptionFilter())
        {
            // Only State is given, with a null Callback and a default filter. The rate is checked
            // after the chain completes.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }
        #endregion

        #region Special Deserialization Support
        /// <summary>
        /// Initializes a new instance of the <c>EasyAEEventsSubscriptionArguments</c> class as a deserialization copy.
        /// </summary>
        /// <param name="info">Serialization info object to deserialized from.</param>
        /// <param name="context">Serialization stream context.</param>
        private EasyAEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region Design Support
        /// <summary>
        /// Gets a default object of <see cref="EasyAEEventsSubscriptionArguments"/>.
        /// </summary>
        /// <value>
        ///  Default object.
        /// </value>
        /// <remarks>
        /// This property exists fundamentally to support default value serialization testing.
        /// </remarks>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyAEEventsSubscriptionArguments Default => new EasyAEEventsSubscriptionArguments();

        #endregion

        #region Operator ==
        public static bool operator ==(
            [CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
        {
            // Both operands are cast to object so this compares references and does not call this
            // operator again. It also returns true when both sides are null.
            if ((object) left == (object) right)
            {
                return true;
            }

            // Only one side can be null here, because the case where both are null returned above.
            // Exactly one null operand means the two are unequal.
            if ((object) left == null || (object) right == null)
            {
                return false;
            }

            // Both operands are non-null and this is inside the class, so overload resolution
            // picks the private typed Equals. That method compares the base state and the
            // Callback.
            return left.Equals(right);
        }
        #endregion

        #region Operator !=
        public static bool operator !=(
            [CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
        {
            // Defined through == so that the two operators cannot disagree.
            return !(left == right);
        }
        #endregion

        /// <summary>
        /// Gets or sets a callback method to be invoked for each event notification.
        /// </summary>
        [CanBeNull]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [DisplayName("Callback")]
        [Description("A callback method to be invoked for each event notification.")]
        [XmlIgnore]
        public EasyAENotificationEventHandler Callback
            { get; set; }

        #region Object Method Overrides
        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <c>EasyAEEventsSubscriptionArguments</c> object.
        /// </summary>
        /// <param name="obj">
        ///  The <see cref="System.Object"/> to compare with the current object. 
        /// </param>
        /// <returns>
        ///  <c>true</c> if the specified <see cref="EasyAEEventsSubscriptionArguments"/> object is equal to the current <c>EasyAEEventsSubscriptionArguments</c> object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, and a derived instance is never equal. The class
            // is sealed, so in practice this rejects any object that is not this type.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            EasyAEEventsSubscriptionArguments other = (EasyAEEventsSubscriptionArguments) obj;
            // Calls the private typed overload, because other is statically typed as this class.
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///  A 32-bit signed integer hash code.
        /// </returns>
        /// <remarks>
        /// Hash codes are not guaranteed to be unique, can be the same for different values
        /// and will change between .NET versions.
        /// </remarks>
        public override int GetHashCode()
        {
            // This must stay in step with Equals, which compares the base state and the Callback.
            // Two equal instances share both, so they produce the same XOR. A null Callback
            // contributes whatever ObjectUtilities.GetHashCode returns for null.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Callback);
        }
        #endregion

        #region Other Members
        /// <summary>
        /// Gets a new object of type <c>EasyAEEventsSubscriptionArguments</c> being a shallow copy of this instance.
        /// </summary>
        /// <returns>
        ///  A new object of type <c>EasyAEEventsSubscriptionArguments</c>.
        /// </returns>
        /// <remarks>
        /// Shallow copying is a base functionality of <c>MemberwiseClone</c>. This method does nothing more than to "repeat"
        /// this functionality, but with a static type of strongly typed object as the return type.
        /// </remarks>
        public EasyAEEventsSubscriptionArguments MemberwiseClone()
        {
            // This hides object.MemberwiseClone with a public, strongly typed method. The copy
            // shares the same Callback delegate and State object with this instance.
            return (EasyAEEventsSubscriptionArguments) base.MemberwiseClone();
        }

        /// <summary>
        /// Gets a deep clone of this instance.
        /// </summary>
        /// <returns>
        /// A clone of this instance.
        /// </returns>
        public override object Clone()
        {
            // Goes through the copy constructor. Nested values are copied only as deeply as the
            // base copy constructor copies them. The Callback delegate reference is shared, not
            // duplicated.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        ///  The object to populate with data.
        /// </param>
        /// <param name="context">
        ///  The destination for this serialization.
        /// </param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The argument is checked here, so a null info is reported under this method's
            // parameter name before the base is reached.
            Always.RequiresNotNull(info, nameof(info));
            // Only the base state is written, and Callback is never stored. The deserialization
            // constructor does not set it either, so a deserialized instance always has a null
            // Callback.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Interface ComTypes._EasyAEEventsSubscriptionArguments Implementation

        /// <summary>
        /// Gets a simple, human-readable string representation of this object.
        /// </summary>
        /// <remarks>
        /// This property usually returns the same string as the <see cref="OperationArguments.ToString"/> method,
        /// not the String.Empty like inherited default implementation.
        /// 
        /// This property is defined in the _XxxArguments interface introduced for COM, but implementing it
        /// for .NET may make sense, too.
        /// </remarks>
        /// <value>
        ///  String representation of this object.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyAEEventsSubscriptionArguments.DisplayString => ToString();

        /// <summary>
        /// Sets the value of the State property.
        /// </summary>
        /// <param name="state">
        /// The new value of the State property.
        /// </param>
        /// <remarks>
        /// This Setter method is defined because the pure Setter cannot be exposed to COM
        /// but we need to be able to set the State object in parallel with the EasyDAXxxSubscriptionArguments.
        /// </remarks>
        void ComTypes._EasyAEEventsSubscriptionArguments.SetState(object state)
        {
            // The COM interface cannot expose a pure setter, so this method forwards to the base
            // setter. COM clients can then replace State after construction.
            base.SetState(state);
        }
        #endregion

        #region Private and Internal Methods
        /// <summary>
        /// Return a deep clone of this instance.
        /// </summary>
        /// <returns>
        /// The value produced by this method must not be <c>null</c>.
        /// </returns>
        [NotNull]
        private EasyAEEventsSubscriptionArguments DeepClone()
        {
            // Cloning reuses the copy constructor, so any field added later must also be copied
            // there for Clone to include it.
            return new EasyAEEventsSubscriptionArguments(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyAEEventsSubscriptionArguments"/> is equal to the current <c>EasyAEEventsSubscriptionArguments</c> object.
        /// </summary>
        /// <param name="other">
        ///   The <see cref="EasyAEEventsSubscriptionArguments"/> to compare with the current object. 
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="EasyAEEventsSubscriptionArguments"/> object is equal to the current <c>EasyAEEventsSubscriptionArguments</c> object; otherwise, <c>false</c>.
        /// </returns>
        private bool Equals([NotNull] EasyAEEventsSubscriptionArguments other)
        {
            // Delegate == compares invocation lists, meaning target and method. Two separately
            // created delegates to the same method on the same target are therefore equal, and two
            // null callbacks are equal.
            return
                base.Equals(other) &&
                other.Callback == Callback;
        }

        // Marked as used implicitly so that tooling does not report it as unreferenced.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Interface _Arguments Implementation
        /// <summary>
        /// Returns the <see cref="Type"/> of the current instance. 
        /// </summary>
        /// <returns>
        ///  The exact runtime type of the current instance. 
        /// </returns>
        /// <remarks>
        /// <para>
        ///  This method is defined in the _XxxArguments interface so that COM sees the members in a predictable order.
        /// </para>
        /// </remarks>
        Type ComTypes._EasyAEEventsSubscriptionArguments.GetType()
        {
            // The explicit COM member forwards to object.GetType, so it always returns the exact
            // runtime type.
            return base.GetType();
        }
        #endregion
    }
}
