using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;

// General Information
// ===================

[assembly: AssemblyCompany("BriviNex")]
[assembly: AssemblyCopyright("Copyright (c)2007-2025 BriviNex")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: NeutralResourcesLanguage("en-US")]
[assembly: AssemblyProduct("BriviNex.EasyOpc")]

[assembly: AssemblyVersion("5.50.405.1")]
[assembly: AssemblyFileVersion("5.50.405.1")]
[assembly: AssemblyInformationalVersion("5.50.405.1")]

[assembly: ComCompatibleVersion(1, 0, 0, 0)]
