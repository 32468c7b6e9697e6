// This is a generated file! Please edit the source only.

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable InconsistentNaming


namespace BriviNex.EasyOpc.UA.Application.ComTypes
{

/// <summary>
/// Contains arguments for assuring an own OPC UA certificate.
/// </summary>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains arguments for assuring an own OPC UA certificate.")]
[Guid("A43AD8D1-11BD-4F9B-AC57-0CF9A4984AFC")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.PseudoInterface)]
[MembersFrom(typeof(_UAValidateCertificateArguments))]
public interface _UAAssureCertificateArguments
{
	#region Methods

	/// <summary>Returns a string that represents the current object.   </summary> 
	[Description("Returns a string that represents the current object.")]
	[NotNull]
	new string ToString();

	/// <summary>Determines whether the specified object is equal to the current object.   </summary> 
	[Description("Determines whether the specified object is equal to the current object.")]
	[ComAlias("Boolean")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>Returns a hash code for the current object.   </summary> 
	[Description("Returns a hash code for the current object.")]
	[ComAlias("Int32")]
	new int GetHashCode();

	/// <summary>Gets the Type of the current instance.   </summary> 
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	[CanBeNull]
	new Type GetType();

	/// <summary>Creates a new object that is a copy of the current instance.   </summary> 
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	[ComAlias("Object")]
	new object Clone();

	/// <summary>Creates a new object that is a memberwise copy of the current instance.   </summary> 
	[Description("Creates a new object that is a memberwise copy of the current instance.")]
	[NotNull]
	OperationArguments MemberwiseClone();

	/// <summary>Sets an arbitrary object associated with the operation.   </summary> 
	[Description("Sets an arbitrary object associated with the operation.")]
	void SetState([CanBeNull] object state);

	#endregion

	#region Properties

	/// <summary>The display string for the current object.   </summary> 
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), "ToString")]
	new string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>An arbitrary object associated with the operation.   </summary> 
	[HasSetter]
	[CanBeNull]
	new object State { [Description("An arbitrary object associated with the operation.")] get; set; }

	/// <summary>The sub-id of the certificate. Normally an empty string.   </summary> 
	[HasSetter]
	[CanBeNull]
	string CertificateSubId { [Description("The sub-id of the certificate. Normally an empty string.")] get; set; }

	/// <summary>The Id of the certificate type of the certificate.   </summary> 
	[HasSetter]
	[CanBeNull]
	UANodeId CertificateTypeId { [Description("The Id of the certificate type of the certificate.")] get; set; }

	/// <summary>Contains parameters that determine how certificates are generated.   </summary> 
	[HasSetter]
	[InvalidValueAttribute(null, typeof(ArgumentNullException))]
	[NotNull]
	[ParameterProperty(Item = "Parameters")]
	new CertificateGenerationParameters Parameters { [Description("Contains parameters that determine how certificates are generated.")] get; set; }

	/// <summary>Determines whether the trusted peers certificate store will also be updated.   </summary> 
	[HasSetter]
	[ComAlias("Boolean")]
	bool UpdateTrustedPeerCertificates { [Description("Determines whether the trusted peers certificate store will also be updated.")] get; set; }

	#endregion

}  // interface _UAAssureCertificateArguments

}  // namespace BriviNex.EasyOpc.UA.Application.ComTypes
