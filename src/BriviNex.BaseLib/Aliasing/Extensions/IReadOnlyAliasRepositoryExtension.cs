using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.Extensions;

/// <summary>
/// Provides extension methods for <see cref="IReadOnlyAliasRepository"/>.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public static class IReadOnlyAliasRepositoryExtension
{
    /// <summary>
    /// Gets all alias names in this repository.
    /// </summary>
    /// <returns>
    /// Enumerable of alias names, if successful;
    /// <see cref="OperationResult"/> carrying operation failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<IEnumerable<string>> GetAliasNames(
        [NotNull] this IReadOnlyAliasRepository readOnlyAliasRepository)
    {
        // AliasFilter.Empty is passed so the repository applies no filter and every alias name is
        // returned.
        return Always.PassThroughNonNull(readOnlyAliasRepository, nameof(readOnlyAliasRepository))
            .GetAliasNames(AliasFilter.Empty);
    }

    /// <summary>
    /// Gets the set of namespaces in this repository.
    /// </summary>
    /// <returns>
    /// Enumerable of namespaces, if successful;
    /// <see cref="OperationResult"/> carrying operation failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<IEnumerable<string>> GetNamespaces(
        [NotNull] this IReadOnlyAliasRepository readOnlyAliasRepository)
    {
        // The empty string is passed as the argument to GetNamespaces; what it selects is decided
        // by the repository, and this overload always passes it.
        return Always.PassThroughNonNull(readOnlyAliasRepository, nameof(readOnlyAliasRepository))
            .GetNamespaces(string.Empty);
    }
}
