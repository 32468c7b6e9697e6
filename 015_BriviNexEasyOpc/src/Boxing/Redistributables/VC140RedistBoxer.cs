using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Boxing;
using BriviNex.BaseLib.Configuration.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.Boxing.Redistributables
{
    /// <summary>
    /// Provides methods for boxing VC140 Visual C++ Redistributable DLL files.
    /// </summary>
    /// <seealso href="Overview_of_Redistributables_and_Boxing.html"/>
    internal class VC140RedistBoxer : Boxer
    {
        [NotNull]
        // ReSharper disable once FieldInitializerRefersToStaticMember
        // ReSharper disable once InconsistentNaming
        private readonly Ucrt10RedistBoxer _ucrt10RedistBoxer = new Ucrt10RedistBoxer();

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public VC140RedistBoxer()
        {
            // Each instance gets its own collection, so callers can add or remove names without
            // affecting the static lists.
            FileNames = new StringCollection();
            FileNames.AddRange(DefaultFiles);
        }
        #endregion

        #region Public Fields
        /// <summary>
        /// Gets the array of names of all files that can be used.
        /// </summary>
        [NotNull]
        public static string[] AllFiles
        {
            // ReSharper disable StringLiteralTypo
            get { return new[] {"concrt140.dll", "mfc140chs.dll", "mfc140cht.dll", "mfc140deu.dll", "mfc140enu.dll", "mfc140esn.dll", "mfc140fra.dll", "mfc140ita.dll", "mfc140jpn.dll", "mfc140kor.dll", "mfc140rus.dll", "mfc140u.dll", "mfcm140u.dll", "msvcp140.dll", "vcamp140.dll", "vccorlib140.dll", "vcomp140.dll", "vcruntime140.dll"}; }
            // ReSharper restore StringLiteralTypo
        }

        /// <summary>
        /// Gets the names of all files that must be included when the app has a CLR project.
        /// </summary>
        [NotNull]
        public static string[] ClrProjectFiles
        {
            // ReSharper disable StringLiteralTypo
            // ReSharper restore StringLiteralTypo
            get { return new[] {"concrt140.dll", "mfc140u.dll", "msvcp140.dll", "vcruntime140.dll"}; }
        }

        /// <summary>
        /// Gets the names of all files that must be included when the app has no other unusual requirements.
        /// </summary>
        [NotNull]
        public static string[] DefaultFiles
        {
            // The default set is the CLR project set, so changing ClrProjectFiles also changes
            // what boxes by default.
            get { return ClrProjectFiles; }
        }

        /// <summary>
        /// Contains names of files to be boxed.
        /// </summary>
        [NotNull]
        public StringCollection FileNames { get; }

        private bool? _weakBoxing;

        /// <remarks>
        /// Read from configuration file, "BriviNex.EasyOpc.Boxing.Redistributables.VC140RedistBoxer.WeakBoxing",
        /// if present. Default is <c>true</c>.
        /// </remarks>
        public bool WeakBoxing
        {
            get
            {
                // Null means the setting has not been resolved yet. The first get reads the
                // configuration, defaulting to true, and caches the result. A value assigned
                // through the setter is used instead, and the configuration is then never read.
                if (!_weakBoxing.HasValue)
                {
                    // The value has not been read from configuration yet, so read it now (the result will be cached).
                    _weakBoxing = ConfigurationManager2Utilities.GetBooleanSetting(
                        typeof (VC140RedistBoxer).FullName + ".WeakBoxing", true);
                }
                return _weakBoxing.Value;
            }
            set { _weakBoxing = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Boxes all the specified DLL files to the system directory.
        /// </summary>
        /// <returns>
        /// <c>null</c> if no boxing problem was encountered; otherwise reference to the <see cref="Exception"/>
        /// where the error description is stored.
        /// </returns>
        [CanBeNull]
        public override Exception Box()
        {
            {
                // Base boxing runs first, and its error returns before the UCRT or any VC140 file
                // is touched.
                var exception = base.Box();
                if (exception != null)
                    return exception;
            }

            {
                // The Universal CRT is boxed before the VC140 files because the VC140 runtime DLLs
                // depend on it. A failure here returns before any VC140 file is written.
                var exception = _ucrt10RedistBoxer.Box();
                if (exception != null)
                    return exception;
            }

            // Box the main VC runtime files
            foreach (var fileName in FileNames)
            {
                var exception = BoxRedistributable(fileName);
                if (exception != null)
                    return exception;
            }

            return null;
        }
        #endregion

        #region Helpers
        [CanBeNull]
        protected Exception BoxRedistributable([NotNull] string fileName)
        {
            // Going through the property means the first boxing call may trigger the configuration
            // read.
            return BoxRedistributable(fileName, WeakBoxing);
        }

        [CanBeNull]
        protected Exception BoxRedistributable([NotNull] string fileName, bool weakBoxing)
        {
            // Determine the full path name to the file
            string systemDirectory = Environment.SystemDirectory;
            // In a 32-bit process on 64-bit Windows, file system redirection maps this system
            // directory to the 32-bit one, which matches the x86 resource chosen below.
            string fullFileName = Path.Combine(systemDirectory, fileName);

            // Create and box file from a manifest resource.
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            // Pointer size gives the bitness of the running process, not of the OS. 4 bytes picks
            // x86, and any other size picks x64.
            string applicationPlatform = (IntPtr.Size == 4) ? "x86" : "x64";
            // The name must match the embedded resource exactly, e.g.
            // "BriviNex.EasyOpc.Boxing.Redistributables.res.x64.msvcp140.dll".
            string manifestResourceName = string.Format(CultureInfo.InvariantCulture,
                "{0}.res.{1}.{2}", typeof (VC140RedistBoxer).Namespace, applicationPlatform, fileName);
            Exception exception = CreateFileFromManifestResource(fullFileName, thisAssembly, manifestResourceName, weakBoxing);
            if (exception != null)
            {
                // Both the resource name and the target path are traced, so a missing resource can
                // be told apart from a failed write.
                SystemTracer.Instance.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "*** Error boxing VC140 redistributable file from \"{0}\" to \"{1}\": {2}",
                    manifestResourceName, fullFileName, exception.Message));
                return exception;
            }

            return null;
        }
        #endregion

        #region Object Invariant
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
