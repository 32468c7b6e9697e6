using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Security.OperationModel.ComTypes;

/// <summary>
/// Arguments for an event that that supplies the certificates used for authentication.
/// </summary>
[ComVisible(true)]
[Guid("B29635FF-6B26-4D13-ABBA-E71F1D59DF4A")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("Arguments for an event that that supplies the certificates used for authentication.")]
[CLSCompliant(false)]
public interface _GetCertificatesEventArgs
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

	[CanBeNull]
	ValueResult CertificatesResult { [Description("A value result with collection of certificates obtained.")] get; set; }

	[NotNull]
	object Sender { [Description("An object that contains state information for this operation.")] get; set; }

	[NotNull]
	object Target { [Description("The target object for which the certificates are being obtained.")] get; set; }

	[Description("Sets the object that contains state information for this operation.")]
	void SetSender([NotNull] object sender);

	[Description("Sets the target object for which the certificates are being obtained.")]
	void SetTarget([NotNull] object target);
}
