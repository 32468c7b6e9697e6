/*
 * Attribute mapping a method, property or field to an OPC DA property. The constructor takes the
 * property ID, derives the property's .NET type from it, and fills Kind and QualifiedName with
 * defaults. Named arguments may then override everything but the ID.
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
	/// Represents the attribute to expose a property of a DA type as a definition of a DA property.
	/// </summary>
	/// <remarks>
	/// Apply the attribute to a C# property to map a type to a DA property definition.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	[ComVisible(false)]
	[MeansImplicitUse]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public sealed class DAPropertyAttribute : Attribute
	{
		public const DAPropertyMappingKind DefaultKind = DAPropertyMappingKind.Value;
		public const string DefaultQualifiedName = "";

		[NotNull]
		public static Type DefaultType
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<Type>();
				return typeof(object);
			}
		}

		public DAPropertyAttribute(DAPropertyIds propertyIds)
		{
			// PropertyType is derived from the stored ID converted back to DAPropertyIds. Because
			// PropertyType has a public setter, a PropertyType named argument, applied after this
			// constructor, replaces the derived type.
			this.PropertyId = (DAPropertyId) propertyIds;
			this.Kind = DAPropertyMappingKind.Value;
			this.PropertyType = DAPropertyId.GetPropertyType(((DAPropertyIds) this.PropertyId));
			this.QualifiedName = DefaultQualifiedName;
		}

		/// <summary>
		/// Lets the ID be given as a number; the enum cast accepts any long, including values with
		/// no named DAPropertyIds member, and chains to the enum constructor.
		/// </summary>
		public DAPropertyAttribute(long propertyId)
			: this((DAPropertyIds) propertyId)
		{
		}

		public DAPropertyMappingKind Kind { get; set; }

		/// <summary>
		/// Only the constructors set the ID.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public DAPropertyId PropertyId { get; private set; }

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public Type PropertyType { get; set; }

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public string QualifiedName { get; set; }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(this.PropertyId != null);
			Contract.Invariant(this.PropertyType != null);
			Contract.Invariant(this.QualifiedName != null);
		}
	}
}
