/*
 * Represents a directory that reports itself as missing and lists no entries, while still
 * answering lookups. Any subdirectory lookup returns the same instance. Any file lookup returns
 * one shared FailingFileInfo2 built from the same exception factory. Failures therefore surface
 * only when a caller reads that file's stream or length, or refreshes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;

using Microsoft.Extensions.FileProviders;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
{

/// <summary>
///   Represents a directory interface that when accessing its content (properties and methods), results in an exception
///   being thrown.
///   GetFileInfo2("...") returns FailingFileInfo2() instead of NotFoundFileInfo2().
/// </summary>
[Designable(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IDirectoryContents))]
[SurfacesPublicly(typeof(IDirectoryContents2))]
internal class FailingDirectoryContents2 : Object2, IDirectoryContents2
{
	#region Construction

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="createExceptionFunction">
	///   The function that creates an exception to be thrown.
	/// </param>
	[ThrowsNothing]
	public FailingDirectoryContents2([NotNull] Func<Exception> createExceptionFunction)
	{
		_createExceptionFunction = createExceptionFunction;
		// The file info is created on the first GetFileInfo2 call and then reused for every later
		// subpath. It captures the same factory that is stored in _createExceptionFunction, so
		// both raise exceptions from one source.
		_lazyFileInfo = new Lazy<IFileInfo2>(() => new FailingFileInfo2(createExceptionFunction));
	}

	#endregion

	#region Public Methods

	[ThrowsNothing]
	public override string ToString()
	{
		return GetType().Name;
	}

	#endregion

	#region IDirectoryContents Members

	[ThrowsNothing]
	public IEnumerator<IFileInfo> GetEnumerator()
	{
		// Yields no entries instead of throwing, which matches Exists being false.
		return EmptyEnumerator<IFileInfo>.Instance;
	}

	[ThrowsNothing]
	IEnumerator IEnumerable.GetEnumerator()
	{
		return EmptyEnumerator<IFileInfo>.Instance;
	}

	[ThrowsNothing]
	public bool Exists => false;

	#endregion

	#region IDirectory2 Members

	[ThrowsNothing]
	public IDirectoryContents2 GetDirectoryContents2(string subpath)
	{
		// Returning this keeps every nested lookup inside the same failing directory. For example,
		// GetDirectoryContents2("a/b") followed by GetFileInfo2("c") yields the shared failing
		// file info.
		return this;
	}

	[ThrowsNothing]
	public IFileInfo2 GetFileInfo2(string subpath)
	{
		// The subpath is ignored, so every name maps to the same instance.
		return FileInfo;
	}

	#endregion

	#region Protected Methods

	[NotNull]
	protected Func<Exception> CreateExceptionFunction
	{
		[ThrowsNothing]
		get { return _createExceptionFunction; }
	}

	[NotNull]
	[ThrowsNothing]
	protected Exception CreateException()
	{
		// The factory runs once on every call, so each failure asks it for an exception afresh.
		return CreateExceptionFunction();
	}

	#endregion

	#region Private Methods

	[NotNull]
	[ThrowsNothing]
	private IFileInfo2 FileInfo
	{
		get { return _lazyFileInfo.Value; }
	}

	#endregion

	private readonly Func<Exception> _createExceptionFunction;

	#region Private Fields

	[NotNull]
	private readonly Lazy<IFileInfo2> _lazyFileInfo;

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
