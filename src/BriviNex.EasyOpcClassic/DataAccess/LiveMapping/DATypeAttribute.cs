using JetBrains.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute to expose a type as a DA type definition.
	/// </summary>
	/// <remarks>
	/// Apply the attribute to a type declaration to map the type to DA node/item definitions.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DATypeAttribute : Attribute
	{
		// Construction
		public DATypeAttribute()
		{
		}
	}
}
