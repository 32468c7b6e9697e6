/*
 * Wraps an inner IEasyUASubscriber and, depending on flags that derived classes override, rewrites
 * data set subscribe arguments on the way in and restores the caller's original arguments on
 * messages and queries coming out. Inbound arguments are cloned, their State replaced by a
 * ComponentDelegationRecord holding a copy of the caller's arguments plus this instance, and their
 * Callback cleared; outbound event args and argument queries look for a record owned by this
 * instance and swap the original arguments back. When a descriptor transformation is allowed to
 * fail, calls go through a HandleMappingEasyUASubscriber and this class chooses handles itself, so
 * a subscription whose transformation failed still owns a handle, is kept in a failure dictionary
 * and is reported through a message event carrying the exception. With every flag at its default,
 * no arguments are rewritten and no handle mapping is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// Delegates to another implementation of <see cref="IEasyUASubscriber"/>.
    /// </summary>
    [DisplayName("Delegating AlleRo Subscriber")]
    internal class DelegatingEasyUASubscriber : ForwardingEasyUASubscriber
    {
        #region DataSetSubscriptionDescriptor Delegation Dispatch

        /// <summary>
        /// Default true; together with DoesTransformDataSetSubscriptionDescriptor it forms
        /// DataSetSubscriptionDescriptorDelegationCanFail, which decides whether handle mapping is
        /// used. For example, a subclass that enables only the filter transform and keeps this true
        /// gets handle mapping; returning false here sends calls straight to the inner subscriber.
        /// </summary>
        protected virtual bool DataSetSubscriptionDescriptorTransformationCanFail
        {
            get { return true; }
        }

        #endregion

        #region Subscribe Arguments Delegation Dispatch

        /// <summary>
        /// When true, every subscription is delegated whatever its arguments, because
        /// WillDelegateSubscribeDataSetArguments then returns true, so each message carries a
        /// delegation record to undelegate.
        /// </summary>
        protected virtual bool DoesInterceptDataSetMessage
        {
            get { return false; }
        }

        /// <summary>
        /// When true, TransformBackDataSetMessageEventArgsExceptArguments runs on event args after
        /// the original arguments are restored, and on reports of changed failed subscriptions.
        /// </summary>
        protected virtual bool DoesTransformBackDataSetMessageEventArgsExceptArguments
        {
            get { return false; }
        }

        /// <summary>
        /// Enables the metadata step in TransformDataSetSubscriptionDescriptor and in the change
        /// paths.
        /// </summary>
        protected virtual bool DoesTransformDataSetMetaData
        {
            get { return false; }
        }

        /// <summary>
        /// By default derived from the two part flags; e.g. overriding only
        /// DoesTransformSubscribeDataSetFilter to true makes this true, which in turn makes
        /// DoesTransformSubscribeDataSetArguments, DoesDelegateSubscribeDataSetArguments and
        /// DoesUndelegateDataSetMessageEventArgs true.
        /// </summary>
        protected virtual bool DoesTransformDataSetSubscriptionDescriptor
        {
            get { return DoesTransformDataSetMetaData || DoesTransformSubscribeDataSetFilter; }
        }

        /// <summary>
        /// Not virtual: arguments are transformed exactly when the descriptor is, since the
        /// descriptor is the only part TransformSubscribeDataSetArguments replaces.
        /// </summary>
        protected bool DoesTransformSubscribeDataSetArguments
        {
            get { return DoesTransformDataSetSubscriptionDescriptor; }
        }

        /// <summary>
        /// Enables the filter step in TransformDataSetSubscriptionDescriptor and in the change
        /// paths.
        /// </summary>
        protected virtual bool DoesTransformSubscribeDataSetFilter
        {
            get { return false; }
        }

        #endregion

        #region DataSetMessageEventArgs Undelegation Dispatch

        /// <summary>
        /// True whenever messages may carry a delegation record of this instance or need
        /// transforming back; it gates undelegation of both event-delivered and pulled messages.
        /// </summary>
        protected bool DoesUndelegateDataSetMessageEventArgs
        {
            get
            {
                return DoesInterceptDataSetMessage || DoesTransformBackDataSetMessageEventArgsExceptArguments ||
                    DoesTransformDataSetSubscriptionDescriptor;
            }
        }

        #endregion

        #region General "Delegation" Dispatch

        /// <summary>
        /// Mirrors DataSetSubscriptionDescriptorTransformationCanFail, because the descriptor
        /// transformation is the only step of argument transformation that returns a failure.
        /// </summary>
        protected bool SubscribeDataSetArgumentsTransformationCanFail
        {
            get { return DataSetSubscriptionDescriptorTransformationCanFail; }
        }

        #endregion

        /// <summary>
        /// Built on first access, so the handle-mapping layer exists only once a call is routed to
        /// it through RequiresHandleMapping.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<HandleMappingEasyUASubscriber> _lazyHandleMappingSubscriber;

        /// <summary>
        /// Source of handles for ObtainNewHandle; the same instance is also handed to the
        /// HandleMappingEasyUASubscriber when that is created.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(
            () => CookieManager.Create(627000000, true));

        /// <summary>
        /// Maps handles of subscriptions whose argument transformation failed to a copy of the
        /// caller's arguments and the failure; these handles never reach the inner subscriber, yet
        /// count as known and can be changed or unsubscribed.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Lazy<Dictionary<int, (EasyUASubscribeDataSetArguments Arguments, Exception Exception)>>
            _lazyFailedDataSetSubscriptionDictionary =
                new Lazy<Dictionary<int, (EasyUASubscribeDataSetArguments Arguments, Exception Exception)>>(
                    () => new Dictionary<int, (EasyUASubscribeDataSetArguments Arguments, Exception Exception)>());

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CookieManager CookieManager
        {
            get { return _lazyCookieManager.Value; }
        }

        /// <summary>
        /// True only when a descriptor transformation is both enabled and allowed to fail; this is
        /// the condition that forces handle mapping.
        /// </summary>
        private bool DataSetSubscriptionDescriptorDelegationCanFail
        {
            get
            {
                return DoesTransformDataSetSubscriptionDescriptor && DataSetSubscriptionDescriptorTransformationCanFail;
            }
        }

        /// <summary>
        /// When false, SubscribeDataSet and ChangeDataSetSubscription simply call the base class
        /// and inbound arguments keep their own State and Callback.
        /// </summary>
        private bool DoesDelegateSubscribeDataSetArguments
        {
            get
            {
                return DoesInterceptDataSetMessage || DoesTransformSubscribeDataSetArguments ||
                    DoesTransformBackDataSetMessageEventArgsExceptArguments;
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<int, (EasyUASubscribeDataSetArguments Arguments, Exception Exception)>
            FailedDataSetSubscriptionDictionary
        {
            get { return _lazyFailedDataSetSubscriptionDictionary.Value; }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HandleMappingEasyUASubscriber HandleMappingSubscriber
        {
            get { return _lazyHandleMappingSubscriber.Value; }
        }

        /// <summary>
        /// Always false, so RequiresHandleMapping equals
        /// DataSetSubscriptionDescriptorDelegationCanFail and each public operation takes its first
        /// branch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RequiresBackEnd
        {
            get { return false; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool RequiresHandleMapping
        {
            get { return RequiresBackEnd || DataSetSubscriptionDescriptorDelegationCanFail; }
        }

        /// <summary>
        /// Target for operations that need no per-handle special treatment: the mapping layer when
        /// failures must own handles, otherwise the inner subscriber directly.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyUASubscriber SubscriptionTargetSubscriber
        {
            get { return RequiresHandleMapping ? HandleMappingSubscriber : InnerSubscriber; }
        }

        public DelegatingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
            : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
        {
            // The lambda captures innerSubscriber, so the mapping layer wraps the same subscriber
            // the base class forwards to.
            _lazyHandleMappingSubscriber = new Lazy<HandleMappingEasyUASubscriber>(
                () => new HandleMappingEasyUASubscriber(CookieManager, innerSubscriber));
        }

        #region PubSub Operations

        public override void ChangeDataSetSubscription(
            EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            // Non-delegation scenario
            if (!DoesDelegateSubscribeDataSetArguments)
            {
                // Intentionally undelegated
                base.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
                return;
            }

            if (!RequiresBackEnd)
            {
                // Without handle mapping, either no descriptor transformation is enabled or it is
                // declared unable to fail, so the change goes straight to the inner subscriber and
                // Value is read without a success check.
                if (!RequiresHandleMapping)
                {
                    var arguments = dataSetSubscriptionChangeArguments;
                    // Both transform methods run whenever either flag is set, unlike
                    // TransformDataSetSubscriptionDescriptor, which checks each flag separately.
                    if (DoesTransformSubscribeDataSetFilter || DoesTransformDataSetMetaData)
                    {
                        arguments =
                            new EasyUADataSetSubscriptionChangeArguments(dataSetSubscriptionChangeArguments.Handle,
                                TransformSubscribeDataSetFilter(arguments.Filter).Value,
                                TransformDataSetMetaData(arguments.DataSetMetaData).Value);
                    }
                    InnerSubscriber.ChangeDataSetSubscription(arguments);
                    return;
                }
                // With handle mapping the handle may belong to a failed subscription that exists
                // only in FailedDataSetSubscriptionDictionary, so the change is routed through
                // DelegatedChangeDataSetSubscription.
                DelegatedChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
                return;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{CCE77F7D}");
        }

        public override EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
        {
            if (!RequiresBackEnd)
            {
                var result = SubscriptionTargetSubscriber.GetSubscribeDataSetArguments(dataSetHandle);
                // A delegated subscription's stored arguments are the clone sent inward;
                // UndelegateSubscribeDataSetArguments returns the caller's copy from its record
                // instead, and leaves other arguments as they are.
                return DoesDelegateSubscribeDataSetArguments ? UndelegateSubscribeDataSetArguments(result) : result;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{10365498}");
        }

        public override EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
        {
            if (!RequiresBackEnd)
            {
                var result = SubscriptionTargetSubscriber.GetSubscribeDataSetArgumentsDictionary();
                // Unordered AsParallel is enough because results are keyed by handle; each value
                // is undelegated independently.
                return DoesDelegateSubscribeDataSetArguments
                    ? new EasyUASubscribeDataSetArgumentsDictionary(result.AsParallel().Select(pair =>
                        new KeyValuePair<int, EasyUASubscribeDataSetArguments>(pair.Key,
                            UndelegateSubscribeDataSetArguments(pair.Value))))
                    : result;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{D3CEE117}");
        }

        public override bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
        {
            if (!RequiresBackEnd)
            {
                // With handle mapping, failed handles are known as well; ObtainNewHandle relies on
                // this so it never reissues one.
                return SubscriptionTargetSubscriber.IsKnownDataSetSubscriptionHandle(dataSetHandle)
                    || (RequiresHandleMapping && FailedDataSetSubscriptionDictionary.ContainsKey(dataSetHandle));
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{C878D4A2}");
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            var result = base.PullMultipleDataSetMessages(maximumCount, millisecondsTimeout);
            // A null result from the base is passed on without undelegation.
            if (result == null)
                return null;
            if (DoesUndelegateDataSetMessageEventArgs)
            {
                // The parallel query is ordered, so ToArray keeps the count and the order of the
                // source array even though the mapping runs in parallel.
                result = result.AsParallel().AsOrdered().Select(UndelegateDataSetMessageEventArgs).ToArray();
            }
            return result;
        }

        public override int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // Non-delegation scenario
            if (!DoesDelegateSubscribeDataSetArguments)
            {
                // Intentionally undelegated
                return base.SubscribeDataSet(subscribeDataSetArguments);
            }

            if (!RequiresBackEnd)
            {
                if (!RequiresHandleMapping)
                {
                    // Here the inner subscriber assigns the handle; Value is read unchecked
                    // because on this path transformation is either off or declared unable to
                    // fail.
                    return InnerSubscriber.SubscribeDataSet(
                        DelegateSubscribeDataSetArguments(subscribeDataSetArguments).Value);
                }
                // With handle mapping this class picks the handle first, so it can be returned
                // even when transformation fails and the subscription is only recorded as failed.
                var newHandle = ObtainNewHandle();
                DelegatedSubscribeDataSetWithHandleMapping(newHandle, subscribeDataSetArguments);
                return newHandle;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{993F0012}");
        }

        public override void UnsubscribeAllDataSets()
        {
            if (!RequiresBackEnd)
            {
                SubscriptionTargetSubscriber.UnsubscribeAllDataSets();
                // Failed subscriptions never reached the subscriber, so they have to be dropped
                // separately.
                if (RequiresHandleMapping)
                    FailedDataSetSubscriptionDictionary.Clear();
                return;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{5D967F17}");
        }

        public override void UnsubscribeDataSet(int dataSetHandle)
        {
            if (!RequiresBackEnd)
            {
                // Without handle mapping there are no failed entries, so the inner subscriber
                // handles the call alone.
                if (!RequiresHandleMapping)
                {
                    InnerSubscriber.UnsubscribeDataSet(dataSetHandle);
                    return;
                }
                DelegatedUnsubscribeDataSetWithHandleMapping(dataSetHandle);
                return;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{9C6F2ED3}");
        }

        #endregion

        #region Event Handlers

        protected sealed override void InnerSubscriberOnDataSetMessage(object sender,
            EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            // Read before undelegation: for a delegated subscription this is the Callback that
            // DelegateSubscribeDataSetArguments set to null, while the restored arguments carry
            // the caller's callback.
            var innerCallback = dataSetMessageEventArgs.Arguments.Callback;
            // Messages of subscriptions not delegated by this instance come back unchanged, so
            // innerCallback and callback are then the same object and the extra invocation below
            // is skipped.
            if (DoesUndelegateDataSetMessageEventArgs)
            {
                dataSetMessageEventArgs = UndelegateDataSetMessageEventArgs(dataSetMessageEventArgs);
            }
            base.InnerSubscriberOnDataSetMessage(sender, dataSetMessageEventArgs);

            // The callback is read from the undelegated arguments; it is invoked here only when
            // the copy held by the inner subscriber had its callback cleared, so it runs once.
            var callback = dataSetMessageEventArgs.Arguments.Callback;
            if (callback != null && innerCallback == null)
            {
                InvokeDataSetMessageEventHandler(callback, dataSetMessageEventArgs);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Hook for derived classes; the default returns the args unchanged. It runs only when
        /// DoesTransformBackDataSetMessageEventArgsExceptArguments is true, after the original
        /// arguments are restored, and on failure reports from FailedChangeDataSetSubscription.
        /// </summary>
        [NotNull]
        protected virtual EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments(
            [NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            return dataSetMessageEventArgs;
        }

        /// <summary>
        /// Default succeeds with the input, which may be null.
        /// </summary>
        [NotNull]
        protected virtual ValueResult<UADataSetMetaData> TransformDataSetMetaData([CanBeNull] UADataSetMetaData
            dataSetMetaData)
        {
            return ValueResult.Success(dataSetMetaData);
        }

        /// <summary>
        /// Each enabled part is transformed in turn; the first failure is converted to the
        /// descriptor result type and returned, so the metadata step does not run after a failed
        /// filter step.
        /// </summary>
        [NotNull]
        protected virtual ValueResult<UADataSetSubscriptionDescriptor> TransformDataSetSubscriptionDescriptor(
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            UASubscribeDataSetFilter filter;
            UADataSetMetaData dataSetMetaData;

            // Filter
            if (DoesTransformSubscribeDataSetFilter)
            {
                var filterResult = TransformSubscribeDataSetFilter(dataSetSubscriptionDescriptor.Filter);
                if (!filterResult.Succeeded)
                    return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(filterResult);
                filter = filterResult.Value;
            }
            else
            {
                filter = dataSetSubscriptionDescriptor.Filter;
            }

            // DataSetMetaData
            if (DoesTransformDataSetMetaData)
            {
                var dataSetMetaDataResult = TransformDataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData);
                if (!dataSetMetaDataResult.Succeeded)
                    return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(dataSetMetaDataResult);
                dataSetMetaData = dataSetMetaDataResult.Value;
            }
            else
            {
                dataSetMetaData = dataSetSubscriptionDescriptor.DataSetMetaData;
            }

            // If neither part produced a new object, the original descriptor is returned without
            // copying; a transform that returns its input therefore causes no clone.
            if (ReferenceEquals(filter, dataSetSubscriptionDescriptor.Filter) &&
                ReferenceEquals(dataSetMetaData, dataSetSubscriptionDescriptor.DataSetMetaData))
            {
                return ValueResult.Success(dataSetSubscriptionDescriptor);
            }

            // Shallow copy so the caller's descriptor is not mutated; members other than Filter
            // and DataSetMetaData stay shared with the original.
            dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor.MemberwiseClone();
            dataSetSubscriptionDescriptor.Filter = filter;
            dataSetSubscriptionDescriptor.DataSetMetaData = dataSetMetaData;
            return ValueResult.Success(dataSetSubscriptionDescriptor);
        }

        [NotNull]
        protected virtual ValueResult<EasyUASubscribeDataSetArguments> TransformSubscribeDataSetArguments(
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            var dataSetSubscriptionDescriptor = subscribeDataSetArguments.DataSetSubscriptionDescriptor;
            // The descriptor is transformed only when enabled and when
            // WillTransformDataSetSubscriptionDescriptor says this particular descriptor needs it;
            // a failure is passed on as a failure of the arguments type.
            if (DoesTransformDataSetSubscriptionDescriptor &&
                WillTransformDataSetSubscriptionDescriptor(dataSetSubscriptionDescriptor))
            {
                var descriptorResult = TransformDataSetSubscriptionDescriptor(dataSetSubscriptionDescriptor);
                if (!descriptorResult.Succeeded)
                    return ValueResult.FromFailed<EasyUASubscribeDataSetArguments>(descriptorResult);
                dataSetSubscriptionDescriptor = descriptorResult.Value;
            }

            // The arguments are always shallow-copied, even when the descriptor is unchanged, so
            // the assignment below never touches the caller's object.
            subscribeDataSetArguments = (EasyUASubscribeDataSetArguments) subscribeDataSetArguments.MemberwiseClone();
            subscribeDataSetArguments.DataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor;
            return ValueResult.Success(subscribeDataSetArguments);
        }

        /// <summary>
        /// Default succeeds with the input filter.
        /// </summary>
        [NotNull]
        protected virtual ValueResult<UASubscribeDataSetFilter> TransformSubscribeDataSetFilter(
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
        {
            return ValueResult.Success(subscribeDataSetFilter);
        }

        /// <summary>
        /// Default false: with DoesTransformDataSetMetaData on, no metadata counts as needing
        /// transformation until a derived class overrides this.
        /// </summary>
        protected virtual bool WillTransformDataSetMetaData([CanBeNull] UADataSetMetaData dataSetMetaData)
        {
            return false;
        }

        /// <summary>
        /// Does not consult the Does flags; TransformSubscribeDataSetArguments and
        /// WillDelegateSubscribeDataSetArguments check those before calling it.
        /// </summary>
        protected virtual bool WillTransformDataSetSubscriptionDescriptor(
            [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            return
                WillTransformDataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData) ||
                WillTransformSubscribeDataSetFilter(dataSetSubscriptionDescriptor.Filter);
        }

        protected bool WillTransformSubscribeDataSetArguments(
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            return WillTransformDataSetSubscriptionDescriptor(subscribeDataSetArguments.DataSetSubscriptionDescriptor);
        }


        /// <summary>
        /// Default false: with DoesTransformSubscribeDataSetFilter on, no filter counts as needing
        /// transformation until a derived class overrides this.
        /// </summary>
        protected virtual bool WillTransformSubscribeDataSetFilter([NotNull] UASubscribeDataSetFilter
            subscribeDataSetFilter)
        {
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only reached with handle mapping. When neither the filter nor the metadata of the change
        /// would be transformed, a handle recorded as failed is updated and reported again, and any
        /// other handle is changed through the mapping layer.
        /// </summary>
        private void DelegatedChangeDataSetSubscription(
            [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            if (!WillDelegateDataSetSubscriptionChangeArguments(dataSetSubscriptionChangeArguments))
            {
                // A non-null exception means the handle is in FailedDataSetSubscriptionDictionary
                // and has no subscription in the mapping layer.
                var exception = FindFailedItemSubscriptionException(dataSetSubscriptionChangeArguments.Handle);
                if (exception != null)
                {
                    FailedChangeDataSetSubscription(dataSetSubscriptionChangeArguments.Handle,
                        dataSetSubscriptionChangeArguments.Filter, dataSetSubscriptionChangeArguments.DataSetMetaData,
                        exception);
                }
                else
                {
                    InnerChangeDataSetSubscription(HandleMappingSubscriber, dataSetSubscriptionChangeArguments);
                }
                return;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{58631293}");
        }

        private void DelegatedSubscribeDataSetWithHandleMapping(int handle,
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // Subscriptions that need no delegation go to the mapping layer with the caller's
            // arguments as they are, so no delegation record is attached and their messages pass
            // through undelegation untouched.
            if (WillDelegateSubscribeDataSetArguments(subscribeDataSetArguments))
            {
                var delegatedArgumentsResult = DelegateSubscribeDataSetArguments(subscribeDataSetArguments);
                // A failed transformation records the handle as failed instead of subscribing; the
                // handle stays valid for the caller.
                if (!delegatedArgumentsResult.Succeeded)
                {
                    FailedSubscribeDataSet(handle, subscribeDataSetArguments, delegatedArgumentsResult.Exception);
                    return;
                }
                subscribeDataSetArguments = delegatedArgumentsResult.Value;
            }
            // The mapping layer receives the handle already returned to the caller by
            // SubscribeDataSet.
            HandleMappingSubscriber.MappedSubscribeDataSet(handle, subscribeDataSetArguments);
        }

        /// <summary>
        /// Remove both tests for and drops a failed entry; only handles not recorded as failed
        /// reach the mapping layer.
        /// </summary>
        private void DelegatedUnsubscribeDataSetWithHandleMapping(int handleToUnsubscribe)
        {
            // Failed item?
            if (!FailedDataSetSubscriptionDictionary.Remove(handleToUnsubscribe))
            {
                // No: proceed normally
                HandleMappingSubscriber.UnsubscribeDataSet(handleToUnsubscribe);
            }
        }

        [NotNull]
        private ValueResult<EasyUASubscribeDataSetArguments> DelegateSubscribeDataSetArguments(
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            // Kept so the record stores the caller's arguments rather than the transformed ones.
            var originalSubscribeDataSetArguments = subscribeDataSetArguments;
            // A transformation failure is returned as is, before any record is built.
            if (DoesTransformSubscribeDataSetArguments)
            {
                var transformedArgumentsResult = TransformSubscribeDataSetArguments(subscribeDataSetArguments);
                if (!transformedArgumentsResult.Succeeded)
                    return transformedArgumentsResult;
                subscribeDataSetArguments = transformedArgumentsResult.Value;
            }

            // The stored record holds a copy of the arguments the caller passed (not transformed),
            // and the clone sent inward has its State replaced by the
            // record and its Callback cleared so the callback runs only once, in
            // InnerSubscriberOnDataSetMessage.
            var arguments = (EasyUASubscribeDataSetArguments) subscribeDataSetArguments.MemberwiseClone();
            arguments.State =
                new ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>(
                    new EasyUASubscribeDataSetArguments(originalSubscribeDataSetArguments), this);
            arguments.Callback = null;
            return ValueResult.Success(arguments);
        }

        /// <summary>
        /// The indexer expects the handle to be present; DelegatedChangeDataSetSubscription calls
        /// this only after FindFailedItemSubscriptionException found an entry. Copies of the new
        /// filter and metadata are written into the recorded arguments, the subscription stays
        /// failed with its earlier exception, and the failure is reported again.
        /// </summary>
        private void FailedChangeDataSetSubscription(int handle,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [CanBeNull] UADataSetMetaData dataSetMetaData, [NotNull] Exception exception)
        {
            var subscribeDataSetArguments = FailedDataSetSubscriptionDictionary[handle].Arguments;
            subscribeDataSetArguments.DataSetSubscriptionDescriptor.Filter =
                new UASubscribeDataSetFilter(subscribeDataSetFilter);
            subscribeDataSetArguments.DataSetSubscriptionDescriptor.DataSetMetaData = dataSetMetaData == null
                ? null
                : new UADataSetMetaData(dataSetMetaData);
            // Writing the tuple back replaces the entry; the exception passed in is the one
            // already stored for this handle.
            FailedDataSetSubscriptionDictionary[handle] = (subscribeDataSetArguments, exception);
            var dataSetMessageEventArgs =
                new EasyUADataSetMessageEventArgs(subscribeDataSetArguments)
                {
                    Exception = exception
                };
            if (DoesTransformBackDataSetMessageEventArgsExceptArguments)
            {
                dataSetMessageEventArgs =
                    TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
            }
            InvokeDataSetMessageEventAndCallback(dataSetMessageEventArgs);
        }

        private void FailedSubscribeDataSet(int handle,
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments, [NotNull] Exception exception)
        {
            // A copy is stored so later edits to the caller's arguments do not alter the record,
            // and the failure is reported at once through the event and the arguments' callback.
            var arguments = new EasyUASubscribeDataSetArguments(subscribeDataSetArguments);
            FailedDataSetSubscriptionDictionary.AddNew(handle, (arguments, exception));
            var dataSetMessageEventArgs = new EasyUADataSetMessageEventArgs(arguments) {Exception = exception};
            InvokeDataSetMessageEventAndCallback(dataSetMessageEventArgs);
        }

        /// <summary>
        /// Returns null for a handle not recorded as failed.
        /// </summary>
        [CanBeNull]
        private Exception FindFailedItemSubscriptionException(int handle)
        {
            if (!FailedDataSetSubscriptionDictionary.TryGetValue(handle, out var tuple))
                return null;
            return tuple.Exception;
        }

        /// <summary>
        /// The inner subscriber still holds the transformed clone, so after the change this fetches
        /// it, undelegates to the caller's copy held in its record, and writes copies of the new
        /// filter and metadata into that copy. For a subscription without a record of this
        /// instance, the arguments returned by the subscriber are edited instead.
        /// </summary>
        private void InnerChangeDataSetSubscription([NotNull] IEasyUASubscriber subscriber,
            [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            subscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);

            // If we transformed this earlier, we need to transform this back now, so GetSubscribeDataSetArguments results
            // remain consistent.
            if (DoesDelegateSubscribeDataSetArguments)
            {
                var subscribeDataSetArguments = (UASubscribeDataSetArguments) UndelegateSubscribeDataSetArguments(
                    subscriber.GetSubscribeDataSetArguments(dataSetSubscriptionChangeArguments.Handle));
                subscribeDataSetArguments.DataSetSubscriptionDescriptor.Filter =
                    new UASubscribeDataSetFilter(dataSetSubscriptionChangeArguments.Filter);
                subscribeDataSetArguments.DataSetSubscriptionDescriptor.DataSetMetaData =
                    dataSetSubscriptionChangeArguments.DataSetMetaData == null
                        ? null
                        : new UADataSetMetaData(dataSetSubscriptionChangeArguments.DataSetMetaData);
            }
        }
        private int ObtainNewHandle()
        {
            // Takes the next cookie value that no known subscription, live or failed, already
            // uses.
            return CookieManager.NextCookieValueThat(h => !IsKnownDataSetSubscriptionHandle(h));
        }

        [NotNull]
        private EasyUADataSetMessageEventArgs UndelegateDataSetMessageEventArgs(
            [NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            var delegationRecord = dataSetMessageEventArgs.Arguments
                .State as ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>;
            // A record created by a different DelegatingEasyUASubscriber is left for that
            // instance, so each instance restores only its own arguments.
            if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
            {
                return dataSetMessageEventArgs;
            }
            // The event args are shallow-copied before Arguments is replaced, so the instance
            // passed in is not modified.
            dataSetMessageEventArgs = (EasyUADataSetMessageEventArgs) dataSetMessageEventArgs.MemberwiseClone();
            dataSetMessageEventArgs.Arguments = delegationRecord.Arguments;
            if (DoesTransformBackDataSetMessageEventArgsExceptArguments)
            {
                dataSetMessageEventArgs = TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
            }
            return dataSetMessageEventArgs;
        }

        /// <summary>
        /// Returns the caller's copy stored in the record owned by this instance, or the input when
        /// there is none.
        /// </summary>
        [NotNull]
        private EasyUASubscribeDataSetArguments UndelegateSubscribeDataSetArguments(
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            var delegationRecord = subscribeDataSetArguments.State as
                ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>;
            if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
            {
                return subscribeDataSetArguments;
            }
            return delegationRecord.Arguments;
        }

        /// <summary>
        /// Per part, both the Does flag and the Will test must hold; e.g. filter flag on with
        /// WillTransformSubscribeDataSetFilter returning false and metadata flag off gives false,
        /// so the change proceeds without transformation.
        /// </summary>
        private bool WillDelegateDataSetSubscriptionChangeArguments(
            [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            return
                DoesTransformSubscribeDataSetFilter && WillTransformSubscribeDataSetFilter(
                    dataSetSubscriptionChangeArguments.Filter) ||
                DoesTransformDataSetMetaData && WillTransformDataSetMetaData(dataSetSubscriptionChangeArguments
                    .DataSetMetaData);
        }

        /// <summary>
        /// Intercepting alone delegates every subscription; otherwise only arguments whose
        /// descriptor will actually be transformed are delegated.
        /// </summary>
        private bool WillDelegateSubscribeDataSetArguments(
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
        {
            return
                DoesInterceptDataSetMessage ||
                DoesTransformSubscribeDataSetArguments && WillTransformSubscribeDataSetArguments(
                    subscribeDataSetArguments);
        }

        #endregion
    }
}
