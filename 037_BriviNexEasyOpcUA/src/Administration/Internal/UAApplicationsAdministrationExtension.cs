using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Security;

using BriviNex.EasyOpc.UA.Administration.Internal;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Administration.Internal
{
	/// <summary>
	/// Extension methods for <see cref="UAApplicationsAdministration"/>.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	public static class UAApplicationsAdministrationExtension
	{
		/// <summary>
		/// Creates a new instance of <see cref="IEasyUAClientServerApplication"/> from the specified OPC UA application configuration file (formerly client
		/// configuration file or server configuration file) using default certificate generation parameters
		/// and certificate request parameters.
		/// </summary>
		/// <param name="applicationsAdministration">Object on which the extension method is operating.</param>
		/// <param name="filePath">Path of the application configuration file (XML).</param>
		/// <returns>Instance of the application.</returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		public static IEasyUAClientServerApplication FromApplicationConfigurationFile(
			[NotNull] this UAApplicationsAdministration applicationsAdministration, [NotNull] string filePath)
		{
			// The extension performs its own null checks so the exception names its own
			// parameters.
			Always.RequiresNotNull(applicationsAdministration, nameof(applicationsAdministration));
			Always.RequiresNotNull(filePath, nameof(filePath));

			// A fresh, empty in-memory password store is used on each call, so private key
			// passwords are not kept between calls.
			var privateKeyPasswordGenericStore = new DictionaryGenericStore<string, string>(new Dictionary<string, string>());

			// An empty executable path and no state storage are passed, so application state is
			// not persisted.
			return applicationsAdministration.FromApplicationConfigurationFile(filePath, "", null, privateKeyPasswordGenericStore,
				new CertificateGenerationParameters(), new UACertificateRequestParameters());
		}
	}
}
