/*
 * Describes an application by an optional module name, assembly and file version record, and
 * expands macro templates with values taken from them and from the host and current process. The
 * static finders read the current process's main module to supply a module name and version record
 * for the constructor. FormatParameterizedString picks one section of a template according to
 * which sources are present. It then expands that section through a resolver that
 * CreateParameterResolver fills with fresh host, process, assembly and version values on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Persistence.Stores.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Information about an application (process).
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class ApplicationInformation
{
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public ApplicationInformation([CanBeNull] string moduleName,
        [CanBeNull] Assembly assembly, [CanBeNull] FileVersionInfo versionInfo)
    {
        // Any of the three may be null; formatting then stores empty strings for the variables
        // they would have provided.
        Assembly = assembly;
        ModuleName = moduleName;
        VersionInfo = versionInfo;
    }

    #endregion

    #region Static methods
    /// <summary>
    /// Finds the module name for the current process.
    /// </summary>
    [MustUseReturnValue, NotNull]
    public static string FindModuleName()
    {
        var mainModule = Process.GetCurrentProcess().SafeGetMainModule();
        // A null main module gives an empty string, keeping the NotNull contract.
        if (mainModule == null)
            return string.Empty;

        // Directory and extension are dropped, so a main module at ...\Tool.exe gives "Tool".
        return Path.GetFileNameWithoutExtension(mainModule.FileName) ?? "";
    }

    /// <summary>
    /// Finds the version information for the current process.
    /// </summary>
    [MustUseReturnValue, CanBeNull]
    public static FileVersionInfo FindVersionInfo()
    {
        var fileName = Process.GetCurrentProcess().MainModule?.FileName;
        // A missing main module or file name makes the method return null instead of a version
        // record.
        if (fileName != null)
            return FileVersionInfoUtilities.SafeGetVersionInfo(fileName);
        return null;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Assembly, or <c>null</c> if not applicable.
    /// </summary>
    [CanBeNull]
    public Assembly Assembly { get; }

    /// <summary>
    /// Module name, or <c>null</c> if not applicable/available.
    /// </summary>
    [CanBeNull]
    public string ModuleName { get; }

    /// <summary>
    /// Version information, or <c>null</c> if not applicable/available.
    /// </summary>
    [CanBeNull]
    public FileVersionInfo VersionInfo { get; }

    #endregion

    #region Formatting

    /// <summary>
    /// Produces "...macro-like" strings, e.g. logging messages.
    /// </summary>
    [MustUseReturnValue, NotNull]
    public string FormatParameterizedString([NotNull] string templateString, bool uriEscape)
    {
        Always.RequiresNotNull(templateString);

        // Create a parameter resolver
        var parameterResolver = CreateParameterResolver(uriEscape);

        // Get the "last" section
        var sections = FormatParser.SplitToSections(templateString).ToList();
        // The section is counted from the end: the last when an Assembly is set, the
        // second-to-last when only VersionInfo is set, and the third-to-last when neither is. With
        // 3 sections and only VersionInfo, the index is 3-2=1; Math.Max turns a negative index
        // into 0, so a one-section template with no sources still uses section 0.
        var indexOffset = Assembly != null ? -1 : ((VersionInfo != null) ? -2 : -3);
        string section = sections[Math.Max(sections.Count + indexOffset, 0)];

        // Use it and perform the formatting
        return new MacroExpander(parameterResolver).ExpandString(section);
    }

    /// <summary>
    /// Creates a parameter resolver.
    /// </summary>
    [NotNull]
    private IParameterResolver<object> CreateParameterResolver(bool uriEscape)
    {
        // Every simple variable is first gathered here as an unescaped string, so escaping happens
        // in one place further down.
        Dictionary<string, string> dictionary = [];

        string hostName = DnsUtilities.SafeGetHostName() ?? "";
        dictionary["HostName"] = hostName;
        string canonicalizedHostName = HostNameUtilities.Canonicalize(hostName);
        dictionary["CanonicalizedHostName"] = canonicalizedHostName;
        dictionary["ModuleName"] = ModuleName ?? "";
        var process = Process.GetCurrentProcess();
        // Invariant culture keeps the process id as plain digits whatever the current culture is.
        dictionary["ProcessId"] = process.SafeGetId().ToString(CultureInfo.InvariantCulture);
        dictionary["ProcessName"] = process.SafeGetProcessName();

        string simpleName = null;
        string version = null;
        string culture = null;
        string publicKeyToken = null;
        // AssemblyName holds the full display name. The four parts below come from parsing it only
        // when an Assembly exists; otherwise they stay null and are stored as empty strings.
        string assemblyFullNameString = Assembly?.FullName ?? "";
        dictionary["AssemblyName"] = assemblyFullNameString;
        if (Assembly != null)
        {
            AssemblyUtilities.ParseFullName(assemblyFullNameString, out simpleName, out version, out culture,
                out publicKeyToken);
        }

        dictionary["Culture"] = culture ?? "";
        dictionary["PublicKeyToken"] = publicKeyToken ?? "";
        dictionary["SimpleName"] = simpleName ?? "";
        dictionary["Version"] = version ?? "";
        // VersionMajor is cut from the parsed version with LeftBefore('.') and feeds the
        // AssemblyTokens rule below.
        string versionMajor = (version ?? "").LeftBefore('.');
        dictionary["VersionMajor"] = versionMajor;

        string companyName = null;
        string fileDescription = null;
        string fileVersion = null;
        string language = null;
        string nameToken = null;
        string productVersion = null;
        string shortFileVersion = null;
        if (VersionInfo != null)
        {
            companyName = VersionInfo.CompanyName;
            fileDescription = VersionInfo.FileDescription;
            fileVersion = VersionInfo.FileVersion ?? "";
            shortFileVersion = fileVersion.LeftBefore(' ');
            language = VersionInfo.Language;
            var internalName = VersionInfo.InternalName ?? "";
            // An InternalName ending in ".exe" in any letter case loses those four characters, so
            // "Tool.EXE" gives NameToken "Tool"; other names are kept whole.
            nameToken = internalName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                ? internalName.Left(internalName.Length - 4)
                : internalName;
            productVersion = VersionInfo.ProductVersion;
        }

        dictionary["CompanyName"] = companyName ?? "";
        dictionary["FileDescription"] = fileDescription ?? "";
        dictionary["FileVersion"] = fileVersion ?? "";
        dictionary["ShortFileVersion"] = shortFileVersion ?? "";
        dictionary["Language"] = language ?? "";
        dictionary["NameToken"] = nameToken ?? "";
        dictionary["ProductVersion"] = productVersion ?? "";
        string fileVersionMajor = (fileVersion ?? "").LeftBefore('.');
        dictionary["FileVersionMajor"] = fileVersionMajor;

        // Combined variables

        // Set the low-level variables
        var resolver = new VariableParameterResolver<object>();
        // With uriEscape set, each simple value goes through Uri.EscapeDataString, so "a b" is
        // stored as "a%20b".
        foreach (var item in dictionary)
            resolver.SetVariable(item.Key, uriEscape ? Uri.EscapeDataString(item.Value) : item.Value);

        // Set the combined ones
        string assemblyTokens = "";
        // AssemblyTokens is built from right to left. Because it starts empty, the first test is
        // false here, and Culture is added only when it is non-empty and not "neutral".
        if (!string.IsNullOrEmpty(assemblyTokens) || !string.IsNullOrEmpty(culture) && culture != "neutral")
            assemblyTokens = ":" + resolver.GetVariable("Culture") + assemblyTokens;
        // VersionMajor is added when a culture already follows it, or when it is non-empty and not
        // "0", so each part keeps its position.
        if (!string.IsNullOrEmpty(assemblyTokens) || !string.IsNullOrEmpty(versionMajor) && versionMajor != "0")
            assemblyTokens = ":" + resolver.GetVariable("VersionMajor") + assemblyTokens;
        // SimpleName always leads: "App" with major "2" and culture "neutral" gives "App:2", with
        // culture "de" gives "App:2:de", and with major "0" and culture "de" gives "App:0:de".
        assemblyTokens = resolver.GetVariable("SimpleName") + assemblyTokens;
        // The ':' separators are added after escaping and are not escaped themselves.
        resolver.SetVariable("AssemblyTokens", assemblyTokens);

        string versionInfoTokens = "";
        // The same scheme applies here: Language is left out when empty or "Language Neutral", and
        // FileVersionMajor is left out when empty or "0" unless a language follows.
        if (!string.IsNullOrEmpty(versionInfoTokens) ||
            !string.IsNullOrEmpty(language) && language != "Language Neutral")
            versionInfoTokens = ":" + resolver.GetVariable("Language") + versionInfoTokens;
        if (!string.IsNullOrEmpty(versionInfoTokens) || !string.IsNullOrEmpty(fileVersionMajor) &&
            fileVersionMajor != "0")
            versionInfoTokens = ":" + resolver.GetVariable("FileVersionMajor") + versionInfoTokens;
        // NameToken always leads, so "Tool" with file major "3" and a neutral language gives
        // "Tool:3".
        versionInfoTokens = resolver.GetVariable("NameToken") + versionInfoTokens;
        resolver.SetVariable("VersionInfoTokens", versionInfoTokens);

        return resolver;
    }

    #endregion
}
