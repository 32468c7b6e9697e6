/*
 * Turns a stream-based persistor into a file-based one by wrapping it in two lambdas that open a
 * file stream by name and hand it to the stream persistor's LoadFrom or SaveTo. The
 * streamPersistor argument is captured, so the returned object stays bound to it.
 */
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Persistence.Implementation;

namespace BriviNex.BaseLib.Persistence.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IStreamPersistor"/>.
    /// </summary>
    [ComVisible(false)]
    public static class IStreamPersistorExtension
    {
        /// <summary>
        /// Converts the stream persistor to file persistor.
        /// </summary>
        [NotNull]
        public static IFilePersistor ToFilePersistor([NotNull] this IStreamPersistor streamPersistor)
        {
            Always.RequiresNotNull(streamPersistor);

            // The first lambda serves loading and the second serves saving; each returns whatever
            // Exception the stream persistor returns.
            return new FunctionDefinedFilePersistor(
                fileName =>
                {
                    // FileMode.Open requires the file to exist; the stream is disposed when
                    // LoadFrom returns, so the persistor must not keep it.
                    using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        return streamPersistor.LoadFrom(stream);
                    }
                },
                fileName =>
                {
                    // FileMode.Create creates the file or truncates an existing one before SaveTo
                    // writes to it.
                    using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        return streamPersistor.SaveTo(stream);
                    }
                }
            );
        }

    }
}
