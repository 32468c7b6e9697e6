using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Presentation.LiveBinding.Internal;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Tells which named reference type stands for a component of a given target type.
    /// </summary>
    internal static class WpfComponentReferenceTypes
    {
        /// <summary>
        /// Returns the named reference type that can stand for an object of <paramref name="targetType"/>: the
        /// specialized reference when one implements the target type, otherwise <see cref="NamedReference"/>.
        /// </summary>
        [NotNull]
        public static Type GetReferenceType([NotNull] Type targetType)
        {
            foreach (Type referenceType in new[] { typeof(DataConverterNamedReference), typeof(ExtenderEventProviderNamedReference) })
                if (targetType.IsAssignableFrom(referenceType) && targetType != typeof(object))
                    return referenceType;
            return typeof(NamedReference);
        }
    }
}
