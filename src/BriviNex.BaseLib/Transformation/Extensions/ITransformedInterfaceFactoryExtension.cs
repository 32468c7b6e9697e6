using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Transformation.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="ITransformedInterfaceFactory"/> interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ITransformedInterfaceFactoryExtension
    {
        #region 'Create' extension methods

        /// <summary>
        /// Creates a transformed interface.
        /// </summary>
        /// <param name="transformedInterfaceFactory">The transformed interface factory.</param>
        /// <param name="sourceType">The source interface type.</param>
        /// <param name="targetTypes">The target interface type.</param>
        /// <param name="original">The original object.</param>
        /// <returns>
        /// New interface or <b>null</b>.
        /// </returns>
        /// <exception cref="CreateFailedException">Create failed.</exception>
        [CanBeNull]
        public static object Create([NotNull] this ITransformedInterfaceFactory transformedInterfaceFactory, [NotNull] Type sourceType,
            [NotNull] IEnumerable<Type> targetTypes, [NotNull] object original)
        {
            // Both overloads check every argument before delegating, so a null fails here with the
            // caller's parameter name.
            Always.RequiresNotNull(transformedInterfaceFactory, nameof(transformedInterfaceFactory));
            Always.RequiresNotNull(sourceType, nameof(sourceType));
            Always.RequiresNotNull(targetTypes, nameof(targetTypes));
            Always.RequiresNotNull(original, nameof(original));

            // Without an explicit provider, NullServiceProvider.Instance is used, so the factory
            // always receives a non-null provider.
            return transformedInterfaceFactory.Create(sourceType, targetTypes, original, NullServiceProvider.Instance);
        }

        /// <summary>
        /// Creates a transformed interface.
        /// </summary>
        /// <param name="transformedInterfaceFactory">The transformed interface factory.</param>
        /// <param name="sourceType">The source interface type.</param>
        /// <param name="targetTypes">The target interface type.</param>
        /// <param name="original">The original object.</param>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns>
        /// New interface or <b>null</b>.
        /// </returns>
        /// <exception cref="CreateFailedException">Create failed.</exception>
        [CanBeNull]
        public static object Create([NotNull] this ITransformedInterfaceFactory transformedInterfaceFactory, [NotNull] Type sourceType,
            [NotNull] IEnumerable<Type> targetTypes, [NotNull] object original, [NotNull] IServiceProvider serviceProvider)
        {
            Always.RequiresNotNull(transformedInterfaceFactory, nameof(transformedInterfaceFactory));
            Always.RequiresNotNull(sourceType, nameof(sourceType));
            Always.RequiresNotNull(targetTypes, nameof(targetTypes));
            Always.RequiresNotNull(original, nameof(original));
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            // The two nulls fill the factory's extra arguments, so this overload supplies only
            // source, targets, original and provider.
            return transformedInterfaceFactory.Create(sourceType, targetTypes, null, original, null, serviceProvider);
        }

        #endregion // 'Create' extension methods
    }
}
