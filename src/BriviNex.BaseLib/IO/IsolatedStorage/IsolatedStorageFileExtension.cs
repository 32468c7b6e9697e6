using System.IO.IsolatedStorage;

using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage;

namespace BriviNex.BaseLib.IO.IsolatedStorage;

/// <summary>
/// Provides additional functionality for <see cref="IsolatedStorageFile"/> objects, in terms of file providers.
/// </summary>
[ComVisible(false)]
public static class IsolatedStorageFileExtension
{
	/// <summary>
	/// Gets the contents of a directory of the isolated store.
	/// </summary>
	/// <param name="isolatedStorageFile">The isolated store.</param>
	/// <param name="path">
	/// The path of the directory in the store; <see langword="null"/> or empty for the root. Leading directory
	/// separators are ignored (the store has no other root).
	/// </param>
	[NotNull]
	public static IDirectoryContents2 GetDirectoryContents2([NotNull] this IsolatedStorageFile isolatedStorageFile,
		[CanBeNull] string? path)
	{
		Always.RequiresNotNull(isolatedStorageFile, nameof(isolatedStorageFile));

		return new IsolatedStorageDirectoryContents(isolatedStorageFile, StorePath(path));
	}

	/// <summary>
	/// Gets a file (or directory) of the isolated store.
	/// </summary>
	/// <param name="isolatedStorageFile">The isolated store.</param>
	/// <param name="path">
	/// The path of the file in the store. Leading directory separators are ignored (the store has no other root).
	/// </param>
	[NotNull]
	public static IFileInfo2 GetFileInfo2([NotNull] this IsolatedStorageFile isolatedStorageFile, [CanBeNull] string? path)
	{
		Always.RequiresNotNull(isolatedStorageFile, nameof(isolatedStorageFile));

		return new IsolatedStorageFileInfo(isolatedStorageFile, StorePath(path));
	}

	/// <summary>
	/// Returns a string that describes the isolated store: its scope, and the identities it is isolated by (where
	/// available).
	/// </summary>
	[NotNull]
	public static string ToStringBetter([NotNull] this IsolatedStorageFile isolatedStorageFile)
	{
		Always.RequiresNotNull(isolatedStorageFile, nameof(isolatedStorageFile));

		var stringBuilder = new StringBuilder();
		stringBuilder.Append("Scope=").Append(isolatedStorageFile.Scope);
		AppendIdentity(stringBuilder, "Application", () => isolatedStorageFile.ApplicationIdentity);
		AppendIdentity(stringBuilder, "Assembly", () => isolatedStorageFile.AssemblyIdentity);
		AppendIdentity(stringBuilder, "Domain", () => isolatedStorageFile.DomainIdentity);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Appends the identity given by the function, if the store is isolated by it (otherwise the store throws).
	/// </summary>
	private static void AppendIdentity([NotNull] StringBuilder stringBuilder, [NotNull] string name,
		[NotNull] Func<object?> identityFunc)
	{
		try
		{
			object? identity = identityFunc();
			if (identity != null)
				stringBuilder.Append(", ").Append(name).Append('=').Append(identity);
		}
		catch (Exception exception) when (exception is InvalidOperationException || exception is IsolatedStorageException ||
		                                  exception is SecurityException || exception is NotSupportedException)
		{
			// The store is not isolated by this identity.
		}
	}

	[NotNull]
	private static string StorePath([CanBeNull] string? path) => (path ?? "").TrimStart('/', '\\');
}
