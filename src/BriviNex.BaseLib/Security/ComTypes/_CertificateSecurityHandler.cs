using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.ComTypes;

/// <summary>
/// Infrastructure. The COM interface of a certificate security handler.
/// </summary>
[ComVisible(true)]
[Guid("4DC98B04-AE00-402D-BE38-368E9BEE3616")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("Infrastructure. An implementation of certificate security handler.")]
[CLSCompliant(false)]
public interface _CertificateSecurityHandler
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
}
