/*
 * Writes values to OPC-UA attribute points through a client taken from the connectivity and
 * replaced whenever its configuration parts change. Both Write overloads funnel into the explicit
 * IPointWriter.Write, which rejects points other than UAAttributePoint and passes the rest to the
 * base actor's Act. The PerformActs override handles batches of action records by giving
 * ReadModifyWrite delegates that build read and write arguments, issue the batched client calls,
 * and route each write result back to its record's write arguments. Each record travels as the
 * State of its client arguments, so results are matched to records by state rather than by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA point writer.
    /// </summary>
    [InheritTesters(false)]
    internal class UAPointWriter : CumulativePointActor, IPointWriter
    {
        /// <summary>
        /// Replaced as a whole by RenewClient, and kept non-null by the Client setter.
        /// </summary>
        [NotNull]
        private IEasyUAClient _client;

        // ----------------------------------------------------------------------
        // Construction
        // ----------------------------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UAPointWriter([NotNull] UAConnectivityCore connectivity)
        {
            // Must be set before RenewClient, which reads Connectivity to obtain the client.
            Connectivity = connectivity;
            // Any configuration change replaces the client at once; this writer does not defer the
            // swap the way a subscriber with live items might.
            Connectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            // May throw LicensingException out of the constructor, as RenewClient's attribute
            // declares.
            RenewClient();
        }


        // ----------------------------------------------------------------------
        // Connectivity
        // ----------------------------------------------------------------------

        /// <summary>
        /// Connectivity providing this service.
        /// </summary>
        [NotNull]
        public UAConnectivityCore Connectivity { get; }


        // ----------------------------------------------------------------------
        // Write(3)
        // ----------------------------------------------------------------------

        /// <summary>
        /// Writes a value to a point with supplied parameters and arguments
        /// </summary>
        /// <param name="attributePoint">Point to write to.</param>
        /// <param name="attributePointWriteParameters">Parameters of the write operation.</param>
        /// <param name="attributePointWriteArguments">Arguments of the write operation.</param>
        [Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
        [Throws(typeof(NotSupportedException))]
        public void Write([NotNull] UAAttributePoint attributePoint,
            [NotNull] UAAttributePointWriteParameters attributePointWriteParameters,
            [NotNull] UAAttributePointWriteArguments attributePointWriteArguments)
        {
            ((IPointWriter)this).Write(attributePoint, attributePointWriteParameters, attributePointWriteArguments);
        }


        // ----------------------------------------------------------------------
        // IPointWriter implementation
        // ----------------------------------------------------------------------

        /// <summary>
        /// Writes a value to a point with supplied parameters and arguments.
        /// </summary>
        /// <param name="point">Point to write to.</param>
        /// <param name="parameters">Parameters of the write operation.</param>
        /// <param name="arguments">Arguments of the write operation.</param>
        [Throws(typeof(BaseLib.Licensing.LicensingException))]
        [Throws(typeof(System.NotSupportedException))]
        void IPointWriter.Write(object point, object parameters, object arguments)
        {
            // Only UAAttributePoint is accepted; other point types fail here before reaching the
            // base actor.
            if (!(point is UAAttributePoint))
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "The OPC-UA point writer does not support writing to a point of type \"{0}\".", point.GetType())).
                    SetErrorId("BriviNex.{ECADA24B}");
            }

            // The base actor receives the record, and PerformActs below handles it as part of a
            // batch of ActRecord items.
            Act(point, parameters, arguments);
        }


        /// <summary>
        /// Perform actions on multiple points.
        /// </summary>
        /// <param name="actRecords">Enumerable containing action records for which to perform actions.</param>
        [Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
        protected override void PerformActs(IEnumerable<ActRecord> actRecords)
        {
            // Local function
            UAReadArguments CreateReadValueArguments(ActRecord actRecord)
            {
                // Each record's point is first cast to UAAttributePoint, then converted to the
                // attribute arguments that the read call needs.
                var attributeArguments = (UAAttributeArguments)(UAAttributePoint)actRecord.Point;
                // Storing the record as State lets the read result be tied back to the record that
                // requested it.
                var result = new UAReadArguments(attributeArguments)
                {
                    State = actRecord
                };
                return result;
            }

            // Local function
            void PointWriteArgumentsAssignException(UAAttributePointWriteArguments arguments, Exception exception)
            {
                // The failure is stored in the point's write arguments instead of being thrown, so
                // one bad record does not abort the others.
                arguments.Assign(exception);
            }

            // The type arguments fix the point-arguments, read-arguments, write-arguments and
            // result types used by the delegates below, in the order ReadModifyWrite takes them.
            ReadModifyWrite<UAAttributePointWriteArguments, UAReadArguments, UAWriteArgumentsBase, UAWriteResult>(actRecords,
                point => ((CommonPoint)point).UsesElementExtraction,
                point => ((CommonPoint)point).AllowReadModifyAndWrite,
                CreateReadValueArguments,
                PointWriteArgumentsAssignException,
                readArgumentArray => Client.ReadMultipleValues(readArgumentArray),
                (actRecord, value) => CreateWriteArguments(actRecord, value)!,
                writeArgumentsArray =>
                {
                    // Separate the value-only arguments from the full write arguments, as each kind has its own client call
                    var writeValueArgumentsList = writeArgumentsArray.Where(args => args is UAWriteValueArguments).Cast<UAWriteValueArguments>().ToList();
                    // A UAWriteValueArguments object lands only in the list above, because each
                    // object is one of the two kinds that CreateWriteArguments creates.
                    var writeArgumentsList = writeArgumentsArray.Where(args => args is UAWriteArguments).Cast<UAWriteArguments>().ToList();
                    var writeValueCount = writeValueArgumentsList.Count;
                    var writeCount = writeArgumentsList.Count;

                    // Holds zero, one or two client calls, one per non-empty kind, so empty
                    // batches cause no client round trip.
                    var actionList = new List<Action>();
                    // Assigned inside the closures, so it stays null when its kind had no
                    // arguments.
                    UAWriteResult[] writeValuesResultArray = null;
                    UAWriteResult[] writeResultArray = null;

                    if (writeValueCount != 0 || writeCount != 0)
                    {
                        if (writeValueCount != 0)
                        {
                            actionList.Add(() => { writeValuesResultArray = Client.WriteMultipleValues(writeValueArgumentsList.ToArray()); });
                        }
                        if (writeCount != 0)
                        {
                            actionList.Add(() => { writeResultArray = Client.WriteMultiple(writeArgumentsList.ToArray()); });
                        }
                    }

                    // The result arrays are written by the invoked closures and are read only
                    // after this call returns.
                    BaseLib.Threading.Tasks.ParallelUtilities.OptimizedInvoke(actionList.ToArray());

                    if (writeValuesResultArray != null)
                    {
                        // Value-only results come first; for example, 3 value-only and 2 full
                        // writes give 5 results in that order, not in record order, which is why
                        // ProcessWriteResult finds records through State.
                        return writeResultArray != null ? writeValuesResultArray.Concat(writeResultArray) : (IEnumerable<UAWriteResult>)writeValuesResultArray;
                    }
                    // With both kinds empty, an empty sequence is returned instead of null.
                    return (IEnumerable<UAWriteResult>)writeResultArray ?? Enumerable.Empty<UAWriteResult>();
                },
                ProcessWriteResult
            );

            // Local function
            Tuple<Exception, UAWriteArgumentsBase> CreateWriteArguments(ActRecord actRecord, object value)
            {
                // These casts assume the record was created by Write with the matching
                // UAAttributePoint parameter and argument types.
                var attributePoint = (UAAttributePoint)actRecord.Point;
                var attributePointWriteParameters = (UAAttributePointWriteParameters)actRecord.Parameters;
                var attributePointWriteArguments = (UAAttributePointWriteArguments)actRecord.Arguments;

                var attributeArguments = (UAAttributeArguments)attributePoint;
                UAWriteArgumentsBase writeArguments;
                // ValueOnly selects the argument kind, and with it which client call of the batch
                // writer above carries this write.
                if (!attributePointWriteParameters.ValueOnly)
                {
                    writeArguments = new UAWriteArguments(attributeArguments);
                }
                else
                {
                    writeArguments = new UAWriteValueArguments(attributeArguments);
                    // Only the value-only kind takes ValueType from the parameters here.
                    writeArguments.ValueType = attributePointWriteParameters.ValueType;
                }
                // ProcessWriteResult recovers the record from this State to assign the result.
                writeArguments.State = actRecord;

                // Retrieve fills the write arguments from the point and the supplied value; a
                // non-null result means the write arguments could not be built.
                var writeArgumentsException = attributePointWriteArguments.Retrieve(writeArguments, attributePoint, value);
                if (writeArgumentsException != null)
                {
                    // On failure the tuple carries the exception and no write arguments, so
                    // nothing is written for this record.
                    return new Tuple<Exception, UAWriteArgumentsBase>(writeArgumentsException, null);
                }

                return new Tuple<Exception, UAWriteArgumentsBase>(null, writeArguments);
            }

            // Local function
            void ProcessWriteResult(UAWriteResult writeResult)
            {
                ((UAAttributePointWriteArguments)((ActRecord)writeResult.State).Arguments).Assign(writeResult);
            }
        }


        // ----------------------------------------------------------------------
        // Private members
        // ----------------------------------------------------------------------

        /// <summary>
        /// The client.
        /// </summary>
        [NotNull]
        private IEasyUAClient Client
        {
            [Pure]
            get => _client;
            // Passing null throws here, keeping the field's [NotNull] contract.
            set => _client = BaseLib.Diagnostics.Check.PassThroughNonNull(value, "value");
        }


        /// <summary>
        /// Callback for <see cref="UAConnectivityCore.ConfigurationPartsChanged"/> event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void ConnectivityOnConfigurationPartsChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Runs synchronously on whatever thread raises ConfigurationPartsChanged, and may
            // throw LicensingException there.
            RenewClient();
        }


        /// <summary>
        /// Renew client.
        /// </summary>
        [Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
        private void RenewClient()
        {
            // Later batches use the new client; a batch already running keeps calling through
            // Client, which now returns the new instance.
            Client = Connectivity.GetClient();
        }


        // ----------------------------------------------------------------------
        // Object invariant
        // ----------------------------------------------------------------------

        /// <summary>
        /// This method must not be called (from code carefully written by humans).
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

    }
}
