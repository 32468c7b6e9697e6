/*
 * Subclasses the OPC UA client Subscription to expose its monitored items and session publicly and
 * to supply its own item creation. ApplyChanges runs deletion, then modification, then creation.
 * CreateItems builds one create request per item not yet created, while locking the base type's
 * private cache. It sends all the requests in a single CreateMonitoredItems call and records each
 * result on its item. The private cache and change mask are reached by reflection on every access.
 * Creation requires the subscription itself to hold a nonzero Id.
 */
using System;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal class SubscriptionShim : Subscription
    {
        public SubscriptionShim()
        {
        }
        public SubscriptionShim([CanBeNull] Subscription template)
            : base(template, false)
        {
        }
        public SubscriptionShim([CanBeNull] Subscription template, bool copyEventHandlers)
            : base(template, copyEventHandlers)
        {
        }

        [NotNull]
        public System.Collections.Generic.IEnumerable<MonitoredItem> MonitoredItems
        {
            get
            {
                System.Collections.Generic.IEnumerable<MonitoredItem> result = base.MonitoredItems;
                return result;
            }
        }

        [NotNull]
        public Session Session
        {
            get
            {
                Session result = base.Session;
                return result;
            }
        }

        /// <summary>
        /// Bring the monitoredItem list in sync with the server by deleting monitoredItems
        /// that have been marks as deleted and creating monitoredItems that have been added.
        /// </summary>
        public void ApplyChanges()
        {
            // process the monitoredItems.
            DeleteItems();
            // DeleteItems and ModifyItems come from the base class, while the CreateItems call
            // that follows resolves to this class's own method and runs last.
            ModifyItems();
            CreateItems();
        }

        /// <summary>
        /// Creates the items on the server.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        public System.Collections.Generic.IList<MonitoredItem> CreateItems()
        {
            // Throws BadInvalidState while Id is still 0, that is, before the subscription exists
            // on the server.
            VerifySubscriptionState(true);

            // Runs before ResolvedNodeId is read into each request below.
            ResolveItemNodeIds();

            var requestItems = new MonitoredItemCreateRequestCollection();
            // Despite its name, this list holds every item that gets a request, in the same order
            // as requestItems. Index ii therefore pairs an item with its request and its result,
            // and the list is also the return value.
            var errors = new System.Collections.Generic.List<MonitoredItem>();

            // Locks the same object the base class keeps in its private cache field, so the
            // enumeration is serialized with any other code that locks that object.
            lock (Cache)
            {
                foreach (MonitoredItem monitoredItem in MonitoredItems)
                {
                    // ignore items that have been created.
                    if (monitoredItem.Status.Created)
                    {
                        // Because created items are skipped, calling this again with nothing new
                        // sends no request.
                        continue;
                    }

                    // create request.
                    var request = new MonitoredItemCreateRequest();
                    request.ItemToMonitor.NodeId = monitoredItem.ResolvedNodeId;
                    request.ItemToMonitor.AttributeId = monitoredItem.AttributeId;
                    request.ItemToMonitor.IndexRange = monitoredItem.IndexRange;
                    request.ItemToMonitor.DataEncoding = monitoredItem.Encoding;
                    request.MonitoringMode = monitoredItem.MonitoringMode;
                    request.RequestedParameters.ClientHandle = monitoredItem.ClientHandle;
                    request.RequestedParameters.SamplingInterval = monitoredItem.SamplingInterval;
                    request.RequestedParameters.QueueSize = monitoredItem.QueueSize;
                    request.RequestedParameters.DiscardOldest = monitoredItem.DiscardOldest;

                    if (monitoredItem.Filter != null)
                    {
                        // The filter travels inside an ExtensionObject, which is the type the
                        // request's Filter field holds.
                        request.RequestedParameters.Filter = new ExtensionObject(monitoredItem.Filter);
                    }

                    // queue request.
                    requestItems.Add(request);
                    errors.Add(monitoredItem);
                }
            }

            // nothing to do.
            if (0 == requestItems.Count)
            {
                // With nothing pending, an empty list is returned without calling the server,
                // touching the change mask or calling ChangesCompleted.
                return errors;
            }

            // call server.
            ResponseHeader responseHeader = Session.CreateMonitoredItems(
                null,
                Id,
                TimestampsToReturn,
                requestItems,
                out MonitoredItemCreateResultCollection results,
                out DiagnosticInfoCollection diagnosticInfos);

            // validate response.
            ClientBaseShim.ValidateResponse(results, errors, true, false);
            ClientBaseShim.ValidateDiagnosticInfos(diagnosticInfos, errors);

            // update monitored items.
            for (int ii = 0; ii < requestItems.Count; ii++)
            {
                MonitoredItem monitoredItem = errors[ii];
                MonitoredItemCreateRequest request = requestItems[ii];

                // processing missing server response (part 4, 5.10.4) 
                if (ii < results.Count)
                {
                    // Example: with 3 requests and 2 results, items 0 and 1 take their server
                    // results here, and item 2 falls through to the BadUnknownResponse handling
                    // below.
                    monitoredItem.SetCreateResult(
                        request,
                        results[ii],
                        ii,
                        diagnosticInfos,
                        responseHeader);
                    continue;
                }
                // pretend the item was created but with a bad status
                var result = new MonitoredItemCreateResult(StatusCodes.BadUnknownResponse);
                var error = new ServiceResult(
                    StatusCodes.BadUnknownResponse,
                    new LocalizedText(string.Format(CultureInfo.CurrentCulture, "The server returned less results ({0}) than expected ({1}) when creating monitored items.", results.Count, errors.Count))
                );
                var status = monitoredItem.Status;
                status.InternalSetCreateResult(request, result, error);
                // Clears the attributes-modified flag on the item that received no server result.
                monitoredItem.SetInternalAttributesModified(false);
            }

            // The |= reads the mask through the reflection getter and writes it back through the
            // setter, adding the ItemsCreated bit and keeping the bits already set.
            ChangeMask |= SubscriptionChangeMask.ItemsCreated;

            // apply any changes.
            ChangesCompleted();

            // return any errors.
            return errors;
        }

        /// <summary>
        /// The local cache.
        /// </summary>
        [NotNull]
        private object Cache
        {
            get
            {
                // Unlike the static cache in MonitoredItemShim, this FieldInfo is looked up again
                // on every access.
                FieldInfo fieldInfo = typeof(Subscription).GetField("m_cache", BindingFlags.Instance | BindingFlags.NonPublic);
                object result = fieldInfo.GetValue(this);
                return result;
            }
        }

        /// <summary>
        /// The change flags.
        /// </summary>
        private SubscriptionChangeMask ChangeMask
        {
            get
            {
                // The field's value comes back boxed and is unboxed into the enum type here.
                FieldInfo fieldInfo = typeof(Subscription).GetField("m_changeMask", BindingFlags.Instance | BindingFlags.NonPublic);
                object result = fieldInfo.GetValue(this);
                return (SubscriptionChangeMask)result;
            }

            set
            {
                FieldInfo fieldInfo = typeof(Subscription).GetField("m_changeMask", BindingFlags.Instance | BindingFlags.NonPublic);
                fieldInfo.SetValue(this, value);
            }
        }

        /// <summary>
        /// Validates that the subscription has been created (or not).
        /// </summary>
        private void VerifySubscriptionState(bool created)
        {
            // An Id of 0 means the subscription is not created: created=true demands a nonzero Id,
            // created=false demands 0, and either mismatch throws BadInvalidState.
            if (created && (Id == 0))
            {
                throw new ServiceResultException(StatusCodes.BadInvalidState, "Subscription has not been created.");
            }

            if (!created && Id != 0)
            {
                throw new ServiceResultException(StatusCodes.BadInvalidState, "Subscription has already been created.");
            }
        }
    }
}
