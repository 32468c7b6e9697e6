using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Persistence;
using BriviNex.BaseLib.Persistence.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// An object containing information about an application or a singular <see cref="Process" />.
/// </summary>
[ComVisible(false)]
public class ApplicationInformation
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="moduleName">
    /// <para>Applicable only in unmanaged code.</para>
    /// <para>
    /// File name (without a path) of the application (process) executable, or
    /// <c>null</c> if it is not applicable (e.g. in a .NET Core multi-platform application).
    /// </para>
    /// </param>
    /// <param name="assembly">
    /// Reference to an assembly object, typically <c>Assembly.GetCallingAssembly</c>.
    /// <para>Cannot be used in unmanaged code.</para>
    /// </param>
    /// <param name="versionInfo">
    /// Version information of the application (as read from unmanaged resources) or
    /// <c>null</c> if not readily available.
    /// <para>Cannot be used in .NET Core.</para>
    /// </param>
    public ApplicationInformation([CanBeNull] string? moduleName, [CanBeNull] Assembly? assembly,
        [CanBeNull] FileVersionInfo? versionInfo)
    {
        Assembly = assembly;
        ModuleName = moduleName;
        VersionInfo = versionInfo;
    }

    /// <summary>
    /// Finds the module name of the main module of the current process, by removing the path and extension from its file name.
    /// </summary>
    [NotNull]
    public static string FindModuleName()
    {
        // When the main module cannot be obtained, an empty string is returned instead of null,
        // keeping the [NotNull] contract.
        var mainModule = Process.GetCurrentProcess().SafeGetMainModule();
        if (mainModule is null)
            return string.Empty;
        var fileName = Path.GetFileNameWithoutExtension(mainModule.FileName);
        // This guards against a null result from Path.GetFileNameWithoutExtension, which happens
        // when the file name is null.
        return fileName ?? "";
    }

    /// <summary>
    /// Finds the version information of the main module of the current process.
    /// </summary>
    [CanBeNull]
    public static FileVersionInfo? FindVersionInfo()
    {
        // No main module means no path to read, so null is returned without calling the version
        // lookup.
        var mainModulePath = Process.GetCurrentProcess().MainModule?.FileName;
        return mainModulePath is null ? null : FileVersionInfoUtilities.SafeGetVersionInfo(mainModulePath);
    }

    /// <summary>
    /// Reference to an assembly object, typically <c>Assembly.GetCallingAssembly</c>.
    /// <para>Cannot be used in unmanaged code.</para>
    /// </summary>
    [CanBeNull]
    public Assembly? Assembly { get; }

    /// <summary>
    /// <para>Applicable only in unmanaged code.</para>
    /// <para>
    /// File name (without a path) of the application (process) executable, or
    /// <c>null</c> if it is not applicable (e.g. in a .NET Core multi-platform application).
    /// </para>
    /// </summary>
    [CanBeNull]
    public string? ModuleName { get; }

    /// <summary>
    /// Version information of the application, or
    /// <c>null</c> if not readily available.
    /// <para>Cannot be used in .NET Core.</para>
    /// </summary>
    [CanBeNull]
    public FileVersionInfo? VersionInfo { get; }

    /// <summary>
    /// Formats a string containing place holders, and parameter-driven formatting.
    /// </summary>
    /// <param name="templateString">
    /// String containing place holders, split into sections. The last section is used when an assembly is
    /// available, the one before it when only version information is available, and the one before that otherwise.
    /// </param>
    /// <param name="uriEscape">
    /// Flag whether URI-escaping should be applied on the values substituted on place-holders.
    /// </param>
    /// <returns>
    /// String where place-holders are replaced on values taken from a source object,
    /// using parameter-driven formatting.
    /// </returns>
    /// <remarks>
    /// <para><b>Defined Variables</b></para>
    /// <para>
    /// A number of variables are defined:
    /// </para>
    /// <list type="table">
    /// <listheader>
    /// <term>Variable name</term>
    /// <description>Description</description>
    /// </listheader>
    /// <item>
    /// <term><c>AssemblyName</c></term>
    /// <description>
    /// The full name of the assembly, as provided by the operating system, e.g. "BriviNex.EasyOpcNetClient, Version=2.12.705.1, Culture=neutral, PublicKeyToken=5e5b8ee7d25aa29d"
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>SimpleName</c></term>
    /// <description>
    /// The simple name of the assembly, i.e. typically the name of the DLL file without an extension, e.g. "BriviNex.EasyOpcNetClient"
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>Version</c></term>
    /// <description>
    /// The number + build + revision of the version as a string, e.g. "2.12.705.1"
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>Culture</c></term>
    /// <description>
    /// The culture, typically "neutral"
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>PublicKeyToken</c></term>
    /// <description>
    /// The 16-char public key token, e.g "5e5b8ee7d25aa29d".
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>VersionMajor</c></term>
    /// <description>
    /// The "Major" part of the Version.
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>CompanyName</c></term>
    /// <description>
    /// Company name associated with the assembly (from the unmanaged resource) 
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>Language</c></term>
    /// <description>
    /// Language (from the unmanaged resource)
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>FileDescription</c></term>
    /// <description>
    /// File description (from the unmanaged resource)
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>FileVersion</c></term>
    /// <description>
    /// File version (from the unmanaged resource), e.g. "1212.1.182.01979 (pgrforv1.012110-1618)"
    /// </description>
    /// </item>
    /// <item>
    /// <term><c>NameToken</c></term>
    /// <description>
    /// The internal name from the version resource, without the ".exe" extension.
    /// </description>
    /// </item>
    /// </list>
    /// <para>When composing the "AssemblyTokens" message part, "Culture" and "VersionMajor" tokens are included only if non-empty.</para>
    /// <para>When composing the "VersionInfoTokens" message part, "Language" and "FileVersionMajor" tokens are included only if non-empty.</para>
    /// </remarks>
    [NotNull]
    public string FormatParameterizedString([NotNull] string templateString, bool uriEscape)
    {
        Always.RequiresNotNull(templateString);

        IParameterResolver<object> parameterResolver = CreateParameterResolver(uriEscape);

        // This is materialized once so that sections can be indexed from the end.
        var sections = FormatParser.SplitToSections(templateString).ToList();
        var sectionIndex = (Assembly is not null)
            ? -1
            : VersionInfo is not null
                ? -2
                : -3;
        // Sections are picked counting back from the end: -1 when an assembly is set, -2 with only
        // version info, -3 otherwise. Math.Max clamps to the first section when there are too few.
        // For example, with two sections and neither assembly nor version info, 2 + (-3) = -1 is
        // clamped to 0. A single-section template therefore serves every case.
        var section = sections[Math.Max(sections.Count + sectionIndex, 0)];
        return ((IMacroExpander)new MacroExpander(parameterResolver)).ExpandString(section);
    }

    /// <summary>
    /// This builds the full variable set on every call, reading host and process details fresh each
    /// time.
    /// </summary>
    [NotNull]
    private IParameterResolver<object> CreateParameterResolver(bool uriEscape)
    {
        // Every key receives a string, empty when the source is absent. Template placeholders for
        // unavailable details therefore expand to empty text.
        var dictionary = new Dictionary<string, string>();

        // An unavailable host name becomes empty, and it is canonicalized in that form.
        var hostName = DnsUtilities.SafeGetHostName() ?? "";
        dictionary["HostName"] = hostName;
        var canonicalizedHostName = HostNameUtilities.Canonicalize(hostName);
        dictionary["CanonicalizedHostName"] = canonicalizedHostName;
        dictionary["ModuleName"] = ModuleName ?? "";
        var process = Process.GetCurrentProcess();
        // The id is formatted invariantly, so the digits do not depend on the current culture.
        dictionary["ProcessId"] = process.SafeGetId().ToString(CultureInfo.InvariantCulture);
        dictionary["ProcessName"] = process.SafeGetProcessName();

        string? simpleName = null;
        string? version = null;
        string? culture = null;
        string? publicKeyToken = null;
        // With no assembly, FullName is taken as empty and parsing is skipped. All
        // assembly-derived variables then stay empty strings, and none of the keys is left
        // undefined.
        var assemblyName = Assembly?.FullName ?? "";
        dictionary["AssemblyName"] = assemblyName;
        if (Assembly is not null)
            AssemblyUtilities.ParseFullName(assemblyName, out simpleName, out version, out culture, out publicKeyToken);
        dictionary["Culture"] = culture ?? "";
        dictionary["PublicKeyToken"] = publicKeyToken ?? "";
        dictionary["SimpleName"] = simpleName ?? "";
        dictionary["Version"] = version ?? "";
        var versionMajor = (version ?? "").LeftBefore('.');
        dictionary["VersionMajor"] = versionMajor;

        string? companyName = null;
        string? fileDescription = null;
        string? fileVersion = null;
        string? language = null;
        string? nameToken = null;
        string? productVersion = null;
        string? shortFileVersion = null;
        if (VersionInfo is not null)
        {
            companyName = VersionInfo.CompanyName;
            fileDescription = VersionInfo.FileDescription;
            fileVersion = VersionInfo.FileVersion ?? "";
            // File versions may carry a trailing note after a space. "1212.1.182.01979
            // (pgrforv1.012110-1618)" becomes "1212.1.182.01979".
            shortFileVersion = fileVersion.LeftBefore(' ');
            language = VersionInfo.Language;
            var internalName = VersionInfo.InternalName ?? "";
            // ".exe" is matched case-insensitively, and its 4 characters are cut off, so "App.EXE"
            // becomes "App". Other extensions stay in place.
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

        // This is derived from the full file version, so it is the same as the leading part of
        // ShortFileVersion, for example "1212".
        var fileVersionMajor = (fileVersion ?? "").LeftBefore('.');
        dictionary["FileVersionMajor"] = fileVersionMajor;

        var variableStore = new VariableParameterResolver<object>();

        // Assign defined variables
        foreach (var keyValuePair in dictionary)
        {
            // Escaping happens once, here, when values enter the store. Everything read back
            // below, including the composed token strings, is already escaped. The ':' separators
            // added later are not escaped.
            variableStore.SetVariable(keyValuePair.Key,
                uriEscape ? Uri.EscapeDataString(keyValuePair.Value) : keyValuePair.Value);
        }

        // Assemblytokens
        var assemblyTokens = "";
        // The tokens are built right to left, and each condition also passes when something is
        // already collected. A later token therefore forces the earlier ones in even when they
        // hold default values. Culture is added only if set and not "neutral".
        if (!string.IsNullOrEmpty(assemblyTokens) ||
            !string.IsNullOrEmpty(culture) && (culture != "neutral"))
        {
            assemblyTokens = ":" + ((IVariableStore<object>)variableStore).GetVariable("Culture") + assemblyTokens;
        }
        // If anything was collected, VersionMajor is prepended even when it is "0". For example,
        // VersionMajor "0" with Culture "de" yields ":0:de", while VersionMajor "2" with a neutral
        // culture yields ":2".
        if (!string.IsNullOrEmpty(assemblyTokens) ||
            !string.IsNullOrEmpty(versionMajor) && (versionMajor != "0"))
        {
            assemblyTokens = ":" + ((IVariableStore<object>)variableStore).GetVariable("VersionMajor") + assemblyTokens;
        }
        // SimpleName always leads, giving for example "A:2:de", "A:2" or just "A". With no
        // assembly the result is empty, because every part is empty.
        assemblyTokens = ((IVariableStore<object>)variableStore).GetVariable("SimpleName") + assemblyTokens;
        variableStore.SetVariable("AssemblyTokens", assemblyTokens);

        // VersionInfoTokens
        var versionInfoTokens = "";
        // This mirrors the assembly tokens. Language is included only if set and not "Language
        // Neutral", and once it is present FileVersionMajor follows even when it is "0".
        if (!string.IsNullOrEmpty(versionInfoTokens) ||
            !string.IsNullOrEmpty(language) && (language != "Language Neutral"))
        {
            versionInfoTokens = ":" + ((IVariableStore<object>)variableStore).GetVariable("Language") + versionInfoTokens;
        }
        if (!string.IsNullOrEmpty(versionInfoTokens) ||
            !string.IsNullOrEmpty(fileVersionMajor) && (fileVersionMajor != "0"))
        {
            versionInfoTokens = ":" + ((IVariableStore<object>)variableStore).GetVariable("FileVersionMajor") + versionInfoTokens;
        }
        // NameToken always leads, for example "App:1212:en" or "App".
        versionInfoTokens = ((IVariableStore<object>)variableStore).GetVariable("NameToken") + versionInfoTokens;
        variableStore.SetVariable("VersionInfoTokens", versionInfoTokens);

        return variableStore;
    }
}
