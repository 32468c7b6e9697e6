/*
 * Adds a non-null endpoint URL string and session name to the user identity, application identity
 * and communication security ranking kept by the base context. Both strings are set only in the
 * constructor and exposed through get-only properties. The constructors chain into the string
 * overload, which runs the base constructor, checks both strings and stores them.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Security.Subject;

/// <remarks>
/// Immutable.
/// </remarks>
[CLSCompliant(false)]
[ComVisible(false)]
[ExceptionContractAnnotation]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAIdentityContext : IdentityContext
{
    /// <summary>
    /// Empty strings pass the null checks, so this overload has no argument that can fail.
    /// </summary>
    [ThrowsNothing]
    public UAIdentityContext()
        : this(null, null, CommunicationSecurityRanking.Null, "", "")
    {
    }

    [Throws(typeof(ArgumentNullException))]
    public UAIdentityContext(IUserIdentity? userIdentity, IApplicationIdentity? applicationIdentity,
        CommunicationSecurityRanking communicationSecurityRanking,
        [NotNull] string endpointUrlString, [NotNull] string sessionName)
        : base(userIdentity, applicationIdentity, communicationSecurityRanking)
    {
        // These checks run after the base constructor has already taken the identities and
        // ranking; a null here throws ArgumentNullException.
        Always.RequiresNotNull(endpointUrlString);
        Always.RequiresNotNull(sessionName);
        EndpointUrlString = endpointUrlString;
        SessionName = sessionName;
    }

    /// <summary>
    /// Both arguments are checked in the initializer, before any constructor body runs;
    /// OriginalString keeps the URL text as given rather than in Uri's normalized form.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAIdentityContext(IUserIdentity? userIdentity, IApplicationIdentity? applicationIdentity,
        CommunicationSecurityRanking communicationSecurityRanking,
        [NotNull] Uri endpointUrl,
        [NotNull] string sessionName)
        : this(userIdentity, applicationIdentity, communicationSecurityRanking,
            Always.PassThroughNonNull(endpointUrl).OriginalString, Always.PassThroughNonNull(sessionName))
    {
    }

    [NotNull]
    [ThrowsNothing]
    public string EndpointUrlString { get; }

    [NotNull]
    [ThrowsNothing]
    public string SessionName { get; }
}
