/*
 * Defines a configuration section with one integer setting, "fileLockTimeout", kept in the
 * section's property bag under that key. The constructor writes DefaultFileLockTimeout (30 * 1000
 * = 30000) into it, and the attribute's DefaultValue uses the same constant.
 */
using System.Configuration;

namespace BriviNex.BaseLib.Reflection
{
    internal class AssemblyLoaderSection: ConfigurationSection
    {
        public const int DefaultFileLockTimeout = 30 * 1000;

        /// <summary>
        /// Initializes the attributes.
        /// </summary>
        public AssemblyLoaderSection()
        {
            // ReSharper disable ConvertPropertyInitializerToConstructorAssignment
            FileLockTimeout = DefaultFileLockTimeout;
        }

        [ConfigurationProperty("fileLockTimeout", DefaultValue = DefaultFileLockTimeout)]
        [IntegerValidator()]
        public int FileLockTimeout
        {
            // The stored value comes back boxed, so this cast requires it to be an int.
            get { return (int)this["fileLockTimeout"]; }
            set { this["fileLockTimeout"] = value; }
        }
    }
}
