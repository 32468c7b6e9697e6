/*
 * Republishes the OPC UA client base's diagnostic-info check as a public static member and adds a
 * response-list check that compares only element counts, with optional tolerance for short or long
 * replies. Every rejection is raised as an exception tagged with an error id, and a response whose
 * count matches the request passes without its items being inspected.
 */
using System;
using System.Collections;
using System.Globalization;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.EasyOpc.UA.Sdk.Shims;

internal class ClientBaseShim : ClientBase
{
    #region Construction

    public ClientBaseShim([NotNull] ITransportChannel channel)
        : base(Check.PassThroughNonNull(channel))
    {
    }

    #endregion


    #region Utility Methods

    public static new void ValidateDiagnosticInfos(
        [CanBeNull] [ItemCanBeNull] DiagnosticInfoCollection response,
        [CanBeNull] [ItemCanBeNull] IList request)
    {
        // Forwards unchanged, so diagnostic lists get the base class's own validation rather than
        // the count check below.
        ClientBase.ValidateDiagnosticInfos(response, request);
    }


    /// <summary>
    /// Verifies that the response list matches the request list.
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ServiceResultException"></exception>
    public static void ValidateResponse([ItemCanBeNull] IList response,
        [ItemCanBeNull] IList request)
    {
        // Strict form: with both flags false, any difference between the two counts throws.
        ValidateResponse(response, request, false, false);
    }


    /// <summary>
    /// Verifies that the response list matches the request list.
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ServiceResultException"></exception>
    public static void ValidateResponse([ItemCanBeNull] IList response,
        [ItemCanBeNull] IList request, bool allowFewerResponses, bool allowMoreResponses)
    {
        // Diagnostic lists are refused here because their rules differ. This test runs before the
        // null test, and a null response never matches it.
        if (response is DiagnosticInfoCollection)
        {
            throw new ArgumentException(
                "Must call ValidateDiagnosticInfos() for DiagnosticInfoCollections.", nameof(response))
                .SetErrorId("BriviNex.{BBB6B276}");
        }
        if (response is null)
        {
            throw new ServiceResultException(StatusCodes.BadUnknownResponse,
                String.Format(CultureInfo.CurrentCulture,
                    "The server returned a null response list (the request element count was {0}).",
                    request.Count))
                .SetErrorId("BriviNex.{191374A7}");
        }
        // Equal counts fall through and return; the elements themselves are never compared.
        if (response.Count != request.Count)
        {
            if (response.Count < request.Count)
            {
                // A short list passes only when allowed and non-empty. For example, with 5
                // requested and allowFewerResponses set, 3 returned passes but 0 returned still
                // throws.
                if (!allowFewerResponses || response.Count == 0)
                {
                    throw new ServiceResultException(StatusCodes.BadUnknownResponse,
                            String.Format(CultureInfo.CurrentCulture,
                                "The server returned a list with less elements ({0}) than expected ({1}).",
                                response.Count, request.Count))
                        .SetErrorId("BriviNex.{63A88171}");
                }
            }
            else
            {
                // When allowMoreResponses is set, a surplus of any size is accepted.
                if (!allowMoreResponses)
                {
                    throw new ServiceResultException(StatusCodes.BadUnknownResponse,
                            String.Format(CultureInfo.CurrentCulture,
                                "The server returned a list with more elements ({0}) than expected ({1}).",
                                response.Count, request.Count))
                        .SetErrorId("BriviNex.{97B07620}");
                }
            }
        }
    }

    #endregion
}
