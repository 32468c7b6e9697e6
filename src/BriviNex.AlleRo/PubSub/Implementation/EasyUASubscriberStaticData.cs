/*
 * Holds two parameter objects for a subscriber, an adaptable set and a shared set. Each starts as
 * its type's Default instance, and the properties read and write the backing fields directly.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    internal sealed class EasyUASubscriberStaticData
    {
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(useDefaultValueAsIs: true)]
        [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
        [NotNull]
        public EasyUASubscriberAdaptableParameters AdaptableParameters
        {
            get { return _adaptableParameters; }
            // The setter stores the value as given. The attributes above record null as invalid
            // input that is expected to raise ArgumentNullException.
            set { _adaptableParameters = value; }
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(useDefaultValueAsIs: true)]
        [ValidValues(typeof(EasyUASubscriberSharedParameters))]
        [NotNull]
        public EasyUASubscriberSharedParameters SharedParameters
        {
            get { return _sharedParameters; }
            set { _sharedParameters = value; }
        }

        /// <summary>
        /// This is an empty invariant method. It is kept only because the CodeContracts naming
        /// convention calls for it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Style", "IDE1006:Naming Styles", Justification = "Method dictated by 'CodeContracts'")]
        [UsedImplicitly]
        private void ObjectInvariant() {}

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASubscriberAdaptableParameters _adaptableParameters = EasyUASubscriberAdaptableParameters.Default;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASubscriberSharedParameters _sharedParameters = EasyUASubscriberSharedParameters.Default;
    }
}
