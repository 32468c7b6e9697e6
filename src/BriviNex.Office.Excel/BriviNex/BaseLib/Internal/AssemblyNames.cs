namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides a list of assemblies, their names with version and public key token.
/// </summary>
internal static class AssemblyNames
{
    /// <summary>
    /// Prefix used for realm names, used in the same meaning as namespaces.
    /// Realm appended to the end of assembly names denotes their intended use.
    /// </summary>
    public const string VSRealmPrefix = "VS-";

    /// <summary>
    /// Prefix used for realm names, used in the same meaning as namespaces.
    /// Realm appended to the end of assembly names denotes their intended use.
    /// </summary>
    public const string RealmPrefix = "";

    /// <summary>
    /// Prefix used for realm names, used in the same meaning as namespaces.
    /// Realm appended to the end of assembly names denotes their intended use.
    /// </summary>
    public const string RoslynRealmPrefix = "Roslyn-";

    #region 4.0+ names

    /// <summary>
    /// BriviNex EasyObjects - base library assembly.
    /// </summary>
    public const string BaseLib = $"BriviNex.BaseLib, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex EasyObjects &amp; BoilerWorks - base library of components assembly.
    /// </summary>
    public const string BaseLibComponents = $"BriviNex.BaseLibComponents, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex BaseLib for Factory - factory-oriented base library assembly.
    /// </summary>
    public const string BaseLibFactory = $"BriviNex.BaseLibFactory, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNexTest2018}";

    /// <summary>
    /// BriviNex BaseLib for Forms - provides some user interface elements for .NET Framework, using Windows Forms.
    /// </summary>
    public const string BaseLibForms = $"BriviNex.BaseLibForms, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex BaseLib for Presentation - provides some user interface elements for .NET Framework, using
    /// Windows Presentation Foundation (WPF).
    /// </summary>
    public const string BaseLibPresentation = $"BriviNex.BaseLibPresentation, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// Assembly provides base extensions for the Visual Studio environment. For instance, it provides graphic
    /// designers for .NET Framework projects using several BriviNex EasyObjects assemblies.
    /// </summary>
    public const string BaseLibVS = $"BriviNex.BaseLibVS, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex MqttNet - component for MQTT connectivity.
    /// </summary>
    public const string MqttNet = $"BriviNex.MqttNet, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex Pcap - component for Pcap connectivity.
    /// </summary>
    public const string Pcap = $"BriviNex.Pcap, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

    /// <summary>
    /// BriviNex UnitTestLib - component for UnitTests.
    /// </summary>
    public const string UnitTestLib = $"BriviNex.UnitTestLib, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNexTest2018}";

    #endregion 4.0+ names

    /// <summary>
    /// Names without a realm suffix; the strings here are the same as the matching outer constants,
    /// so both must be changed together when a version or token changes.
    /// </summary>
    public static class NoRealm
    {
        #region 4.0+ names

        /// <summary>
        /// BriviNex EasyObjects - base library assembly.
        /// </summary>
        public const string BaseLib = $"BriviNex.BaseLib, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

        /// <summary>
        /// BriviNex EasyObjects &amp; BoilerWorks - base library of components assembly.
        /// </summary>
        public const string BaseLibComponents = $"BriviNex.BaseLibComponents, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

        /// <summary>
        /// BriviNex BaseLib for Forms - provides some user interface elements for .NET Framework, using Windows Forms.
        /// </summary>
        public const string BaseLibForms = $"BriviNex.BaseLibForms, Version={AssemblyProperties.AssemblyVersion}, Culture=neutral, PublicKeyToken={PublicKeyTokens.BriviNex2004}";

        #endregion 4.0+ names
    }
}
