using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// An OPC Point writer which writes to OPC-UA attributes.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UAPointWriter : CumulativePointActor, IPointWriter
    {
        /// <summary>
        /// The EasyUAClient that this object uses.
        /// This property is virtually read-only (you may initialize it once),
        /// unless this object is in the "under construction" state.
        /// </summary>
        [NotNull]
        public IEasyUAClient Client { get; private set; }

        /// <summary>
        /// Writes a data item.
        /// </summary>
        /// <param name="attributePoint">Attribute point to write to.</param>
        /// <param name="attributePointWriteParameters">Parameters of the operation.</param>
        /// <param name="attributePointWriteArguments">Arguments of the operation.</param>

        public void Write(
            [NotNull] UAAttributePoint attributePoint,
            [NotNull] UAAttributePointWriteParameters attributePointWriteParameters,
            [NotNull] UAAttributePointWriteArguments attributePointWriteArguments
            )
        {
            if (attributePoint == null)
                throw new ArgumentNullException(nameof(attributePoint));
            if (attributePointWriteParameters == null)
                throw new ArgumentNullException(nameof(attributePointWriteParameters));
            if (attributePointWriteArguments == null)
                throw new ArgumentNullException(nameof(attributePointWriteArguments));

            ((IPointWriter)this).Write(attributePoint, attributePointWriteParameters, attributePointWriteArguments);
        }

        /// <summary>
        /// Writes a data item.
        /// </summary>
        /// <param name="point">Point to write to. Must actually be an instance of "UAAttributePoint".</param>
        /// <param name="parameters">Parameters of the operation.</param>
        /// <param name="arguments">Arguments of the operation.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointWriter.Write(object point, object parameters, object arguments)
        {
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));
            if (arguments == null)
                throw new ArgumentNullException(nameof(arguments));

            // Only the type of the point is checked here; wrong types of parameters or arguments
            // show up later as a cast failure when the batch is performed.
            if (!(point is UAAttributePoint))
                throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture,
                    "The OPC-UA point writer does not support writing to a point of type \"{0}\".",
                    point.GetType()));

            // Act queues the request; the actual write happens later in PerformActs, together with
            // other pending writes.
            Act(point, parameters, arguments);
        }

        /// <summary>
        /// Performs a write to the OPC-UA device now.
        /// </summary>
        /// <param name="acts">Acts to process when performing the actual writes.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void PerformActs(IEnumerable<ActRecord> acts)
        {
            if (acts == null)
                throw new ArgumentNullException(nameof(acts));

            var writeValueArgumentsList = new List<UAWriteValueArguments>();
            var writeArgumentsList = new List<UAWriteArguments>();

            // Separate the write requests by type.
            foreach (var act in acts)
            {
                System.Diagnostics.Debug.Assert(act != null);
                // These casts throw InvalidCastException if an act was queued by another path;
                // IPointWriter.Write only checks the point type, not the types of the parameters
                // and arguments.
                var point = (UAAttributePoint)act.Point;
                var parameters = (UAAttributePointWriteParameters)act.Parameters;
                var arguments = (UAAttributePointWriteArguments)act.Arguments;

                //
                // Requests
                //

                UAAttributeArguments attributeArguments = point;
                System.Diagnostics.Debug.Assert(attributeArguments != null, "attributeArguments != null");

                // UAAttributePoints with ValueOnly=true should be executed as multiple requests.
                if (parameters.ValueOnly)
                {
                    // State carries the caller's arguments through the client call so
                    // ProcessResult can route the result back to them.
                    var request = new UAWriteValueArguments(attributeArguments, arguments.Value, parameters.ValueType)
                    {
                        State = arguments
                    };
                    writeValueArgumentsList.Add(request);
                    continue;
                }
                {
                    // Full-attribute writes use the attribute data as supplied, including any
                    // status or timestamps it carries.
                    var request = new UAWriteArguments(attributeArguments, arguments.AttributeData)
                    {
                        State = arguments
                    };
                    writeArgumentsList.Add(request);
                    continue;
                }
            }

            //
            // Execution of the requests.
            //

            var actions = new List<Action>();

            // Write single value attributes in parallel.
            if (writeValueArgumentsList.Count != 0)
            {
                // The lambda captures the list, so the list must not be changed after this point;
                // the array copy is taken when the action runs.
                actions.Add(() =>
                {
                    var writeResults = Client.WriteMultipleValues(writeValueArgumentsList.ToArray());
                    writeResults.ForEach(ProcessResult);
                });
            }

            // Write full attributes in parallel.
            if (writeArgumentsList.Count != 0)
            {
                actions.Add(() =>
                {
                    var writeResults = Client.WriteMultiple(writeArgumentsList.ToArray());
                    writeResults.ForEach(ProcessResult);
                });
            }

            // Both batches may run at the same time, so ProcessResult must not share mutable state
            // between them; it only touches each request's own arguments object.
            ParallelUtilities.OptimizedInvoke(actions.ToArray());
        }

        private static void ProcessResult([NotNull] UAWriteResult writeResult)
        {
            if (writeResult == null)
                throw new ArgumentNullException(nameof(writeResult));

            // The State set when the request was built comes back on the result, so each outcome
            // is assigned to the exact arguments object of its original act; requests and results
            // need not stay in the same order.
            var arguments = (UAAttributePointWriteArguments)writeResult.State;
            System.Diagnostics.Debug.Assert(arguments != null, "Null result arguments in OPC-UA point writer.");
            arguments.Assign(writeResult);
        }

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Client must be set for PerformActs to reach the server.
            Contract.Invariant(Client != null);
        }
    }
}
