/*
 * Serves FTP, HTTP and HTTPS URIs as streams through WebClient.TryOpenRead, and tests whether a
 * resource exists with a separately created web request. Errors returned by the Try helpers are
 * wrapped in failure results rather than thrown. Both operations require CanHandle to accept the
 * URI first.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.Extensions;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.InformationResources
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Information resource handler that handles <c>"FTP"</c>, <c>"HTTP"</c>, and <c>"HTTPS"</c>
/// URI scheme devices, using <see cref="WebClient"/>; providing a stream.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class WebStreamResourceHandler : IInformationResourceHandler<Stream>
{
    // InformationResourceHandler implementation

    [Throws(typeof(ArgumentNullException))]
    public bool CanHandle(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // Only these three schemes are accepted; URIs with any other scheme are left to other
        // handlers.
        return uri.HasScheme(Uri.UriSchemeFtp) || uri.HasScheme(Uri.UriSchemeHttp) ||
            uri.HasScheme(Uri.UriSchemeHttps);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<Stream?> GetResource(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresState(CanHandle(uri));

        // A new WebClient is created for each call; on success the opened stream is returned
        // inside the result.
        Exception? exception = new WebClient().TryOpenRead(uri, out Stream? webStream);
        if (exception != null)
            return ValueResult.Failure<Stream?>(exception);
        return ValueResult.Success(webStream);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<bool> ResourceExists(Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresState(CanHandle(uri));

        // WebClient's GetWebRequest is a protected method, and we do not want to mess with
        // setting its protected property; therefore resorting to WebRequestUtilities.TryCreate.
        Exception? exception = WebRequestUtilities.TryCreate(uri, out WebRequest? webRequest);
        if (exception != null)
            return ValueResult.Failure<bool>(exception);

        // The existence check needs an HttpWebRequest. When the created request is some other
        // WebRequest type, the error returned by the cast ends the call as a failure.
        exception = webRequest.TryCast(out HttpWebRequest? httpWebRequest);
        if (exception != null)
            return ValueResult.Failure<bool>(exception);
        // The result of HeadMethodSuccess is returned unchanged, so its success flag and value
        // become this method's answer.
        return httpWebRequest.HeadMethodSuccess();
    }
}

}
