using JetBrains.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute to expose a property of a DA type as a definition of a DA member.
	/// </summary>
	/// <remarks>
	/// Apply the attribute to declare a C# property to map a type to DA node/item definitions.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DAMemberAttribute : Attribute
	{
		// Construction
		public DAMemberAttribute()
		{
		}
	}
}
