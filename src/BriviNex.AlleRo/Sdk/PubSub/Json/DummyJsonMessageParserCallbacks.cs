/*
 * Implements the JSON parser callback interface as a pass-through. Every Accept* filter returns
 * true, so no publisher, writer, group, message type, status or metadata version is ever filtered
 * out, and every Should* property asks for full parsing. The Get* methods return fixed defaults:
 * empty content masks, the key-frame message type, and no multiple network messages. The failure
 * callbacks only check their arguments, and the rejection callback does nothing. Callers share the
 * static Instance, because the constructor is protected and the class holds no state.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using Opc.Ua;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// An implementation of the <see cref="IJsonMessageParserCallbacks"/> interface that
    /// all-allows filtering parameter values and does nothing for processing-related methods.
    /// This class provides part of the application programming interface (API) for manipulation of JSON messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DummyJsonMessageParserCallbacks : IJsonMessageParserCallbacks
    {
        #region Private constructors
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        protected DummyJsonMessageParserCallbacks()
        {
        }
        #endregion

        // -------------------------------------------------------------------------

        #region Public properties
        /// <summary>
        /// The singleton instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), JetBrains.Annotations.NotNull]
        public static readonly DummyJsonMessageParserCallbacks Instance = new DummyJsonMessageParserCallbacks();
        #endregion

        // -------------------------------------------------------------------------

        #region IJsonMessageParserCallbacks members
        public bool AcceptDataSetIndex(object publisherId, Guid dataSetClassId, int dataSetIndex)
        {
            // Any data set index is accepted, negative ones included, whatever the publisher or
            // class ID.
            return true;
        }

        /// <summary>
        /// Every data set message type is accepted regardless of publisher, writer ID or writer
        /// name.
        /// </summary>
        public bool AcceptDataSetMessageType(object publisherId, ushort dataSetWriterId, string dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType)
        {
            return true;
        }

        public bool AcceptDataSetWriterId(object publisherId, Guid dataSetClassId, ushort dataSetWriterId)
        {
            return true;
        }

        public bool AcceptDataSetWriterName(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName)
        {
            return true;
        }

        public bool AcceptMetaDataVersion(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName, uint majorVersion, uint minorVersion)
        {
            return true;
        }

        /// <summary>
        /// Any message type string passes, null or empty included, since the argument is never
        /// read.
        /// </summary>
        public bool AcceptMessageType(string messageType)
        {
            return true;
        }

        /// <summary>
        /// The uint status is never inspected, so no status value is filtered out here.
        /// </summary>
        public bool AcceptStatus(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName, uint status)
        {
            return true;
        }

        public bool AcceptWriterGroupName(object publisherId, string writerGroupName)
        {
            return true;
        }

        /// <summary>
        /// Returns the empty mask for every publisher and writer, so no field content flags come
        /// from this callback.
        /// </summary>
        public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName)
        {
            return DataSetFieldContentMask.None;
        }

        public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object publisherId, Guid dataSetClassId)
        {
            return JsonDataSetMessageContentMask.None;
        }

        /// <summary>
        /// Always key frame, whatever the publisher, message index or writer.
        /// </summary>
        public JsonDataSetMessageType GetDefaultDataSetMessageType(object publisherId, int dataSetMessageIndex, ushort dataSetWriterId, string dataSetWriterName)
        {
            return JsonDataSetMessageType.KeyFrame;
        }

        /// <summary>
        /// False on every call; the result depends on no state.
        /// </summary>
        public bool GetMultipleNetworkMessages()
        {
            return false;
        }

        public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
        {
            return JsonNetworkMessageContentMask.None;
        }

        /// <summary>
        /// The publisher ID string is returned unchanged as the ID object, so later callbacks
        /// receive that same string, or null if null was given, as publisherId.
        /// </summary>
        public object IngestPublisherId(string publisherIdString)
        {
            return publisherIdString;
        }

        /// <summary>
        /// Only operationResult is required to be non-null by the Always check; a null publisherId
        /// is allowed.
        /// </summary>
        public void OnDataSetFailure(object publisherId, Guid dataSetClassId, OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
        }

        /// <summary>
        /// Rejections are ignored entirely, and no argument, not even info, is checked.
        /// </summary>
        public void OnDataSetRejected(object publisherId, Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, object info)
        {
        }

        /// <summary>
        /// Follows the same pattern as OnDataSetFailure: the version numbers are ignored and only
        /// operationResult must be non-null.
        /// </summary>
        public void OnMetaDataFailure(object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion, OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
        }

        /// <summary>
        /// All three Should* properties return true, so data fields, metadata and discovery message
        /// bodies are all requested for parsing.
        /// </summary>
        public bool ShouldParseDataSetDataFields
        {
            get { return true; }
        }

        public bool ShouldParseDataSetMetaData
        {
            get { return true; }
        }

        public bool ShouldParseDiscoveryMessageBodies
        {
            get { return true; }
        }
        #endregion
    }
}
