// Global usings of BriviNex.EasyOpcForms (the sources name these namespaces' types without usings).

global using System;
global using System.Collections.Generic;
global using System.ComponentModel;
global using System.Diagnostics;
global using System.Diagnostics.CodeAnalysis;
global using System.Linq;
// The UA browse nodes that 5.84 keeps in BriviNex.EasyOpc.UA.Browsing.Internal and the older copies (built in
// BriviNex.AlleRo) still declare in BriviNex.EasyOpc.UA.Browsing.
global using BriviNex.EasyOpc.UA.Browsing;

namespace System.Diagnostics.Contracts
{
	/// <summary>Tells code analysis that the marked parameter is validated as not null by the method (as in the BaseLib and AlleRo polyfills).</summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	internal sealed class ValidatedNotNullAttribute : Attribute
	{
	}
}
