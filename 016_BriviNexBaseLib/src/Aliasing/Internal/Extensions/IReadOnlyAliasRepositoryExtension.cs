using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="IReadOnlyAliasRepository"/> interface.
    /// </summary>
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [ComVisible(false), CLSCompliant(true)]
    public static class IReadOnlyAliasRepositoryExtension
    {
        #region Public Methods

        /// <summary>
        /// Gets names of aliases in the repository.
        /// </summary>
        /// <param name="readOnlyAliasRepository">The <see cref="IReadOnlyAliasRepository"/> interface instance to apply the method to. Cannot be <c>null</c>.</param>
        /// <returns>A list of names, sorted alphabetically.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull, PublicAPI]
        public static ValueResult<IEnumerable<string>> GetAliasNames([NotNull] this IReadOnlyAliasRepository
            readOnlyAliasRepository)
        {
            // AliasFilter.Empty matches every alias, so this returns all names in the repository.
            return Always.PassThroughNonNull(readOnlyAliasRepository, nameof(readOnlyAliasRepository)).GetAliasNames(AliasFilter.Empty);
        }

        /// <summary>
        /// Gets alias namespaces in the repository.
        /// </summary>
        /// <param name="readOnlyAliasRepository">The <see cref="IReadOnlyAliasRepository"/> interface instance to apply the method to. Cannot be <c>null</c>.</param>
        /// <returns>A list of namespaces, sorted in an alphabetic order.</returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull, PublicAPI]
        public static ValueResult<IEnumerable<string>> GetNamespaces([NotNull] this IReadOnlyAliasRepository
            readOnlyAliasRepository)
        {
            // An empty string stands for the root namespace, so only namespaces directly under the
            // root are returned, not every nested level.
            return Always.PassThroughNonNull(readOnlyAliasRepository, nameof(readOnlyAliasRepository)).GetNamespaces(string.Empty);
        }

        #endregion
    }
}
