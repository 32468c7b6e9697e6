// The global usings that the BriviNex.AlleRo sources assume.

global using System;
global using System.Collections.Generic;
global using System.Diagnostics;
global using System.Diagnostics.CodeAnalysis;
global using System.Linq;
global using System.Runtime.Serialization;
global using System.Xml;
global using JetBrains.Annotations;
global using BriviNex.BaseLib.Contracts;
global using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
global using BriviNex.BaseLib.Extensions.Internal;
global using BriviNex.BaseLib.Xml.Extensions;
global using BriviNex.BaseLib.Diagnostics;
global using BriviNex.BaseLib.Connectivity.Point;
// the browsing types moved between BriviNex.EasyOpc.UA.Browsing and its Internal namespace (5.53 → 5.84)
global using BriviNex.EasyOpc.UA.Browsing;
global using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace System.Diagnostics.Contracts
{
	/// <summary>Tells code analysis that the marked parameter is validated as not null by the method.</summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ValidatedNotNullAttribute : Attribute
	{
	}
}
