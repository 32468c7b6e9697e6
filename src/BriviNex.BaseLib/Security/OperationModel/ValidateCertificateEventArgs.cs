namespace BriviNex.BaseLib.Security.OperationModel;

#region Used Namespaces

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.OperationModel.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Arguments for an event that that supplies the certificates used for authentication.
/// </summary>
[ClassInterface(ClassInterfaceType.None), CLSCompliant(true), ComVisible(true)]
[ComDefaultInterface(typeof(_ValidateCertificateEventArgs)), Guid("B3DA7BEF-67C9-4CC1-A94E-F3502504D9E2")]
[Description("Arguments for an event that that supplies the certificates used for authentication.")]
[Designable(false)]
[DisplayName("Validate Certificate Event Arguments")]
[Instances(typeof(ValidateCertificateEventArgs))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, " +
    "PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class ValidateCertificateEventArgs : EventArgs, _ValidateCertificateEventArgs
{
    /// <summary>
    /// These four reference fields are never null. The constructors and setters reject null, and
    /// ObjectInvariant asserts the same rule.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private IPkiCertificate _certificate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private PkiChain _chain;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private object _sender;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private object _target;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ValidateCertificateEventArgs()
        : this(new object(), new object(), new PkiCertificate(), new PkiChain(), TransportPolicyErrors.None)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="sender">
    /// The object that sends the data for a callback method or an event.
    /// </param>
    /// <param name="target">
    /// The object for which the event occurred.
    /// </param>
    /// <param name="certificate">
    /// A  <see cref="IPkiCertificate"/> object containing the certificate to be validated.
    /// </param>
    /// <param name="chain">
    /// An <see cref="PkiChain"/> object containing the certificate authorities associated with the certificate
    /// to be validated.
    /// </param>
    /// <param name="transportPolicyErrors">
    /// A <see cref="TransportPolicyErrors"/> value that describes one or more errors associated with the
    /// certificate to be validated.
    /// </param>
    public ValidateCertificateEventArgs(
        [NotNull] object sender, [NotNull] object target, [NotNull] IPkiCertificate certificate,
        [NotNull] PkiChain chain, TransportPolicyErrors transportPolicyErrors)
    {
        // Every reference argument is checked before any field is assigned. TransportPolicyErrors
        // is a value type and needs no check.
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresNotNull(certificate, nameof(certificate));
        Always.RequiresNotNull(chain, nameof(chain));

        _certificate = certificate;
        _chain = chain;
        _sender = sender;
        TransportPolicyErrors = transportPolicyErrors;
        _target = target;
    }

    #region Properties

    /// <summary>
    /// The certificate to be validated.
    /// </summary>
    [Description("The certificate to be validated.")]
    [DisplayName("Certificate")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, PropertyBehavior(true)]
    public IPkiCertificate Certificate
    {
        get { return _certificate; }
        // Null is rejected here as well, with ArgumentNullException as the InvalidValue attribute
        // declares, so the non-null rule survives after construction.
        set { _certificate = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// The chain of certificate authorities associated with the certificate to be validated.
    /// </summary>
    [Description("The chain of certificate authorities associated with the certificate to be validated.")]
    [DisplayName("Chain")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public PkiChain Chain
    {
        get { return _chain; }
        // Same non-null rule as Certificate. The default constructor starts with an empty PkiChain
        // rather than null.
        set { _chain = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Determines whether the specified certificate is accepted for authentication.
    /// </summary>
    [Description("Determines whether the specified certificate is accepted for authentication.")]
    [DisplayName("Validation Result")]
    [PropertyBehavior(true)]
    public bool ValidationResult { get; set; }

    /// <summary>
    /// An object that contains state information for this validation.
    /// </summary>
    [Description("An object that contains state information for this validation.")]
    [DisplayName("Sender")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public object Sender
    {
        get { return _sender; }
        set { _sender = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Errors associated with the certificate to be validated.
    /// </summary>
    [Description("Errors associated with the certificate to be validated.")]
    [DisplayName("Transport Policy Errors")]
    [DefaultValue(TransportPolicyErrors.None)]
    [PropertyBehavior(true)]
    public TransportPolicyErrors TransportPolicyErrors { get; set; }

    /// <summary>
    /// The target object for which the validation is being performed.
    /// </summary>
    [Description("The target object for which the validation is being performed.")]
    [DisplayName("Target")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public object Target
    {
        get { return _target; }
        set { _target = Always.PassThroughNonNull(value, nameof(value)); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets the object that contains state information for this validation.
    /// </summary>
    [Browsable(false)]
    [Description("Sets the object that contains state information for this validation.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void SetSender(object sender)
    {
        // The check runs before the Sender setter's own check, so a null argument is reported
        // under the name "sender" rather than "value".
        Sender = Always.PassThroughNonNull(sender, nameof(sender));
    }

    /// <summary>
    /// Sets the target object for which the validation is being performed.
    /// </summary>
    [Browsable(false)]
    [Description("Sets the target object for which the validation is being performed.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void SetTarget(object target)
    {
        // Same as SetSender: null is reported under the name "target" before the Target setter is
        // reached.
        Target = Always.PassThroughNonNull(target, nameof(target));
    }

    #endregion

    #region Explicitly Implemented Interfaces

    #region _ValidateCertificateEventArgs Members

    /// <summary>
    /// COM clients see ToString through the default interface.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _ValidateCertificateEventArgs.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    _PkiCertificate _ValidateCertificateEventArgs.Certificate
    {
        // The getter cast requires the stored certificate to also implement _PkiCertificate, or it
        // throws InvalidCastException. The setter needs the COM object to implement
        // IPkiCertificate for the same reason.
        get => (_PkiCertificate)_certificate;
        set => _certificate = (IPkiCertificate)Always.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Forwards to Object.GetType so the runtime type is reachable through the default COM
    /// interface.
    /// </summary>
    Type _ValidateCertificateEventArgs.GetType() => GetType();

    #endregion

    #endregion

    /// <summary>
    /// Restates the non-null rule for the four reference fields. UsedImplicitly marks it as reached
    /// by reflection or tooling rather than direct calls.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(_certificate != null);
        Debug.Assert(_chain != null);
        Debug.Assert(_sender != null);
        Debug.Assert(_target != null);
    }
}
