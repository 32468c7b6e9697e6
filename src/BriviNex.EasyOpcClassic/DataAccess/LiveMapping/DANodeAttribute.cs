using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute to map an entity to a OPC DA node.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method|AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Event)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DANodeAttribute : Attribute
	{
		/// <summary>
		/// Node browse path to map to.
		/// </summary>
		[CanBeNull]
		public string BrowsePath { get; set; }

		/// <summary>
		/// No default is set in the constructor, so this is false unless set on the attribute.
		/// </summary>
		public bool Deferred { get; set; }

		/// <summary>
		/// Item ID to map to.
		/// </summary>
		[CanBeNull]
		public string ItemId { get; set; }

		/// <summary>
		/// Node path to map to.
		/// </summary>
		[CanBeNull]
		public string NodePath { get; set; }

		// Construction
		public DANodeAttribute()
		{
		}
	}
}
