/*
 * Attribute placed on a method, property, field or event to map it to an OPC DA item. Its
 * constructor fills every setting from the public Default constants, so only the named arguments
 * written where the attribute is used change anything. The Code Contracts invariant then states
 * which values are allowed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute to map an entity to a OPC DA item.
	/// </summary>
	/// <seealso cref="DataAccess.LiveMapping.DAItemIdTemplateAttribute"/>
	[AttributeUsage(AttributeTargets.Method|AttributeTargets.Property|AttributeTargets.Field|AttributeTargets.Event)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class DAItemAttribute : Attribute
	{
		// Defaults
		public const string DefaultAccessPath = "";
		public const VarTypes DefaultCanonicalDataType = VarTypes.Empty;
		public const VarTypes DefaultRequestedDataType = VarTypes.Empty;
		public const DAItemMappingKind DefaultKind = DAItemMappingKind.Value;
		public const DAItemMappingOperations DefaultOperations = DAItemMappingOperations.All;

		/// <summary>
		/// A Type cannot be a C# const, so the item-type default is a static property returning
		/// typeof(object).
		/// </summary>
		[NotNull]
		public static Type DefaultItemType
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<Type>();
				return typeof(object);
			}
		}

		// Construction
		public DAItemAttribute()
		{
			// Every property is assigned here because the setters do no checks; a named argument
			// given where the attribute is used is applied after this constructor and overwrites
			// the default.
			this.AccessPath = DefaultAccessPath;
			this.ItemType = DefaultItemType;
			this.CanonicalDataType = DefaultCanonicalDataType;
			this.RequestedDataType = DefaultRequestedDataType;
			this.Kind = DefaultKind;
			this.Operations = DefaultOperations;
		}

		/// <summary>
		/// Access path of the item.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string AccessPath { get; set; }

		/// <summary>
		/// Both data types default to VarTypes.Empty and, per the invariant below, must satisfy
		/// DAUtilities.IsValidDataType.
		/// </summary>
		public VarTypes CanonicalDataType { get; set; }
		public VarTypes RequestedDataType { get; set; }
		public DAItemMappingKind Kind { get; set; }
		public DAItemMappingOperations Operations { get; set; }

		/// <summary>
		/// Type ID of the item.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public Type ItemType { get; set; }

		/// <summary>
		/// The Code Contracts rewriter checks these when runtime checking is enabled. The setters
		/// enforce none of them, so a null AccessPath or ItemType surfaces only as an invariant
		/// failure.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.AccessPath != null);
			Contract.Invariant(DAUtilities.IsValidDataType(this.CanonicalDataType));
			Contract.Invariant(DAUtilities.IsValidDataType(this.RequestedDataType));
			Contract.Invariant(this.ItemType != null);
		}
	}
}
