using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

namespace BriviNex.BaseLib.Security.OperationModel.ComTypes;

/// <summary>
/// Arguments for an event that validates a certificate used for authentication.
/// </summary>
[ComVisible(true)]
[Guid("9F557EE9-436B-4D85-B615-EF066B39E593")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("Arguments for an event that validates a certificate used for authentication.")]
[CLSCompliant(false)]
public interface _ValidateCertificateEventArgs
{
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[ThrowsNothing]
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	Type GetType();

	[ImplementedThrough(typeof(object), nameof(ToString))]
	[CanBeNull]
	[DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	[NotNull]
	_PkiCertificate Certificate { [Description("The certificate to be validated.")] get; set; }

	[NotNull]
	PkiChain Chain { [Description("The chain of certificate authorities associated with the certificate to be validated.")] get; set; }

	bool ValidationResult { [Description("Determines whether the specified certificate is accepted for authentication.")] get; set; }

	[NotNull]
	object Sender { [Description("An object that contains state information for this validation.")] get; set; }

	TransportPolicyErrors TransportPolicyErrors { [Description("Errors associated with the certificate to be validated.")] get; set; }

	[NotNull]
	object Target { [Description("The target object for which the validation is being performed.")] get; set; }

	[Description("Sets the object that contains state information for this validation.")]
	void SetSender([NotNull] object sender);

	[Description("Sets the target object for which the validation is being performed.")]
	void SetTarget([NotNull] object target);
}
