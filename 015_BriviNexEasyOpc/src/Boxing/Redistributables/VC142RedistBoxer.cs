using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;

using BriviNex.BaseLib.Boxing;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.EasyOpc.Boxing.Redistributables
{
    /// <summary>
    /// Boxes the VC 14.2 Redistributable. 
    /// </summary>
    /// <seealso cref="Ucrt10RedistBoxer" />
    internal class VC142RedistBoxer : Boxer
    {
        #region Public Overridable Members

        /// <summary>
        /// Boxes the VC 14.2 Redistributable. 
        /// </summary>
        /// <returns>
        /// An exception if there was a problem in the boxing process that caused the boxing not to be complete;
        /// otherwise, <c>null</c>.
        /// </returns>
        public override Exception Box()
        {
            // The base boxing has to succeed first; if it fails, neither the UCRT nor any VC file
            // is boxed.
            var boxingException = base.Box();
            if (boxingException != null)
                return boxingException;

            // The VC 14.2 files depend on the Universal CRT, so it is boxed before them, and a
            // failure there stops the loop.
            var exception = _ucrt10RedistBoxer.Box();
            if (exception != null)
                return exception;

            // The first file that fails to box stops the loop, and its exception is returned.
            foreach (var fileName in this.FileNames)
            {
                var fileException = BoxRedistributable(fileName);
                if (fileException != null)
                    return fileException;
            }
            return null;
        }

        #endregion

        #region Private Fields

        private bool? _weakBoxing;

        [NotNull]
        private readonly Ucrt10RedistBoxer _ucrt10RedistBoxer = new Ucrt10RedistBoxer();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the collection of file names of the redistributables.
        /// </summary>
        [NotNull, ItemNotNull]
        public StringCollection FileNames { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the files are boxed with "weak" boxing.
        /// </summary>
        /// <value>
        /// <c>true</c> if the files are boxed with "weak" boxing; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// In the weak boxing mode (the default), an existing file is boxed only if it has an older timestamp.
        /// </remarks>
        public bool WeakBoxing
        {
            get
            {
                // The setting is read lazily and only once; after that, the cached value or a
                // value assigned through the setter wins. It defaults to true when the setting is
                // missing.
                if (!_weakBoxing.HasValue)
                    _weakBoxing = ConfigurationManagerUtilities.SafeGetBooleanSetting($@"{typeof(VC142RedistBoxer).FullName}.WeakBoxing", true);
                return _weakBoxing.Value;
            }
            set => _weakBoxing = value;
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets an enumeration of all file names.
        /// </summary>
        /// <value>
        /// An enumeration of all file names.
        /// </value>
        [NotNull, ItemNotNull]
        public static IEnumerable<string> AllFiles
        {
            get
            {
                // https://docs.microsoft.com/en-gb/cpp/windows/universal-crt-deployment?view=vs-2019
                yield return "concrt140.dll";
                yield return "mfc140chs.dll";
                yield return "mfc140cht.dll";
                yield return "mfc140deu.dll";
                yield return "mfc140enu.dll";
                yield return "mfc140esn.dll";
                yield return "mfc140fra.dll";
                yield return "mfc140ita.dll";
                yield return "mfc140jpn.dll";
                yield return "mfc140kor.dll";
                yield return "mfc140rus.dll";
                yield return "mfc140.dll";
                yield return "mfc140u.dll";
                yield return "mfcm140.dll";
                yield return "mfcm140u.dll";
                yield return "msvcp140.dll";
                // Seems to be needed at least in some configuration, so boxing it always.
                yield return "msvcp140_1.dll";
                yield return "msvcp140_2.dll";
                yield return "msvcp140_codecvt_ids.dll";
                yield return "vcamp140.dll";
                yield return "vccorlib140.dll";
                yield return "vcomp140.dll";
                yield return "vcruntime140.dll";
                // vcruntime140_1.dll is only listed for 64-bit processes, so no x86 resource for
                // it is expected.
                if (IntPtr.Size == 8)
                    yield return "vcruntime140_1.dll";
            }
        }

        /// <summary>
        /// Gets an enumeration of file names to be used for CLR projects.
        /// </summary>
        /// <value>
        /// An enumeration of file names to be used for CLR projects.
        /// </value>
        [NotNull, ItemNotNull]
        public static IEnumerable<string> ClrProjectFiles
        {
            get
            {
                yield return "concrt140.dll";
                yield return "mfc140u.dll";
                yield return "mfcm140u.dll";
                yield return "msvcp140.dll";
                // Seems to be needed at least in some configuration, so boxing it always.
                yield return "msvcp140_1.dll";
                yield return "msvcp140_2.dll";
                yield return "msvcp140_codecvt_ids.dll";
                yield return "vccorlib140.dll";
                yield return "vcruntime140.dll";
                // As in AllFiles, vcruntime140_1.dll is only added when pointers are 8 bytes.
                if (IntPtr.Size == 8)
                    yield return "vcruntime140_1.dll";
            }
        }

        /// <summary>
        /// Gets an enumeration of all default file names.
        /// </summary>
        /// <value>
        /// An enumeration of all default file names.
        /// </value>
        [NotNull, ItemNotNull]
        public static IEnumerable<string> DefaultFiles
            => ClrProjectFiles;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public VC142RedistBoxer()
        {
            this.FileNames = new StringCollection();
            // The list is copied, so callers can add or remove names without touching the static
            // defaults.
            this.FileNames.AddRange(DefaultFiles.ToArray());
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Boxes a redistributable.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        /// <c>null</c>, if the box command was successful; a non-<c>null</c> exception,
        /// such as a <see cref="BoxFileException"/> instance, if there was an error.
        /// </returns>
        [CanBeNull]
        protected Exception BoxRedistributable([NotNull] string fileName)
            => BoxRedistributable(fileName, WeakBoxing);

        /// <summary>
        /// Boxes a redistributable.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="weakBoxing">Specify <c>true</c> for "weak" boxing.</param>
        /// <returns>
        /// <c>null</c>, if the box command was successful; a non-<c>null</c> exception,
        /// such as a <see cref="BoxFileException"/> instance, if there was an error.
        /// </returns>
        /// <remarks>
        /// In the "weak" boxing an existing file is boxed only if it has a different timestamp.
        /// </remarks>
        [CanBeNull]
        protected Exception BoxRedistributable([NotNull] string fileName, bool weakBoxing)
        {
            // The target is the system directory as this process sees it, so its bitness must
            // match the platform name chosen below.
            var destinationPath = Path.Combine(Environment.SystemDirectory, fileName);
            var resourceSourceAssembly = Assembly.GetExecutingAssembly();
            // Pointer size tells the process bitness: 4 bytes selects the x86 resources, anything
            // else selects x64.
            var platformName = IntPtr.Size == 4 ? "x86" : "x64";
            // For example, "msvcp140.dll" in a 64-bit process maps to
            // "BriviNex.EasyOpc.Boxing.Redistributables.res.x64.msvcp140.dll".
            var resourceName = string.Format(
                CultureInfo.InvariantCulture, "{0}.{1}.{2}", "BriviNex.EasyOpc.Boxing.Redistributables.res",
                platformName, fileName);
            var exception = CreateFileFromManifestResource(destinationPath, resourceSourceAssembly, resourceName, weakBoxing);
            if (exception != null)
            {
                // The failure is traced with both the resource name and the destination so it can
                // be diagnosed, then returned to the caller.
                TraceSources.Boxing.Applications.SafeTraceEvent(TraceEventType.Error, 0,
                    "*** Error boxing VC142 redistributable file from \"{0}\" to \"{1}\": {2}",
                    resourceName, destinationPath, exception.Message);
                return exception;
            }
            return null;
        }

        #endregion

        #region Private ObjectInvariant Method (ContractAnnotation)

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // FileNames is assigned in the constructor and has no setter, so it is never null.
            System.Diagnostics.Contracts.Contract.Invariant(this.FileNames != null);
        }
        #endregion

    }
}
