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
    /// A point reader that reads from an OPC-DA point.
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
    internal class DAPointReader : CumulativePointActor, IPointReader
    {
        #region Creation and Destruction

        /// <summary>
        /// Point reader.
        /// </summary>
        public DAPointReader([NotNull] DAConnectivity connectivity)
        {
            // Only the null check runs here; a null connectivity is rejected before any other work
            // in the constructor.
            ContractUtils.RequiresNotNull(connectivity, nameof(connectivity));
        }

        #endregion

        #region Private Methods

        private static void ProcessResult([NotNull] ValueResult valueResult)
        {
            // Rejects a null value result before it is processed.
            ContractUtils.RequiresNotNull(valueResult, nameof(valueResult));
        }

        private static void ProcessResult([NotNull] DAVtqResult vtqResult)
        {
            // Rejects a null VTQ result before it is processed.
            ContractUtils.RequiresNotNull(vtqResult, nameof(vtqResult));
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Reads the value and attributes of an item from an OPC-DA server associated with this point,
        /// using the supplied identification of an item in the address space,
        /// and operation parameters.
        /// </summary>
        /// <param name="itemPoint">
        /// The descriptor of an address space element from which the read should be performed.
        /// </param>
        /// <param name="itemPointReadParameters">
        /// The operation parameters. They differ between OPC-DA version 2 and version 3.
        /// </param>
        /// <param name="itemPointReadArguments">
        /// The operation arguments. They differ between OPC-DA version 2 and version 3.
        /// </param>
        /// <exception cref="LicensingException">
        /// No valid design-time or run-time license is available for a required feature.
        /// </exception>
        [Throws(typeof(LicensingException))]
        public void Read([NotNull] DAItemPoint itemPoint,
            [NotNull] DAItemPointReadParameters itemPointReadParameters, [NotNull] DAItemPointReadArguments itemPointReadArguments)
        {
            // Each of the three arguments is checked in turn, so the first null one is the one
            // reported.
            ContractUtils.RequiresNotNull(itemPoint, nameof(itemPoint));
            ContractUtils.RequiresNotNull(itemPointReadParameters, nameof(itemPointReadParameters));
            ContractUtils.RequiresNotNull(itemPointReadArguments, nameof(itemPointReadArguments));
        }

        /// <summary>
        /// Reads the value of a property from an OPC-DA server, via the associated OPC-DA point.
        /// </summary>
        /// <param name="propertyPoint">
        /// The descriptor of a property of an address space element.
        /// </param>
        /// <param name="propertyPointReadArguments">
        /// The operation arguments. They differ between OPC-DA version 2 and version 3.
        /// </param>
        /// <exception cref="LicensingException">
        /// No valid design-time or run-time license is available for a required feature.
        /// </exception>
        [Throws(typeof(LicensingException))]
        public void Read([NotNull] DAPropertyPoint propertyPoint,
            [NotNull] DAPropertyPointReadArguments propertyPointReadArguments)
        {
            // Both the property descriptor and its arguments must be non-null; property reads take
            // no parameters object.
            ContractUtils.RequiresNotNull(propertyPoint, nameof(propertyPoint));
            ContractUtils.RequiresNotNull(propertyPointReadArguments, nameof(propertyPointReadArguments));
        }

        #endregion

        #region IPointReader Members

        /// <summary>
        /// Untyped entry point used through IPointReader; only item and property points get past
        /// the type check.
        /// </summary>
        [Throws(typeof(LicensingException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        void IPointReader.Read(object point, object parameters, object arguments)
        {
            // A null point fails both type tests, so point.GetType() in the message would then
            // throw NullReferenceException instead of NotSupportedException.
            if (!(point is DAItemPoint) && !(point is DAPropertyPoint))
            {
                // The message uses the current culture because it is meant for the user, and it
                // names the runtime type of the rejected point.
                throw new NotSupportedException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "The OPC-DA point reader does not support reading from a point of type \"{0}\".", point.GetType()));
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
            // Marked pure under both attribute sets so the getter may appear in contract
            // invariants.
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

        // Real client implementing the EasyOPC design, instead of relying on classes provided by the OPC .NET API
        private IEasyDAClient _client;

        #endregion
    }
}
