namespace BriviNex.BaseLib.Configuration.Portable
{
    #region Using directives

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;

    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    ///   Provides access to client application configuration. This class cannot be inherited.
    /// </summary>
    [ComVisible(false)]
    public static class ConfigurationManager2
    {
        /// <summary>
        /// Gets the specified configuration section.
        /// </summary>
        /// <param name="sectionName">
        /// The name of the section to retrieve.
        /// </param>
        /// <returns>
        /// A configuration object.If the parent application is a Web application, this
        /// method returns settings from the Web application's Web.config file and any
        /// configuration files in the local context. If the parent application is a
        /// Windows Forms application, this method returns settings from the application's
        /// local configuration file and local user configuration file, which is sometimes
        /// referred to as the roaming configuration file.
        /// </returns>
        /// <exception cref="T:System.Configuration.ConfigurationErrorsException">
        /// The requested section is not defined, not defined, defined multiple times,
        /// defined in an illegal location, or specified on the <b>location</b> attribute
        /// is a child virtual directory.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="sectionName"/> is <b>null</b>.
        /// </exception>
        [CanBeNull]
        public static object GetSection([NotNull] string sectionName)
        {
            Always.RequiresNotNull(sectionName, "sectionName");

            // The call goes straight through, so the exceptions of
            // System.Configuration.ConfigurationManager, and its null for a missing section, reach
            // the caller unchanged.
            return System.Configuration.ConfigurationManager.GetSection(sectionName);
        }

        /// <summary>
        ///   Gets the <see cref="NameValueCollection"/> data from the <b>AppSettings</b>
        ///   section of the configuration file.
        /// </summary>
        /// <value>
        ///   A <see cref="NameValueCollection"/> containing the key/value configuration information.
        /// </value>
        [ElementsCanBeNull]
        [NotNull]
        public static NameValueCollection AppSettings
        {
            get
            {
                // This is read on every access and not cached, so callers always see what
                // ConfigurationManager currently holds.
                return ConfigurationManager.AppSettings;
            }
        }
    }
}
