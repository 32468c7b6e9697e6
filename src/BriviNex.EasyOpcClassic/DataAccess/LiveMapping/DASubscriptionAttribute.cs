/*
 * Attribute holding subscription settings (locale, requested update rate and percent deadband) for
 * a mapped type or member. Each setter runs the matching DAUtilities validator before storing into
 * its backing field, so a bad named argument fails when the attribute is instantiated. The Code
 * Contracts invariant restates the update-rate and deadband rules.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents a DA subscription attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DASubscriptionAttribute : Attribute
	{
		// Defaults
		public const long DefaultLocale = 0;
		public const float DefaultPercentDeadband = 0.0f;
		public const int DefaultRequestedUpdateRate = -1;

		/// <summary>
		/// Backing field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _locale;

		/// <summary>
		/// Backing field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _requestedUpdateRate;

		/// <summary>
		/// Backing field.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float _percentDeadband;

		/// <summary>
		/// Goes through the setters rather than the fields, so the defaults are validated the same
		/// way as named arguments.
		/// </summary>
		public DASubscriptionAttribute()
		{
			this.Locale = DefaultLocale;
			this.RequestedUpdateRate = DefaultRequestedUpdateRate;
			this.PercentDeadband = DefaultPercentDeadband;
		}

		public long Locale
		{
			get { return _locale; }
			// Validation comes first, so a rejected value leaves the previous locale in place;
			// locale has no invariant, only this check.
			set { DAUtilities.ValidateLocale(value, nameof(value)); _locale = value; }
		}

		/// <summary>
		/// Requested update rate in milliseconds.
		/// </summary>
		public int RequestedUpdateRate
		{
			get { return _requestedUpdateRate; }
			// A rejected rate leaves the field unchanged; the default of -1 is stored only after
			// passing this same check.
			set { DAUtilities.ValidateUpdateRate(value, nameof(value)); _requestedUpdateRate = value; }
		}

		public float PercentDeadband
		{
			get { return _percentDeadband; }
			set { DAUtilities.ValidatePercentDeadband(value, nameof(value)); _percentDeadband = value; }
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(DAUtilities.IsValidUpdateRate(this.RequestedUpdateRate));
			Contract.Invariant(DAUtilities.IsValidPercentDeadband(this.PercentDeadband));
		}
	}
}
