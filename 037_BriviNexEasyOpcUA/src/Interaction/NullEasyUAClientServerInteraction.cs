using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Interaction;

/// <summary>
/// Represents a dummy implementation of an interaction provider that is used when no actual interaction is desired.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NullEasyUAClientServerInteraction : IEasyUAClientServerInteraction
{
    #region Constructor

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <remarks>
    /// Currently has no function.
    /// </remarks>
    public NullEasyUAClientServerInteraction()
    {
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Provides initialized instance of the class.
    /// </summary>
    /// <remarks>
    /// Using this instance is faster than creating your own instance, that might be required otherwise for some purpose.
    /// </remarks>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    public static readonly NullEasyUAClientServerInteraction Instance = new();

    #endregion

    #region Public Functions

    /// <summary>
    /// Determines whether communication to the domain of the given endpoint should be allowed, without any interaction.
    /// </summary>
    /// <returns>
    /// The value of <paramref name="defaultReply"/>.
    /// </returns>
    public bool AllowEndpointDomain(IServiceProvider serviceProvider, string endpointUrl, string domains,
        IPkiCertificate serverCertificate,
        bool defaultReply,
        int millisecondsTimeout)
    {
        // The arguments are checked before the default is returned, so a null still fails here
        // even though none of these values affects the answer.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(endpointUrl, nameof(endpointUrl));
        Always.RequiresNotNull(domains, nameof(domains));
        Always.RequiresNotNull(serverCertificate, nameof(serverCertificate));
        // The default reply is passed back unchanged, so whether the endpoint domain is allowed
        // rests wholly on the caller; the timeout is not used.
        return defaultReply;
    }

    /// <summary>
    /// Cancels the interactions within the given cancellation group.
    /// </summary>
    /// <returns>
    /// Always <c>true</c>.
    /// </returns>
    public bool CancelNotificationGroup(IServiceProvider serviceProvider, object cancellationGroup)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(cancellationGroup, nameof(cancellationGroup));
        // With no interactions ever open, there is nothing to cancel, and the cancellation is
        // reported as successful.
        return true;
    }

    /// <summary>
    /// Decides whether to accept an invalid certificate, without any interaction.
    /// </summary>
    /// <returns>
    /// The value of <paramref name="defaultAccept"/>.
    /// </returns>
    public bool AcceptCertificate(IServiceProvider serviceProvider, string caption, string endpointUriString,
        string validationErrorMessage, IPkiCertificate certificate, IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
        bool defaultAccept, int millisecondsTimeout,
        object cancellationGroup)
    {
        // The URI string, the store group and the cancellation group are not checked, so null is
        // accepted for them; only the four arguments below are required.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(caption, nameof(caption));
        Always.RequiresNotNull(validationErrorMessage, nameof(validationErrorMessage));
        Always.RequiresNotNull(certificate, nameof(certificate));
        // The default acceptance is passed back unchanged, so whether the certificate is
        // accepted rests wholly on the caller; the timeout is not used.
        return defaultAccept;
    }

    #endregion
}
