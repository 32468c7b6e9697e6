/*
 * Reads OPC-UA attribute points for a cumulative point actor. Read accepts only UAAttributePoint
 * and hands the request to the inherited Act, while the PerformActs override receives act records.
 * It splits them into value-only reads and full attribute-data reads, makes one batched client
 * call per non-empty group, and may run the two calls in parallel. Each result carries its
 * ActRecord in State, so ProcessResult can write it into that record's arguments object. The
 * client comes from the connectivity at construction and is replaced whenever the connectivity's
 * configuration parts change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using ReadArguments = BriviNex.EasyOpc.UA.OperationModel.UAReadArguments;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA point reader.
    /// </summary>
    [InheritTesters(false)]
    internal class UAPointReader : CumulativePointActor, IPointReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAPointReader"/> class.
        /// </summary>
        /// <param name="connectivity">The connectivity.</param>
        public UAPointReader([NotNull] UAConnectivityCore connectivity)
        {
            // Connectivity is set before subscribing and renewing because RenewClient reads it to
            // obtain the client.
            Connectivity = connectivity;
            // After this subscription, each configuration change replaces the client through
            // RenewClient.
            Connectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            // RenewClient gives _client a value before any read can run; it is declared to throw
            // LicensingException, which would abort construction.
            RenewClient();
        }

        /// <summary>
        /// ProcessResult is used for value-only results. State holds the ActRecord set in
        /// PerformActs, so the result goes back to the arguments and point of the request that
        /// produced it.
        /// </summary>
        private static void ProcessResult([NotNull] ValueResult valueResult)
        {
            var actRecord = (ActRecord)valueResult.State;
            ((UAAttributePointReadArguments)actRecord.Arguments)
                .Assign(valueResult, (UAAttributePoint)actRecord.Point);
        }

        /// <summary>
        /// ProcessResult applies the same routing to the full attribute-data results returned by
        /// ReadMultiple.
        /// </summary>
        private static void ProcessResult([NotNull] UAAttributeDataResult attributeDataResult)
        {
            var actRecord = (ActRecord)attributeDataResult.State;
            ((UAAttributePointReadArguments)actRecord.Arguments)
                .Assign(attributeDataResult, (UAAttributePoint)actRecord.Point);
        }

        [NotNull]
        public UAConnectivityCore Connectivity { get; }

        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        public void Read([NotNull] UAAttributePoint attributePoint, [NotNull] UAAttributePointReadParameters attributePointReadParameters, [NotNull] UAAttributePointReadArguments attributePointReadArguments)
        {
            ((IPointReader)this).Read(attributePoint, attributePointReadParameters, attributePointReadArguments);
        }

        /// <summary>
        /// The typed public Read forwards here, so both entry points share the point-type check.
        /// </summary>
        [Throws(typeof(LicensingException))]
        [Throws(typeof(NotSupportedException))]
        void IPointReader.Read(object point, object parameters, object arguments)
        {
            // Any point type other than UAAttributePoint raises NotSupportedException, and the
            // message names the type.
            if (!(point is UAAttributePoint))
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "The OPC-UA point reader does not support reading from a point of type \"{0}\".", point.GetType()))
                    .SetErrorId("BriviNex.{9941C53E}");
            }
            // Act is inherited from CumulativePointActor. The reading itself is done in
            // PerformActs.
            Act(point, parameters, arguments);
        }

        [Throws(typeof(LicensingException))]
        protected override void PerformActs(IEnumerable<ActRecord> actRecords)
        {
            // Create lists of read argument objects
            var readArgumentsList = new List<ReadArguments>();
            // Value-only and full reads use separate lists because they need different client
            // calls and return different result types.
            var readValueArgumentsList = new List<ReadArguments>();
            foreach (var actRecord in actRecords)
            {
                var point = (UAAttributePoint)actRecord.Point;
                var parameters = (UAAttributePointReadParameters)actRecord.Parameters;

                // State = actRecord lets the ProcessResult overloads find the originating point
                // and arguments.
                var readArguments = new ReadArguments(
                    point.EndpointDescriptor,
                    point.NodeDescriptor,
                    point.AttributeId,
                    point.IndexRangeList,
                    parameters)
                {
                    State = actRecord,
                };

                // For example, three records where two have ValueOnly set put two entries in the
                // value list and one in the full list, which gives two client calls.
                if (parameters.ValueOnly)
                    readValueArgumentsList.Add(readArguments);
                else
                    readArgumentsList.Add(readArguments);
            }

            // Execute (possibly in parallel)
            var actions = new List<Action>();
            int readValueDataCount = readValueArgumentsList.Count;
            int readDataCount = readArgumentsList.Count;

            // Empty groups add no action, so no client call is made for them. If both groups are
            // empty, the actions array is empty.
            if (readValueDataCount != 0 || readDataCount != 0)
            {
                if (readValueDataCount != 0)
                    actions.Add(delegate
                    {
                        UAReadArguments[] readValueArgumentsArray = readValueArgumentsList.ToArray();
                        // ForAll passes each ValueResult to the matching ProcessResult overload.
                        Client.ReadMultipleValues(readValueArgumentsArray).ForAll(ProcessResult);
                    });

                if (readDataCount != 0)
                    actions.Add(delegate
                    {
                        UAReadArguments[] readArgumentsArray = readArgumentsList.ToArray();
                        // ReadMultiple yields UAAttributeDataResult objects, so the other
                        // ProcessResult overload is selected here.
                        Client.ReadMultiple(readArgumentsArray).ForAll(ProcessResult);
                    });
            }

            // Each record sits in only one list, so the two delegates write to separate arguments
            // objects.
            ParallelUtilities.OptimizedInvoke(actions.ToArray());
        }

        [NotNull]
        private IEasyUAClient Client
        {
            [Pure]
            get { return _client; }
            set { _client = Check.PassThroughNonNull(value, "value"); }
        }
        [NotNull]
        private IEasyUAClient _client;

        /// <summary>
        /// Later reads use the client that matches the new configuration.
        /// </summary>
        private void ConnectivityOnConfigurationPartsChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            RenewClient();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [Throws(typeof(LicensingException))]
        private void RenewClient()
        {
            // The client is fetched from the connectivity, not constructed here.
            Client = Connectivity.GetClient();
        }
    }
}
