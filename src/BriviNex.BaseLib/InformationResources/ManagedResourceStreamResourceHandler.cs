/*
 * Serves .NET managed resources as streams for URIs that IsManagedResource accepts. GetResource
 * and ResourceExists both require CanHandle first. They then call StreamUtilities helpers that
 * report errors by returning an exception, and those exceptions are wrapped in failure results
 * instead of being thrown.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.InformationResources
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Information resource handler that handles managed resource URIs,
/// providing a stream for .NET managed resources.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ManagedResourceStreamResourceHandler : IInformationResourceHandler<Stream>
{
    // InformationResourceHandler implementation

    [Throws(typeof(ArgumentNullException))]
    public bool CanHandle(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        return uri.IsManagedResource();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<Stream?> GetResource(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        // Declared to throw InvalidOperationException when the URI is not a managed resource URI;
        // callers such as the compositor check CanHandle before calling.
        Always.RequiresState(CanHandle(uri));

        Exception? exception = StreamUtilities.TryGetFromManagedResource(uri, false, out Stream? stream);
        if (exception != null)
            return ValueResult.Failure<Stream?>(exception);
        // No exception but no stream means the resource was not found. That case becomes a failure
        // carrying a CustomException with its own error id, so a successful result from this
        // method always holds a non-null stream.
        if (stream == null)
            return ValueResult.Failure<Stream?>(new CustomException(
                $"Could not find managed resource \"{uri}\" for getting its stream.")
                .SetErrorId("BriviNex.{6D1C4B92}"));
        return ValueResult.Success(stream);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<bool> ResourceExists(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresState(CanHandle(uri));

        Exception? exception = StreamUtilities.TryManagedResourceExists(uri, false,
            out bool managedResourceExists);
        // Helper errors become failures, while a missing resource is a success with false, which
        // lets callers tell the two cases apart.
        if (exception != null)
            return ValueResult.Failure<bool>(exception);
        return ValueResult.Success(managedResourceExists);
    }
}

}
