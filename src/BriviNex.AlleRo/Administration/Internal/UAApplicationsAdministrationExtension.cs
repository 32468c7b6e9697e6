using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Security;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.Administration.Internal
{
    /// <summary>
    /// A static class that provides extending methods to <see cref="UAApplicationsAdministration" />.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public static class UAApplicationsAdministrationExtension
    {
        /// <summary>
        /// Returns an <see cref="IEasyUAClientServerApplication" /> object out of a configuration file.
        /// </summary>
        /// <param name="filePath">Full path of the file.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static IEasyUAClientServerApplication FromApplicationConfigurationFile(
            [NotNull] this UAApplicationsAdministration applicationsAdministration, [NotNull] string filePath)
        {
            // Check
            Always.RequiresNotNull(applicationsAdministration, nameof(applicationsAdministration));
            // Every optional setting is passed as an empty or default value, so the file alone
            // decides the configuration.
            Always.RequiresNotNull(filePath, nameof(filePath));

            // Get application
            return applicationsAdministration.FromApplicationConfigurationFile(
                filePath, "",
                null,
                new DictionaryGenericStore<string, string>(new Dictionary<string, string>()),
                new CertificateGenerationParameters(),
                new UACertificateRequestParameters()
            );
        }
    }
}
