using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Persistence
{
	/// <summary>
	/// Instance stores expose an interface for instance management.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Usually, there will be multiple named instances that an instance store maintains. The given instance
	/// can be retrieved or modified as a whole with these methods. When all the instances are removed from
	/// an instance store, its resources get released.
	/// </para>
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ContractClass(typeof(IInstanceStoreContract))]
	public interface IInstanceStore
	{
		/// <summary>
		/// Returns the type of the instance.
		/// </summary>
		/// <param name="instanceName">
		/// Name of the instance, to which the method relates.
		/// </param>
		/// <returns>
		/// <c>Type</c> of the instance.
		/// </returns>
		[CanBeNull]
		Type GetInstanceType([NotNull] string instanceName);

		/// <summary>
		/// Indicates whether instance with a given name exists in the instance store and can be loaded
		/// with the <see cref="M:LoadInstance"/> method.
		/// </summary>
		/// <param name="instanceName">
		/// Name of the instance, to which the method relates.
		/// </param>
		/// <returns>
		/// <c>true</c> if the instance exists; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="M:LoadInstance"/>
		bool InstanceExists([NotNull] string instanceName);

		/// <summary>
		/// Loads the instance from the instance store.
		/// </summary>
		/// <param name="instanceName">
		/// Name of the instance, to which the method relates.
		/// </param>
		/// <returns>
		/// An instance of <see cref="T:System.Object"/> which encapsulates the object being loaded.
		/// </returns>
		/// <exception cref="ArgumentException">
		/// <paramref name="instanceName"/> is an empty string (&quot;&quot;).
		/// </exception>
		/// <exception cref="InstanceNotFoundException">
		/// The requested instance is not found.
		/// </exception>
		/// <exception cref="EntryPointNotFoundException">
		/// The instance does not have a default creation capability.
		/// </exception>
		[CanBeNull]
		object LoadInstance([NotNull] string instanceName);

		/// <summary>
		/// Lists the names of existing instances currently loaded into the instance store.
		/// </summary>
		/// <returns>
		/// Instance store could return either names of all the instances it can contain, or only the names
		/// of those instances that are currently allocated in the store. For example, file-based instance store
		/// can return a list containing all the file names in the directory that it manages, regardless whether
		/// those files were previously loaded.
		/// </returns>
		[NotNull]
		IEnumerable<string> ListInstances();

		/// <summary>
		/// Removes the instance from the instance store.
		/// </summary>
		/// <param name="instanceName">
		/// Name of the instance, to which the method relates.
		/// </param>
		void RemoveInstance([NotNull] string instanceName);

		/// <summary>
		/// Saves the instance to the instance store.
		/// </summary>
		/// <param name="instanceName">
		/// Name of the instance, to which the method relates.
		/// </param>
		/// <param name="instance">
		/// Instance to be saved (e.g. exported to a file).
		/// </param>
		void SaveInstance([NotNull] string instanceName, [CanBeNull] object instance);
	}
}
