/*
 * Builds parse errors for browse path parsing from a UABrowsePathFormatErrorCode. One overload
 * also takes an inner exception, which may be null. Both overloads declare a non-null error as
 * their result through their contracts.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Parsing
{
    internal static class UABrowsePathParserUtilities
    {
        [NotNull]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code)
        {
            ContractUtils.EnsuresNotNullResult<IStringParsingError>();
            return default(IStringParsingError);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
        {
            ContractUtils.EnsuresNotNullResult<IStringParsingError>();
            return default(IStringParsingError);
        }
    }
}
