/*
 * Guards an inner OPC UA client with a license check that runs before each browse, method call,
 * read, write and discovery, and on each incoming notification. The constructor starts the shared
 * licensing object and activates its licenses. For the batch operations, a failed check never
 * reaches the inner client: each argument gets its own failed result instead. Discovery has no
 * per-item result, so it throws. Notifications that arrive while the check fails are replaced with
 * copies that carry the exception and no data. Subclasses decide what the check means by
 * implementing TryCheckLicense.
 */
using System;

using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning disable 1591
#pragma warning disable 1587
namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Licensing EasyUAClient.
    /// WARNING: This class is not within the scope of semantic versioning, topics like inheritance, classes, interfaces
    /// and most members are subject to change -- NOT unexpectedly, but following the development needs of the EasyOPC solution.
    /// </summary>
    [DesignableAttribute(false)]
    abstract class LicensingEasyUAClient : DelegatingEasyUAClient
    {
        /// <summary>
        /// Returns null when use is allowed, otherwise the exception that describes the failure. It
        /// is called again for every operation and notification, and its answer is not cached here.
        /// </summary>
        [CanBeNull]
        protected abstract LicensingException TryCheckLicense();

        /// <summary>
        /// Uses the same null-or-exception contract as TryCheckLicense, but for a single named
        /// option.
        /// </summary>
        [CanBeNull]
        protected abstract LicensingException TryCheckLicenseOption(
            // ReSharper disable once UnusedParameter.Global
            [NotNull] string optionName);

        /// <summary>
        /// This property is set by its initializer before the constructor body runs, so Start and
        /// ActivateLicenses below already have a licensing object to work on.
        /// </summary>
        [NotNull]
        protected ICommonLicensing CommonLicensing { get; } = Easy.Internal.EasyOpc.Consumer.CommonLicensingProvider
            .GetCommonLicensing(Easy.Internal.EasyOpc.Consumer.ResolvedLicensingComponentName, new[] { "Multipurpose" },
                "EasyUAClient", EasyUAClientCore.SharedServiceProvider);

        protected LicensingEasyUAClient([NotNull] IEasyUAClient innerClient) :
            base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Licenses are activated only after the licensing object has been started.
            CommonLicensing.Start();
            CommonLicensing.ActivateLicenses();
        }

        [NotNull]
        static EasyUADataChangeNotificationEventArgs InvalidateEventArgs(
            [NotNull] EasyUADataChangeNotificationEventArgs eventArgs, [NotNull] Exception exception)
        {
            // The copy takes the exception, and its attribute data is cleared, so subscribers see
            // a failure with no value instead of the data the inner client delivered.
            eventArgs = new EasyUADataChangeNotificationEventArgs(eventArgs) { Exception = exception, AttributeData = null };
            return eventArgs;
        }

        [NotNull]
        static EasyUAEventNotificationEventArgs InvalidateEventArgs(
            [NotNull] EasyUAEventNotificationEventArgs eventArgs, [NotNull] Exception exception)
        {
            eventArgs = new EasyUAEventNotificationEventArgs(eventArgs) { Exception = exception, EventData = null };
            return eventArgs;
        }

        // ReSharper disable PossibleMultipleEnumeration
        public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));

            // On failure, one result is built per argument from that argument's State and the
            // shared exception. The output keeps the length and order of the input. For example,
            // three browse arguments give three failed results, and the base call is skipped.
            var exception = TryCheckLicense();
            if (exception != null)
                return browseArgumentsArray.Select(arguments =>
                    new UANodeElementCollectionResult(arguments.State, exception)).ToArray();

            return base.BrowseMultiple(browseArgumentsArray);
        }

        public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));

            var exception = TryCheckLicense();
            if (exception != null)
                return callArgumentsArray.Select(arguments =>
                    new ValueArrayResult(arguments.State, exception)).ToArray();

            return base.CallMultipleMethods(callArgumentsArray);
        }

        public override Discovery.UADiscoveryElementCollection Discover(
            Discovery.UADiscoveryQuery discoveryQuery)
        {
            Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));

            // Discovery returns a single collection with no per-item failure slot, so a failed
            // check is thrown here rather than returned.
            PerformLicenseCheck();

            return base.Discover(discoveryQuery);
        }

        public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));

            // The pattern matches BrowseMultiple: with a failing check, two read arguments give
            // two results that each hold the exception, and the server is never read.
            var exception = TryCheckLicense();
            if (exception != null)
                return readArgumentsArray.Select(arguments =>
                    new UAAttributeDataResult(arguments.State, exception)).ToArray();

            return base.ReadMultiple(readArgumentsArray);
        }

        public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

            var exception = TryCheckLicense();
            if (exception != null)
                return writeArgumentsArray.Select(arguments =>
                    new UAWriteResult(arguments.State, exception)).ToArray();

            return base.WriteMultiple(writeArgumentsArray);
        }
        // ReSharper restore PossibleMultipleEnumeration

        protected override bool DoesTransformBackDataChangeNotificationEventArgsExceptArguments => true;
        /// <summary>
        /// Setting these two flags to true routes every notification through the two TransformBack
        /// overrides below, where the license check runs.
        /// </summary>
        protected override bool DoesTransformBackEventNotificationEventArgsExceptArguments => true;
        protected override bool MonitoredItemArgumentsTransformationCanFail => false;

        protected override EasyUADataChangeNotificationEventArgs TransformBackDataChangeNotificationEventArgsExceptArguments(
            EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // The check runs per notification, so a subscription made while the license held
            // starts delivering invalidated arguments as soon as the check fails.
            var exception = TryCheckLicense();
            if (exception != null)
            {
                dataChangeNotificationEventArgs = InvalidateEventArgs(dataChangeNotificationEventArgs, exception);
            }
            return dataChangeNotificationEventArgs;
        }

        protected override EasyUAEventNotificationEventArgs TransformBackEventNotificationEventArgsExceptArguments(
            EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            var exception = TryCheckLicense();
            if (exception != null)
            {
                eventNotificationEventArgs = InvalidateEventArgs(eventNotificationEventArgs, exception);
            }
            return eventNotificationEventArgs;
        }

        [UsedImplicitly]
        void ObjectInvariant()
        {
        }

        void PerformLicenseCheck()
        {
            // The licensing exception is wrapped in a UAException, so Discover callers receive the
            // same exception type the client uses elsewhere.
            var exception = TryCheckLicense();
            if (exception != null)
                throw UAException.Create(exception);
        }
    }
}
#pragma warning restore 1587, 1591
