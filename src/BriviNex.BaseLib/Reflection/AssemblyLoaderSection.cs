using System.Configuration;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Reflection
{
    /// <summary>
    /// Configuration section holding the assembly loader settings; an absent fileLockTimeout
    /// attribute reads back as the default.
    /// </summary>
    internal class AssemblyLoaderSection : ConfigurationSection
    {
        // Members

        public const int DefaultFileLockTimeout = 30000;

        // Constructors

        public AssemblyLoaderSection()
        {
            // Note the "duplication" of constants; this seems to help the configuration editor.
            FileLockTimeout = DefaultFileLockTimeout;
        }

        // Properties

        // Note the "duplication" of constants; this seems to help the configuration editor.
        [ConfigurationProperty("fileLockTimeout", DefaultValue = DefaultFileLockTimeout)]
        [IntegerValidator]
        public int FileLockTimeout
        {
            // The cast relies on the declared DefaultValue, so an attribute left out of the
            // configuration still yields an int.
            get { return (int) this["fileLockTimeout"]; }
            set { this["fileLockTimeout"] = value; }
        }

        [CanBeNull]
        [ConfigurationProperty("traceLevel")]
        public string TraceLevel
        {
            // Returns null when the attribute is absent, since no default is declared for it.
            get { return this["traceLevel"] as string; }
            set { this["traceLevel"] = value; }
        }
    }
}
