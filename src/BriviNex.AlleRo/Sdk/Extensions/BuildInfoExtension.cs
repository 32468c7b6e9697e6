/*
 * Renders an OPC UA BuildInfo as a single line of name=value pairs formatted with the invariant
 * culture. Also tests a BuildInfo against a pattern BuildInfo, in which null strings and a default
 * BuildDate act as wildcards.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class BuildInfoExtension
    {
        [NotNull]
        public static string Format([NotNull] this BuildInfo buildInfo)
        {
            // Invariant formatting keeps the BuildDate text independent of the current culture;
            // string values are quoted but not escaped.
            return FormattableString.Invariant($"ProductUri=\"{buildInfo.ProductUri}\", ")
                + FormattableString.Invariant($"ManufacturerName=\"{buildInfo.ManufacturerName}\", ")
                + FormattableString.Invariant($"ProductName=\"{buildInfo.ProductName}\", ")
                + FormattableString.Invariant($"SoftwareVersion=\"{buildInfo.SoftwareVersion}\", ")
                + FormattableString.Invariant($"BuildNumber=\"{buildInfo.BuildNumber}\", ")
                + FormattableString.Invariant($"BuildDate={buildInfo.BuildDate}");
        }

        public static bool MatchPattern([NotNull] this BuildInfo buildInfo, [NotNull]  BuildInfo pattern)
        {
            // Every criterion set in the pattern must hold, and string fields go through the
            // string MatchPattern extension with a null actual value read as empty. For example, a
            // pattern with only ProductName set leaves all other fields unconstrained, and an
            // empty pattern matches any BuildInfo.
            if (pattern.BuildDate != default && buildInfo.BuildDate != pattern.BuildDate)
                return false;
            if (pattern.BuildNumber != null)
                if (!(buildInfo.BuildNumber ?? "").MatchPattern(pattern.BuildNumber))
                    return false;
            if (pattern.ManufacturerName != null)
                if (!(buildInfo.ManufacturerName ?? "").MatchPattern(pattern.ManufacturerName))
                    return false;
            if (pattern.ProductName != null)
                if (!(buildInfo.ProductName ?? "").MatchPattern(pattern.ProductName))
                    return false;
            if (pattern.ProductUri != null)
                if (!(buildInfo.ProductUri ?? "").MatchPattern(pattern.ProductUri))
                    return false;
            if (pattern.SoftwareVersion != null)
                if (!(buildInfo.SoftwareVersion ?? "").MatchPattern(pattern.SoftwareVersion))
                    return false;

            return true;
        }
    }
}
