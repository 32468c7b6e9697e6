/*
 * Attribute giving read settings, a data source and a value age, for a mapped member. The
 * constructor fills both with defaults, and the Code Contracts invariant requires the value age to
 * pass DAUtilities.IsValidValueAge.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute for DA read operations.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method|AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Event)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DAReadAttribute : Attribute
	{
		// Defaults
		public const DADataSource DefaultDataSource = DADataSource.ByValueAge;
		public const int DefaultValueAge = 1000;

		// Construction
		public DAReadAttribute()
		{
			// Assigns DADataSource.ByValueAge directly, the same value as DefaultDataSource.
			this.DataSource = DADataSource.ByValueAge;
			this.ValueAge = DefaultValueAge;
		}

		public DADataSource DataSource { get; set; }

		/// <summary>
		/// The setter does no range check; an invalid value shows up only as a failure of the
		/// invariant below when contract checking is enabled.
		/// </summary>
		public int ValueAge { get; set; }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(DAUtilities.IsValidValueAge(this.ValueAge));
		}
	}
}
