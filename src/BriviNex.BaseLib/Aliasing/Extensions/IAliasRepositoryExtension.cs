using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.Extensions;

/// <summary>
/// Provides extension methods for <see cref="IAliasRepository"/>.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public static class IAliasRepositoryExtension
{
    /// <summary>
    /// Adds an alias of given name and value.
    /// </summary>
    /// <returns>
    /// <see cref="OperationResult.Success"/>, if the operation succeeds;
    /// <see cref="OperationResult"/> carrying failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public static OperationResult AddAlias([NotNull] this IAliasRepository aliasRepository,
        [NotNull] string aliasName, [NotNull] object value)
    {
        // Each argument is checked in order, so the first null one decides which
        // ArgumentNullException is thrown. New aliases always get AliasMetadata.Default.
        return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository))
            .AddAlias(Always.PassThroughNonNull(aliasName, nameof(aliasName)),
                Always.PassThroughNonNull(value, nameof(value)), AliasMetadata.Default);
    }

    /// <summary>
    /// Modifies an existing alias of given name with new value.
    /// </summary>
    /// <returns>
    /// <see cref="OperationResult.Success"/>, if the operation succeeds;
    /// <see cref="OperationResult"/> carrying failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public static OperationResult ModifyAlias([NotNull] this IAliasRepository aliasRepository,
        [NotNull] string aliasName, [NotNull] object value)
    {
        // Null is passed as the metadata argument, leaving its meaning to the repository; this
        // differs from AddAlias, which passes AliasMetadata.Default.
        return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository))
            .ModifyAlias(Always.PassThroughNonNull(aliasName, nameof(aliasName)),
                Always.PassThroughNonNull(value, nameof(value)), null);
    }

    /// <summary>
    /// Sets an alias of given name and value;
    /// if an existing alias alias already exists, it is modified to the new value.
    /// </summary>
    /// <returns>
    /// <see cref="OperationResult.Success"/>, if the operation succeeds;
    /// <see cref="OperationResult"/> carrying failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public static OperationResult SetAlias([NotNull] this IAliasRepository aliasRepository,
        [NotNull] string aliasName, [NotNull] object value)
    {
        // Like ModifyAlias, this passes null metadata, so a newly created alias and an updated one
        // are both left to the repository's handling of null.
        return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository))
            .SetAlias(Always.PassThroughNonNull(aliasName, nameof(aliasName)),
                Always.PassThroughNonNull(value, nameof(value)), null);
    }

    /// <summary>
    /// Removes the aliases matching given name pattern.
    /// </summary>
    /// <returns>
    /// <see cref="OperationResult.Success"/>, if the operation succeeds (including if the alias didn't exist in
    /// the first place);
    /// <see cref="OperationResult"/> carrying failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public static OperationResult RemoveAliases([NotNull] this IAliasRepository aliasRepository,
        [NotNull] string namePattern)
    {
        // The empty string is passed as the first argument, ahead of the pattern, so only the
        // pattern narrows what gets removed here. Removing nothing still counts as success.
        return Always.PassThroughNonNull(aliasRepository, nameof(aliasRepository))
            .RemoveAliases(string.Empty, Always.PassThroughNonNull(namePattern, nameof(namePattern)));
    }
}
