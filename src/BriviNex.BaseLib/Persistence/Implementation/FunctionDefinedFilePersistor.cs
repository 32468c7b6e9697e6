using System;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Persistence.Implementation
{
    /// <summary>
    /// Adapts two functions into IFilePersistor; the delegates are stored without null checks, so
    /// callers must pass non-null functions.
    /// </summary>
    internal class FunctionDefinedFilePersistor : IFilePersistor
    {
        [NotNull]
        private readonly Func<string, Exception?> _loadFromFunction;

        [NotNull]
        private readonly Func<string, Exception?> _saveToFunction;

        public FunctionDefinedFilePersistor([NotNull] Func<string, Exception?> loadFromFunction, [NotNull] Func<string, Exception?> saveToFunction)
        {
            _loadFromFunction = loadFromFunction;
            _saveToFunction = saveToFunction;
        }

        /// <summary>
        /// Loads the required information from a file. The information is typically a persistent descriptor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The exception that occurred during the operation, or null if there were no errors.</returns>
        public Exception? LoadFrom(string fileName)
        {
            // Whatever the load function returns or throws reaches the caller unchanged.
            return _loadFromFunction(fileName);
        }

        /// <summary>
        /// Saves the required information to a file. The information is typically a persistent descriptor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The exception that occurred during the operation, or null if there were no errors.</returns>
        public Exception? SaveTo(string fileName)
        {
            return _saveToFunction(fileName);
        }
    }
}
