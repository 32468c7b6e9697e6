using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Handles checking validity of the license/licenses of an BRIVINEX product.
/// </summary>
/// <remarks>
/// <para>
/// Each <b>LicenseHandler</b> handles one component or set of components that
/// the corporate license (if any) applies to. Examples are: "BriviNex.QuickOpc", "BriviNex.EasyOpc".
/// </para>
/// <para>
/// In cases where OPC .NET SDK comes both in a "light" form factor, not containing .NET components,
/// and a "full" form factor, containing .NET components, each form factor uses its own LicenseHandler.
/// For example "BriviNex.QuickOpc" for Core components is handled by LicenseHandler instance
/// CoreComponentLicenseManager.LicenseHandlers.QuickOpc licenses, "BriviNex.QuickOpc" for .NET components
/// is handled by LicenseHandler instance NetComponentLicenseManager.LicenseHandlers.QuickOpc licenses.
/// </para>
/// </remarks>
[ComVisible(false)]
public class LicenseHandler
{
	#region Private fields

	/// <summary>
	/// Reference to the built-in license store, or null if it has not been created.
	/// </summary>
	private BuiltInLicenseStore _builtInLicenseStore;

	/// <summary>
	/// The secret between the licensor and the OPC .NET SDK.
	/// </summary>
	private readonly string _secretBase;

	/// <summary>
	/// Number of clients that requested the handler.
	/// </summary>
	private int _requestCount;

	/// <summary>
	/// License stores used by this handler.
	/// </summary>
	[ItemNotNull, NotNull]
	private readonly List<LicenseStore> _licenseStoreList = new List<LicenseStore>();
	#endregion

	#region Construction
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">Name of the LicenseHandler.</param>
	/// <param name="secretBase">The secret between the licensor and the OPC .NET SDK.</param>
	public LicenseHandler([NotNull] string name, [NotNull] string secretBase)
	{
		Always.RequiresNotNull(name, nameof(name));
		// An empty secret is rejected as well as a null one, because it is handed to every
		// licensor this handler creates.
		Always.Requires(!string.IsNullOrEmpty(secretBase), "Secret base must be neither null nor empty.");
		Name = name;
		_secretBase = secretBase;
	}
	#endregion

	/// <summary>
	/// Reference to the built-in license store, or null if it has not been created.
	/// </summary>
	[CanBeNull]
	public BuiltInLicenseStore BuiltInLicenseStore
	{
		[Pure]
		get => _builtInLicenseStore;
		private set => _builtInLicenseStore = value;
	}

	/// <summary>
	/// Name of the LicenseHandler.
	/// </summary>
	[NotNull]
	public string Name { get; }

	/// <summary>
	/// Whether this <see cref="LicenseHandler"/> needs a licensor.
	/// </summary>
	/// <seealso cref="LicenseHandler"/>
	public virtual bool NeedsLicensor
	{
		[Pure]
		get => _licenseStoreList.Any(licenseStore => !licenseStore.Secure);
	}

	/// <summary>
	/// Whether this <see cref="LicenseHandler"/> is ready to be used.
	/// </summary>
	/// <seealso cref="LicenseHandler"/>
	public bool Ready
	{
		[Pure]
		get => !NeedsLicensor || Licensor != null;
	}

	/// <summary>
	/// Whether at least one client already requested this handler.
	/// </summary>
	/// <seealso cref="LicenseHandler"/>
	public bool Requested
	{
		[Pure]
		get => _requestCount != default;
	}

	/// <summary>
	/// The secret between the licensor and the OPC .NET SDK.
	/// </summary>
	/// <seealso cref="LicenseHandler"/>
	[InvalidValue(default(string), typeof(ArgumentNullException))]
	[NotNull]
	public string SecretBase
	{
		[Pure]
		get => _secretBase;
	}

	#region License store management

	/// <summary>
	/// Add a predefined license store.
	/// </summary>
	/// <param name="licenseStore">
	/// <see cref="LicenseStore"/> instance.
	/// </param>
	public void AddLicenseStore([NotNull] LicenseStore licenseStore)
	{
		Always.RequiresNotNull(licenseStore, nameof(licenseStore));
		// Stores are compared by reference, and the same instance may not be added twice. Stores
		// can be added only while nobody holds a request, so the list cannot change while licenses
		// are being obtained.
		Always.Requires(!ContainsLicenseStore(licenseStore), nameof(licenseStore));
		Always.RequiresState(!Requested);
		// State
		_licenseStoreList.AddNewReference(licenseStore);
	}

	/// <summary>
	/// Add a set of license resource descriptors embedded in the daemon executable.
	/// </summary>
	/// <param name="resources">
	/// Dictionary where keys are license file locations and values describe resources
	/// from which to read the licenses.
	/// </param>
	/// <remarks>
	/// This method assumes the whole application is one executable.
	/// </remarks>
	/// <seealso cref="ResourceDescriptor"/>
	/// <seealso cref="Resource"/>
	/// <example>
	/// <code>
	/// _licenseHandler.AddResourceLicenseStores(new Dictionary&lt;string, ResourceDescriptor&gt;()
	/// {
	///     { "Corporate.license", ResourceDescriptor.CreateFileOrAssemblyResource(1) },
	///     { "Standalone.license", ResourceDescriptor.CreateFileOrAssemblyResource(2) },
	/// });
	/// </code>
	/// </example>
	public void AddResourceLicenseStores([ElementsNotNull] [NotNull] Dictionary<string, ResourceDescriptor> resources)
	{
		Always.RequiresAllNotNull(resources, nameof(resources));
		// All descriptors go into one new store, so an empty dictionary still adds an empty store.
		var licenseStore = new ResourceLicenseStore();
		foreach (var pair in resources)
		{
			var licenseLocation = pair.Key;
			var resourceDescriptor = pair.Value;
			licenseStore.AddLicenseResourceDescriptor(licenseLocation, resourceDescriptor);
		}
		AddLicenseStore(licenseStore);
	}

	/// <summary>
	/// Check whether the collection contains the <paramref name="licenseStore"/>.
	/// </summary>
	/// <param name="licenseStore">The <see cref="LicenseStore"/> instance to check.</param>
	/// <returns>
	/// True or false.
	/// </returns>
	[Pure, MustUseReturnValue]
	public bool ContainsLicenseStore([NotNull] LicenseStore licenseStore)
	{
		Always.RequiresNotNull(licenseStore, nameof(licenseStore));
		// Because of this check, the method can be called only while the handler is unrequested.
		Always.RequiresState(!Requested);
		return _licenseStoreList.ContainsReference(licenseStore);
	}
	#endregion

	#region Creation and Destruction

	/// <summary>
	/// Creates a <see cref="ILicensor"/> instance for mandatory licensing (.licx file) of the OPC .NET SDK.
	/// </summary>
	/// <returns>
	/// A newly created <see cref="ILicensor"/> instance.
	/// </returns>
	/// <exception cref="InvalidOperationException">
	/// Some mandatory condition is not fulfilled. For example: <br/>
	/// -- support is expired, but license is valid. <br/>
	/// -- license is expired, but support is valid. <br/>
	/// -- the application is trying to be used as 64-bit, but license is not valid for 64-bit versions. <br/>
	/// -- a specific component is not licensed. <br/>
	/// -- license device ID doesn't match this computer's device ID. <br/>
	/// -- this is a trial version that should expire but we are sure that the system time has been manually set back.
	/// -- too many concurrent users are running (mostly in some cloud hosting scenarios) <br/>
	/// </exception>
	[NotNull]
	[Throws(typeof(InvalidOperationException))]
	public virtual ILicensor CreateLicensor()
	{
		return new CryptographyLicensor();
	}

	/// <summary>
	/// Checks whether the license corresponds with the license handler,
	/// and is valid for a particular entity.
	/// </summary>
	/// <param name="licensedEntityInformation">Entity to which the license is to be tied,
	/// used especially for verification of the license involving remote access.
	/// For local access, this will be typically null.</param>
	/// <param name="license">A <see cref="ILicense"/> instance from a Licensor.</param>
	/// <returns>
	/// True if the license is valid, false otherwise.
	/// </returns>
	public virtual bool IsLicenseValid([CanBeNull] LicensedEntityInformation licensedEntityInformation, [NotNull] ILicense license)
	{
		// A null entity is passed through to the license's own check, which handles local access.
		Always.RequiresNotNull(license, nameof(license));
		return !license.IsInvalid(licensedEntityInformation, out _);
	}
	#endregion

	/// <summary>
	/// Returns verified license that restricts usage of a license-characteristic single entity.
	/// </summary>
	/// <param name="licenseId">
	/// License ID to be validated.
	/// </param>
	/// <param name="licensedEntityInformation">
	/// Entity to which the license is to be tied, usually represents a specific instance of
	/// an OPC server. For local access, this will be typically null.<br/>
	/// <para/>
	/// The server instance is identified using its launching identity-connection value.
	/// </param>
	/// <param name="droppedLicenseList">Invalid or unverified but otherwise valid licenses dropped in the process.</param>
	/// <param name="license">Verified license, or null if no valid license is available.</param>
	/// <returns>
	/// True if a license is obtained, false if none was found.
	/// </returns>
	/// <remarks>
	/// This method checks whether the license corresponds with the license handler,
	/// is valid for the entity and is verified. If it is, it returns the license,
	/// otherwise it returns null in <paramref name="license"/>.
	/// </remarks>
	public bool ObtainVerifiedLicense([NotNull] string licenseId, [CanBeNull] LicensedEntityInformation licensedEntityInformation, [NotNull, ItemNotNull] out List<ILicense> droppedLicenseList, [CanBeNull] out ILicense license)
	{
		Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
		// Verification needs the licensor, which exists only after a successful Request when a
		// non-secure store is present.
		Always.RequiresState(Ready);
		return ObtainLicense(licenseId, licensedEntityInformation, true, out droppedLicenseList, out license);
	}

	/// <summary>
	/// Queries all license stores for license IDs they know about.
	/// </summary>
	/// <param name="licenseIDs">License IDs.</param>
	public void QueryAvailableLicenseIDs([NotNull, ItemNotNull] out HashSet<string> licenseIDs)
	{
		// A set, so an ID known to several stores appears once.
		licenseIDs = new HashSet<string>();
		foreach (var licenseStore in _licenseStoreList)
		{
			licenseStore.QueryLicenseIDs(licenseIDs);
		}
	}

	/// <summary>
	/// Query licenses from the license stores.
	/// </summary>
	/// <param name="licenseId">
	/// License ID to be validated.
	/// </param>
	/// <param name="licenseList">
	/// Licenses found.
	/// </param>
	public void QueryLicenseList([NotNull] string licenseId, [NotNull, ItemNotNull] out List<ILicense> licenseList)
	{
		Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
		// Each store contributes at most one license, in the order the stores were added. That
		// order later decides which license is chosen.
		licenseList = [];
		foreach (var licenseStore in _licenseStoreList)
		{
			if (licenseStore.GetLicense(licenseId, out var license))
			{
				TraceSources.Licensing.Invoke.SafeTraceInformation("License handler \"{0}\" got license {1} from {2}", Name, license, licenseStore);
				licenseList.Add(license);
			}
		}
	}

	/// <summary>
	/// Release the license manager for use by the caller.
	/// </summary>
	public void Release()
	{
		Always.RequiresState(Requested);
		// Reaching zero undoes Prepare, so store changes become allowed again and the next Request
		// prepares afresh.
		_requestCount--;
		if (_requestCount == 0)
		{
			Unprepare();
		}
	}

	/// <summary>
	/// Request the license manager for use by the caller.
	/// </summary>
	/// <returns>
	/// False if the handler is not ready for use.
	/// </returns>
	public bool Request()
	{
		// Only the first requester prepares; later requesters share the prepared state.
		if (_requestCount == 0)
		{
			if (!Prepare())
			{
				return false;
			}
		}
		// The count is raised only after Prepare succeeds. Prepare adds the built-in store, which
		// requires Requested to still be false, and a failed Prepare leaves the count at zero so
		// the next Request tries again.
		_requestCount++;
		return true;
	}

	#region Protected members

	/// <summary>
	/// Licensor instance, or null if it does not exist.
	/// </summary>
	[CanBeNull]
	protected ILicensor Licensor { get; private set; }

	/// <summary>
	/// Add the built-in store to list of store managers.
	/// </summary>
	protected void AddBuiltInStore()
	{
		Always.RequiresState(!Requested);
		// State
		BuiltInLicenseStore = CreateBuiltInStore();
		AddLicenseStore(BuiltInLicenseStore);
	}

	/// <summary>
	/// Creates built-in license store instance.
	/// </summary>
	/// <returns>
	/// A newly created <see cref="BuiltInLicenseStore"/> instance.
	/// </returns>
	[NotNull, Pure, MustUseReturnValue]
	protected virtual BuiltInLicenseStore CreateBuiltInStore()
	{
		return new BuiltInLicenseStore();
	}

	/// <summary>
	/// Obtains license valid for the <paramref name="licensedEntityInformation"/>.
	/// </summary>
	/// <param name="licenseId">
	/// License ID to be validated.
	/// </param>
	/// <param name="licensedEntityInformation">
	/// Entity to which the license is to be tied, usually represents a specific instance of
	/// an OPC server. For local access, this will be typically null.<br/>
	/// <para/>
	/// The server instance is identified using its launching identity-connection value.
	/// </param>
	/// <param name="verify">
	/// Whether the license must be verified. If set to true, <see cref="Ready" /> must return true.
	/// </param>
	/// <param name="droppedLicenseList">Invalid or unverified but otherwise valid licenses dropped in the process.</param>
	/// <param name="license">Valid license, or null if none was found.</param>
	/// <returns>
	/// True if a valid license is obtained, false if none was found.
	/// </returns>
	protected virtual bool ObtainLicense([NotNull] string licenseId, [CanBeNull] LicensedEntityInformation licensedEntityInformation, bool verify, [NotNull, ItemNotNull] out List<ILicense> droppedLicenseList, [CanBeNull] out ILicense license)
	{
		Always.Requires(!string.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
		Always.RequiresState(!verify || Ready);
		TraceSources.Licensing.Invoke.SafeTraceInformation("License handler \"{0}\" obtaining license ID \"{1}\"", Name, licenseId);
		QueryLicenseList(licenseId, out var licenseList);
		droppedLicenseList = [];
		license = null;
		foreach (var lic in licenseList)
		{
			// Once a license has been chosen, every later one is dropped, even if valid, so the
			// first valid (and, when verifying, verified) license in store order wins. Invalid
			// ones are dropped whether or not one has been chosen.
			if (license != null || !IsLicenseValid(licensedEntityInformation, lic))
			{
				TraceSources.Licensing.Invoke.SafeTraceInformation("License handler \"{0}\" dropping invalid license {1}", Name, lic);
				droppedLicenseList.Add(lic);
			}
			else
			{
				if (verify)
				{
					// The Verified flag caches a successful verification, so the licensor is asked
					// only once per license object across calls.
					if (!lic.Verified && !Licensor.VerifyLicense(lic))
					{
						TraceSources.Licensing.Invoke.SafeTraceInformation("License handler \"{0}\" dropping unverified license {1}", Name, lic);
						droppedLicenseList.Add(lic);
						// A valid but unverified license does not end the search; a later license
						// in the list may still be chosen.
						continue;
					}
					lic.Verified = true;
				}
				license = lic;
			}
		}
		// The trace runs on both outcomes, so a null license in the log means none was obtained.
		TraceSources.Licensing.Invoke.SafeTraceInformation("License handler \"{0}\" obtained license {1}", Name, license);
		return license != null;
	}

	/// <summary>
	/// Prepares the license manager for use.
	/// </summary>
	/// <returns>
	/// True if successfully prepared.
	/// </returns>
	protected virtual bool Prepare()
	{
		// These checks hold only when the handler is not prepared: each Prepare must be matched by
		// an Unprepare before the next one.
		Always.RequiresState(BuiltInLicenseStore == null);
		Always.RequiresState(Licensor == null);
		Always.RequiresState(!Requested);
		// Create licensor, if needed
		if (NeedsLicensor)
		{
			ILicensor licensor;
			try
			{
				licensor = CreateLicensor();
			}
			catch (InvalidOperationException)
			{
				// A licensor that cannot be created makes the handler unusable, and Request
				// reports false instead of throwing.
				return false;
			}
			// The secret must be set before Request, which may depend on it.
			licensor.SecretBase = SecretBase;
			if (!licensor.Request())
			{
				// Licensor is assigned only after a successful Request, so a failed attempt leaves
				// no licensor and Prepare can run again.
				return false;
			}
			// State
			Licensor = licensor;
		}
		// State
		AddBuiltInStore();
		// Ready
		return true;
	}

	/// <summary>
	/// Remove the built-in store from the list of store managers.
	/// </summary>
	protected void RemoveBuiltInStore()
	{
		Always.RequiresState(BuiltInLicenseStore != null);
		// Removal is by reference, matching how stores are added and searched.
		_licenseStoreList.RemoveReference(BuiltInLicenseStore);
		// State
		BuiltInLicenseStore = null;
	}

	/// <summary>
	/// Releases the license manager for use by others.
	/// </summary>
	protected virtual void Unprepare()
	{
		Always.RequiresState(BuiltInLicenseStore != null);
		// Remove built-in store
		RemoveBuiltInStore();
		// State
		Licensor = null;
	}
	#endregion

	#region Invariant

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
	#endregion
}
