using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using System.Security;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Environment utility methods.
    /// </summary>
    [ComVisible(false)]
    public static class EnvironmentUtilities
    {
        /// <exclude/>
        [NotNull]
        public static IEnumerable<string> GetTemporaryDirectories()
        {
            // List order is the preference order. AddPath drops later duplicates, so the first
            // source that yields a directory decides its position.
            List<string> stringList = new List<string>();

            AddPath(stringList, PathUtilities.SafeGetTempPath());

            // Each variable is read at process, user and machine scope. A scope that gives null or
            // an invalid path is simply skipped by AddPath.
            AddPath(stringList, SafeGetEnvironmentVariable("TMP", EnvironmentVariableTarget.Process));
            AddPath(stringList, SafeGetEnvironmentVariable("TMP", EnvironmentVariableTarget.User));
            AddPath(stringList, SafeGetEnvironmentVariable("TMP", EnvironmentVariableTarget.Machine));

            AddPath(stringList, SafeGetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Process));
            AddPath(stringList, SafeGetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User));
            AddPath(stringList, SafeGetEnvironmentVariable("TEMP", EnvironmentVariableTarget.Machine));

            AddPath(stringList, SafeGetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.Process));
            AddPath(stringList, SafeGetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.User));
            AddPath(stringList, SafeGetEnvironmentVariable("USERPROFILE", EnvironmentVariableTarget.Machine));

            AddPath(stringList, SafeGetEnvironmentVariable("windir", EnvironmentVariableTarget.Process));
            AddPath(stringList, SafeGetEnvironmentVariable("windir", EnvironmentVariableTarget.User));
            AddPath(stringList, SafeGetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine));

            AddPath(stringList, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

            AddPath(stringList, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

            AddPath(stringList, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            AddPath(stringList, AppDomain.CurrentDomain.BaseDirectory);
            AddPath(stringList, AppDomain.CurrentDomain.DynamicDirectory);

            Assembly executingAssembly = Assembly.GetExecutingAssembly();

            AddPath(stringList, PathUtilities.SafeGetDirectoryName(executingAssembly.CodeBase));

            string location = executingAssembly.SafeGetLocation();
            if (location != null)
            {
                AddPath(stringList, PathUtilities.SafeGetDirectoryName(location));
            }

            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly != null)
            {
                AddPath(stringList, PathUtilities.SafeGetDirectoryName(entryAssembly.CodeBase));

                string entryLocation = entryAssembly.SafeGetLocation();
                if (entryLocation != null)
                {
                    AddPath(stringList, PathUtilities.SafeGetDirectoryName(entryLocation));
                }
            }

            // Element 0 of the command-line arguments is the program path, so its directory is
            // added.
            AddPath(stringList, PathUtilities.SafeGetDirectoryName(Environment.GetCommandLineArgs()[0]));

            AddPath(stringList, SafeGetCurrentDirectory());

            // Both current-directory helpers are tried. When they agree, AddPath keeps a single
            // entry.
            AddPath(stringList, DirectoryUtilities.SafeGetCurrentDirectory());

            return stringList;
        }

        /// <summary>
        /// Parses the specified input string into an array of command-line arguments.
        /// </summary>
        /// <exclude/>
        [ItemNotNull]
        [NotNull]
        public static string[] ParseCommandLine([NotNull] string commandLine)
        {
            // The result never holds null items. Empty or all-whitespace input gives an empty
            // array.
            Always.RequiresNotNull(commandLine);

            // Using algorithm that is very similar to *nix shell (e.g. bash), but note that it does not process environment variables.

            List<string> stringList = new List<string>();

            int commandLineLength = commandLine.Length;
            for (int i = 0; i < commandLineLength; i++)
            {
                char c = commandLine[i];
                // Only space and tab separate arguments. Other whitespace, such as newlines,
                // becomes part of an argument.
                if (" \t".IndexOf(c) != -1)
                {
                    // Skip whitespace
                    continue;
                }

                // An argument starts here even if it turns out empty, so the input "" yields one
                // empty string argument.
                bool quoted = false;
                StringBuilder stringBuilder = new StringBuilder();
                // The inner loop continues with the same index as the outer loop, by intention
                for (; i < commandLineLength; i++)
                {
                    c = commandLine[i];

                    // If a space is preceded by a backslash, it does not terminate the argument
                    // If a space is inside a quoted string, it does not terminate the argument

                    // Double quotes are used to quote spaces
                    // Two double quotes inside a quoted string are interpreted as a literal quote.

                    if (c == '\\')
                    {
                        // Get next character
                        i++;
                        // A trailing backslash is kept literally. For example, "dir\" gives
                        // "dir\".
                        if (i >= commandLineLength)
                        {
                            // Back-slash was the last character - copy it and exit the loop
                            stringBuilder.Append(c);
                            break;
                        }

                        c = commandLine[i];
                        // Only \\ and \" are collapsed. For example, \\ gives \ and \" gives ".
                        if (c == '\\' || c == '"')
                        {
                            stringBuilder.Append(c);
                        }
                        else
                        {
                            // Copy backslash if something else is escaped
                            stringBuilder.Append('\\');
                            // Any other escaped character keeps its backslash, so Windows paths
                            // like C:\dir pass through unchanged.
                            stringBuilder.Append(c);
                        }
                        continue;
                    }

                    if (c == '"')
                    {
                        // Toggle quoted
                        if (!quoted)
                        {
                            quoted = true;
                            continue;
                        }
                        // A closing quote ends quoting. An unterminated quote runs to the end of
                        // the input, spaces included.
                        if (!(i + 1 < commandLineLength && commandLine[i + 1] == '"'))
                        {
                            quoted = false;
                            continue;
                        }
                        // Skip the second quote of the pair
                        i++;
                        // A double quote inside a quoted string is copied below
                    }

                    // Breaking here leaves i on the separator, and the outer loop's i++ then steps
                    // past it.
                    if (!quoted && " \t".IndexOf(c) != -1)
                    {
                        // Argument ended, exit for loop
                        break;
                    }

                    // Copy argument char
                    stringBuilder.Append(c);
                }
                // For example, a "b c" d\"e gives [a], [b c] and [d"e].
                stringList.Add(stringBuilder.ToString());
            }

            return stringList.ToArray();
        }

        /// <exclude/>
        [MustUseReturnValue]
        [Pure]
        [CanBeNull]
        public static string SafeGetCurrentDirectory()
        {
            try
            {
                return Environment.CurrentDirectory;
            }
            catch (IOException)
            {
                return null;
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <exclude/>
        [MustUseReturnValue]
        [Pure]
        [CanBeNull]
        public static string SafeGetEnvironmentVariable([NotNull] string variable)
        {
            Always.RequiresNotNull(variable);
            try
            {
                return Environment.GetEnvironmentVariable(variable);
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <exclude/>
        [MustUseReturnValue]
        [Pure]
        [CanBeNull]
        public static string SafeGetEnvironmentVariable([NotNull] string variable, EnvironmentVariableTarget target)
        {
            Always.RequiresNotNull(variable);

            try
            {
                return Environment.GetEnvironmentVariable(variable, target);
            }
            catch (SecurityException)
            {
                return null;
            }
        }

        /// <exclude/>
        [CanBeNull]
        public static string SafeGetFolderPath(Environment.SpecialFolder specialFolder)
        {
            try
            {
                return Environment.GetFolderPath(specialFolder);
            }
            catch (PlatformNotSupportedException)
            {
                // Thrown e.g. when using SpecialFolder.MyMusic on Windows Server 2003; there might be other sources of "PlatformNotSupportedException"
                return null;
            }
        }

        /// <exclude/>
        [CanBeNull]
        public static string SafeGetFolderPath(Environment.SpecialFolder specialFolder, Environment.SpecialFolderOption option)
        {
            try
            {
                return Environment.GetFolderPath(specialFolder, option);
            }
            catch (PlatformNotSupportedException)
            {
                // Thrown e.g. when using SpecialFolder.MyMusic on Windows Server 2003; there might be other sources of "PlatformNotSupportedException"
                return null;
            }
        }

        private static void AddPath([ItemNotNull] [NotNull] List<string> stringList, [CanBeNull] string value)
        {
            // A null result from TryGetFullPath is treated as success, and fullPath is used only
            // in that case.
            if (PathUtilities.IsValidPath(value) && PathUtilities.TryGetFullPath(value, out string fullPath) == null)
            {
                // Trailing separators are trimmed so that "C:\Temp\" and "C:\Temp" collapse to one
                // entry.
                var trimmedPath = fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Contains uses ordinal, case-sensitive comparison, so paths differing only in
                // case are both kept.
                if (!stringList.Contains(trimmedPath))
                {
                    stringList.Add(trimmedPath);
                }
            }
        }
    }
}
