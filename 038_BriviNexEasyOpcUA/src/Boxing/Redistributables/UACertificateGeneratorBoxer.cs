/*
 * Registers the OPC UA Certificate Generator executable with the base Boxer mechanism, but only
 * after the base class's own boxing has succeeded. Box runs base.Box first and stops on its error.
 * It then passes the executable name to BoxUABinary with an execution bitness of 32. WeakBoxing is
 * read lazily from application configuration and cached in a nullable field. A private iterator
 * lists candidate folders for UA binaries: the application base directory, every ancestor Bin
 * folder, and the OPC Foundation folders under common program files and their x86 counterpart.
 */
namespace BriviNex.EasyOpc.UA.Boxing.Redistributables
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Boxing;
    using BriviNex.BaseLib.Configuration;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Auxiliary boxer for the OPC UA Certificate Generator binary.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Redist")]
    internal class UACertificateGeneratorBoxer : Boxer
    {
        [NotNull]
        private static IEnumerable<string> GetDirectories()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
            return default;
        }


        /// <summary>
        /// Yields candidate folders in search order. Because this is an iterator, nothing in it
        /// runs until the sequence is first enumerated, including the argument checks. Example:
        /// currentDirectory C:\A\B gives C:\A\B\Bin, then C:\A\Bin, then C:\Bin, and the loop ends
        /// because the directory name of a root is null.
        /// </summary>
        [NotNull]
        private static IEnumerable<string> GetDirectories([NotNull] string domainBaseDirectory,
            [NotNull] string currentDirectory, [NotNull] string commonProgramFilesFolder)
        {
            ContractUtils.RequiresNotNull(domainBaseDirectory, "domainBaseDirectory");
            ContractUtils.RequiresNotNull(currentDirectory, "currentDirectory");
            ContractUtils.RequiresNotNull(commonProgramFilesFolder, "commonProgramFilesFolder");
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

            // In the application domain base directory
            yield return Path.GetDirectoryName(domainBaseDirectory);
            // In any "Bin" folder
            for (string directory = currentDirectory; directory != null; directory = Path.GetDirectoryName(directory))
            {
                yield return Path.Combine(directory, @"Bin");
            }
            // In the OPC Foundation UA binaries folder under the common program files
            yield return Path.Combine(commonProgramFilesFolder, @"OPC Foundation\UA\v1.0\Bin");
            // In the same folder under the 32-bit (x86) common program files
            string targetName = Path.GetFileName(commonProgramFilesFolder);
            // For C:\Program Files\Common Files this gives C:\Program Files, so targetX86Folder
            // becomes C:\Program Files (x86)\Common Files.
            string programFilesFolderPath = Path.GetDirectoryName(commonProgramFilesFolder);
            string targetX86Folder = Path.Combine(programFilesFolderPath + " (x86)", targetName);
            yield return Path.Combine(targetX86Folder, @"OPC Foundation\UA\v1.0\Bin");
        }


        /// <summary>
        /// Gets of sets a value indicating whether the boxer uses Weak Boxing mechanisms.
        /// </summary>
        /// <value>
        /// <c>true</c> if the boxer uses Weak Boxing; otherwise, <c>false</c>.
        /// </value>
        public bool WeakBoxing
        {
            get
            {
                // The configuration setting is keyed by this type's full name plus .WeakBoxing and
                // defaults to false. It is read once and then cached. If a value was already
                // assigned through the setter, the setting is never consulted.
                if (!_weakBoxing.HasValue)
                {
                    _weakBoxing = ConfigurationManagerUtilities.GetBooleanSetting(
                        typeof(UACertificateGeneratorBoxer).FullName + @".WeakBoxing", false);
                }
                return _weakBoxing.Value;
            }
            set { _weakBoxing = value; }
        }
        private bool? _weakBoxing;


        /// <inheritdoc/>
        public override Exception Box()
        {
            // base
            Exception exception = base.Box();
            // A non-null exception from the base boxing is returned at once, so in that case the
            // certificate generator binary is not boxed.
            if (exception != null)
            {
                return exception;
            }

            BoxUABinary(@"Opc.Ua.CertificateGenerator.exe", 32);

            // Result
            return null;
        }


        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");
            return null;
        }

        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName, int executionBitness)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");
            // executionBitness must be zero or positive; a negative value fails this precondition
            // with ArgumentException.
            Contract.Requires<ArgumentException>((executionBitness == 0) || (executionBitness >= 1));
            return null;
        }

        [CanBeNull]
        protected Exception BoxUABinary([NotNull] string fileName, bool weakBoxing, int executionBitness)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");
            Contract.Requires<ArgumentException>((executionBitness == 0) || (executionBitness >= 1));
            return null;
        }
    }
}
