/*
 * Builds OPC UA PKI certificate store groups for the standard locations an application can use.
 * GetStandardApplicationStoreGroup maps each placement to a group. Directory placements go through
 * GetDirectoryApplicationStoreGroup. Mixed placements pair an OS store for the own certificate
 * with directory stores for the rest, and platform placements use OS stores only. ThisApplication
 * asks the running client/server application service. Directory stores inside groups are built by
 * CreateDirectoryStore, which lays paths out under either the legacy OPC Foundation tree or the
 * pki tree. CreateSingleStoreInfo wraps one arbitrary SDK store path.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Administration.Internal;


namespace BriviNex.EasyOpc.UA.Administration
{
    /// <summary>
    /// A component that enables manipulation of OPC UA applications certificate related resources - as configuration
    /// and PKI (Public Key Infrastructure) certificate stores.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UAPkiAdministration
    {
        /// <summary>
        /// Creates a certificate store at the specified directory path.
        /// </summary>
        [NotNull]
        private static IPkiStore CreateDirectoryStore([NotNull] string path, [NotNull] string name, bool legacy)
        {
            string combined;
            try
            {
                // Example: path %LocalApplicationData%, name trusted and legacy false are joined
                // with the platform separator as %LocalApplicationData%, pki, CertificateStores,
                // trusted. With legacy true and UA Applications, OPC Foundation replaces pki.
                combined = Path.Combine(path, legacy ? "OPC Foundation" : "pki", "CertificateStores", name);
            }
            catch (ArgumentException exception)
            {
                // A path that Path.Combine rejects does not throw from this method. The error is
                // wrapped in a FailingPkiStore holding a factory for the exception, so building
                // the surrounding group still completes.
                return new FailingPkiStore(() => new CustomException(
                    "Failure combining paths for OPC UA PKI directory store.",
                    exception)
                    .SetErrorId("BriviNex.{A81ECB22}")
                );
            }
            return NetSdkPkiStore.Create(combined);
        }

        /// <summary>
        /// Returns a <see cref="IPkiApplicationStoreGroup"/> corresponding to the specified standard location.
        /// </summary>
        [NotNull]
        public IPkiApplicationStoreGroup GetDirectoryApplicationStoreGroup([NotNull] string path, bool legacy)
        {
            Always.RequiresNotNull(path, nameof(path));

            // The own-certificate store is also a directory, named MachineDefault in the legacy
            // layout and own otherwise; all other stores come from
            // CreateMixedApplicationStoreGroup.
            return CreateMixedApplicationStoreGroup(
                CreateDirectoryStore(path, legacy ? "MachineDefault" : "own", legacy), path, legacy);
        }

        /// <summary>
        /// Returns a <see cref="IPkiApplicationStoreGroup"/> corresponding to the standard location of
        /// given placement.
        /// </summary>
        [NotNull]
        public IPkiApplicationStoreGroup GetStandardApplicationStoreGroup(UAApplicationStoreGroupPlacement placement)
        {
            // Placements fall into three layouts: directory (all stores on disk), platform (OS
            // certificate stores only, with no rejected, user or HTTPS stores), and mixed (an OS
            // store for the own certificate, disk for the rest).
            switch (placement)
            {
                case UAApplicationStoreGroupPlacement.LegacyDirectoryCommon:
                    return GetDirectoryApplicationStoreGroup("%CommonApplicationData%", true);

                case UAApplicationStoreGroupPlacement.LegacyPlatformCommon:
                    // Arguments follow the order used in CreateMixedApplicationStoreGroup, so only
                    // the own, trusted and issuer slots are filled here.
                    return new NetSdkPkiApplicationStoreGroup(
                        null,
                        NetSdkPkiStore.Create(@"LocalMachine\My"),
                        NetSdkPkiStore.Create(@"LocalMachine\UA Applications"),
                        NetSdkPkiStore.Create(@"LocalMachine\UA Certificate Authorities"),
                        null,
                        null,
                        null,
                        null
                    );

                case UAApplicationStoreGroupPlacement.LegacyMixedCommon:
                    return CreateMixedApplicationStoreGroup(
                        NetSdkPkiStore.Create(@"LocalMachine\My"), "%CommonApplicationData%", true);

                // User and local placements use the pki layout, so unlike legacy groups they also
                // get the user and HTTPS stores.
                case UAApplicationStoreGroupPlacement.DirectoryUser:
                    return GetDirectoryApplicationStoreGroup("%LocalApplicationData%", false);

                case UAApplicationStoreGroupPlacement.PlatformUser:
                    return new NetSdkPkiApplicationStoreGroup(
                        null,
                        NetSdkPkiStore.Create(@"CurrentUser\UA_MachineDefault"),
                        NetSdkPkiStore.Create(@"CurrentUser\UA_Applications"),
                        NetSdkPkiStore.Create(@"CurrentUser\UA_Certificate_Authorities"),
                        null,
                        null,
                        null,
                        null
                    );

                case UAApplicationStoreGroupPlacement.MixedUser:
                    return CreateMixedApplicationStoreGroup(
                        NetSdkPkiStore.Create(@"CurrentUser\My"), "%LocalApplicationData%", false);

                case UAApplicationStoreGroupPlacement.DirectoryLocal:
                    return GetDirectoryApplicationStoreGroup("%LocalFolder%", false);

                case UAApplicationStoreGroupPlacement.ThisApplication:
                    // A new EasyUAClientCore is created only to look up the
                    // IEasyUAClientServerApplication service; when the service is found, its
                    // existing store group is returned as is.
                    IEasyUAClientServerApplication thisApplication = new EasyUAClientCore().GetService<IEasyUAClientServerApplication>();
                    if (thisApplication != null)
                        return thisApplication.ApplicationStoreGroup;
                    // Without the service, this returns a failing group that carries a factory for
                    // the error instead of throwing, in the same way CreateDirectoryStore handles
                    // bad paths.
                    IPkiApplicationStoreGroup applicationStoreGroup = PkiApplicationStoreGroup.CreateFailing(
                        () => new CustomException("The OPC UA client/server application service is not available.")
                            .SetErrorId("BriviNex.{D73D880B}")
                    );
                    return applicationStoreGroup;

                // Only values outside the listed placements reach here, e.g. an integer cast to
                // the enum without a defined member; they throw ArgumentException naming
                // placement.
                default:
                    throw new ArgumentException(
                        $"Unrecognized standard OPC UA application store group kind: {placement}.", nameof(placement))
                        .SetErrorId("BriviNex.{D1433368}");
            }
        }

        /// <summary>
        /// Creates a <see cref="PkiStoreInfo" /> for a single certificate store with the specified store path.
        /// </summary>
        /// <param name="storePath">Store path in a standard form accepted by the OPC UA SDK, for example
        /// "CurrentUser\My", "LocalMachine\My" or "Directory\%CommonApplicationData%/OPC Foundation/pki/CertificateStores/MachineDefault".</param>
        [NotNull]
        public PkiStoreInfo CreateSingleStoreInfo([NotNull] string storePath)
        {
            Always.RequiresNotNull(storePath, nameof(storePath));

            // The path goes to NetSdkPkiStore.Create as given, so any form that method accepts
            // works here; the resulting info gets an empty name.
            NetSdkPkiStore sdkPkiStore = NetSdkPkiStore.Create(storePath);
            return new NetSdkPkiStoreInfo("", sdkPkiStore);
        }

        /// <summary>
        /// Create a <see cref="IPkiApplicationStoreGroup"/> instance, from given directory-based certificate store
        /// locations.
        /// </summary>
        [NotNull]
        private IPkiApplicationStoreGroup CreateMixedApplicationStoreGroup(
            [CanBeNull] IPkiStore instanceOwnStore, [NotNull] string path, bool legacy)
        {
            // Argument order is rejected, own, trusted, issuer, then trusted user, issuer user,
            // trusted HTTPS and issuer HTTPS. The legacy layout has no user or HTTPS stores, so
            // those four are null, and a null instanceOwnStore is passed through unchanged.
            return new NetSdkPkiApplicationStoreGroup(
                CreateDirectoryStore(path, legacy ? "RejectedCertificates" : "rejected", legacy),
                instanceOwnStore,
                CreateDirectoryStore(path, legacy ? "UA Applications" : "trusted", legacy),
                CreateDirectoryStore(path, legacy ? "UA Certificate Authorities" : "issuer", legacy),
                legacy ? null : CreateDirectoryStore(path, "trustedUser", false),
                legacy ? null : CreateDirectoryStore(path, "issuerUser", false),
                legacy ? null : CreateDirectoryStore(path, "trustedHttps", false),
                legacy ? null : CreateDirectoryStore(path, "issuerHttps", false)
            );
        }
    }
}
