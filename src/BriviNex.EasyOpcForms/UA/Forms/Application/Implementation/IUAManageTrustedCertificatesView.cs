/*
 * Defines what a presenter needs from a trusted-certificates screen. It reads the selected
 * certificate and pushes error text, store names and visibility through set-only properties. It
 * hands Action delegates to the view for synchronization and for keeping sort order and position,
 * and asks the view to import, choose a delete action and refresh trust lists.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Application;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{

/// <summary>View of <see cref="UAManageTrustedCertificatesPresenter"/>.</summary>
internal interface IUAManageTrustedCertificatesView
{
    /// <summary>
    /// This is the only readable member here, and null is allowed.
    /// </summary>
    [CanBeNull]
    TrustedCertificateInfo CurrentTrustedCertificateInfo { get; }


    bool MoreVisible { set; }

    [CanBeNull]
    string RefreshViewError { set; }

    [NotNull]
    string SharedStores { set; }

    [CanBeNull]
    string SharedStoresInstruction { set; }

    void AfterUpdateControls();

    bool ImportCertificate([NotNull]IPkiStore pkiStore);

    void PreserveSorting([NotNull]Action action);

    UAManageTrustedCertificatesPresenter.DeleteAction PromptForDeleteAction(bool isRejected,
        [NotNull]string subjectSimpleName);

    void RefreshCommands([CanBeNull]TrustedCertificateInfo trustedCertificateInfo);

    bool RefreshTrustLists([NotNull]IEasyUAClientServerApplication application,
        [NotNull]UAEndpointDescriptor gdsEndpointDescriptor);

    void ShowError([LocalizationRequired][NotNull]string title, [NotNull]Exception exception);

    /// <summary>
    /// Both the list and every exception in it must be non-null.
    /// </summary>
    void ShowExceptionList([ItemNotNull][NotNull]IReadOnlyList<Exception> exceptionList);

    void Synchronize([NotNull]Action action);

    void TryPreservePosition([NotNull]Action action);
}

}
