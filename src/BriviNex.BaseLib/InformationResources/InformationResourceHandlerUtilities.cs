using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.InformationResources
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Information resource handler utilities.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
public static class InformationResourceHandlerUtilities
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Performs the resource existence test.
/// </summary>
/// <typeparam name="TInformation">The type of the information.</typeparam>
/// <param name="interactionProvider">The interaction provider.</param>
/// <param name="serviceProvider">The service provider.</param>
/// <param name="informationResourceHandler">The information resource handler.</param>
/// <param name="uri">URI of the resource to test.</param>
/// <param name="reportSuccess">true to report success via
/// the interaction provider message.</param>
/// <returns>true on success, false on failure.</returns>
////////////////////////////////////////////////////////////////////////////////////////////////////

public static bool ResourceExistenceTest<TInformation>(
    [NotNull] IInteractionProvider interactionProvider, [NotNull] IServiceProvider serviceProvider,
    [NotNull] IInformationResourceHandler<TInformation> informationResourceHandler, [NotNull] Uri uri,
    bool reportSuccess)
{
    // Each argument is checked before any call, so a null never reaches the handler or the
    // interaction provider.
    Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
    Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
    Always.RequiresNotNull(informationResourceHandler, nameof(informationResourceHandler));
    Always.RequiresNotNull(uri, nameof(uri));

    // A failed lookup and a missing resource are reported separately: the first carries the
    // exception, the second a message naming the URI.
    ValueResult<bool> resultObject = informationResourceHandler.ResourceExists(uri);
    if (!resultObject.Succeeded)
    {
        interactionProvider.Fault(serviceProvider, "Resource Existence Test Error",
            resultObject.Exception);
        // Both failure paths report through Fault and return false, whatever reportSuccess says.
        return false;
    }

    if (!resultObject.Value)
    {
        interactionProvider.Fault(serviceProvider, "Resource Existence Test Failure",
            $"The specified resource ({uri}) does not exist.");
        return false;
    }

    // Success is shown only on request; a silent check still returns true.
    if (reportSuccess)
    {
        interactionProvider.Message(serviceProvider, "Resource Existence Test Success",
            $"The specified resource ({uri}) exists.");
    }

    return true;
}
}

}
