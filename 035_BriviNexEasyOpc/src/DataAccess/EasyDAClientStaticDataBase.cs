using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Static data for <c>EasyDAClient</c>.
    /// </summary>
    /// <seealso cref="EasyDAClient"/>
    /// <seealso cref="EasyDAClientFactory"/>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DataBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EasyDAClientStaticDataBase
    {
        #region Object Invariant

        /// <summary>
        /// Object invariant assertions.
        /// To successfully pass the JIT Debugging dialog, the "Fail fast if invariant fails for contract violations" checkbox
        /// has to be checked in the Debugging &gt; JIT node of the "Options" dialog (from the "Tools" menu).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The fields start from the Default instances and both setters reject null, which
            // keeps these references non-null.
            Contract.Invariant(_adaptableParameters != null);
            Contract.Invariant(_sharedParameters != null);
        }

        #endregion


        #region Instance Fields

        /// <summary>
        /// Field for <see cref="AdaptableParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private EasyDAAdaptableParameters _adaptableParameters = EasyDAAdaptableParameters.Default;

        /// <summary>
        /// Field for <see cref="SharedParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private EasyDASharedParameters _sharedParameters = EasyDASharedParameters.Default;

        #endregion


        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyDAClientStaticDataBase()
        {
            // Yes, we need this explicitly declared, so that it can be called by code-generated code.
        }

        #endregion


        #region Public Instance Properties

        /// <summary>
        /// Gets or sets adaptable parameter values used when connecting to the OPC DA server.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
                // Returns the stored instance, not a copy, so changes made through it affect this
                // object.
                return _adaptableParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Stores the caller's reference as is; later changes the caller makes to that
                // object show through here.
                _adaptableParameters = value;
            }
        }


        /// <summary>
        /// Gets or sets shared parameter values (parameter values shared by all object supplied by a factory) used when connecting to the OPC DA server.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyDASharedParameters))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public EasyDASharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDASharedParameters>();
                return _sharedParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // As with AdaptableParameters, null is rejected and the reference is kept, not
                // copied.
                _sharedParameters = value;
            }
        }

        #endregion
    }
}
