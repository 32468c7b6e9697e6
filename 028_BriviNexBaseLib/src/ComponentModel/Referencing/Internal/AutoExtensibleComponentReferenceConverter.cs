using System.ComponentModel;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extenders;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
    /// <summary>A type converter for the <see cref="IComponent"/> type. Uses design-time containers
    /// for enumerating existing component references. Offers to create new auto-extensible ones.</summary>
    internal class AutoExtensibleComponentReferenceConverter<T> : ComponentReferenceConverter<T>
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The lock object is static and readonly, so it has to exist before any converter
            // instance uses it.
            Contract.Invariant(ExtensibleConvertersLocker != null);
        }

        /// <summary>A locker for <see cref="_extensibleConverters"/>.</summary>
        [NotNull]
        private static readonly object ExtensibleConvertersLocker = new object();

        /// <summary>Indicates whether the extensible converters have been retrieved.</summary>
        private static volatile bool _extensibleConvertersRetrieved;

        /// <summary>An array of extensible converters.</summary>
        [CanBeNull]
        private static TypeConverter[] _extensibleConverters;
    }
}
