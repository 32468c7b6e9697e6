/*
 * Maps ProgIDs to CLSIDs using a table read from the embedded resource "ProgramClasses.csv". The
 * table is built once, on the first use of FindClsid, through a Lazy wrapper, and it is looked up
 * case-insensitively.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.EasyOpc.Implementation
{
    internal static class ProgIdDatabase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static Dictionary<string, System.Guid> ClsidDictionary => LazyClsidDictionary.Value;


        /// <summary>
        /// Throws when progId is null. ProgIdDatabaseEasyDAClient treats a Guid.Empty result as
        /// meaning no entry was found.
        /// </summary>
        public static System.Guid FindClsid([NotNull] string progId)
        {
            return ClsidDictionary.Find(Check.PassThroughNonNull(progId, nameof(progId)));
        }

        [NotNull]
        private static Dictionary<string, System.Guid> CreateClsidDictionary()
        {
            // Use reflection to access the embedded file.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(ProgIdDatabase), "ProgramClasses.csv");
            var result = new Dictionary<string, System.Guid>(CaseInsensitiveOrdinalEqualityComparer.Default);
            using (var reader = new StreamReader(stream))
            {
                while (!reader.EndOfStream)
                {
                    // Each line splits at its first comma only, so "Some.Server.1,<guid text>"
                    // gives the ProgID "Some.Server.1" and the GUID text. A line with either half
                    // empty is skipped, and the GUID text must parse, or the Guid constructor
                    // throws.
                    string[] parts = reader.ReadLine().Split(new[] { ',' }, 2);
                    string progId = parts[0];
                    string guidString = parts[1];
                    if (!string.IsNullOrEmpty(progId) && !string.IsNullOrEmpty(guidString))
                        result.AddNew(progId, new System.Guid(guidString)); // Detect if there is duplicate
                }
            }
            return result;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly System.Lazy<Dictionary<string, System.Guid>> LazyClsidDictionary
            = new System.Lazy<Dictionary<string, System.Guid>>(CreateClsidDictionary);
    }
}
