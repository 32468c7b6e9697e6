using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    [Designable(false)]
    [InheritTesters(false)]
    internal class LicensingEasyAEClient : DelegatingEasyAEClient, ILicenseInfoProvider
    {
#if false // The older licensing set-up (one static licensing object with logged events); the 5.84 glue is the _commonLicensing field below, as in Internal/LicensingEasyDAClient.
        static LicensingEasyAEClient()
        {
            // Licensing is set up once per process, at the first use of the type, and shared by
            // every instance.
            Licensing = Easy.GetLicensing(new[] { "Multipurpose" }, "EasyAEClient");
            ((BriviNex.BaseLib.Licensing.Licensing) Licensing).Start();
            ((BriviNex.BaseLib.Licensing.Licensing) Licensing).ActivateLicenses();
            Licensing.Invalid += LicensingOnInvalid;
            Licensing.Valid += LicensingOnValid;

            StringObjectDictionary licenseInfo = Licensing.GetLicenseInfo(LicensingContext.Empty);
            // Missing license fields are logged as 0 or an empty string instead of failing type
            // initialization.
            EasyAEClientEventSource.Log.LicensingStarted(
                (uint) (licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "SerialNumber")) ?? 0U),
                (string) licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "IssuerName")) ?? "",
                (string) licenseInfo.GetValueOrDefault2(CommonLicensing.MakeLicenseInfoKey("Multipurpose", "SubjectName")) ?? "");
        }

#endif
        public LicensingEasyAEClient([NotNull] IEasyAEClient innerClient, [NotNull] IEasyAEClient instance)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            Instance = instance;
            // Lazy, so the COM interface license is checked at most once per instance, and only
            // when a COM context asks for it.
            _lazyComInterfaceLicensingException = new Lazy<LicensingException>(CheckComInterfaceLicense);

            // As in the DA counterpart: the licensing object is per client instance, started here.
            ((ILicensing)_commonLicensing).Start();
            ((ILicensing)_commonLicensing).ActivateLicenses();
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [NotNull]
        private static EasyAENotificationEventArgs InvalidateEventArgs([NotNull] EasyAENotificationEventArgs eventArgs,
            [NotNull] Exception exception)
        {
            // Works on a copy with the exception set and every change flag and the event data
            // cleared, so no event content gets out while the license is invalid.
            eventArgs = new EasyAENotificationEventArgs(eventArgs)
            {
                Exception = exception,

                AcknowledgedChanged = false,
                ActiveChanged = false,
                AttributeChanged = false,
                ChangeMask = 0,
                EnabledChanged = false,
                EventData = null,
                MessageChanged = false,
                QualityChanged = false,
                Refresh = false,
                RefreshComplete = false,
                SeverityChanged = false,
                SubconditionChanged = false,
            };
            return eventArgs;
        }

#if false // handlers of the older static licensing object
        private static void LicensingOnInvalid([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            Exception exception = failureEventArgs.Exception!;
            EasyAEClientEventSource.Log.LicensingCheckInvalid(exception.Message ?? "");
        }

        private static void LicensingOnValid([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            EasyAEClientEventSource.Log.LicensingCheckValid();
        }

#endif
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            PerformLicenseCheck();

            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId,
            string comment)
        {
            PerformLicenseCheck();

            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId,
                comment);
        }

        public override ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location,
            OpcTechnologies technologies)
        {
            PerformLicenseCheck();

            return base.BrowseServers(location, technologies);
        }

        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters)
        {
            PerformLicenseCheck();

            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            PerformLicenseCheck();

            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            PerformLicenseCheck();

            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        [NotNull]
        public IEasyAEClient Instance { get; }

        [Description("Provides dictionary of license data fields and their values.")]
        public StringObjectDictionary LicenseInfo => _commonLicensing.GetLicenseInfo(((ILicensingContextHolder) Instance).Context);

        protected override bool DoesTransformBackNotificationEventArgsExceptArguments => true;

        protected override bool EventsSubscriptionArgumentsTransformationCanFail => false;

        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(ILicenseInfoProvider))
                return this;
            return base.GetService(serviceType);
        }

        protected override EasyAENotificationEventArgs TransformBackNotificationEventArgsExceptArguments(
            EasyAENotificationEventArgs notificationEventArgs)
        {
            // Notifications are not thrown on a failed license; they are delivered with the
            // failure as their exception.
            Exception? exception = CheckLicense();
            if (exception != null)
            {
                notificationEventArgs = InvalidateEventArgs(notificationEventArgs, exception);
            }

            return notificationEventArgs;
        }

        [CanBeNull]
        private LicensingException CheckComInterfaceLicense()
        {
            return EasyOpcCapabilities.Current.TryValidateLicenseOption(Instance.GetType(), Instance, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "{C39A0543}");
        }

        [CanBeNull]
        private LicensingException CheckLicense()
        {
            LicensingContext context = ((ILicensingContextHolder) Instance).Context;

            LicensingException? exception = _commonLicensing.TryCheckLicenseValidity(Instance, context);
            if (exception != null)
                return exception;

            // The COM interface license counts only when the licensing context includes the COM
            // client type.
            if (context.ContextTypes.Contains(typeof(ComTypes._EasyAEClient)))
            {
                LicensingException? comInterfaceLicensingException = _lazyComInterfaceLicensingException.Value;

                if (comInterfaceLicensingException != null)
                    return comInterfaceLicensingException;
            }

            return null;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void PerformLicenseCheck()
        {
            Exception? exception = CheckLicense();
            // Synchronous operations fail before reaching the inner client when the license check
            // returns an exception.
            if (exception != null)
                throw OpcException.Create(exception);
        }

#if false // the older static licensing object
        [NotNull]
        private static readonly CommonLicensing Licensing;
#endif
        /// <summary>
        /// The 5.84 licensing glue (<see cref="BriviNex.Easy.Internal.EasyOpc"/>), as the DA client's licensing
        /// wrapper obtains it.
        /// </summary>
        [NotNull]
        private readonly ICommonLicensing _commonLicensing = Easy.Internal.EasyOpc.Consumer.CommonLicensingProvider.GetCommonLicensing(
            Easy.Internal.EasyOpc.Consumer.ResolvedLicensingComponentName, new[] { "Multipurpose" }, "EasyAEClient",
            EasyAEClientCore.SharedServiceProvider);
        [NotNull]
        private readonly Lazy<LicensingException?> _lazyComInterfaceLicensingException;
    }
}
