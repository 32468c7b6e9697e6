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
global using BriviNex.EasyOpc.Implementation.NetApi.Internal;

namespace System.Diagnostics.Contracts
{
	/// <summary>Tells code analysis that the marked parameter is validated as not null by the method (as in the BaseLib and AlleRo polyfills).</summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ValidatedNotNullAttribute : Attribute
	{
	}
}
