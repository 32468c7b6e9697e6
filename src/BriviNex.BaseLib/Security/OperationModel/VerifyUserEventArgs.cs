using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.BaseLib.Security.OperationModel;

/// <summary>
/// Encapsulates user verification request, as well as the verified user token.
/// </summary>
[CLSCompliant(true), ComVisible(false)]
[ExceptionContractAnnotation]
public class VerifyUserEventArgs : ProcessedEventArgs
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    [ThrowsNothing]
    public VerifyUserEventArgs()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="userIdentityToken">
    /// User identity token ti be verified.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public VerifyUserEventArgs([NotNull] IUserIdentityToken userIdentityToken)
    {
        // The parameterless constructor leaves UserIdentityToken null, so only this constructor
        // guarantees a token is present.
        Always.RequiresNotNull(userIdentityToken, nameof(userIdentityToken));

        UserIdentityToken = userIdentityToken;
    }

    /// <summary>
    /// Constructor: Deep copy.
    /// </summary>
    /// <param name="other">
    /// Object to be copied.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public VerifyUserEventArgs([NotNull] VerifyUserEventArgs other)
        : base(Always.PassThroughNonNull(other, nameof(other)))
    {
        // Token and identity are assigned by reference, so the copy and the original share those
        // objects. Base state is copied by the base constructor.
        UserIdentityToken = other.UserIdentityToken;
        UserIdentity = other.UserIdentity;
        Result = other.Result;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The user identity token for verification.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public IUserIdentityToken UserIdentityToken { get; set; }

    /// <summary>
    /// User identity.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public IUserIdentity UserIdentity { get; set; }

    /// <summary>
    /// Result of the user verification.
    /// </summary>
    [ThrowsNothing]
    public UserVerificationOutcome Result { get; set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Sets the <see cref="UserIdentity"/> and <see cref="Result"/> properties to the specified values and
    /// indicates that the event has been handled.
    /// </summary>
    /// <param name="userIdentity">
    /// The calculated user identity.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public void HandleAndReturn([NotNull] IUserIdentity userIdentity)
    {
        // Through this overload, a Success result always comes with a non-null identity.
        Always.RequiresNotNull(userIdentity, nameof(userIdentity));

        HandleAndReturn(UserVerificationOutcome.Success, userIdentity);
    }

    /// <summary>
    /// Sets the <see cref="Result"/> property to the specified value and
    /// indicates that the event has been handled.
    /// </summary>
    /// <param name="userVerificationOutcome">
    /// The calculated user verification result.
    /// </param>
    /// <exception cref="InvalidEnumArgumentException">
    /// The argument <paramref name="userVerificationOutcome"/> must indicate failure.
    /// </exception>
    [Throws(typeof(InvalidEnumArgumentException))]
    public void HandleAndReturn(UserVerificationOutcome userVerificationOutcome)
    {
        // Only the three failure outcomes pass. Success or any other value throws before Result or
        // Handled changes, and UserIdentity is never touched here.
        Always.Requires<InvalidEnumArgumentException>(
            userVerificationOutcome == UserVerificationOutcome.IdentificationFailure ||
            userVerificationOutcome == UserVerificationOutcome.AuthenticationFailure ||
            userVerificationOutcome == UserVerificationOutcome.AuthorizationFailure,
            "User verification outcome must indicate a failure.");

        Result = userVerificationOutcome;
        Handled = true;
    }

    /// <summary>
    /// Sets the <see cref="UserIdentity"/> and <see cref="Result"/> properties to the specified values and
    /// indicates that the event has been handled.
    /// </summary>
    /// <param name="userIdentity">
    /// The calculated user identity.
    /// </param>
    /// <param name="userVerificationOutcome">
    /// The calculated user verification result.
    /// </param>
    [Throws(typeof(InvalidEnumArgumentException))]
    public void HandleAndReturn(UserVerificationOutcome userVerificationOutcome, [CanBeNull] IUserIdentity userIdentity)
    {
        // Any outcome and a null identity are stored as given. Handled is set last, after both
        // values are in place.
        UserIdentity = userIdentity;
        Result = userVerificationOutcome;
        Handled = true;
    }

    #endregion
}
