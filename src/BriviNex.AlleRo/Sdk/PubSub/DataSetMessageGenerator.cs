using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Base type for generation of PubSub (Publisher Subscriber) UA data set messages.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public abstract class DataSetMessageGenerator : MessageGenerator
    {
        private readonly IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks;

        /// <summary>
        /// Creates and initializes the instance.
        /// </summary>
        /// <param name="dataSetMessageGeneratorCallbacks"></param>
        protected DataSetMessageGenerator([NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks)
        {
            // The constructor rejects a null callbacks object, which lets IsData and IsEvent call
            // into it without null checks.
            Always.RequiresNotNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks));
            this.dataSetMessageGeneratorCallbacks = dataSetMessageGeneratorCallbacks;
        }

        /// <summary>
        /// Gets the value of <see cref ="DataSetMessageGeneratorCallbacks" />.
        /// </summary>
        /// <value>
        /// The value of <see cref ="DataSetMessageGeneratorCallbacks" />.
        /// </value>
        [NotNull]
        public IDataSetMessageGeneratorCallbacks DataSetMessageGeneratorCallbacks
        {
            [Pure]
            get => this.dataSetMessageGeneratorCallbacks;
        }

        /// <summary>
        /// Gets a value indicating whether this is a data frame.
        /// </summary>
        /// <value>A value indicating whether this is a data frame.</value>
        public bool IsData => this.DataSetMessageGeneratorCallbacks.KeyFrameCount != 0;

        /// <summary>
        /// Gets a value indicating whether this is an event frame.
        /// </summary>
        /// <value>A value indicating whether this is an event frame.</value>
        public bool IsEvent => this.DataSetMessageGeneratorCallbacks.KeyFrameCount == 0;

        /// <summary>
        /// Gets a delta between two sets of fields.
        /// </summary>
        /// <param name="dataFields">The current data fields.</param>
        /// <param name="lastDataFields">The data fields last time.</param>
        /// <returns>A dictionary of changed fields.</returns>
        /// <remarks>
        /// <para>
        /// Even for RAW frames, this method needs to return delta, because we want to omit fields that have not changed
        /// since the last message (for some reason, e.g. thresholded DataChanges). Consequently, even when the
        /// receiver supports RAW frames, omission needs to be signalled using "Variant" form, i.e. with the
        /// PublishedVariable wrapped in a DataValue. If we did not, the receiver would not know whether we omitted it
        /// or whether the server returned intentionally an empty value.
        /// </para>
        /// <para>
        /// The only issue is when periodically sending key frames in RAW mode. However, this is not critical, as
        /// the division to key frame and delta frame is mostly an internal optimization on the communication level
        /// and should not matter for application-level logic.
        /// </para>
        /// </remarks>
        [ElementsNotNull]
        [NotNull]
        protected static Dictionary<int, DataValue> GetDelta([NotNull] [ItemNotNull] DataValue[] dataFields,
            [NotNull] [ItemNotNull] DataValue[] lastDataFields)
        {
            Always.RequiresAllNotNull(dataFields, nameof(dataFields));
            Always.RequiresAllNotNull(lastDataFields, nameof(lastDataFields));

            var result = new Dictionary<int, DataValue>();
            // The ushort index limits the delta to 65536 fields. A longer array would make the
            // index wrap at 65535 and never terminate, although the shown code does not check
            // this.
            for (ushort index = 0; index < dataFields.Length; ++index)
            {
                // Any field past the end of the previous array counts as changed, so a longer
                // current array always reports its extra fields. Fields that were only in the
                // previous array are ignored.
                if (index >= lastDataFields.Length ||
                    FieldValuesDiffer(dataFields[index], lastDataFields[index]))
                {
                    // Keys are positions in dataFields, so the receiver can tell which fields were
                    // omitted.
                    result.AddNew((int) index, dataFields[index]);
                }
            }
            return result;
        }

        private static bool FieldValuesDiffer([NotNull] DataValue first, [NotNull] DataValue second)
        {
            // A change in status alone counts as a difference even if the value is the same.
            // Timestamps are not compared, so a field whose only change is its timestamp is left
            // out of the delta.
            return first.StatusCode != second.StatusCode || !Utils.IsEqual(first.Value, second.Value);
        }
    }
}
