using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Licensing
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Exception thrown when a license validation fails.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class LicensingException : LicenseException
{
	/// <summary>
	/// This reflects over the private field of the framework base class that holds the licensed
	/// instance, using the field name for whichever runtime implementation is loaded. The lookup
	/// runs once, when the type is initialised.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	private static readonly FieldInfo InstanceFieldInfo = typeof(LicenseException)
		.GetFieldByNetImplementation("instance", "_instance", BindingFlags.NonPublic | BindingFlags.Instance);

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a new instance of the LicensingException class.
	/// </summary>
	/// <param name="type"> A type that caused the exception. </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingException([JetBrains.Annotations.NotNull] Type type) : base(
		Always.PassThroughNonNull(type, nameof(type)))
	{
	} // LicensingException

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a new instance of the LicenseException class with the specified object and type.
	/// </summary>
	/// 
	/// <remarks>
	/// Use this constructor if a method is throwing the exception within the context of a license
	/// provider and there is an instance of the licensed object that may be of use. You must supply
	/// both the thrown type and an instance of the licensed object.
	/// </remarks>
	/// 
	/// <param name="type"> The thrown type. </param>
	/// <param name="instance"> The instance of the type that is licensed. </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingException([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.NotNull] object instance) : base(
		Always.PassThroughNonNull(type, nameof(type)), Always.PassThroughNonNull(instance, nameof(instance)))
	{
	} // LicensingException

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a new instance of the LicenseException class with the specified object, type, and
	/// message.
	/// </summary>
	/// 
	/// <remarks>
	/// Use this constructor if a method is throwing the exception within the context of a license
	/// provider and there is an instance of the licensed object that may be of use. You must supply
	/// both the thrown type and an instance of the licensed object.
	/// </remarks>
	/// 
	/// <param name="type"> The thrown type. </param>
	/// <param name="instance"> The instance of the type that is licensed. </param>
	/// <param name="message"> Message that further explains the reason for the exception. </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingException([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object instance,
		[JetBrains.Annotations.CanBeNull] string message) :
		base(Always.PassThroughNonNull(type, nameof(type)), instance, message)
	{
	} // LicensingException

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Creates a new instance of the LicenseException class with the specified object, type, message,
	/// and inner exception.
	/// </summary>
	/// 
	/// <remarks>
	/// Use this constructor if a method is throwing the exception within the context of a license
	/// provider and there is an instance of the licensed object that may be of use. You must supply
	/// both the thrown type and an instance of the licensed object.
	/// </remarks>
	/// 
	/// <param name="type"> The thrown type. </param>
	/// <param name="instance"> The instance of type that is licensed. </param>
	/// <param name="message"> Message that further explains the reason for the exception. </param>
	/// <param name="innerException"> Exception that includes more specific information. </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	public LicensingException([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object instance,
		[JetBrains.Annotations.CanBeNull] string message, [JetBrains.Annotations.CanBeNull] Exception innerException) :
		base(Always.PassThroughNonNull(type, nameof(type)), instance, message, innerException)
	{
	} // LicensingException

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructs a new exception with serialized data.
	/// </summary>
	/// 
	/// <param name="info"> SerializationInfo that holds the serialized object data about the exception being thrown. </param>
	/// <param name="context"> StreamingContext that contains contextual information about the source or destination. </param>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	protected LicensingException([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context) :
		base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
	} // LicensingException

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The instance object of the this object.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////////////////////

	[JetBrains.Annotations.CanBeNull]
	public object Instance => InstanceFieldInfo.GetValue(this);
} // class LicensingException

} // namespace BriviNex.BaseLib.Licensing
