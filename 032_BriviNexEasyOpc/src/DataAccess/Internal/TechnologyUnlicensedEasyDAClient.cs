using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// A failing OPC DA client that reports that a technology is not licensed.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class TechnologyUnlicensedEasyDAClient : FailingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="supportedTechnologies">
        /// Flags enumeration that identifies OPC technologies the particular implementation supports or is licensed
        /// for.
        /// </param>
        /// <param name="innerException">
        /// Inner exception. Cannot be equal to null.
        /// </param>
        public TechnologyUnlicensedEasyDAClient(OpcTechnologies supportedTechnologies, [NotNull] Exception innerException)
            : base(supportedTechnologies)
        {
            // The inner exception is stored and rethrown as the cause of every failure, so it must
            // be supplied.
            ContractUtils.RequiresNotNull(innerException, "innerException");

            // The same exception object is reused as the inner exception of every OpcException
            // this client creates, not a new copy each time.
            _innerException = innerException;
        }

        #endregion // Construction

        /// <summary>
        /// Handle offset.
        /// </summary>
        /// <returns>Tbe handle offset.</returns>
        protected override int HandleOffset
        {
            // Fixed negative start of this client's handle range. It is a constant because the
            // base constructor reads it before this constructor runs.
            get { return -1329594296; }
        }

        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        [NotNull]
        private readonly Exception _innerException;

        /// <summary>
        /// Creates the specific OPC inner exception for the particular server subclass.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <returns>
        /// The created inner exception.
        /// </returns>
        protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
        {
            // The descriptor is ignored, so the inner exception is the same whichever server is
            // named.
            return _innerException;
        }

        #region Contract invariant

        /// <summary>
        /// Holds the non-null rule that the constructor enforces.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_innerException != null);
        }

        #endregion // Contract invariant
    }
}
