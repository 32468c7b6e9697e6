using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Internal
{
    // EasyUAClient is designed to be used often as a default constructed static instance.
    // .NET does not support static constructors that have parameters.
    // It would also be better to avoid general mutable static state.
    // As a medium-way solution, static data are kept here.

    /// <summary>
    /// Static (shared) data of the <see cref="EasyUAClient" /> class.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyUAClientStaticData
    {
        /// <summary>
        /// Factory method that creates an instance of default monitoring parameters.
        /// </summary>
        /// <returns>
        /// Default monitoring parameters.
        /// </returns>
        [NotNull]
        public static UAMonitoringParameters CreateMonitoringParameters()
        {
            // The shared Default instance is returned and no new object is created, so callers
            // must not try to change it.
            return UAMonitoringParameters.Default; // Immutable Singleton
        }

        /// <summary>
        /// Factory method that creates an instance of default subscription parameters.
        /// </summary>
        /// <returns>
        /// Default subscription parameters.
        /// </returns>
        [NotNull]
        public static UASubscriptionParameters CreateSubscriptionParameters()
        {
            // A new instance is created on every call; the argument 0 is passed through to the
            // UASubscriptionParameters constructor.
            return new UASubscriptionParameters(0);
        }

        /// <summary>
        /// Gets or sets the adaptable parameters to be used implicitly
        /// (when no explicit adaptable parameters are supplied where a method needs it
        /// and a default value is warranted.
        /// </summary>
        /// <returns>The parameters object.</returns>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException)),
         BriviNex.BaseLib.Testing.PropertyBehavior(true),
         NotNull,
         BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
         BriviNex.BaseLib.Testing.ValidValues(typeof(EasyUAClientAdaptableParameters))]
        public EasyUAClientAdaptableParameters AdaptableParameters
        {
            get => _adaptableParameters;
            set
            {
                // Null is rejected so the getter can always return a non-null value; the field
                // starts at the non-null Default.
                value.RequiresNotNull(nameof(value));
                _adaptableParameters = value;
            }
        }

        // Must be either EasyUAClientAdaptableParameters, or a valid derivative.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private EasyUAClientAdaptableParameters _adaptableParameters = EasyUAClientAdaptableParameters.Default;

        /// <summary>
        /// Gets or sets the shared parameters to be used implicitly
        /// (when no explicit adaptable parameters are supplied where a method needs it
        /// and a default value is warranted.
        /// </summary>
        /// <returns>The parameters object.</returns>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException)),
         NotNull,
         BriviNex.BaseLib.Testing.PropertyBehavior(true),
         BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
         BriviNex.BaseLib.Testing.ValidValues(typeof(EasyUAClientSharedParameters))]
        public EasyUAClientSharedParameters SharedParameters
        {
            get => _sharedParameters;
            set
            {
                // As with AdaptableParameters, null is refused, which keeps the field non-null
                // from the Default initializer onward.
                value.RequiresNotNull(nameof(value));
                _sharedParameters = value;
            }
        }

        // Must be either EasyUAClientSharedParameters, or a valid derivative.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private EasyUAClientSharedParameters _sharedParameters = EasyUAClientSharedParameters.Default;

        #region Object Invariant

        /// <exclude/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
