// The global usings that the BriviNex.EasyOpcClassic sources assume (several 5.84 files carry no using directives).

global using System;
global using System.Collections.Generic;
global using System.Diagnostics;
global using System.Linq;
global using JetBrains.Annotations;
global using BriviNex.BaseLib;
global using BriviNex.BaseLib.Annotations;
global using BriviNex.BaseLib.Instrumentation.Internal;
global using BriviNex.BaseLib.OperationModel;
global using BriviNex.BaseLib.OperationModel.Generic;
global using BriviNex.BaseLib.Testing;
global using BriviNex.BaseLib.ValueDomains;
global using BriviNex.EasyOpc.DataAccess.AddressSpace;
global using BriviNex.EasyOpc.DataAccess.Internal;
global using BriviNex.EasyOpc.DataAccess.OperationModel;
global using BriviNex.EasyOpc.DataAccess.NodeSpace;
global using BriviNex.EasyOpc.Implementation.NetApi.Internal;
global using System.Diagnostics.CodeAnalysis;
global using System.Globalization;
global using System.Reflection;
global using System.Runtime.InteropServices;
global using System.Runtime.Serialization;
global using System.Text;
global using System.Threading;
global using System.Xml;
global using BriviNex.BaseLib.Contracts;
global using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
global using BriviNex.BaseLib.ComponentModel;
global using BriviNex.BaseLib.ComponentModel.Internal;
global using BriviNex.BaseLib.Diagnostics;
global using BriviNex.BaseLib.Execution;
global using BriviNex.BaseLib.Extensions.Internal;
global using BriviNex.BaseLib.Utilities.Internal;
global using BriviNex.BaseLib.Xml.Extensions;

namespace System.Diagnostics.Contracts
{
	/// <summary>Tells code analysis that the marked parameter is validated as not null by the method (as in the BaseLib and AlleRo polyfills).</summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ValidatedNotNullAttribute : Attribute
	{
	}
}
