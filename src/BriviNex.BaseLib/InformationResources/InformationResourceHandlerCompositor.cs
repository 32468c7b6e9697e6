/*
 * Combines the IInformationResourceHandler instances held in Interfaces behind a single handler
 * interface. CanHandle is true if any handler accepts the URI. GetResource and ResourceExists
 * forward to the first handler, in Interfaces order, that accepts it, so that order sets priority.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.InformationResources
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Information resource handler compositor.
/// </summary>
/// <typeparam name="TInformation">The type of the information.</typeparam>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class InformationResourceHandlerCompositor<TInformation> :
    InterfaceCompositorBase<IInformationResourceHandler<TInformation>>, IInformationResourceHandler<TInformation>
{
    [Throws(typeof(ArgumentNullException))]
    public bool CanHandle(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        // Any stops at the first accepting handler; with no handlers the answer is false.
        return Interfaces.Any(handler => handler.CanHandle(uri));
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<TInformation?> GetResource(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        // This state check runs the CanHandle scan, and First below scans again, so a handler's
        // CanHandle can run twice per call.
        Always.RequiresState(CanHandle(uri));

        // For example, with handler A accepting only FTP and handler B accepting FTP and HTTP, an
        // HTTP URI goes to B and an FTP URI goes to A.
        return Interfaces.First(handler => handler.CanHandle(uri)).GetResource(uri);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<bool> ResourceExists(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresState(CanHandle(uri));

        // Uses the same first-match rule as GetResource, so both methods pick the same handler for
        // a URI as long as each CanHandle answers consistently.
        return Interfaces.First(handler => handler.CanHandle(uri)).ResourceExists(uri);
    }
}

}
