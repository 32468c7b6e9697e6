/*
 * Writes and removes the registry entries that make a COM class creatable under HKEY_CLASSES_ROOT.
 * RegisterObject combines a ComClassRegistration (identity, name, ProgIDs) with a
 * ComServerRegistration (AppID and optional local server path). It writes the CLSID, AppID and
 * server keys itself, then passes the same root to ComClassRegistration.Register for the remaining
 * entries. UnregisterObject removes only the class's subtree under CLSID.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComInterop.Database
{
    [ComVisible(false)]
    public static class ComRegistrar
    {
        #region Public static methods

        /// <summary>
        /// Opens HKEY_CLASSES_ROOT key.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static RegistryKey OpenClassesRootRegistryKey()
        {
            // Returns the static Registry.ClassesRoot key itself rather than opening a new handle;
            // both callers below close it in their finally blocks.
            ContractUtils.EnsuresNotNullResult<RegistryKey>();

            Contract.Assert(Registry.ClassesRoot != null);
            return Registry.ClassesRoot;
        }

        #endregion


        #region Public static methods (related to ComClassRegistration and ComServerRegistration)

        /// <summary>
        /// Both arguments must be non-null and the class must not be null, or an exception is
        /// thrown before the registry is touched. Server and AppID entries are written first;
        /// Register then adds ProgID, TypeLib and category entries under the same CLSID key, with
        /// its default category flag.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComRegistrar")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OpenSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterObject")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public static void RegisterObject([NotNull] ComClassRegistration comClassRegistration,
            [NotNull] ComServerRegistration comServerRegistration)
        {
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
            // IsNull compares Clsid with Guid.Empty, so a registration made with the default
            // constructor fails here.
            Contract.Requires<ArgumentException>(!comClassRegistration.IsNull, "A null COM class cannot be registered.");
            ContractUtils.RequiresNotNull(comServerRegistration, "comServerRegistration");

            RegistryKey classesRoot = OpenClassesRootRegistryKey();
            try
            {
                // CreateSubKey opens CLSID for writing, creating it if it is absent.
                RegistryKey clsidRootKey = classesRoot.CreateSubKey("CLSID");
                // The "B" format gives the braced form, the same name
                // ComClassRegistration.Register builds through ClsidString, so both write into one
                // key.
                RegistryKey classKey = clsidRootKey.CreateSubKey(comClassRegistration.Clsid.ToString("B"));
                // Written even when the name is empty, unlike RegisterClass, which skips an empty
                // name.
                classKey.SetValue(null, comClassRegistration.HumanReadableName);
                // Remove AppID -- only one can exist:
                RegistryKey appidKey = classKey.OpenSubKey("AppID", true);
                // OpenSubKey returns null when there is no AppID subkey, so deletion runs only if
                // one exists; the AppID named value set later is a separate registry item.
                if (appidKey != null)
                    classKey.DeleteSubKey("AppID");

                RegistryKey appidRootKey = classesRoot.CreateSubKey("AppID");
                RegistryKey appIdKey = appidRootKey.CreateSubKey(comServerRegistration.AppId.ToString("B"));
                appIdKey.SetValue(null, comClassRegistration.HumanReadableName);

                // Server
                RegistryKey serverKey = classKey.CreateSubKey(comServerRegistration.LocalServer32!=null ? "LocalServer32" : "InprocServer32");
                // When LocalServer32 is null, the InprocServer32 key is created but gets no
                // default value.
                if (comServerRegistration.LocalServer32 != null)
                    serverKey.SetValue(null, comServerRegistration.LocalServer32);

                // The AppID goes on the class key as a named value, in braced form, matching the
                // key created under the AppID root.
                classKey.SetValue("AppID", comServerRegistration.AppId.ToString("B"));

                // The class's own keys (its ProgIDs, type library and categories), last: it opens and closes the CLSID
                // key itself
                comClassRegistration.Register(classesRoot);
            }
            finally
            {
                // Runs even if any step above throws; Register closes its own CLSID key
                // separately.
                classesRoot.Close();
            }
        }

        /// <summary>
        /// Takes the same non-null, non-null-class precondition as RegisterObject. It deletes the
        /// whole CLSID subtree, including server key, categories and the AppID value, but leaves
        /// ProgID keys and the AppID root entry.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void UnregisterObject([NotNull] ComClassRegistration comClassRegistration)
        {
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
            Contract.Requires<ArgumentException>(!comClassRegistration.IsNull, "A null COM class cannot be unregistered.");

            RegistryKey classesRoot = OpenClassesRootRegistryKey();
            try
            {
                // CreateSubKey creates CLSID if it is missing, so unlike
                // ComClassRegistration.Unregister no exception is thrown for an absent root.
                RegistryKey clsidRootKey = classesRoot.CreateSubKey("CLSID");
                clsidRootKey.TryDeleteSubKeyTree(comClassRegistration.Clsid.ToString("B"));
            }
            finally
            {
                classesRoot.Close();
            }
        }

        #endregion
    }
}
