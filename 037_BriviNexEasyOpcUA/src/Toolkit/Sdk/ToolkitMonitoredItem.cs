/*
 * Extends the SDK monitored item shim so that the server's create, modify and delete results are
 * first vetted by the linked client monitored item. If that check returns an exception, the item's
 * status is set from that error, AttributesModified is cleared and the base handling is skipped.
 * Otherwise, good create and modify results record the revised sampling interval, queue size and
 * filter result before the base runs. Without a linked client item, every result passes straight
 * to the base.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    internal class ToolkitMonitoredItem : MonitoredItemShim
    {
        public ToolkitMonitoredItem()
        {
        }

        public ToolkitMonitoredItem([CanBeNull] MonitoredItem template)
            : base(template)
        {
        }

        public ToolkitMonitoredItem([CanBeNull] MonitoredItem template, bool copyEventHandlers)
            : base(template, copyEventHandlers)
        {
        }

        /// <summary>
        /// Back-link to the engine-level item, assignable only from inside the assembly. While it
        /// is null, none of the result overrides check or record anything.
        /// </summary>
        [CanBeNull]
        public UAClientMonitoredItemBase ClientMonitoredItem
        {
            get;
            internal set;
        }

        /// <summary>
        /// Holds 0 until a good create or modify result arrives. After that it is at least 1,
        /// because a revised size of 0 is stored as 1.
        /// </summary>
        public uint CurrentQueueSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Sampling interval as revised by the server in the latest good create or modify result,
        /// not the interval the client requested.
        /// </summary>
        public double CurrentSamplingInterval
        {
            get;
            private set;
        }

        /// <summary>
        /// Filter result from the latest good create or modify result. It may be null when the
        /// server returns none.
        /// </summary>
        [CanBeNull]
        public ExtensionObject FilterResult
        {
            get;
            private set;
        }

        public override void SetCreateResult([NotNull] MonitoredItemCreateRequest request, [NotNull] MonitoredItemCreateResult result,
            int index, [CanBeNull, ElementsCanBeNull] DiagnosticInfoCollection diagnosticInfos, [NotNull] ResponseHeader responseHeader)
        {
            if (ClientMonitoredItem != null)
            {
                // A non-null exception means the client item rejects the result. The status then
                // carries a service result built from that exception, and the early return keeps
                // the base create handling from running.
                Exception error = ClientMonitoredItem.CheckSdkMonitoredItemCreateResult(result, request);
                if (error != null)
                {
                    Status.InternalSetCreateResult(request, result, ServiceResultUtilities.CreateFrom(error));
                    AttributesModified = false;
                    return;
                }
                // Bad results leave the earlier interval, queue size and filter untouched; for
                // example, an item that never succeeded keeps a queue size of 0.
                if (StatusCode.IsGood(result.StatusCode))
                {
                    CurrentSamplingInterval = result.RevisedSamplingInterval;
                    // We have been observing 0 when the client requests a queue size of 0 - let's map it to 1.
                    CurrentQueueSize = result.RevisedQueueSize == 0 ? 1 : result.RevisedQueueSize;
                    SetFilterResult(result.FilterResult);
                }
            }

            base.SetCreateResult(request, result, index, diagnosticInfos, responseHeader);
        }

        public override void SetDeleteResult(uint id, StatusCode result, int index,
            [CanBeNull, ElementsCanBeNull] DiagnosticInfoCollection diagnosticInfos, [CanBeNull] ResponseHeader responseHeader)
        {
            if (ClientMonitoredItem != null)
            {
                // A bad delete status is reported to the client item before the check runs, so the
                // report happens whether or not the following check yields an exception.
                if (!StatusCode.IsGood(result))
                    ClientMonitoredItem.OnDeleteError(id, result);

                Exception error = ClientMonitoredItem.CheckSdkMonitoredItemDeleteResult(result);
                if (error != null)
                {
                    Status.InternalSetDeleteResult(ServiceResultUtilities.CreateFrom(error));
                    AttributesModified = false;
                    return;
                }
            }
            base.SetDeleteResult(id, result, index, diagnosticInfos, responseHeader);
        }

        public override void SetModifyResult([NotNull] MonitoredItemModifyRequest request, [NotNull] MonitoredItemModifyResult result,
            int index, [CanBeNull, ElementsCanBeNull] DiagnosticInfoCollection diagnosticInfos, [NotNull] ResponseHeader responseHeader)
        {
            if (ClientMonitoredItem != null)
            {
                // Uses the same gate as creation. A rejected modify keeps the previous interval,
                // queue size and filter, and skips the base.
                Exception error = ClientMonitoredItem.CheckSdkMonitoredItemModifyResult(result, request);
                if (error != null)
                {
                    Status.InternalSetModifyResult(request, result, ServiceResultUtilities.CreateFrom(error));
                    AttributesModified = false;
                    return;
                }
                if (StatusCode.IsGood(result.StatusCode))
                {
                    CurrentSamplingInterval = result.RevisedSamplingInterval;
                    // We have been observing 0 when the client requests a queue size of 0 - let's map it to 1.
                    CurrentQueueSize = result.RevisedQueueSize == 0 ? 1 : result.RevisedQueueSize;
                    SetFilterResult(result.FilterResult);
                }
            }
            base.SetModifyResult(request, result, index, diagnosticInfos, responseHeader);
        }

        /// <summary>
        /// Only place where FilterResult is assigned; both the create and modify paths go through
        /// it.
        /// </summary>
        private void SetFilterResult([CanBeNull] ExtensionObject filterResult)
        {
            FilterResult = filterResult;
        }
    }
}
