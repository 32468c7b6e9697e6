/*
 * Adapts an IEasyDAClient to the untyped IPointReader interface. The explicit Read accepts a
 * DAItemPoint or a DAPropertyPoint and passes it, with its parameters and arguments, to the
 * inherited Act method. The client is given once to the constructor and kept in Client, which the
 * object invariant requires to be non-null. The typed Read overloads and the ProcessResult helpers
 * check their arguments through Code Contracts and do nothing else.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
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
    /// A cumulative OPC-DA point reader.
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
    public class DAPointReader : CumulativePointActor, IPointReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAPointReader"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public DAPointReader([NotNull] IEasyDAClient client)
        {
            // This is a Code Contracts precondition, so it is checked at runtime only when the
            // contracts rewriter is applied. Nothing else in the class assigns Client, so this
            // check is what keeps ObjectInvariant true.
            Contract.Requires(client != null);

            this.Client = client;
        }


        /// <summary>
        /// Overload for a ValueResult. Its body only asserts that the argument is non-null.
        /// </summary>
        private static void ProcessResult([NotNull] ValueResult valueResult)
        {
            Contract.Requires(valueResult != null);
        }


        /// <summary>
        /// Overload for a DAVtqResult, with the same non-null precondition and no other effect. The
        /// compiler picks between the two overloads by the argument's static type.
        /// </summary>
        private static void ProcessResult([NotNull] DAVtqResult vtqResult)
        {
            Contract.Requires(vtqResult != null);
        }


        /// <summary>
        /// Gets the OPC-DA client.
        /// </summary>
        [NotNull]
        public IEasyDAClient Client { get; private set; }


        /// <summary>
        /// Reads all values from the specified item point.
        /// </summary>
        /// <param name="itemPoint">The item point.</param>
        /// <param name="itemPointReadParameters">The item point read parameters.</param>
        /// <param name="itemPointReadArguments">The item point read arguments.</param>
        public void Read([NotNull] DAItemPoint itemPoint, [NotNull] DAItemPointReadParameters itemPointReadParameters, [NotNull] DAItemPointReadArguments itemPointReadArguments)
        {
            // With contracts enabled, the preconditions are checked in this order, so a null
            // itemPoint is reported before a null parameters or arguments object.
            Contract.Requires(itemPoint != null);
            Contract.Requires(itemPointReadParameters != null);
            Contract.Requires(itemPointReadArguments != null);
        }


        /// <summary>
        /// Reads a property value from the specified property point.
        /// </summary>
        /// <param name="propertyPoint">The property point.</param>
        /// <param name="propertyPointReadArguments">The property point read arguments.</param>
        public void Read([NotNull] DAPropertyPoint propertyPoint, [NotNull] DAPropertyPointReadArguments propertyPointReadArguments)
        {
            // Same ordered null checks as the item-point overload. Nothing follows them in the
            // body.
            Contract.Requires(propertyPoint != null);
            Contract.Requires(propertyPointReadArguments != null);
        }


        /// <summary>
        /// This method is reached only through an IPointReader reference. Callers holding a
        /// DAPointReader see the strongly typed Read overloads instead.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointReader.Read(object point, object parameters, object arguments)
        {
            // Any other point type, such as a string, is rejected with NotSupportedException
            // naming its runtime type before Act is called.
            if (!(point is DAItemPoint) && !(point is DAPropertyPoint))
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "The OPC-DA point reader does not support reading from a point of type \"{0}\".", point.GetType()));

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
            // Since Client has a private setter and only the constructor assigns it, the
            // constructor's precondition is what satisfies this invariant.
            Contract.Invariant(this.Client != null);
        }

    }
}
