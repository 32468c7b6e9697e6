using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IStreamPersistable"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IStreamPersistableExtension
    {
        /// <summary>
        /// Loads the required information from the stream persistable from the specified file. The information
        /// is typically a persistent descriptor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The exception that occurred during the operation, or null if there were no errors.</returns>
        [CanBeNull]
        public static Exception? LoadFromFile([NotNull] this IStreamPersistable streamPersistable, [NotNull] string fileName)
        {
            Always.RequiresNotNull(streamPersistable);
            Always.RequiresNotNull(fileName);

            // The stream persistor is wrapped as a file persistor for this call only. A missing or
            // unreadable file throws from the FileStream constructor rather than being returned.
            return streamPersistable.GetStreamPersistor().ToFilePersistor().LoadFrom(fileName);
        }

        /// <summary>
        /// Saves the required information from the stream persistable to the specified file. The information
        /// is typically a persistent descriptor.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>The exception that occurred during the operation, or null if there were no errors.</returns>
        [CanBeNull]
        public static Exception? SaveToFile([NotNull] this IStreamPersistable streamPersistable, [NotNull] string fileName)
        {
            Always.RequiresNotNull(streamPersistable);
            Always.RequiresNotNull(fileName);

            // The target file is created or truncated before anything is written, so a failed save
            // can leave an empty or partial file.
            return streamPersistable.GetStreamPersistor().ToFilePersistor().SaveTo(fileName);
        }
    }
}
