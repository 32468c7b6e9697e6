/*
 * Holds the two parameter objects used by event client operations: adaptable parameters and shared
 * parameters. Each backing field starts at its type's Default value, so neither property is null,
 * even before a serializer assigns anything. Both setters refuse null, both getters promise a
 * non-null result, and a contract invariant restates that both fields stay non-null. The two
 * properties are independent, so they can be set in either order.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

// ReSharper disable CheckNamespace


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Static data from EasyAEClient.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase")]
    // For testing
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EasyAEClientStaticDataBase
    {
        #region !! Public properties !!

        // Storage considerations:
        // We initialize to non-null values to make the serializers' work easier.

        /// <summary>
        /// Adaptable parameters for event client operations.
        /// </summary>
        [NotNull]
        // For testing
        [ValidValues(typeof(EasyAEAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue((string) null, typeof(System.ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyAEAdaptableParameters AdaptableParameters
        {
            // The non-null promise holds from construction onward, because the field starts at
            // EasyAEAdaptableParameters.Default and the setter blocks null.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
                return _adaptableParameters;
            }
            set
            {
                // Null is refused before the field is touched, so a failed assignment keeps the
                // previous value; the test attribute above expects ArgumentNullException in that
                // case.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _adaptableParameters = value;
            }
        }

        /// <summary>
        /// Shared parameters for event client operations.
        /// </summary>
        [NotNull]
        // For testing
        [ValidValues(typeof(EasyAESharedParameters))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue((string) null, typeof(System.ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyAESharedParameters SharedParameters
        {
            // This follows the same pattern as AdaptableParameters: the result is non-null because
            // the field starts at a Default value.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
                return _sharedParameters;
            }
            set
            {
                // Null is checked before assignment, so the prior value survives a rejected set.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _sharedParameters = value;
            }
        }

        #endregion

        #region !! Private Data Members !!

        /// <summary>
        /// This field is hidden from debugger views; read it through the AdaptableParameters
        /// property instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEAdaptableParameters _adaptableParameters = EasyAEAdaptableParameters.Default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAESharedParameters _sharedParameters = EasyAESharedParameters.Default;

        #endregion

        #region !! Contract Invariants !!

        /// <summary>
        /// This restates the non-null rule that both setters enforce; any new code that writes
        /// these fields directly must keep it.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_adaptableParameters != null);
            Contract.Invariant(_sharedParameters != null);
        }

        #endregion
    }
}
