/*
 * Attribute for a property that stores one bool, Value, set only in the constructor. AllowMultiple
 * is left at its default of false, so applying it twice to the same property is a compile-time
 * error.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Testing
{
	// ReSharper disable once CheckNamespace

	/// <exclude/>
	[AttributeUsage(AttributeTargets.Property)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[ComVisible(false)]
	public sealed class PropertyBehaviorAttribute : Attribute
	{
		#region Construction

		/// <exclude/>
		public PropertyBehaviorAttribute(bool value)
		{
			Value = value;
		}

		#endregion

		#region Properties

		/// <exclude/>
		public bool Value { get; private set; }

		#endregion
	}
}
