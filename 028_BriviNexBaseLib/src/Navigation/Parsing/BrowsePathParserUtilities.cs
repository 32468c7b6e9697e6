/*
 * Builds IStringParsingError objects from a BrowsePathFormatErrorCode, with or without an inner
 * exception; both overloads declare through ContractUtils that they never return null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Navigation.Parsing
{
/// <summary>
/// Various utilities related to <see cref="BrowsePathParser"/> objects.
/// </summary>
static class BrowsePathParserUtilities
{
    [NotNull]
    public static IStringParsingError CreateError(BrowsePathFormatErrorCode code)
    {
        ContractUtils.EnsuresNotNullResult<IStringParsingError>();
        return default(IStringParsingError);
    }

    /// <summary>
    /// The inner exception may be null, as its CanBeNull annotation allows; the non-null result
    /// rule is the same as in the one-argument overload.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public static IStringParsingError CreateError(BrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
    {
        ContractUtils.EnsuresNotNullResult<IStringParsingError>();
        return default(IStringParsingError);
    }
}
}
