using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Aliasing.Internal.Extensions;

/// <summary>
/// Provides extension methods for <see cref="IAliasProvider"/>.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public static class IAliasProviderExtension
{
    /// <summary>
    /// Resolves the alias.
    /// </summary>
    /// <typeparam name="TAlias">The type of the alias.</typeparam>
    /// <returns>
    /// The alias of given name, if successful;
    /// <see cref="OperationResult"/> carrying operation failure details, if the method fails.
    /// </returns>        
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<TAlias> ResolveAlias<TAlias>(
        [NotNull] this IAliasProvider aliasProvider, [NotNull] string aliasName)
    {
        // A null provider or name throws rather than producing a failed result; only the later
        // checks report failure through the returned result.
        Always.RequiresNotNull(aliasProvider, nameof(aliasProvider));
        Always.RequiresNotNull(aliasName, nameof(aliasName));

        // The name is already known to be non-null here, so this only catches the empty string and
        // gives it its own error id instead of a lookup miss.
        if (string.IsNullOrEmpty(aliasName))
            return ValueResult.Failure<TAlias>(new CustomException(
                $"Empty alias name is invalid and cannot be resolved (alias type \"{typeof(TAlias).GetDisplayName()}\").")
                .SetErrorId("BriviNex.{75F672C6}"));

        ValueResult aliasResult = aliasProvider.FindAlias(aliasName);
        // A null result from the provider means the name is not present, which is reported
        // separately from a lookup that ran and failed.
        if (aliasResult is null)
            return ValueResult.Failure<TAlias>(new CustomException(
                $"Alias '{aliasName}' not found (alias type \"{typeof(TAlias).GetDisplayName()}\").")
                .SetErrorId("BriviNex.{3C752B28}"));
        // A failed lookup is passed on as is, so the caller sees the provider's own error and not
        // a type mismatch.
        if (!aliasResult.Succeeded)
            return ValueResult.FromFailed<TAlias>(aliasResult);

        object aliasValue = aliasResult.Value;
        // A null value fails this pattern test and is reported as "null" in the message.
        if (!(aliasValue is TAlias alias))
            return ValueResult.Failure<TAlias>(new CustomException(
                $"Alias '{aliasName}' is not a \"{typeof(TAlias).GetDisplayName()}\", but rather a \"{(aliasValue?.GetType().GetDisplayName() ?? "null")}\".")
                .SetErrorId("BriviNex.{DAB9550B}"));

        return ValueResult.Success(alias);
    }

    /// <summary>
    /// Resolves the aliasable object.
    /// </summary>
    /// <typeparam name="TAliasable">The type of the aliasable type.</typeparam>
    /// <returns>
    /// The aliasable object, if successful;
    /// <see cref="OperationResult"/> carrying operation failure details, if the method fails.
    /// </returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult<TAliasable> ResolveAliasableObject<TAliasable>([NotNull] this IAliasProvider aliasProvider,
        [NotNull] TAliasable aliasable)
        where TAliasable : IAliasable
    {
        Always.RequiresNotNull(aliasProvider, nameof(aliasProvider));
        Always.RequiresNotNull(aliasable, nameof(aliasable));

        // An object that is not aliased is returned unchanged, and its alias name is never read.
        if (!aliasable.IsAliased)
            return ValueResult.Success(aliasable);
        string aliasName = aliasable.AliasName;
        // The resolved value must itself be a TAliasable, so an alias that points to a value of
        // another type fails with the type mismatch error.
        return aliasProvider.ResolveAlias<TAliasable>(aliasName);
    }
}
