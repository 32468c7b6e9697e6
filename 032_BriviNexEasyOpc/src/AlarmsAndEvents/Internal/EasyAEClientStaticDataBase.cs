/*
 * Holds the two parameter sets an alarms and events client starts from: adaptable parameters and
 * shared parameters. Both backing fields start at the respective Default objects, so a new
 * instance needs no setup. The object invariant requires both fields to stay non-null. The
 * property getters promise non-null results and the setters reject null.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region EasyAEClientStaticDataBase class

    /// <summary>
    /// A public class that is not sealed; EasyAEClientStaticData derives from it and adds only an
    /// empty invariant method.
    /// </summary>
    [TesterAttribute(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase")]
    [ComVisible(false)]
    public class EasyAEClientStaticDataBase
    {
        #region AdaptableParameters

        /// <summary>
        /// Gets or sets the adaptable parameters.
        /// </summary>
        /// <value>
        /// The <see cref="EasyAEAdaptableParameters"/> class instance describing the
        /// adaptable parameters.
        /// </value>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyAEAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public EasyAEAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
                return default;
            }

            // A null value fails here, matching the InvalidValue attribute above that pairs null
            // with ArgumentNullException.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        #endregion

        #region SharedParameters

        /// <summary>
        /// Gets or sets the shared parameters.
        /// </summary>
        /// <value>
        /// The <see cref="EasyAESharedParameters"/> class instance describing the
        /// shared parameters.
        /// </value>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyAESharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        public EasyAESharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
                return default;
            }

            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        #endregion

        #region Object invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields are initialized inline below, so these invariants are meant to hold from
            // construction onward, and the setters keep them by refusing null.
            Contract.Invariant(_adaptableParameters != null);
            Contract.Invariant(_sharedParameters != null);
        }

        #endregion

        #region Private fields

        /// <summary>
        /// DebuggerBrowsable Never hides the backing field in debugger views, leaving only the
        /// public property visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private EasyAEAdaptableParameters _adaptableParameters = EasyAEAdaptableParameters.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private EasyAESharedParameters _sharedParameters = EasyAESharedParameters.Default;

        #endregion
    }

    #endregion
}
