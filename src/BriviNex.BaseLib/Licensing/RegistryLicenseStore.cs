using Microsoft.Win32;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Registry;
using BriviNex.BaseLib.Testing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Registry-based License Store. Note: Do not use for saving customer-facing licenses (or at least selected ones), because
    /// with the ability to write to the registry, it is implausible to achieve security against tampering.
    /// </summary>
    [ComVisible(false)]
    [SupportedOSPlatform("windows")]
    public class RegistryLicenseStore : LicenseStore
    {
        /// <summary>
        /// Specifies whether this license store is considered secure from tampering.
        /// </summary>
        public override bool Secure => false;

        /// <summary>
        /// Registry hive to query.
        /// </summary>
        /// <remarks>Note: Default is <see cref="Microsoft.Win32.RegistryHive.LocalMachine"/>.</remarks>
        public RegistryHive RegistryHive { get; set; }

        /// <summary>
        /// Path of the license registry key.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public string KeyName
        {
            get => _keyName;
            set
            {
                // An empty key name would open the hive root, so null and empty are both rejected.
                Always.Requires(!String.IsNullOrEmpty(value), nameof(value));
                _keyName = value;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _keyName;

        /// <summary>
        /// Constructs a new object.
        /// </summary>
        public RegistryLicenseStore([NotNull] string componentName)
        {
            Always.RequiresNotNull(componentName, nameof(componentName));

            // The key defaults to SOFTWARE\Licensing\<componentName> under the local machine hive.
            RegistryHive = RegistryHive.LocalMachine;
            KeyName = "SOFTWARE\\Licensing\\" + componentName;
        }

        /// <summary>
        /// Gets a license from this store.
        /// </summary>
        /// <returns>
        /// Return value indicates whether the license was retrieved.
        /// </returns>
        public override bool GetLicense([NotNull] string licenseId, [CanBeNull] out ILicense? license)
        {
            Always.RequiresNotNull(licenseId, nameof(licenseId));
            Always.Requires(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");
            license = null;

            // Be defensive when registry is not accessible
            using (RegistryKey? licenseRegistryKey = CreateLicenseRegistryKey(licenseId))
            {
                if (licenseRegistryKey is null)
                    return false;
                // Going through CreateLicense lets a derived store supply its own licence type,
                // which must implement IRegistrySerializable or the cast below throws.
                ILicense registryLicense = CreateLicense();

                // Read the license registry data
                IRegistrySerializable localRegistrySerializable = (IRegistrySerializable)registryLicense;
                // Unreadable registry data counts as a missing licence rather than an error.
                try
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    localRegistrySerializable.ReadRegistry(licenseRegistryKey);
                }
                catch (SecurityException)
                {
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }

                // Check that the license ID matches
                if (!registryLicense.HasField("ID") || registryLicense.GetStringField("ID") != licenseId)
                    return false;

                license = registryLicense;
                return true;
            }
        }

        /// <summary>
        /// Puts the specified license into this store.
        /// </summary>
        public override bool PutLicense([NotNull] ILicense license)
        {
            Always.RequiresNotNull(license, nameof(license));

            throw new NotImplementedException("Not implemented; cannot put license into a registry license store.")
                .SetErrorId("BriviNex.{85A4215E}");
        }

        /// <summary>
        /// Returns a list of license IDs contained in this license store.
        /// </summary>
        public override void QueryLicenseIDs(HashSet<string> licenseIDs)
        {
            Always.RequiresAllNotNull(licenseIDs, nameof(licenseIDs));

            using (RegistryKey? baseKey = CreateRegistryKey())
            {
                if (baseKey is null)
                    return;
                // Each subkey name is reported as a licence ID without checking that it holds a
                // valid licence.
                foreach (string licenseId in baseKey.GetSubKeyNames())
                {
                    licenseIDs.Add(licenseId);
                }
            }
        }

        /// <summary>
        /// Returns a textual representation of this instance.
        /// </summary>
        /// <returns>
        /// Textual representation of this instance.
        /// </returns>
        public override string ToString()
        {
            return "registry \"" + KeyName + "\"";
        }

        /// <summary>
        /// Obtains <see cref="RegistryKey"/>.
        /// </summary>
        /// <param name="licenseId">
        /// Path of the license registry key, relative to the key returned by <see cref="CreateRegistryKey"/>
        /// </param>
        [CanBeNull]
        protected RegistryKey? CreateLicenseRegistryKey([NotNull] string licenseId)
        {
            Always.Requires(!String.IsNullOrEmpty(licenseId), "License ID must be neither null nor empty.");

            // Disposing the base key does not close the subkey it opened; the caller owns and
            // disposes the returned key.
            using (RegistryKey? baseKey = CreateRegistryKey())
            {
                if (baseKey is null)
                    return null;
                return baseKey.OpenSubKey(licenseId);
            }
        }

        /// <summary>
        /// Obtains <see cref="RegistryKey"/>.
        /// </summary>
        [CanBeNull]
        protected RegistryKey? CreateRegistryKey()
        {
            // An empty machine name opens the local machine's hive; null is returned when the key
            // does not exist.
            using (RegistryKey localRegistryKey = RegistryKey.OpenRemoteBaseKey(RegistryHive, String.Empty))
            {
                return localRegistryKey.OpenSubKey(KeyName);
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
