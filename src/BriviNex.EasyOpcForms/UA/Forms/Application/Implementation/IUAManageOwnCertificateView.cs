/*
 * Defines what a presenter needs from an own-certificate management screen. The presenter pushes
 * option lists, warnings, instructions and enablement flags through set-only properties. It reads
 * the user's picks back through the few get/set properties, such as key size, validity period,
 * host names and endpoint. Certificate operations, prompts and message boxes are handed to the
 * view, and each operation takes the client-server application plus its arguments and returns a
 * bool to the presenter.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{

/// <summary>View of <see cref="UAManageOwnCertificatePresenter"/>.</summary>
internal interface IUAManageOwnCertificateView
{
    // Certificate Type

    [CanBeNull]
    UACertificateTypeElement GdsCertificateTypeElement
    { get; set; }


    /// <summary>
    /// Only the option list is pushed here; the chosen item is read back through
    /// GdsCertificateTypeElement, which may be null.
    /// </summary>
    [ItemNotNull][NotNull]
    IReadOnlyList<UACertificateTypeElement> GdsCertificateTypeItems
    { set; }


    bool GdsCertificateTypeVisible
    { set; }

    /// <summary>
    /// Null is permitted for this text.
    /// </summary>
    [CanBeNull]
    string GdsCertificateTypeWarning
    { set; }

    // Key Size

    int MinimumKeySizeForRsa
    { get; set; }


    /// <summary>
    /// These are the sizes the view may offer; the picked value comes back through
    /// MinimumKeySizeForRsa.
    /// </summary>
    [NotNull]
    IReadOnlyList<int> MinimumKeySizeForRsaItems
    { set; }


    bool MinimumKeySizeForRsaVisible
    { set; }

    // Validity Period

    int ValidityPeriodInMonths
    { get; set; }


    /// <summary>
    /// Same pattern: the options go in here, and the choice comes back through
    /// ValidityPeriodInMonths.
    /// </summary>
    [NotNull]
    IReadOnlyList<int> ValidityPeriodInMonthsItems
    { set; }


    // Host Names

    [NotNull]
    string HostNames
    { get; set; }


    bool HostNamesVisible
    { set; }


    // Management Endpoint

    [CanBeNull]
    UAEndpointDescriptor GdsEndpointDescriptor
    { get; set; }


    bool GdsOperationsEnabled
    { set; }


    // Own Certificate Operations

    bool AssureOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]UAAssureCertificateArguments assureCertificateArguments);

    /// <summary>
    /// Export and import accept a null certificate type id, so callers need not name one.
    /// </summary>
    bool CreateOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]UACreateCertificateArguments createCertificateArguments);

    bool ExportOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [CanBeNull]UANodeId certificateTypeId, bool withPrivateKey);

    bool ImportOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [CanBeNull]UANodeId certificateTypeId);

    /// <summary>
    /// Password operations name the target by a non-null certificateSubId, with the type id again
    /// optional.
    /// </summary>
    bool ProtectOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]string certificateSubId, [CanBeNull]UANodeId certificateTypeId,
        [NotNull]string newPrivateKeyPassword);

    bool RemoveOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]string certificateSubId, [CanBeNull]UANodeId certificateTypeId);

    /// <summary>
    /// Unlike its neighbours, this operation takes no certificate type id.
    /// </summary>
    bool SetPrivateKeyPassword([NotNull]IEasyUAClientServerApplication application,
        [NotNull]string certificateSubId, [NotNull]string privateKeyPassword);

    bool UnprotectOwnCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]string certificateSubId, [CanBeNull]UANodeId certificateTypeId);

    // Obtain New Certificate Operations

    bool ObtainNewCertificateOrCertificatePack([NotNull]IEasyUAClientServerApplication application,
        [NotNull]UAObtainCertificateArguments obtainCertificateArguments, bool reportSuccess);

    #region Trust Lists

    /// <summary>
    /// The endpoint here must be non-null while GdsEndpointDescriptor may be null, so a caller has
    /// to check the property before passing it in.
    /// </summary>
    bool RefreshTrustLists([NotNull]IEasyUAClientServerApplication application,
        [NotNull]UAEndpointDescriptor gdsEndpointDescriptor);

    #endregion

    // UI Hints
    bool CreateOwnCertificatesEnabled
    { set; }

    bool ExportOwnCertificatesEnabled
    { set; }

    /// <summary>
    /// Nullable, so null is a third state beside true and false.
    /// </summary>
    bool? HasPrivateKeyPasswordNullable
    { set; }

    bool ObtainNewCertificateEnabled
    { set; }

    bool PasswordChangeOperationsVisible
    { set; }

    bool PasswordProtectionOperationsEnabled
    { set; }

    bool RemoveOwnCertificatesEnabled
    { set; }

    bool ResetPrivateKeyPasswordEnabled
    { set; }

    bool UnprotectCertificatesEnabled
    { set; }

    // InfoBar
    bool ObtainNewCertificateVisible
    { set; }

    [CanBeNull]
    string ObtainNewCertificateInstruction
    { set; }

    [CanBeNull]
    string GdsOperationsInstruction
    { set; }

    // Prompting operations

    bool PromptForHostAndEndpoint([NotNull]string caption,
        [NotNull]ref UAEndpointDescriptor endpointDescriptor);

    /// <summary>
    /// The ref password goes in with a starting value and may come back changed.
    /// </summary>
    bool PromptForPassword(PasswordAction passwordAction, [NotNull]string title,
        [NotNull]ref string password);

    /// <summary>
    /// Answers with the presenter's GenerateAction choice instead of a bool.
    /// </summary>
    UAManageOwnCertificatePresenter.GenerateAction PromptForGenerateAction([NotNull]string caption,
        [NotNull]string text, [NotNull]string promptId, [NotNull]string instruction);

    // Dialogs and message boxes

    bool ShowErrorOKCancel([NotNull]string text, [NotNull]string caption);

    void ShowErrorText([NotNull][LocalizationRequired]string title,
        [NotNull][LocalizationRequired]string text);

    bool ShowWarningYesNo([NotNull]string text, [NotNull]string caption);

    /// <summary>
    /// generateAction is updated in place, and the view must assign both password outputs before it
    /// returns, though either may be null.
    /// </summary>
    bool SelectIncorrectPasswordRemedyChoice(bool isSelfSigned, bool isCASigned,
        [NotNull]string title,
        ref UAManageOwnCertificatePresenter.GenerateAction generateAction,
        [CanBeNull]out string privateKeyPassword, [CanBeNull]out string newPrivateKeyPassword);

    /// <summary>
    /// Takes the work as a non-null Action.
    /// </summary>
    void Synchronize([NotNull]System.Action action);
}

}
