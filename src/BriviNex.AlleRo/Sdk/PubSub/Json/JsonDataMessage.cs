/*
 * Holds a JSON data network message: the common UA message fields plus a list that pairs each
 * dataset message with its field data. A static constructor registers an expandable type converter
 * for the pair type, so component-model tools such as property grids can show each pair as
 * expandable. ToString adds the pair count when the list exists.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Represents a parsed <c>JSON</c> <c>DataMessage</c>.
    /// </summary>
    [CLSCompliant(false),
        ComVisible(false)]
    public class JsonDataMessage : JsonUAMessage
    {
        /// <summary>
        /// Runs once, before the type is first used. TypeDescriptor.AddAttributes applies
        /// process-wide to the ValueTuple type, so any other code that inspects this tuple type
        /// through TypeDescriptor also sees the converter.
        /// </summary>
        static JsonDataMessage()
        {
            TypeDescriptor.
            AddAttributes
            (
                typeof((JsonDataSetMessage, DataSetFieldsData)),
                new Attribute[] { new TypeConverterAttribute(typeof(ExpandableStructConverter)) }
            );
        }

        /// <summary>
        /// Origin must be non-null, while publisherId may be null. The list reference is stored as
        /// given, so later changes to that list show through the property.
        /// </summary>
        public JsonDataMessage(long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated, [NotNull] object origin, [CanBeNull] object publisherId, [CanBeNull] string writerGroupName,
            Guid dataSetClassId, [CanBeNull] byte[] payload, [CanBeNull] string messageId, [CanBeNull] string messageType,
            [CanBeNull] List<(JsonDataSetMessage, DataSetFieldsData)> dataSetMessageAndDataList, bool retain, bool compressed)
            : base(
                tickReceivedOrGenerated: tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated: dateTimeOffsetReceivedOrGenerated, origin: Always.PassThroughNonNull(origin, "origin"),
                publisherId: publisherId, writerGroupName: writerGroupName, dataSetClassId: dataSetClassId,
                payload: payload, messageId: messageId, messageType: messageType, retain: retain, compressed: compressed)
        {
            DataSetMessageAndDataList = dataSetMessageAndDataList;
        }

        /// <seealso cref="T:BriviNex.BaseLib.Forms.Design.CollectionEditor2"/>
        [CanBeNull, Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public List<(JsonDataSetMessage, DataSetFieldsData)>
            DataSetMessageAndDataList { get; }

        [MustUseReturnValue]
        public override string ToString()
        {
            // A list of three pairs yields ", dataSets=3". An empty list yields ", dataSets=0",
            // and a null list adds nothing.
            return base.ToString() + (this.DataSetMessageAndDataList == null ? "" : $", dataSets={this.DataSetMessageAndDataList.Count}");
        }
    }
}
