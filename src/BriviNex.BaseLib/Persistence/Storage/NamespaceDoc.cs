namespace BriviNex.BaseLib.Persistence.Storage
{
	/// <summary>
	/// Provides objects for maintaining application storage, such as state files and caches.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Using a storage provider allows maintaining application storage, such as state files and caches.
	/// For desktop apps, the physical storage is typically located in private subdirectories of the current user's
	/// profile (e.g. <i>AppData\Local\</i>). However, the physical storage may not necessarily be located local
	/// on the desktop.
	/// </para>
	/// <para>
	/// If the storage is needed for writing by the application, first check that a respective writable directory
	/// exists, i.e. calling <see cref="Persistence.Storage.IStorageProviderExtension.SafeGetWritableDirectory"/>
	/// and check for a <b>null</b> return value.
	/// </para>
	/// </remarks>
	/// <include file='../Standard/DocExamples.xml' path='doc/examples/example[@id="E0DF5EBE-1745-4F21-A352-374F96034B9A"]/*' />
	internal class NamespaceDoc
	{
	}
}
