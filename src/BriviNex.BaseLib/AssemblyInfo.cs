using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

[assembly: AssemblyTitle("BriviNex.BaseLib.Contracts")]
[assembly: AssemblyDescription("Interface and abstract contracts for BriviNex class library")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Automation Vendor")]
[assembly: AssemblyProduct("BriviNex.BaseLib")]
[assembly: AssemblyCopyright("Copyright © 2004-2019 Example Automation Vendor. All rights reserved.")]
[assembly: AssemblyTrademark("Example Automation Vendor")]
[assembly: AssemblyCulture("")]
[assembly: NeutralResourcesLanguage("en")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("5.50.405.1")]
[assembly: AssemblyFileVersion("5.50.0405.001")]
[assembly: SecurityTransparent]
