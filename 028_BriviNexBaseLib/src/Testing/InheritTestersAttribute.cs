/*
 * Attribute for a class or struct that carries one bool, Inherit, set once in the constructor.
 * Because Inherited = false, reflection on a derived type does not report this attribute from its
 * base type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Testing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[ComVisible(false)]
	public sealed class InheritTestersAttribute : Attribute
	{
		#region Construction

		/// <exclude/>
		public InheritTestersAttribute(bool inherit)
		{
			ContractUtils.RequiresNotNull(inherit, nameof(inherit));
			Inherit = inherit;
		}

		#endregion

		#region Properties

		/// <exclude/>
		public bool Inherit { get; private set; }

		#endregion
	}
}
