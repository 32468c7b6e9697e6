using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Boxing;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;

namespace BriviNex.EasyOpc.UA.Boxing.Redistributables
{
    /// <summary>
    /// Procedures for boxing (copying / extracting) OPC-UA redistributables.
    /// </summary>
    internal class UACertificateGeneratorBoxer : Boxer
    {
        /// <summary>
        /// Gets directories containing OPC-UA .NET binaries, for operating systems.
        /// </summary>
        [NotNull]
        private static IEnumerable<string> GetDirectories()
        {
            // Path.GetDirectoryName returns the folder itself when the path ends in a separator,
            // and the parent folder otherwise.
            return GetDirectories(AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory,
                Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
        }

        /// <summary>
        /// Gets directories containing OPC-UA .NET binaries, for the given base folders.
        /// </summary>
        [NotNull]
        private static IEnumerable<string> GetDirectories([NotNull] string domainBaseDirectory, [NotNull] string currentDirectory,
            [NotNull] string commonProgramFilesFolder)
        {
            // The host process handles cases where a particular directory does not exist

            yield return Path.GetDirectoryName(domainBaseDirectory);
            {
                // Go upwards the directory tree, trying to find a bin subfolder
                string directory = currentDirectory;
                // Walks from the current directory up to the root, where GetDirectoryName returns
                // null. For example, C:\a\b yields C:\a\b\Bin, then C:\a\Bin, then C:\Bin.
                while (directory != null)
                {
                    yield return Path.Combine(directory, "Bin");
                    directory = Path.GetDirectoryName(directory);
                }

                // Program Files
                yield return Path.Combine(commonProgramFilesFolder, @"OPC Foundation\UA\v1.0\Bin");

                // Program Files (x86)
                string commonProgramFilesFolderName = Path.GetFileName(commonProgramFilesFolder);
                string commonProgramFilesParentFolder = Path.GetDirectoryName(commonProgramFilesFolder);
                // For example, C:\Program Files\Common Files becomes C:\Program Files (x86)\Common
                // Files\OPC Foundation\UA\v1.0\Bin.
                yield return Path.Combine(Path.Combine(commonProgramFilesParentFolder + " (x86)", commonProgramFilesFolderName), @"OPC Foundation\UA\v1.0\Bin");
            }
        }
        /// <summary>
        /// Null until first read or set. After that the configuration is never consulted again.
        /// </summary>
        private bool? _weakBoxing;

        /// <summary>
        /// Read lazily from the setting "&lt;full type name&gt;.WeakBoxing", which defaults to
        /// false. An explicit set overrides the setting for this instance.
        /// </summary>
        public bool WeakBoxing
        {
             get
             {
                 if (!_weakBoxing.HasValue)
                     _weakBoxing = ConfigurationManagerUtilities.GetBooleanSetting(typeof(UACertificateGeneratorBoxer).FullName + ".WeakBoxing", false);
                 return _weakBoxing.Value;
             }
             set
             {
                 _weakBoxing = value;
             }
         }

        public override Exception Box()
        {
            // Box the library / engine, files not covered by references
            Exception libraryBoxException = base.Box();
            // The UA binary is boxed only after the library boxing succeeds.
            if (libraryBoxException != null)
                return libraryBoxException;

            Exception binaryBoxException = BoxUABinary("Opc.Ua.CertificateGenerator.exe", 32);
            if (binaryBoxException != null)
                return binaryBoxException;

            return null;
        }

        /// <summary>
        /// Boxes the specified OPC-UA binary from common redistributable locations.
        /// </summary>
        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName)
        {
            return BoxUABinary(fileName, 0);
        }

        /// <summary>
        /// Boxes the specified OPC-UA binary from common redistributable locations.
        /// </summary>
        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName, int executionBitness)
        {
            return BoxUABinary(fileName, WeakBoxing, executionBitness);
        }

        /// <summary>
        /// Boxes the specified OPC-UA binary from common redistributable locations.
        /// </summary>
        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName, bool weakBoxing, int executionBitness)
        {
            // Deferred query: the candidate folders are computed only when
            // CreateFileFromManifestResource enumerates them, and in the order GetDirectories
            // yields them.
            var locationFullNames =
                from directory in GetDirectories()
                select Path.Combine(directory, fileName);
            var redistAssembly = Assembly.GetExecutingAssembly();
            // For example, "Opc.Ua.CertificateGenerator.exe" gives
            // "BriviNex.EasyOpc.UA.Boxing.Redistributables.res.Opc.Ua.CertificateGenerator.exe".
            var manifestResourceName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", "BriviNex.EasyOpc.UA.Boxing.Redistributables.res", fileName);
            Exception exception = CreateFileFromManifestResource(locationFullNames,
                redistAssembly, manifestResourceName, weakBoxing, executionBitness, out string destinationFullName);
            // The failure is logged here and also returned, so callers need not log it again.
            if (exception != null)
            {
                // Log error
                TraceSources.Boxing.Applications.SafeTraceEvent(TraceEventType.Error, 0, "*** Error boxing OPC-UA binary from \"{0}\" to \"{1}\": {2}", manifestResourceName, destinationFullName, exception.Message);

                return exception;
            }

            return null;
        }
    }
}
