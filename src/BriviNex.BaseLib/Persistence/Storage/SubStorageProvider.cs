// ReSharper disable once CheckNamespace

using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.BaseLib.Persistence.Storage
{
	/// <summary>
	/// Sub storage provider implemented using a sub-tree of another storage provider.
	/// </summary>
	[Designable(false)]
	[ExceptionContractVerification(false)]
	internal class SubStorageProvider : Object2, IStorageProvider
	{
		[NotNull]
		private readonly IStorageProvider _innerStorageProvider;

		[NotNull]
		private readonly string _key;

		[ThrowsNothing]
		public SubStorageProvider([NotNull] IStorageProvider innerStorageProvider, [NotNull] string key)
		{
			// No null checks here; SubStorage checks both arguments before calling this
			// constructor.
			_innerStorageProvider = innerStorageProvider;
			_key = key;
		}

		public override string ToString()
		{
			// For example, a base with text "Directory: X" and key "cfg" gives "Directory: X ->
			// cfg".
			return _innerStorageProvider + " -> " + _key;
		}

		#region Implementation of IStorageProvider

		[Throws(typeof(ArgumentException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(NotSupportedException))]
		[Throws(typeof(SecurityException))]
		[Throws(typeof(UnauthorizedAccessException))]
		public IDirectory2 GetDirectory(StorageScope storageScope)
		{
			// The scope is passed to the inner provider; the key is then applied under the
			// directory it returns.
			IDirectory2 innerDirectory = _innerStorageProvider.GetDirectory(storageScope);
			return innerDirectory.GetDirectoryContents2(_key);
		}

		[Throws(typeof(ArgumentException))]
		[Throws(typeof(IOException))]
		[Throws(typeof(NotSupportedException))]
		[Throws(typeof(SecurityException))]
		[Throws(typeof(UnauthorizedAccessException))]
		public IWritableDirectory GetWritableDirectory(StorageScope storageScope)
		{
			// Nested sub-storages chain this call, so each level resolves its key under the
			// parent's directory.
			IWritableDirectoryContents result = _innerStorageProvider.GetWritableDirectory(storageScope).GetWritableDirectoryContents(_key);
			// But we want to avoid failures on any operations on the directory, so we create the directory when it's missing.
			result.Create();
			return result;
		}

		#endregion
	}
}
