namespace BriviNex.BaseLib.Configuration.Portable
{
    #region Using directives

    using System.Configuration;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Represents a section within a configuration file. 
    /// </summary>
    [ComVisible(false)]
    public abstract class ConfigurationSection2 : ConfigurationSection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSection2"/> class.
        /// </summary>
        protected ConfigurationSection2()
        {
        }
    }
}
