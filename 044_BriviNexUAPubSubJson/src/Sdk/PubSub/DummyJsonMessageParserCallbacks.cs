/*
 * Implements the JSON message parser callbacks with fixed answers that filter nothing and report
 * nothing. Each of the seven Accept methods returns true. The mask getters return None,
 * GetMultipleNetworkMessages returns false, and the default data set message type is KeyFrame.
 * Publisher ID strings come back unchanged. The failure handlers only check their result argument
 * for null, and the rejection handler does nothing. The class has no instance fields, so the
 * static Instance can be shared by any number of callers.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    ///   A dummy JSON message parser callbacks interface that does not perform any filtering, and indicates no
    ///   problems occurred.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public
    class DummyJsonMessageParserCallbacks: IJsonMessageParserCallbacks
    {
        /// <summary>
        ///   Gets the reusable instance of this class.
        /// </summary>
        [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DummyJsonMessageParserCallbacks Instance = new DummyJsonMessageParserCallbacks();

        /// <summary>
        /// Accepts every data set message type for any publisher and writer, so no message is
        /// dropped by its type.
        /// </summary>
        public
        bool AcceptDataSetMessageType(object publisherId, UInt16 dataSetWriterId, string dataSetWriterName,
            JsonDataSetMessageType jsonDataSetMessageType)
        {
            return true;
        }

        /// <summary>
        /// Any writer ID is accepted, whatever the publisher or data set class.
        /// </summary>
        public
        bool AcceptDataSetWriterId(
            object publisherId,
            Guid dataSetClassId,
            UInt16 dataSetWriterId)
        {
            return true;
        }

        /// <summary>
        /// The data set's index within the message is never a reason to skip it.
        /// </summary>
        public
        bool AcceptDataSetIndex(
            object publisherId,
            Guid dataSetClassId, 
            int dataSetIndex)
        {
            return true;
        }

        /// <summary>
        /// Writer names are not checked; null or empty names are accepted as well.
        /// </summary>
        public
        bool AcceptDataSetWriterName(
            object publisherId,
            Guid dataSetClassId,
            UInt16 dataSetWriterId,
            string dataSetWriterName)
        {
            return true;
        }

        /// <summary>
        /// Any major and minor metadata version pair is accepted, so version mismatches are not
        /// filtered here.
        /// </summary>
        public
        bool AcceptMetaDataVersion(
            object publisherId,
            Guid dataSetClassId,
            UInt16 dataSetWriterId,
            string dataSetWriterName,
            UInt32 majorVersion,
            UInt32 minorVersion)
        {
            return true;
        }

        /// <summary>
        /// The network message type string is accepted whatever its value, including null.
        /// </summary>
        public bool AcceptMessageType(string messageType)
        {
            return true;
        }

        /// <summary>
        /// A data set is kept regardless of its status code, whether good, uncertain or bad.
        /// </summary>
        public
        bool AcceptStatus(
            object publisherId,
            Guid dataSetClassId,
            UInt16 dataSetWriterId,
            string dataSetWriterName,
            UInt32 status)
        {
            return true;
        }

        /// <summary>
        /// The empty mask requests none of the status, timestamp or picosecond flags for any
        /// writer.
        /// </summary>
        public
        DataSetFieldContentMask GetDataSetFieldContentMask(
            object publisherId,
            Guid dataSetClassId,
            UInt16 dataSetWriterId,
            string dataSetWriterName)
        {
            return DataSetFieldContentMask.None;
        }

        /// <summary>
        /// No data set message header fields are requested for any publisher or data set class.
        /// </summary>
        public
        JsonDataSetMessageContentMask GetDataSetMessageContentMask(
            object publisherId,
            Guid dataSetClassId)
        {
            return JsonDataSetMessageContentMask.None;
        }

        /// <summary>
        ///   Gets the default data set message type.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     This function returns Key Frame type.
        ///   </para>
        /// </remarks>
        public
        JsonDataSetMessageType GetDefaultDataSetMessageType(
            object publisherId,
            int dataSetMessageIndex,
            UInt16 dataSetWriterId,
            string dataSetWriterName)
        {
            return JsonDataSetMessageType.KeyFrame;
        }

        /// <summary>
        /// Always reports false; no argument affects the answer.
        /// </summary>
        public
        bool GetMultipleNetworkMessages()
        {
            return false;
        }

        /// <summary>
        ///   Gets the network message parts mask.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     This function returns an empty mask.
        ///   </para>
        /// </remarks>
        public
        JsonNetworkMessageContentMask GetNetworkMessageContentMask()
        {
            return JsonNetworkMessageContentMask.None;
        }

        /// <summary>
        /// No conversion is attempted: the publisher ID stays the given string, and null stays
        /// null.
        /// </summary>
        public
        object IngestPublisherId(string publisherIdString)
        {
            return publisherIdString;
        }

        public
        void OnDataSetFailure(
            object publisherId,
            Guid dataSetClassId,
            OperationResult operationResult)
        {
            // Beyond rejecting a null result, the failure is ignored and nothing is logged or
            // stored.
            Always.RequiresNotNull(operationResult, nameof(operationResult));
        }

        /// <summary>
        ///   Handles rejected data set message.
        /// </summary>
        public
        void OnDataSetRejected(object publisherId, Guid dataSetClassId,
            JsonDataSetMessageRejectionReasons rejectionReason, object info)
        {
        }

        /// <summary>
        /// Metadata failures are treated the same way as data set failures: checked for null and
        /// then dropped.
        /// </summary>
        public
        void OnMetaDataFailure(
            object publisherId,
            Guid dataSetClassId,
            uint majorVersion,
            uint minorVersion,
            OperationResult operationResult)
        {
            // The null check is the only effect; the version numbers and the publisher are not
            // used.
            Always.RequiresNotNull(operationResult, nameof(operationResult));
        }
    } // class DummyJsonMessageParserCallbacks
} // namespace BriviNex.UAPubSubJson.Sdk.PubSub
