/*
 * Adapts an IEasyDAClient to the untyped IPointWriter interface. The explicit Write accepts only a
 * DAItemPoint and passes it, with its parameters and arguments, to the inherited Act method. The
 * client is given once to the constructor and kept in Client, which the object invariant requires
 * to be non-null. The typed Write and ProcessResult only assert non-null arguments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// A cumulative OPC-DA point writer.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAPointWriter : CumulativePointActor, IPointWriter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAPointWriter"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public DAPointWriter([NotNull] IEasyDAClient client)
        {
            // This is a Code Contracts precondition, enforced at runtime only when the contracts
            // rewriter runs. It is the only guard on the value that ObjectInvariant later
            // requires.
            Contract.Requires(client != null);

            this.Client = client;
        }


        /// <summary>
        /// Takes an OperationResult and checks only that it is non-null. It has no other effect.
        /// </summary>
        private static void ProcessResult([NotNull] OperationResult operationResult)
        {
            Contract.Requires(operationResult != null);
        }


        /// <summary>
        /// Gets the OPC data access client.
        /// </summary>
        [NotNull]
        public IEasyDAClient Client { get; private set; }


        /// <summary>
        /// Writes the specified value to the specified item point.
        /// </summary>
        /// <param name="point">The item point.</param>
        /// <param name="itemPointWriteParameters">The item point write parameters.</param>
        /// <param name="itemPointWriteArguments">The item point write arguments.</param>
        public void Write([NotNull] DAItemPoint point, [NotNull] DAItemPointWriteParameters itemPointWriteParameters, [NotNull] DAItemPointWriteArguments itemPointWriteArguments)
        {
            // With contracts enabled, a null point is reported before a null parameters or
            // arguments object, because the checks run in this order.
            Contract.Requires(point != null);
            Contract.Requires(itemPointWriteParameters != null);
            Contract.Requires(itemPointWriteArguments != null);
        }


        /// <summary>
        /// Explicit implementation, reached only through an IPointWriter reference. Callers holding
        /// a DAPointWriter see the typed Write.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointWriter.Write(object point, object parameters, object arguments)
        {
            // Unlike the reader, this rejects a DAPropertyPoint as well: every type other than
            // DAItemPoint raises NotSupportedException naming its runtime type.
            if (!(point is DAItemPoint))
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "The OPC-DA point writer does not support writing to a point of type \"{0}\".", point.GetType()));

            // Parameters and arguments are passed on as plain objects, without type checks or
            // casts.
            this.Act(point, parameters, arguments);
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Only the constructor assigns Client, so its precondition is what keeps this
            // invariant true.
            Contract.Invariant(this.Client != null);
        }

    }
}
