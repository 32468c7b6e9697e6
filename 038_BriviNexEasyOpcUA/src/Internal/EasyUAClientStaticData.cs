/*
 * Holds two replaceable parameter objects for the client, one adaptable and one shared. Each
 * starts as its type's Default instance and can be swapped through a property whose setter rejects
 * null. Because both fields start non-null and can only be set through those setters, the declared
 * invariant that neither is null holds throughout.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Static data specific to the client.
    /// </summary>
    internal class EasyUAClientStaticData
    {
        /// <summary>
        /// Gets or sets the instance of the adaptable implementation core.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        public EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                // Can promise a non-null result because the field starts at Default and the setter
                // admits only non-null values.
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return _adaptableParameters;
            }
            set
            {
                // Rejecting null here is what keeps the getter's non-null guarantee and the
                // invariant below true.
                ContractUtils.RequiresNotNull(value, "value");
                _adaptableParameters = value;
            }
        }

        /// <summary>
        /// Starts at EasyUAAdaptableParameters.Default, so a fresh instance is usable before
        /// anything is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAAdaptableParameters _adaptableParameters = EasyUAAdaptableParameters.Default;

        /// <summary>
        /// Gets or sets the instance of the shared implementation core.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyUASharedParameters))]
        public EasyUASharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
                return _sharedParameters;
            }
            set
            {
                // Same null rule as AdaptableParameters, so SharedParameters never returns null.
                ContractUtils.RequiresNotNull(value, "value");
                _sharedParameters = value;
            }
        }

        /// <exclude/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASharedParameters _sharedParameters = EasyUASharedParameters.Default;

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // States for the contract tools that both parameter fields stay non-null after
            // construction and after every property set.
            Contract.Invariant(_adaptableParameters != null);
            Contract.Invariant(_sharedParameters != null);
        }
    }
}
