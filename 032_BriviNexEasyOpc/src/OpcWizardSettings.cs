using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc
{
// ReSharper disable InconsistentNaming
/// <summary>
/// Wizard-specific settings as stored in the registry.
/// </summary>
internal class OpcWizardSettings
{
	#region Static members

	/// <summary>
	/// Type library ID.
	/// </summary>
	public static readonly Guid TypeLibId = new Guid("3451FC98-A7F5-4BB2-8DA5-BFD4AE0466C0");

	/// <summary>
	/// Constructs the object by reading the settings from the registry.
	/// </summary>
	[NotNull]
	public static OpcWizardSettings ReadFromRegistry()
	{
		ContractUtils.EnsuresNotNullResult<OpcWizardSettings>();
		
		OpcWizardSettings settings = new OpcWizardSettings();

		using (RegistryKey localMachineRegistryKey = OpenLocalMachineRegistryKey())
		{
			using (RegistryKey opcWizardRegistryKey = localMachineRegistryKey.OpenSubKey(Const.wizardRegistryKeyName, false))
			{
				if (opcWizardRegistryKey != null)
				{
					// A missing AppID value is left to RegistryUtils; AppId stays Guid.Empty
					// unless it is set here.
					settings.AppId = RegistryUtils.GetValueAsGuid(opcWizardRegistryKey, "AppID");
					// The NoDefault read keeps LocalServer32 non-null, which the object invariant
					// requires.
					settings.LocalServer32 = RegistryUtils.GetValueAsStringNoDefault(opcWizardRegistryKey, "LocalServer32");
				}
			}
		}
		// Without the wizard key, the settings keep their constructor defaults: empty
		// LocalServer32 and an empty AppId.
		return settings;
	}

	#endregion

	#region Instance members

	/// <summary>
	/// AppID.
	/// </summary>
	public Guid AppId { get; private set; }

	/// <summary>
	/// LocalServer32.
	/// </summary>
	[NotNull]
	public string LocalServer32 { get; private set; }

	/// <summary>
	/// Constructs the ComServerRegistration object.
	/// </summary>
	[NotNull]
	public ComServerRegistration ToComServerRegistration()
	{
		ContractUtils.EnsuresNotNullResult<ComServerRegistration>();
		
		// The class ID is the fixed wizard application ID, not the AppId read from the registry.
		return new ComServerRegistration
		{
			ClsId = Const.OpcWizardApplicationId,
			LocalServer32 = LocalServer32,
			Implements = new[]
			{
				new ComImplementedCategory
				{
					// The "B" format gives the braced form, e.g.
					// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}, which is how category IDs are
					// written under a class key.
					ImpCatIds = new[] {Const.CATID_OPCDAServer10.ToString("B"), Const.CATID_OPCDAServer20.ToString("B")}
				}
			}
		};
	}

	#endregion

	#region Instance implementation

	public OpcWizardSettings()
	{
		// Starts empty rather than null so the invariant holds before ReadFromRegistry fills it.
		LocalServer32 = "";
	}

	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(LocalServer32 != null);
	}

	#endregion

	#region Private members

	/// <summary>
	/// Registers the class under the specified CLSID, as a ProgId-less application.
	/// </summary>
	public static void RegisterClass(Guid clsid)
	{
		using (RegistryKey classesRegistryKey = OpenClassesRegistryKey(true))
		{
			// The braced CLSID is the subkey name; an existing subkey is opened rather than
			// duplicated.
			classesRegistryKey.CreateSubKey(clsid.ToString("B"));
		}
	}

	/// <summary>
	/// Unregisters the class with the specified CLSID, as a ProgId-less application.
	/// </summary>
	public static void UnregisterClass(Guid clsid)
	{
		using (RegistryKey classesRegistryKey = OpenClassesRegistryKey(true))
		{
			// Passing false means an absent class key is not an error, so unregistering twice does
			// not throw.
			classesRegistryKey.DeleteSubKeyTree(clsid.ToString("B"), false);
		}
	}

	/// <summary>
	/// Opens 'HKCR' registry key for reading or writing.
	/// </summary>
	[NotNull]
	[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
	[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
	private static RegistryKey OpenClassesRegistryKey(bool writable)
	{
		ContractUtils.EnsuresNotNullResult<RegistryKey>();
		
		// When writable, the shared root key object is returned; otherwise OpenSubKey with an
		// empty name opens a new read-only handle to the root.
		RegistryKey classesRootRegistryKey = (writable ? Registry.ClassesRoot : Registry.ClassesRoot.OpenSubKey(string.Empty));
		if (classesRootRegistryKey == null)
			throw new ApplicationException("Cannot open HKCR.");
		return classesRootRegistryKey;
	}

	/// <summary>
	/// Opens 'HKLM' registry key.
	/// </summary>
	[NotNull]
	[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
	private static RegistryKey OpenLocalMachineRegistryKey()
	{
		ContractUtils.EnsuresNotNullResult<RegistryKey>();
		
		return Registry.LocalMachine.OpenSubKey(string.Empty);
	}

	/// <summary>
	/// Opens wizard-specific registry key for reading or writing.
	/// </summary>
	[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
	[NotNull]
	[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
	private static RegistryKey OpenOpcWizardRegistryKey(bool writable)
	{
		ContractUtils.EnsuresNotNullResult<RegistryKey>();
		
		using (RegistryKey privateRegistryKey = OpenLocalMachineRegistryKey())
		{
			// This throws instead of returning null, so callers always receive an open key they
			// must dispose.
			RegistryKey wizardRegistryKey = privateRegistryKey.OpenSubKey(Const.wizardRegistryKeyName, writable);
			if (wizardRegistryKey == null)
				throw new ApplicationException("Cannot find wizard-specific registry key.");
			return wizardRegistryKey;
		}
	}

	#endregion
}
// ReSharper restore InconsistentNaming
}
