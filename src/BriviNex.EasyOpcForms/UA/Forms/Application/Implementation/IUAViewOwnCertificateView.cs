/*
 * Defines what a presenter needs from an own-certificate viewer. Every property is set-only, so
 * examination results, certificate details, status message and visibility flags flow one way into
 * the view. Its methods ask the view to open a certificate, show an exception, update commands or
 * run an Action.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{

/// <summary>View of <see cref="UAViewOwnCertificatePresenter"/>.</summary>
internal interface IUAViewOwnCertificateView
{
    [NotNull]
    string ExaminationBrief
    { set; }

    [CanBeNull]
    string ExaminationInstruction
    { set; }

    ExaminationSeverity ExaminationSeverity
    { set; }

    [CanBeNull]
    PkiCertificateInfo PkiCertificateInfo
    { set; }

    /// <summary>
    /// The list itself may be null, but a list that is given must hold no null elements.
    /// </summary>
    [CanBeNull]
    [ElementsNotNull]
    IReadOnlyList<PkiCertificateInfo> PkiCertificateInfoList
    { set; }

    [NotNull]
    string StatusMessage
    { set; }

    bool StatusMessageIsError
    { set; }

    bool StatusMessageVisible
    { set; }

    bool ViewEnabled
    { set; }

    bool ViewVisible
    { set; }

    void SetCommands(bool moreVisible, bool fixVisible);

    void ShowExceptionOrAggregate([NotNull]Exception exception);

    void Synchronize([NotNull]System.Action action);

    void View([NotNull]IPkiCertificate pkiCertificate);
}

}
