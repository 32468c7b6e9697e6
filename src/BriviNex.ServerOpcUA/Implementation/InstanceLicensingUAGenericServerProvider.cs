/*
 * Wraps another generic server provider so that reads, writes and subscription values for one
 * server instance are gated by a license check. Licensing is started and activated when the
 * wrapper is built; each read, write and value delivered to a subscription then calls
 * CheckLicense, and a rejected check replaces the real data with a bad status code. Subscriptions
 * are wrapped before being handed on, and a dictionary remembers which wrapper belongs to each
 * original, so later modify and remove calls reach the inner provider with the same object it was
 * given.
 */
using System.Collections.Generic;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using JetBrains.Annotations;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal class InstanceLicensingUAGenericServerProvider : ForwardingUAGenericServerProvider, ILicenseInfoProvider
    {
        [NotNull]
        protected ICommonLicensing CommonLicensing { get; }
            = Easy.Internal.EasyOpc.Provider.CommonLicensingProvider.GetCommonLicensing(
                Easy.Internal.EasyOpc.Provider.ResolvedLicensingComponentName, new[] { "Multipurpose" }, "EasyUAServer",
                EasyUAServerCore.SharedServiceProvider);

        /// <summary>
        /// Maps each subscription passed in by the caller to the wrapper handed to the inner
        /// provider; Modify and Remove look the caller's object up here, and the Dictionary indexer
        /// throws KeyNotFoundException for a subscription that was never added.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<IUADataSubscription, IUADataSubscription> _mappingDataSubscriptionDictionary
            = new Dictionary<IUADataSubscription, IUADataSubscription>(
                ReferenceEqualityComparer<IUADataSubscription>.Default);

        public InstanceLicensingUAGenericServerProvider([NotNull] IUAGenericServerProvider innerGenericServerProvider,
            [NotNull] EasyUAServerCore instance)
            : base(Check.PassThroughNonNull(innerGenericServerProvider, nameof(innerGenericServerProvider)))
        {
            CommonLicensing.Start();
            CommonLicensing.ActivateLicenses();
            // Instance must be assigned before the license check below, because CheckLicense reads
            // Instance.Context.
            Instance = instance;
            // Checks once at construction; the returned status is discarded, so a rejected license
            // does not stop the wrapper from being created.
            CheckLicense().Ignore();
        }

        [NotNull]
        public EasyUAServerCore Instance { get; }

        // --- ILicenseInfoProvider members ---
        [Description("Provides dictionary of license data fields and their values.")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo => CommonLicensing.GetLicenseInfo(Instance.Context);

        // --- IUAGenericServerProvider members ---
        public override object GetService(System.Type serviceType)
        {
            // Answers requests for the license info provider with this wrapper itself, so callers
            // reach LicenseInfo without the inner provider knowing about licensing.
            if (serviceType == typeof(ILicenseInfoProvider))
                return this;
            return base.GetService(serviceType);
        }

        public override bool AddDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable,
            IUADataSubscription dataSubscription)
        {
            var newDataSubscription = new UASinkOverridingDataSubscription(
                dataSubscription,
                (attributeData, onNextAction) =>
                {
                    // The check runs on every value delivered, not only when the subscription is
                    // added, so a license that becomes invalid later affects values from then on.
                    var statusCodeOverride = CheckLicense();
                    if (statusCodeOverride != null)
                    {
                        // License is rejected
                        attributeData = new UAAttributeData { StatusCode = statusCodeOverride };
                    }

                    // The value, real or replaced, is always passed on, so the subscriber keeps
                    // receiving updates and sees the bad status instead of silence.
                    onNextAction(attributeData);
                });
            // The mapping is recorded before the inner call, so it exists even if the inner
            // provider returns false.
            _mappingDataSubscriptionDictionary.AddNew(dataSubscription, newDataSubscription);
            return base.AddDataSubscription(serverOperationContext, dataVariable, newDataSubscription);
        }

        public override void ModifyDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable,
            IUADataSubscription dataSubscription)
        {
            var newDataSubscription = _mappingDataSubscriptionDictionary[dataSubscription];
            base.ModifyDataSubscription(serverOperationContext, dataVariable, newDataSubscription);
        }

        public override void Read(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            out UAAttributeData attributeData)
        {
            // On rejection the inner provider is never read; the caller gets attribute data
            // carrying only the status code.
            var statusCodeOverride = CheckLicense();
            if (statusCodeOverride != null)
            {
                // License is rejected
                attributeData = new UAAttributeData { StatusCode = statusCodeOverride };
            }
            else
            {
                base.Read(serverOperationContext, dataVariable, out attributeData);
            }
        }

        public override void RemoveDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable,
            IUADataSubscription dataSubscription)
        {
            var newDataSubscription = _mappingDataSubscriptionDictionary[dataSubscription];
            base.RemoveDataSubscription(serverOperationContext, dataVariable, newDataSubscription);
        }

        public override UAStatusCode Write(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            UAAttributeData attributeData)
        {
            // A rejected check returns the bad status without forwarding, so the inner provider
            // never sees the write.
            var statusCodeOverride = CheckLicense();
            if (statusCodeOverride != null)
            {
                // License is rejected
                return statusCodeOverride;
            }

            return base.Write(serverOperationContext, dataVariable, attributeData);
        }

        // --- Overridable members ---
        [CanBeNull]
        protected UAStatusCode CheckLicense()
        {
            var context = Instance.Context;
            var overrideStatusCode = CommonLicensing.TryCheckLicenseValidity(Instance, context);
            // Only whether TryCheckLicenseValidity returned null matters: null means valid and
            // yields null, so callers proceed; any other result becomes BadLicenseNotAvailable,
            // whatever that result held.
            return overrideStatusCode is null
                ? null
                : new UAStatusCode(UACodeBits.BadLicenseNotAvailable, 0);
        }
    }
}
