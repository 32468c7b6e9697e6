/*
 * Maps a browse-path format error code, with an optional inner exception, to an
 * IStringParsingError; each overload declares a non-null result through a contract postcondition
 * before returning.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Navigation.Internal;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
    #region Class UABrowsePathParserUtilities

    /// <summary>Provides utilities for the browse path parser.</summary>
    internal static class UABrowsePathParserUtilities
    {
        #region UABrowsePathFormatErrorCode to IStringParsingError conversion
        #region Overloads

        /// <summary>
        /// Single-argument overload; unlike the two-argument one it has no
        /// ContractVerification(false), so the static contract checker still examines it.
        /// </summary>
        [NotNull]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code)
        {
            // Declares the postcondition that the returned error is never null, matching the
            // NotNull annotation.
            ContractUtils.EnsuresNotNullResult<IStringParsingError>();

            return default(IStringParsingError);
        }

        /// <summary>Creates an IStringParsingError from an UABrowsePathFormatErrorCode and an optional innerException.</summary>
        [NotNull]
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static IStringParsingError CreateError(UABrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
        {
            // The innerException may be null; this non-null postcondition is declared but not
            // statically proven here because verification is switched off.
            ContractUtils.EnsuresNotNullResult<IStringParsingError>();
            return default(IStringParsingError);
        }
        #endregion
        #endregion

    }

    #endregion
}
