// The global usings that the BaseLib sources assume.

global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Diagnostics;
global using System.Diagnostics.CodeAnalysis;
global using System.Linq;
global using System.Runtime.Serialization;
global using System.Xml;
global using JetBrains.Annotations;
global using System.Configuration;
global using System.Globalization;
global using System.IO;
global using System.Reflection;
global using System.Runtime.InteropServices;
global using System.Security;
global using System.Text;
global using System.Threading;
global using Microsoft.Extensions.Caching.Memory;
global using Microsoft.Extensions.FileProviders;
global using Microsoft.Extensions.Primitives;
global using BriviNex.BaseLib.Annotations;
global using BriviNex.BaseLib.Contracts;
global using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
global using BriviNex.BaseLib.Extensions.Internal;
global using BriviNex.BaseLib.Xml.Extensions;
global using BriviNex.BaseLib.Diagnostics;
global using BriviNex.BaseLib.ComponentModel;
global using BriviNex.BaseLib.ComponentModel.Internal;

namespace System.Diagnostics.Contracts
{
    /// <summary>Tells code analysis that the marked parameter is validated as not null by the method.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
