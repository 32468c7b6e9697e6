using System;
using System.Linq;
using System.Runtime.InteropServices;

using Opc.Ua;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions for <see cref="WriterGroupDataType"/>.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public static class WriterGroupDataTypeExtension
    {
        // Specification UA Part 14 version 1.04, page 258

        private const uint JsonDynamicNetworkMessageContentMask = 31;
        /// <summary>
        /// The mask values come from the specification table cited above; detection below compares
        /// for exact equality, so one changed bit makes a group no longer match its layout.
        /// </summary>
        private const uint JsonFixedNetworkMessageContentMask = 11;
        private const uint JsonFlexibleNetworkMessageContentMask = 41;
        private const uint UadpDynamicNetworkMessageContentMask = 65;
        private const uint UadpFixedNetworkMessageContentMask = 63;
        private const uint UadpFlexibleNetworkMessageContentMask = 577;

        /// <summary>
        /// Only the flexible UADP layout sets an ordering; the other layouts leave DataSetOrdering
        /// as it is.
        /// </summary>
        private const DataSetOrderingType UadpFlexibleDataSetOrdering = DataSetOrderingType.AscendingWriterIdSingle;

        /// <summary>
        /// Applies the JSON dynamic layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyJsonDynamicLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            // The cast below throws InvalidCastException when the message settings are not JSON,
            // so callers must pick the method that matches the encoding.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            var jsonWriterGroupMessageData = (JsonWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            jsonWriterGroupMessageData.NetworkMessageContentMask = JsonDynamicNetworkMessageContentMask;
            // DataSetOrdering is meaningless for JSON

            return writerGroupData;
        }

        /// <summary>
        /// Applies the JSON fixed layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyJsonFixedLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            var jsonWriterGroupMessageData = (JsonWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            jsonWriterGroupMessageData.NetworkMessageContentMask = JsonFixedNetworkMessageContentMask;
            // DataSetOrdering is meaningless for JSON

            return writerGroupData;
        }

        /// <summary>
        /// Applies the JSON flexible layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyJsonFlexibleLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            var jsonWriterGroupMessageData = (JsonWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            jsonWriterGroupMessageData.NetworkMessageContentMask = JsonFlexibleNetworkMessageContentMask;
            // DataSetOrdering is meaningless for JSON

            return writerGroupData;
        }

        /// <summary>
        /// Applies the UADP dynamic layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyUadpDynamicLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            // The cast throws InvalidCastException unless the message settings hold UADP group
            // data.
            var uadpWriterGroupMessageData = (UadpWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            uadpWriterGroupMessageData.NetworkMessageContentMask = UadpDynamicNetworkMessageContentMask;
            // DataSetOrdering is meaningless for dynamic-layout UADP
            return writerGroupData;
        }

        /// <summary>
        /// Applies the UADP fixed layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyUadpFixedLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            var uadpWriterGroupMessageData = (UadpWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            uadpWriterGroupMessageData.NetworkMessageContentMask = UadpFixedNetworkMessageContentMask;
            // DataSetOrdering is meaningless (and deprecated) for fixed-layout UADP

            return writerGroupData;
        }

        /// <summary>
        /// Applies the UADP flexible layout on the specified instance.
        /// </summary>
        [NotNull]
        public static WriterGroupDataType ApplyUadpFlexibleLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            var uadpWriterGroupMessageData = (UadpWriterGroupMessageDataType)writerGroupData.MessageSettings.Body;
            // Ordering is set before the mask, but both are plain assignments, so the order has no
            // effect on the result.
            uadpWriterGroupMessageData.DataSetOrdering = UadpFlexibleDataSetOrdering;
            uadpWriterGroupMessageData.NetworkMessageContentMask = UadpFlexibleNetworkMessageContentMask;
            return writerGroupData;
        }

        /// <summary>
        /// Returns a value indicating whether the specific instance has UADP dynamic layout.
        /// </summary>
        public static bool HasUadpDynamicLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            // Non-UADP or empty message settings give false rather than an exception, unlike the
            // Apply methods.
            if (writerGroupData.MessageSettings.Body is not UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
                return false;
            if (uadpWriterGroupMessageData.NetworkMessageContentMask != UadpDynamicNetworkMessageContentMask)
                return false;
            // Every data set writer must also have the dynamic layout; a group with no writers
            // passes this check.
            if (!writerGroupData.DataSetWriters.All(writerData => writerData.HasUadpDynamicLayout()))
                return false;
            return true;
        }

        /// <summary>
        /// Returns a value indicating whether the specific instance has UADP fixed layout.
        /// </summary>
        public static bool HasUadpFixedLayout([NotNull] this WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            // Non-UADP message settings give false here as well.
            if (writerGroupData.MessageSettings.Body is not UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
                return false;
            if (uadpWriterGroupMessageData.NetworkMessageContentMask != UadpFixedNetworkMessageContentMask)
                return false;
            // All writers must match the fixed layout; with no writers, the mask check alone
            // decides.
            if (!writerGroupData.DataSetWriters.All(writerData => writerData.HasUadpFixedLayout()))
                return false;
            return true;
        }

        /// <summary>
        /// Updates the HeaderLayoutUri property according to the current contents.
        /// </summary>
        /// <param name="writerGroupData"></param>
        /// <param name="force">Update even if HeaderLayoutUri property is already set.</param>
        public static void RefreshHeaderLayoutUri([NotNull] this WriterGroupDataType writerGroupData, bool force)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            // Without force, an existing value is kept; with force, it can be overwritten by null
            // when no layout is detected.
            if (force || String.IsNullOrEmpty(writerGroupData.HeaderLayoutUri))
                writerGroupData.HeaderLayoutUri = writerGroupData.DetectedHeaderLayoutUri();
        }

        /// <summary>
        /// Returns the message schema identifier detected in the specific instance.
        /// </summary>
        [CanBeNull]
        private static string DetectedHeaderLayoutUri([NotNull] this WriterGroupDataType writerGroupData)
        {
            // Specification UA Edition 1.04, page 259, table 145
            if (writerGroupData.HasUadpFixedLayout())
                return "http://opcfoundation.org/UA/PubSub-Layouts/UADP-Periodic-Fixed";
            // Fixed layout is tested first; the masks differ, so at most one test matches.
            if (writerGroupData.HasUadpDynamicLayout())
                return "http://opcfoundation.org/UA/PubSub-Layouts/UADP-Dynamic";
            // Flexible and JSON layouts have no URI here, so null is returned.
            return null;
        }
    }
}
