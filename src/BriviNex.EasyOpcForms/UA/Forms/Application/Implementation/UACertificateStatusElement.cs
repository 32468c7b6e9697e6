/*
 * Names the statuses a UA certificate check can report, with values numbered from zero in
 * declaration order.
 */
namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    internal enum UACertificateStatusElement
    {
        /// <summary>
        /// Failure is zero, so a field of this type that is never assigned reads as Failure.
        /// </summary>
        Failure,
        NoCertificate,
        SelfSigned,
        CASigned,
        SubjectMismatch,
        ApplicationUriMismatch,
        PrivateKeyMissing,
        NoPassword,
        PasswordProtected,
        UseEmptyPassword,
        IncorrectPassword,
        WeakPassword,
        NotYetValid,
        AlreadyExpired,
        ExpiresSoon,
        InsufficientKeySize,
        SmallKeySize,
        NotTrusted,
        IncompleteChain,
        ValidationFailed,
        /// <summary>
        /// Inserting a member above renumbers every member after it.
        /// </summary>
        OK,
    }
}
