/*
 * Builds an RTF description of the file or directory held in Data. GetMedia accepts only
 * "application/rtf" and passes a presentation scheme to GetRichText, which picks a lookup by
 * whether Data is a file or a directory. A directory is described by its readme.md or readme.txt.
 * A file is described, in order of preference, by a sibling ".readme" file, a shortcut's
 * description or target, version-info comments or file description, and finally the assembly
 * description. The text goes through the optional transformer, or else through RichTextBuilder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Reflection.Extensions;
using AssemblyUtilities = BriviNex.BaseLib.Reflection.Utilities.AssemblyUtilities;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    ///
    /// </summary>
    [ComVisible(false)]
    public class FileSystemInfoContent : ContentObject<System.IO.FileSystemInfo>
    {
        /// <summary>
        /// Optional conversion from plain text to RTF; when it is null, or returns null,
        /// GetRichText builds the RTF itself.
        /// </summary>
        [CanBeNull] private readonly Func<string, string> _textToRtfTransformer;

        /// <summary>
        /// Shortcut paths whose description is being looked up on the current thread.
        /// </summary>
        [ThreadStatic] private static HashSet<string> _shortcutsInProgress;

        /// <summary>
        ///
        /// </summary>
        /// <param name="fileSystemInfo"></param>
        /// <param name="textToRtfTransformer"></param>
        public FileSystemInfoContent([NotNull] FileSystemInfo fileSystemInfo,
            [CanBeNull] Func<string, string> textToRtfTransformer) : base(
            Always.PassThroughNonNull(fileSystemInfo, nameof(fileSystemInfo)))
        {
            _textToRtfTransformer = textToRtfTransformer;
        }

        /// <summary>
        /// The Windows Script Host shell object, or null if it is not available.
        /// </summary>
        [CanBeNull] private static readonly object Shell = SafeGetShell();

        /// <summary>
        ///
        /// </summary>
        /// <returns>
        /// </returns>
        [CanBeNull]
        private static object SafeGetShell()
        {
            // Every failure (an unregistered ProgID or a COM activation error) becomes null. This
            // matters because SafeGetShell runs from the static initializer of Shell, and an
            // exception there would make the whole class unusable.
            try
            {
                // Passing false makes the call return null instead of throwing when the ProgID is
                // unknown.
                Type shellType = Type.GetTypeFromProgID("wscript.shell", false);
                if (shellType == null)
                    return null;

                return Activator.CreateInstance(shellType, false);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// readme.md is checked before readme.txt; any I/O error while checking or reading gives
        /// null, the same as when neither file exists.
        /// </summary>
        [CanBeNull]
        private static string SafeGetDirectoryDescription([NotNull] string directoryPath)
        {
            try
            {
                // Try README.md.
                string path = Path.Combine(directoryPath, "readme.md");
                if (File.Exists(path))
                    return File.ReadAllText(path);

                // Try README.txt.
                path = Path.Combine(directoryPath, "readme.txt");
                if (File.Exists(path))
                    return File.ReadAllText(path);
            }
            catch (Exception)
            {
            }

            return null;
        }

        [CanBeNull]
        private static string SafeGetFileDescription([NotNull] string filePath)
        {
            // An empty ".readme" file counts as missing, so the lookup falls through to the
            // shortcut check.
            try
            {
                // Try human-readable information from a .readme file.
                string readmeFileText = null;
                var readmeFilePath = filePath + ".readme";
                if (File.Exists(readmeFilePath))
                    readmeFileText = File.ReadAllText(readmeFilePath);
                if (!string.IsNullOrEmpty(readmeFileText))
                    return readmeFileText;
            }
            catch (Exception)
            {
            }

            // Try a shortcut information.
            string shortcutDescription = SafeGetShortcutDescription(filePath);
            // An empty shortcut description also falls through to the version-info sources.
            if (!string.IsNullOrEmpty(shortcutDescription))
                return shortcutDescription;

            // Try a version information associated with the file, using system information.
            var versionInfo = FileVersionInfoUtilities.SafeGetVersionInfo(filePath);
            // The version-info Comments field is preferred over FileDescription.
            if (versionInfo != null)
            {
                string comments = versionInfo.Comments;
                if (!string.IsNullOrEmpty(comments))
                    return comments;
                string fileDescription = versionInfo.FileDescription;
                if (!string.IsNullOrEmpty(fileDescription))
                    return fileDescription;
            }

            // Try a .NET assembly information associated with the file, using .NET.
            System.Reflection.Assembly assembly = AssemblyUtilities.SafeLoadFile(filePath);
            // This is the last resort; its result is returned as is, even if null or empty.
            if (assembly != null)
            {
                return assembly.GetAssemblyDescription();
            }

            return null;
        }

        [CanBeNull]
        private static string SafeGetShortcutDescription([NotNull] string filePath)
        {
            // A ThreadStatic field is null on each new thread, so the set is created lazily per
            // thread and compares paths case-insensitively.
            var visiting = _shortcutsInProgress ??
                           (_shortcutsInProgress = new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            // A path already being resolved on this thread ends the cycle. For example, if
            // shortcut A targets B and B targets A, the second visit to A returns null, and B
            // falls back to its own version-info and assembly lookups.
            if (!visiting.Add(filePath))
                return null;

            try
            {
                // Dynamic late binding calls the COM object; when Shell is null, the
                // null-conditional call leaves windowsShortCut null.
                dynamic shell = Shell;
                dynamic windowsShortCut = shell?.CreateShortcut(filePath);
                if (windowsShortCut != null)
                {
                    string description = windowsShortCut.Description;
                    if (!string.IsNullOrEmpty(description))
                        return description;

                    // A directory target uses the readme lookup. A file target re-enters
                    // SafeGetFileDescription, which can call back into this method; that is why
                    // the visiting set exists.
                    string fileName = windowsShortCut.TargetPath;
                    if (fileName != null)
                    {
                        if (Directory.Exists(fileName))
                        {
                            return SafeGetDirectoryDescription(fileName);
                        }

                        if (File.Exists(fileName))
                        {
                            return SafeGetFileDescription(fileName);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Removing the path in finally, even after an exception, keeps the set limited to
                // the current call chain. Later lookups of the same shortcut then work again.
                visiting.Remove(filePath);
            }

            return null;
        }

        /// <summary>
        /// When overridden in the derived class, gets the dictionary of media types supported by <see cref="GetMedia"/>.
        /// </summary>
        /// <remarks>
        /// It is not recommended to modify the returned collection.
        /// </remarks>
        public override System.Collections.Generic.ISet<string> MediaTypes
        {
            get
            {
                // A new set is built on every call, so changing it affects no other caller.
                return new HashSet<string>()
                {
                    "application/rtf"
                };
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "2")]
        public override object GetMedia([NotNull] string mediaType, [CanBeNull] object rendering)
        {
            Always.RequiresNotNull(mediaType, nameof(mediaType));

            switch (mediaType)
            {
                case "application/rtf":
                // A rendering that is null or not a PresentationScheme falls back to
                // PresentationScheme.Default.
                return(GetRichText(rendering as PresentationScheme ??
                             PresentationScheme.Default));

                default:
                // Unsupported media types give null rather than an exception.
                return null;
            }
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="presentationScheme"></param>
        /// <returns></returns>
        [NotNull]
        public string GetRichText([NotNull] PresentationScheme presentationScheme)
        {
            Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

            string description = null;

            // A FileSystemInfo that is neither a FileInfo nor a DirectoryInfo leaves description
            // null.
            System.IO.FileSystemInfo fileSystemInfo = Data;
            FileInfo fileInfo = fileSystemInfo as FileInfo;
            if (fileInfo != null)
            {
                description = SafeGetFileDescription(fileInfo.FullName);
            }
            else if (fileSystemInfo is DirectoryInfo directoryInfo)
            {
                description = SafeGetDirectoryDescription(directoryInfo.FullName);
            }

            // When no source produced text, an empty string is returned rather than an RTF
            // document.
            if (description == null)
                return "";

            if (_textToRtfTransformer != null)
            {
                var result = _textToRtfTransformer(description);
                // A null result from the transformer falls back to the builder.
                if (result != null)
                    return result;
            }

            // The presentation scheme is only validated above; the builder appends the description
            // without setting a style.
            using (var builder = new RichTextBuilder())
            {
                builder.AppendText(description);
                return builder.ToString();
            }
        }
    }
}
