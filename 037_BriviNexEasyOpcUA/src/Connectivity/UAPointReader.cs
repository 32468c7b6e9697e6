/*
 * Turns point reads into batched OPC-UA client reads. The typed Read method turns off invariant
 * checking while it calls the untyped IPointReader.Read. That method rejects any point that is not
 * a UAAttributePoint and passes the request to Act in the CumulativePointActor base class.
 * PerformActs takes a set of act records and splits them by ValueOnly. It then runs at most two
 * bulk client reads through ParallelUtilities.OptimizedInvoke. Each request carries the caller's
 * arguments object in State, and ProcessResult uses it to write each result back into the object
 * the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Implements reading of data from an OPC-UA attribute point.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    class UAPointReader : CumulativePointActor, IPointReader
    {

        /// <summary>
        /// Handles results whose State is not a UAAttributePointArguments by throwing, so a result
        /// without its originating arguments object is never dropped silently.
        /// </summary>
        private static void ProcessResult([NotNull] BriviNex.BaseLib.OperationModel.ValueResult valueResult)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(valueResult != null, "valueResult");

            UAAttributePointArguments arguments = valueResult.State as UAAttributePointArguments;
            if (arguments != null)
            {
                // Writes the result into the caller-supplied arguments object in place. This is
                // how a read reports back, since Read returns nothing.
                arguments.Assign(valueResult);
            }
            else
            {
                throw new ArgumentException("Unknown type of read arguments.");
            }
        }

        private static void ProcessResult([NotNull] UAAttributeDataResult attributeDataResult)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributeDataResult != null, "attributeDataResult");

            // Hard cast: State is expected to be the UAAttributePointReadArguments attached in
            // PerformActs. Any other type throws InvalidCastException here.
            UAAttributePointReadArguments arguments = (UAAttributePointReadArguments)
                attributeDataResult.State;
            System.Diagnostics.Contracts.Contract.Assume(arguments != null, "Null result arguments in OPC-UA point reader.");
            arguments.Assign(attributeDataResult);
        }


        #region Client Property

        /// <summary>
        /// Gets or sets the OPC-UA client object to use.
        /// </summary>
        /// <value>A <see cref="IEasyUAClient"/> object to use.</value>
        [NotNull]
        public IEasyUAClient Client
        {
            get
            {
                IEasyUAClient lclient = client;

                System.Diagnostics.Contracts.Contract.Ensures(lclient != null);   // Property of type 'IEasyUAClient' cannot be null.

                return lclient;
            }
            private set
            {
                System.Diagnostics.Contracts.Contract.Requires(value != null);   // Property of type 'IEasyUAClient' cannot be null.

                client = value;
            }
        }
        /// <summary>
        /// Backing field for Client. The object invariant requires it to be non-null, and only the
        /// private setter assigns it in the code shown.
        /// </summary>
        private IEasyUAClient client;

        #endregion

        /// <summary>
        /// Re-entrancy flag. While it is true, ObjectInvariant skips its own client check. Read and
        /// the subscriber-style accessors set it around nested calls so the invariant is checked
        /// once, at the outer level.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool inContractEvaluation;


        /// <summary>
        /// Reads data from an OPC-UA attribute point.
        /// </summary>
        /// <param name="attributePoint">An OPC-UA attribute point for reading the data.</param>
        /// <param name="attributePointReadParameters">Additional parameters that specify how the reading is performed.</param>
        /// <param name="attributePointReadArguments">Output variable that receives result of the reading.</param>
        public void Read([NotNull] UAAttributePoint attributePoint, [NotNull] UAAttributePointReadParameters attributePointReadParameters, [NotNull] UAAttributePointReadArguments attributePointReadArguments)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePoint != null, "attributePoint");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePointReadParameters != null, "attributePointReadParameters");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(attributePointReadArguments != null, "attributePointReadArguments");

            // Saves the previous flag value rather than resetting it to false afterwards, so a
            // nested call leaves an outer call's suppression in place.
            bool dummy = inContractEvaluation;
            inContractEvaluation = true;
            ((IPointReader)this).Read(attributePoint, attributePointReadParameters, attributePointReadArguments);
            inContractEvaluation = dummy;
            // Checks the invariant only after the flag is restored, so the client check runs once
            // for the whole operation.
            this.ObjectInvariant();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointReader.Read(object point, object parameters, object arguments)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(point != null, "point");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(parameters != null, "parameters");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(arguments != null, "arguments");

            // Let's now check for a valid point first
            if (!(point is UAAttributePoint))
            {
                throw new NotSupportedException(
                    String.Format(CultureInfo.CurrentCulture, "The OPC-UA point reader does not support reading from a point of type \"{0}\".", point.GetType()));
            }

            // Queues the act in the cumulative base class instead of reading at once. The actual
            // client calls happen in PerformActs.
            Act(point, parameters, arguments);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void PerformActs(IEnumerable<BriviNex.BaseLib.Connectivity.Point.ActRecord> acts)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(acts != null, "acts");

            var readArgumentsList = new List<BriviNex.EasyOpc.UA.OperationModel.UAReadArguments>();
            var readValueArgumentsList = new List<BriviNex.EasyOpc.UA.OperationModel.UAReadArguments>();

            foreach (BaseLib.Connectivity.Point.ActRecord actRecord in acts)
            {
                System.Diagnostics.Contracts.Contract.Assert(actRecord != null);
                UAAttributePoint attributePoint = actRecord.Point as UAAttributePoint;
                if (attributePoint != null)
                {
                    UAAttributePointReadParameters parameters =
                        (UAAttributePointReadParameters) actRecord.Parameters;
                    UAAttributePointReadArguments arguments = (UAAttributePointReadArguments) actRecord.Arguments;

                    // State carries the caller's arguments object through the client call, so
                    // ProcessResult can route each result back without any index bookkeeping.
                    var readArguments = new BriviNex.EasyOpc.UA.OperationModel.UAReadArguments(attributePoint.EndpointDescriptor, attributePoint.NodeDescriptor, attributePoint.AttributeId, attributePoint.IndexRangeList, parameters)
                    {
                        State = arguments
                    };
                    // ValueOnly requests go to ReadMultipleValues, and all others go to
                    // ReadMultiple. For example, three acts where two are ValueOnly give two
                    // tasks: one reading two values and one reading one full attribute.
                    if (parameters.ValueOnly)
                    {
                        readValueArgumentsList.Add(readArguments);
                    }
                    else
                    {
                        readArgumentsList.Add(readArguments);
                    }
                }
                else
                {
                    throw new ArgumentException("Unknown type of point.");
                }
            }

            var tasks = new List<Action>();
            // An empty list adds no task, so the client is never called with an empty array. With
            // no acts at all, the invoke call below receives an empty array.
            if (readValueArgumentsList.Count != 0)
                tasks.Add(() =>
                {
                    BriviNex.EasyOpc.UA.OperationModel.UAReadArguments[] readArgumentsArray = readValueArgumentsList.ToArray();
                    // The method group ProcessResult is bound to one of the two overloads by the
                    // element type of the collection this call returns.
                    Client.ReadMultipleValues(readArgumentsArray).ForEach(ProcessResult);
                });

            if (readArgumentsList.Count != 0)
                tasks.Add(() =>
                {
                    BriviNex.EasyOpc.UA.OperationModel.UAReadArguments[] readArgumentsArray = readArgumentsList.ToArray();
                    Client.ReadMultiple(readArgumentsArray).ForEach(ProcessResult);
                });

            // The value-only read and the full read may run concurrently. Each writes only into
            // its own arguments objects.
            ParallelUtilities.OptimizedInvoke(tasks.ToArray());
        }


        #region Support for code contracts

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected override void ObjectInvariant()
        {
            base.ObjectInvariant();

            // The flag guards the check against re-entry. Note that the finally block sets it to
            // false instead of restoring the earlier value.
            if (!inContractEvaluation)
            {
                inContractEvaluation = true;
                try
                {
                    System.Diagnostics.Contracts.Contract.Invariant(client != null, "Client != null"); // UAPointReader.Client cannot be null.
                }
                finally
                {
                    inContractEvaluation = false;
                }
            }
        }

        #endregion
    }
}
