using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reactive;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonDataMessage class

/// <summary>
///     Represents a JSON network message payload containing one or more DataSetMessages which contain values of Variables.
///     Section 7.2.4.3.2 of specification.
/// </summary>
public class JsonDataMessage : JsonUAMessage
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public JsonDataMessage(long tickReceivedOrGenerated, [NotNull] object origin,
        [CanBeNull] object publisherId, Guid dataSetClassId,
        [CanBeNull] byte[] payload, [CanBeNull] string messageId,
        [CanBeNull] string messageType,
        [CanBeNull] List<(JsonDataSetMessage, DataSetFieldsData)> dataSetMessageAndDataList, bool retain)
        : base(tickReceivedOrGenerated, Always.PassThroughNonNull(origin, nameof(origin)),
            publisherId, dataSetClassId, payload, messageId, messageType, retain)
    {
        // The list can be null, which ToString and the data processor handle.
        DataSetMessageAndDataList = dataSetMessageAndDataList;
    }

    /// <summary>
    /// Registers the converter once per type load so the tuple elements appear as expandable
    /// properties in a property grid.
    /// </summary>
    static JsonDataMessage()
    {
        TypeDescriptor.AddAttributes(typeof((JsonDataSetMessage, DataSetFieldsData)),
            new TypeConverterAttribute(typeof(ExpandableStructConverter)));
    }

    #endregion

    #region Class methods

    /// <summary>
    /// The data set message and data list.
    /// </summary>
    [CanBeNull]
    [Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public List<(JsonDataSetMessage, DataSetFieldsData)> DataSetMessageAndDataList { get; }

    #endregion

    #region Overridden methods

    /// <inheritdoc />
    public override string ToString()
    {
        // The count is appended only when a list is present; a null list adds nothing.
        return base.ToString() +
               (DataSetMessageAndDataList == null ? "" : $", dataSets={DataSetMessageAndDataList.Count}");
    }

    #endregion
}

#endregion
