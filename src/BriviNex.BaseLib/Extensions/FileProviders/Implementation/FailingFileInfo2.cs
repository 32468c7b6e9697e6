/*
 * Represents a file info whose operations fail on use. CreateReadStream, Length and Refresh each
 * throw an exception obtained from the supplied factory. The metadata properties return fixed
 * values: not existing, no name or path, the minimum timestamp, and not a directory. Length
 * differs from the others because it narrows whatever the factory produces into the IOException
 * family.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

using Microsoft.Extensions.FileProviders;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
{

/// <summary>
///   Represents a file info interface that when accessing its content (properties and methods), results in an exception
///   being thrown.
/// </summary>
[Designable(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IFileInfo))]
[SurfacesPublicly(typeof(IFileInfo2))]
internal class FailingFileInfo2 : Object2, IFileInfo2
{
	#region Construction

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="createExceptionFunction">
	///   The function that creates an exception to be thrown.
	/// </param>
	[ThrowsNothing]
	public FailingFileInfo2([NotNull] Func<Exception> createExceptionFunction)
	{
		// Only the factory is stored. No exception is created until one of the failing members is
		// reached.
		_createExceptionFunction = createExceptionFunction;
	}

	#endregion

	#region Public Methods

	[ThrowsNothing]
	public override string ToString()
	{
		return GetType().Name;
	}

	#endregion

	#region IFileInfo Members

	[NotNull]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(System.IO.IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(System.Security.SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public Stream CreateReadStream()
	{
		throw CreateException();
	}

	/// <summary>
	///   Returns true if the resource exists in the underlying storage system.
	/// </summary>
	[ThrowsNothing]
	public bool Exists => false;

	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(System.IO.IOException))]
	public long Length
	{
		get
		{
			Exception baseException = CreateException();
			// An IOException from the factory, including a FileNotFoundException, is thrown
			// unchanged. Any other exception, such as an InvalidOperationException, becomes the
			// inner exception of a new IOException tagged with an error id. This keeps Length
			// within the exception types its attributes declare.
			throw (baseException as System.IO.IOException) ??
			      new System.IO.IOException("File info failing to get length.", baseException).SetErrorId("BriviNex.{08E9FAEE}");
		}
	}

	[CanBeNull]
	[ThrowsNothing]
	public string PhysicalPath => null;

	[CanBeNull]
	[ThrowsNothing]
	public string Name => null;

	/// <summary>
	/// A fixed minimum value, so code that compares timestamps sees this entry as older than any
	/// real file.
	/// </summary>
	[ThrowsNothing]
	public DateTimeOffset LastModified => DateTimeOffset.MinValue;

	[ThrowsNothing]
	public bool IsDirectory => false;

	[Throws(typeof(ArgumentException))]
	[Throws(typeof(System.IO.IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(System.Security.SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public void Refresh()
	{
		// Refresh fails like the read stream does instead of doing nothing.
		throw CreateException();
	}

	#endregion

	#region Protected Methods

	[NotNull]
	[ThrowsNothing]
	protected Exception CreateException()
	{
		// Called separately by each failing member, so the factory runs once per failure.
		return _createExceptionFunction();
	}

	#endregion

	#region Private Fields

	[NotNull]
	private readonly Func<Exception> _createExceptionFunction;

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
