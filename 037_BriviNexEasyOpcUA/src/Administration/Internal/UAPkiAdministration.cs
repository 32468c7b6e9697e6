using System;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Administration.Internal
{
	/// <summary>
	/// Administration of the Public Key Infrastructure (PKI) used by OPC UA.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class UAPkiAdministration
	{
		/// <summary>
		/// Builds a directory store under path\\pki\\CertificateStores\\name, or path\\OPC
		/// Foundation\\CertificateStores\\name for the legacy layout; for example
		/// "%LocalApplicationData%" with "own" gives
		/// %LocalApplicationData%\\pki\\CertificateStores\\own.
		/// </summary>
		[NotNull]
		private static IPkiStore CreateDirectoryStore([NotNull] string path, [NotNull] string name, bool legacy)
		{
			string combinedPath;
			try
			{
				// Path.Combine throws ArgumentException on invalid path characters, which is
				// caught below.
				combinedPath = System.IO.Path.Combine(path, legacy ? "OPC Foundation" : "pki", "CertificateStores", name);
			}
			catch (ArgumentException exception)
			{
				// The failure is deferred: a store is still returned, and the exception is
				// produced only when the store is used, so building a whole group never throws for
				// one bad path.
				Func<Exception> exceptionGenerator = () => new CustomException("Failure combining paths for OPC UA PKI directory store.", exception).
					SetErrorId("BriviNex.{A81ECB22}");

				return new BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal.FailingPkiStore(exceptionGenerator);
			}

			return NetSdkPkiStore.Create(combinedPath);
		}

		/// <summary>
		/// Gets the store group details for the directory PKI application store group rooted at specified path.
		/// </summary>
		/// <param name="path">Path of the directory where the PKI store for this application is to be found.</param>
		/// <param name="legacy">
		/// Specifies whether the stores are placed using the legacy or non-legacy layout.
		/// </param>
		/// <returns>Detailed information about the stores.</returns>
		[NotNull]
		public IPkiApplicationStoreGroup GetDirectoryApplicationStoreGroup(
			[NotNull] string path, bool legacy)
		{
			Always.RequiresNotNull(path, "path");

			// The own store of the directory layout is "MachineDefault" in the legacy layout and
			// "own" otherwise; the remaining stores come from the shared mixed layout.
			return CreateMixedApplicationStoreGroup(
				CreateDirectoryStore(path, legacy ? "MachineDefault" : "own", legacy),
				path, legacy
			);
		}

		/// <summary>
		/// Gets a standard application store group of given placement.
		/// </summary>
		/// <param name="placement">Store placement; can be either legacy or non-legacy, and machine-wide or user or in the current working directory.</param>
		/// <returns>Detailed information about the stores.</returns>
		[NotNull]
		// ReSharper disable once CyclomaticComplexity
		public IPkiApplicationStoreGroup GetStandardApplicationStoreGroup(
			UAApplicationStoreGroupPlacement placement)
		{
			switch (placement)
			{
				case UAApplicationStoreGroupPlacement.LegacyDirectoryCommon:
					// Percent-enclosed names stand for special folders and are passed through
					// unexpanded.
					return GetDirectoryApplicationStoreGroup("%CommonApplicationData%", true);
				case UAApplicationStoreGroupPlacement.LegacyPlatformCommon:
					// The platform layouts fill only the own, trusted and issuer stores; rejected,
					// user and HTTPS stores stay null.
					return new NetSdkPkiApplicationStoreGroup(null, NetSdkPkiStore.Create("LocalMachine\\My"),
						NetSdkPkiStore.Create("LocalMachine\\UA Applications"),
						NetSdkPkiStore.Create("LocalMachine\\UA Certificate Authorities"),
						null, null, null, null);
				case UAApplicationStoreGroupPlacement.LegacyMixedCommon:
					return CreateMixedApplicationStoreGroup(NetSdkPkiStore.Create("LocalMachine\\My"), "%CommonApplicationData%", true);
				case UAApplicationStoreGroupPlacement.DirectoryUser:
					return GetDirectoryApplicationStoreGroup("%LocalApplicationData%", false);
				case UAApplicationStoreGroupPlacement.PlatformUser:
					return new NetSdkPkiApplicationStoreGroup(null, NetSdkPkiStore.Create("CurrentUser\\UA_MachineDefault"),
						NetSdkPkiStore.Create("CurrentUser\\UA_Applications"),
						NetSdkPkiStore.Create("CurrentUser\\UA_Certificate_Authorities"), null, null, null, null);
				case UAApplicationStoreGroupPlacement.MixedUser:
					return CreateMixedApplicationStoreGroup(NetSdkPkiStore.Create("CurrentUser\\My"), "%LocalApplicationData%", false);
				case UAApplicationStoreGroupPlacement.DirectoryLocal:
					return GetDirectoryApplicationStoreGroup("%LocalFolder%", false);
				case UAApplicationStoreGroupPlacement.ThisApplication:
					// A new client core is created just to query the service; when the service is
					// missing, a failing group is returned instead of throwing.
					var eeua = new EasyUAClientCore();
					var ees = eeua.GetService<IEasyUAClientServerApplication>();
					if (ees != null)
						return ees.ApplicationStoreGroup;
					else
					{
						Func<Exception> generator = () => new CustomException("The OPC UA client/server application service is not available.").SetErrorId("BriviNex.{D73D880B}");
						var failed = BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal.PkiApplicationStoreGroup.CreateFailing(generator);
						return failed;
					}
			}
			// Reached only for values not handled above, such as an undefined enum value cast from
			// an integer.
			throw new ArgumentException($"Unrecognized standard OPC UA application store group kind: {placement}.", nameof(placement)).
				SetErrorId("BriviNex.{D1433368}");
		}

		/// <summary>
		/// Creates store information for a single store at a given path.
		/// </summary>
		/// <param name="storePath">The store to create store information for.</param>
		/// <returns>Store information for the specified store.</returns>
		[NotNull]
		public PkiStoreInfo CreateSingleStoreInfo([NotNull] string storePath)
		{
			Always.RequiresNotNull(storePath, "storePath");

			var store = NetSdkPkiStore.Create(storePath);
			// The store info is given an empty name.
			return new NetSdkPkiStoreInfo("", store);
		}

		/// <summary>
		/// Creates a group of user stores, using the mixed layout.
		/// </summary>
		/// <param name="instanceOwnStore">Instance own store.</param>
		/// <param name="path">Path where the store group is rooted; may be a special folder name embedded in percent signs.</param>
		/// <param name="legacy">Specifies whether the stores are placed using the legacy or the non-legacy mixed layout.</param>
		/// <returns>The application store group.</returns>
		[NotNull]
		private IPkiApplicationStoreGroup CreateMixedApplicationStoreGroup(
			[CanBeNull] IPkiStore instanceOwnStore, [NotNull] string path, bool legacy) => new NetSdkPkiApplicationStoreGroup(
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
