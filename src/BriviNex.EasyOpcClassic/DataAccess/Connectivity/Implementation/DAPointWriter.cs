/*
 * Writes values to OPC-DA item points through a cumulative actor base. Write checks the point type
 * and queues the request with Act, and the base later calls PerformActs with a batch of ActRecord
 * objects. PerformActs hands ReadModifyWrite a set of delegates: predicates on element extraction
 * and read-modify-write, a batch reader for current values, and a builder that creates value-only
 * or full VTQ write arguments for each record. It also passes a writer that issues both kinds of
 * batch write and a handler that stores each result on the record's arguments. The client is
 * replaced immediately whenever configuration parts change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Implementation
{
    /// ------------------------------------------------------------------------
    /// <summary>
    /// OPC-DA point writer.
    /// </summary>
    /// ------------------------------------------------------------------------
    [Serializable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class DAPointWriter : CumulativePointActor, IPointWriter
    {
        #region Construction and destruction
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// ------------------------------------------------------------------------
        public DAPointWriter([NotNull] DAConnectivityCore connectivity)
        {
            // Connectivity must be set before the event is hooked and before RenewClient reads the
            // licensed client from it.
            Connectivity = connectivity;
            Connectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            RenewClient();
        }
        #endregion

        #region Public properties
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Object holding configuration information.
        /// </summary>
        /// ------------------------------------------------------------------------
        [NotNull]
        public DAConnectivityCore Connectivity { get; }
        #endregion

        #region Public methods
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Writes the values into a point.
        /// </summary>
        /// <exception cref = "LicensingException"/>
        /// <exception cref="NotSupportedException">Point is not supported by the operation.</exception>
        /// ------------------------------------------------------------------------
        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        public void Write([NotNull] DAItemPoint point, [NotNull] DAItemPointWriteParameters itemPointWriteParameters, [NotNull] DAItemPointWriteArguments itemPointWriteArguments)
        {
            ((IPointWriter) this).Write(point, itemPointWriteParameters, itemPointWriteArguments);
        }
        #endregion

        #region IPointWriter Members

        /// <summary>
        /// Writes the values into a point.
        /// </summary>
        /// <exception cref="LicensingException"/>
        /// <exception cref="NotSupportedException">Point is not supported by the operation.</exception>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        void IPointWriter.Write(object point, object parameters, object arguments)
        {
            // Only item points are accepted; a property point or any other type raises
            // NotSupportedException with an error id.
            if (!(point is DAItemPoint))
                throw new NotSupportedException(
                    String.Format(CultureInfo.CurrentCulture,
                        "The OPC-DA point writer does not support writing to a point of type \"{0}\".",
                        point.GetType()))
                    .SetErrorId("BriviNex.{9526CCE0}");

            // Act only queues the request; the client calls happen in PerformActs.
            base.Act(point, parameters, arguments);
        }
        #endregion

        #region CumulativePointActor overrides
        /// <summary>
        /// Performs the specified blocks of actions.
        /// </summary>
        /// <exception cref="LicensingException"/>
        [Throws(typeof(LicensingException))]
        protected override void PerformActs(IEnumerable<ActRecord> actRecords)
        {
            #region Local functions
            // Builds a read request from the point's item arguments and stores the ActRecord as
            // State, so the read result can be tied back to its record.
            DAReadItemArguments CreateReadValueArguments(ActRecord actRecord)
            {
                var readArguments =
                    new DAReadItemArguments((DAItemArguments) (DAItemPoint) actRecord.Point);
                readArguments.State = actRecord;
                return readArguments;
            }

            // Records a failure on the point's write arguments instead of throwing it out of the
            // batch.
            void PointWriteArgumentsAssignException(DAItemPointWriteArguments arguments, Exception exception)
            {
                arguments.Assign(exception);
            }

            ReadModifyWrite<DAItemPointWriteArguments, DAReadItemArguments, DAItemArguments, OperationResult>(
                actRecords,
                point => ((CommonPoint) point).UsesElementExtraction,
                point => ((CommonPoint) point).AllowReadModifyAndWrite,
                CreateReadValueArguments,
                PointWriteArgumentsAssignException,
                readArgumentArray => Client.ReadMultipleItemValues(readArgumentArray),
                CreateWriteArguments,
                writeArgumentsArray =>
                {
                    // CreateWriteArguments produces either value-only or VTQ arguments, so the
                    // batch is split by runtime type into the two client calls.
                    var writeValueArgumentsList = writeArgumentsArray.Where(
                        args => args is DAItemValueArguments).Cast<DAItemValueArguments>().ToList();
                    var writeArgumentsList = writeArgumentsArray.Where(args => args is DAItemVtqArguments)
                        .Cast<DAItemVtqArguments>().ToList();
                    int itemWriteValuesCount = writeValueArgumentsList.Count;
                    int itemWriteCount = writeArgumentsList.Count;

                    var actions = new List<Action>();

                    OperationResult[] writeValuesResultArray = null;
                    OperationResult[] writeResultArray = null;

                    // A call is queued only for a non-empty group; if both groups are empty, no
                    // client call is made.
                    if (itemWriteValuesCount != 0 || itemWriteCount != 0)
                    {
                        if (itemWriteValuesCount != 0)
                            actions.Add(() =>
                                writeValuesResultArray =
                                    Client.WriteMultipleItemValues(writeValueArgumentsList.ToArray()));
                        if (itemWriteCount != 0)
                            actions.Add(
                                () => writeResultArray = Client.WriteMultipleItems(writeArgumentsList.ToArray()));
                    }

                    // Both writes may run concurrently, and each lambda assigns only its own
                    // result variable.
                    ParallelUtilities.OptimizedInvoke(actions.ToArray());

                    // Value-only results come first, then VTQ results, which is not the input
                    // order. ProcessWriteResult finds each record through State, so the order does
                    // not matter.
                    if (writeValuesResultArray != null)
                    {
                        if (writeResultArray != null)
                        {
                            return writeValuesResultArray.Concat(writeResultArray);
                        }
                        return writeValuesResultArray;
                    }

                    // Returns an empty sequence when nothing was written, never null.
                    return writeResultArray
                           ?? Enumerable.Empty<OperationResult>();
                },
                ProcessWriteResult
            );

            // Returns a pair holding either an exception or the write arguments. A non-null
            // exception from Retrieve means that record gets no write, and the exception is
            // returned in place of arguments.
            Tuple<Exception, DAItemArguments> CreateWriteArguments(ActRecord actRecord, object value)
            {
                var point = (DAItemPoint) actRecord.Point;
                var parameters = (DAItemPointWriteParameters) actRecord.Parameters;
                var arguments = (DAItemPointWriteArguments) actRecord.Arguments;

                var writeArguments = (DAItemArguments) point;

                DAItemArguments operationArguments;

                // ValueOnly selects DAItemValueArguments, which are sent with
                // WriteMultipleItemValues; otherwise DAItemVtqArguments are sent with
                // WriteMultipleItems.
                if (parameters.ValueOnly)
                {
                    operationArguments = new DAItemValueArguments(writeArguments);
                }
                else
                {
                    operationArguments = new DAItemVtqArguments(writeArguments);
                }
                // State must hold the ActRecord before the write, because ProcessWriteResult reads
                // it back from the result.
                operationArguments.State = actRecord;
                Exception exception = arguments.Retrieve(operationArguments, point, value);
                if (exception != null)
                    return new Tuple<Exception, DAItemArguments>(exception, null);
                return new Tuple<Exception, DAItemArguments>(null, operationArguments);
            }

            void ProcessWriteResult(OperationResult writeResult)
            {
                // State is the ActRecord stored when the write arguments were created.
                var readRecord = (ActRecord) writeResult.State;
                var arguments = (DAItemPointWriteArguments) readRecord.Arguments;
                arguments.Assign(writeResult);
            }
            #endregion
        }
        #endregion

        #region Private properties
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Object allowing access to OPC-DA servers.
        /// </summary>
        /// ------------------------------------------------------------------------
        [NotNull]
        private IEasyDAClient Client
        {
            [Pure]
            get { return _client; }
            // Null is rejected, so the getter always returns a client after construction.
            set { _client = Check.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        #region Private methods
        /// ------------------------------------------------------------------------
        /// <summary>
        /// Called when a configuration artifact with simple type has changed.
        /// </summary>
        /// ------------------------------------------------------------------------
        private void ConnectivityOnConfigurationPartsChanged(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            // Renews at once, with no lock and no deferral. A LicensingException thrown here
            // propagates to whoever raised ConfigurationPartsChanged.
            RenewClient();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Renews the client; called on creation of this object, and when the configuration has changed.
        /// </summary>
        [Throws(typeof(LicensingException))]
        private void RenewClient()
        {
            // If GetLicensedClient throws, the previous client is kept.
            Client = Connectivity.GetLicensedClient();
        }
        #endregion
        #region Private fields

        [NotNull]
        private IEasyDAClient _client;
        #endregion
    }
}
