/*
 * Extends the base software information with license and third-party notice texts for the
 * command-line assembly. The texts follow the base notices and are read from manifest resources
 * whose names are scoped by this type's namespace.
 */
using System.Collections.Generic;
using System.Reflection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.CommandLine.Internal
{
    /// <summary>
    /// Software licensing information.
    /// </summary>
    public class CommandLineSoftwareInformation : BaseLib.Internal.SoftwareInformation
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public CommandLineSoftwareInformation(Assembly assembly) : base(Always.PassThroughNonNull(assembly))
        {
        }

        #endregion

        /// <summary>
        /// Returns all notices of this software.
        /// </summary>
        /// <param name="artifactsScanned">Set of artifacts scanned, to prevent infinite recursion.</param>
        public override IEnumerable<string> GetNotices(ISet<object> artifactsScanned)
        {
            // Passes the same artifactsScanned set to the base, so the guard against repeated
            // scanning is shared.
            foreach (var notice in base.GetNotices(artifactsScanned))
                yield return notice;
            // The iterator is lazy, so each resource is read only when enumeration reaches it. The
            // Apache license text is yielded without a heading.
            yield return Assembly.GetManifestResourceStream(typeof (CommandLineSoftwareInformation), "LICENSE-2.0.txt").ReadToString();
            yield return "CommandLineUtils (Apache License 2.0)\n\n" + Assembly.GetManifestResourceStream(typeof(CommandLineSoftwareInformation), "NOTICE-CommandLineUtils.txt").ReadToString();
            yield return "CsConsoleFormat (Apache License 2.0)\n\n" + Assembly.GetManifestResourceStream(typeof(CommandLineSoftwareInformation), "License.md").ReadToString();
            // This notice is a fixed line of text and is not read from a resource.
            yield return "ObjectDumper.NET, https://www.nuget.org/packages/ObjectDumper.NET (Apache License, Version 2.0)";
            yield return "Spectre.Console (MIT License)\n\n" + Assembly.GetManifestResourceStream(typeof(CommandLineSoftwareInformation), "NOTICE-Spectre.Console.txt").ReadToString();
        }
    }
}
