/*
 * Reads a COM server's AppId and LocalServer32 from a fixed key under HKEY_LOCAL_MACHINE in the
 * 32-bit registry view and turns them into a ComServerRegistration, by method or by explicit cast.
 * RegisterClass and UnregisterClass add or delete a subkey named by a class's braced GUID under
 * that key's Classes subkey. Each path opens the settings key through OpenOpcWizardRegistryKey,
 * which throws ApplicationException when the key is absent, and disposes the settings and Classes
 * keys it opens.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.ComInterop.Database;

namespace BriviNex.EasyOpc
{

/// <summary>
/// OPC Wizard installation settings, retrieved from Windows registry.
/// </summary>
internal class OpcWizardSettings
{
    public static readonly Guid TypeLibId = new Guid("3451FC98-A7F5-4BB2-8DA5-BFD4AE0466C0");

    public OpcWizardSettings()
    {
        // Gives LocalServer32 a non-null start so the NotNull annotation holds for instances not
        // built by ReadFromRegistry.
        LocalServer32 = String.Empty;
    }

    public Guid AppId { get; private set; }
    [NotNull]
    public String LocalServer32 { get; private set; }

    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    public static explicit operator ComServerRegistration?([CanBeNull] OpcWizardSettings? opcWizardSettings)
    {
        return opcWizardSettings?.ToComServerRegistration();
    }

    [NotNull]
    public ComServerRegistration ToComServerRegistration()
    {
        // A new registration is built per call, so changing it later leaves this object untouched.
        var result = new ComServerRegistration();
        result.AppId = AppId;
        result.LocalServer32 = LocalServer32;
        return result;
    }

    [NotNull]
    public static OpcWizardSettings ReadFromRegistry()
    {
        using (var classesRegistryKey = OpenOpcWizardRegistryKey(false))
        {
            // Retrieving the registry settings
            var result = new OpcWizardSettings();
            // A value stored as a non-string registry type makes the cast throw
            // InvalidCastException, and a string the Guid constructor cannot parse, including the
            // fallback, throws FormatException.
            result.AppId = new Guid((String?) classesRegistryKey.GetValue("AppId") ?? "");
            result.LocalServer32 = (String?) classesRegistryKey.GetValue("LocalServer32") ?? "";
            return result;
        }
    }

    /// <summary>
    /// Adds an item for a specified class to the OPC Wizard registry configuration.
    /// </summary>
    /// <param name="clsid">
    /// CLSID of the class.
    /// </param>
    public static void RegisterClass(Guid clsid)
    {
        using (var classesRegistryKey = OpenClassesRegistryKey(true))
        {
            // Format "B" gives the braced, hyphenated form, which UnregisterClass uses too;
            // CreateSubKey opens an existing subkey instead of failing, so registering twice is
            // harmless.
            classesRegistryKey.CreateSubKey(clsid.ToString("B"));
        }
    }

    /// <summary>
    /// Removes an item for a specified class from the OPC Wizard registry configuration.
    /// </summary>
    /// <param name="clsid">
    /// CLSID of the class.
    /// </param>
    public static void UnregisterClass(Guid clsid)
    {
        using (var classesRegistryKey = OpenClassesRegistryKey(true))
        {
            // With false, a missing subkey is ignored, so unregistering a class that was never
            // registered does nothing.
            classesRegistryKey.DeleteSubKeyTree(clsid.ToString("B"), false);
        }
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    private static RegistryKey OpenClassesRegistryKey(bool writable)
    {
        // The parent is opened read-only and disposed on return; write access is requested only on
        // Classes, and the caller owns the returned key.
        using (var opcWizardRegistryKey = OpenOpcWizardRegistryKey(false))
        {
            var registryKey = opcWizardRegistryKey.OpenSubKey("Classes", writable);
            if (registryKey == null)
            {
                throw new ApplicationException("Cannot find the OPC Wizard classes in the registry.");
            }
            return registryKey;
        }
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private static RegistryKey OpenLocalMachineRegistryKey()
    {
        // Registry32 selects the 32-bit view, so on 64-bit Windows the lookup is redirected to the
        // WOW6432Node branch.
        return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [NotNull]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    private static RegistryKey OpenOpcWizardRegistryKey(bool writable)
    {
        string keyName = string.Format(CultureInfo.InvariantCulture, "BriviNex\\OPC Wizard {0}", "5.3");
        using (var hkeyLocalMachine = OpenLocalMachineRegistryKey())
        {
            // OpenSubKey returns null for a missing key, which is turned into an
            // ApplicationException naming the version.
            var optWizardRegistryKey = hkeyLocalMachine.OpenSubKey(keyName, writable);
            if (optWizardRegistryKey == null)
            {
                throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, "Cannot find the OPC Wizard settings in the registry. Version: {0}.", "5.3"));
            }
            return optWizardRegistryKey;
        }
    }
}

}
