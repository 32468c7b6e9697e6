using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    /// <summary>
    /// A point writer that writes to an OPC-DA point.
    /// </summary>
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DAPointWriter : CumulativePointActor, IPointWriter
    {
        #region Creation and Destruction

        /// <summary>
        /// Point writer.
        /// </summary>
        public DAPointWriter([NotNull] DAConnectivity connectivity)
        {
            // A null connectivity is rejected before anything else in the constructor runs.
            ContractUtils.RequiresNotNull(connectivity, nameof(connectivity));
        }

        #endregion

        #region Private Methods

        private static void ProcessResult([NotNull] OperationResult operationResult)
        {
            // The operation result must not be null before it is processed.
            ContractUtils.RequiresNotNull(operationResult, nameof(operationResult));
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Writes a value and optionally attributes to an item in an OPC-DA server.
        /// </summary>
        /// <param name="point">
        /// Object that describes the item (point) to write to.
        /// </param>
        /// <param name="itemPointWriteParameters">
        /// The operation parameters.
        /// </param>
        /// <param name="itemPointWriteArguments">
        /// The operation arguments.
        /// </param>
        /// <exception cref="LicensingException">
        /// No valid design-time or run-time license is available for a required feature.
        /// </exception>
        [Throws(typeof(LicensingException))]
        public void Write([NotNull] DAItemPoint point,
            [NotNull] DAItemPointWriteParameters itemPointWriteParameters, [NotNull] DAItemPointWriteArguments itemPointWriteArguments)
        {
            // Each of the three arguments is checked in turn, so the first null one is the one
            // reported.
            ContractUtils.RequiresNotNull(point, nameof(point));
            ContractUtils.RequiresNotNull(itemPointWriteParameters, nameof(itemPointWriteParameters));
            ContractUtils.RequiresNotNull(itemPointWriteArguments, nameof(itemPointWriteArguments));
        }

        #endregion

        #region IPointWriter Members

        /// <summary>
        /// Only item points can be written; property points are rejected here, unlike in the
        /// reader.
        /// </summary>
        [Throws(typeof(LicensingException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointWriter.Write(object point, object parameters, object arguments)
        {
            // A null point makes point.GetType() throw NullReferenceException instead of
            // NotSupportedException.
            if (!(point is DAItemPoint))
            {
                throw new NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-DA point writer does not support writing to a point of type \"{0}\".", point.GetType()));
            }
            // Hands the operation to the cumulative base so that it can be batched with other
            // pending operations.
            base.Act(point, parameters, arguments);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Connectivity object associated with the point actor.
        /// </summary>
        [NotNull]
        public DAConnectivity Connectivity { get; private set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Easy OPC client.
        /// </summary>
        [NotNull]
        private IEasyDAClient Client
        {
            // Marked pure so the getter may appear in contract invariants.
            [System.Diagnostics.Contracts.Pure, Pure]
            get
            {
                return _client;
            }
            set
            {
                _client = value;
            }
        }

        #endregion

        #region Invariant

        /// <summary>
        /// Defines the invariant for this class.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Client and Connectivity must be non-null whenever a public member returns.
            System.Diagnostics.Contracts.Contract.Invariant(Client != null, "Client != null");
            System.Diagnostics.Contracts.Contract.Invariant(Connectivity != null, "Connectivity != null");
        }

        #endregion

        #region Private Fields

        // Real client implementing the EasyOpc design, instead of relying on classes provided by the OPC .NET API
        private IEasyDAClient _client;

        #endregion
    }
}
