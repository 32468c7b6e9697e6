using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Represents information whether a type or a member should / should not be instantiated at design-time,
	/// except where other attribute is specified.
	/// </summary>
	/// <seealso cref="InterfaceKindAttribute"/>

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]

	[ComVisible(false)]

	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]

	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

	public sealed class DesignableAttribute : Attribute
	{
		/// <summary>
		/// Default value for the <see cref="Designable"/> property.
		/// </summary>

		public const bool DefaultDesignable = true;

		//
		// Construction
		//

		/// <summary>
		/// Constructor.
		/// </summary>

		public DesignableAttribute()
			: this(DefaultDesignable)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="designable">
		/// Whether the type / member of the type should / should not be designable.
		/// </param>

		public DesignableAttribute(bool designable)
		{
			// IsDefaultAttribute compares this value with DefaultDesignable.
			this.Designable = designable;
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets whether the type / member of the type should / should not be designable.
		/// </summary>

		public bool Designable { get; }

		//
		// Operator overloads
		//

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator ==([CanBeNull] DesignableAttribute left, [CanBeNull] DesignableAttribute right)
		{
			// The static Object.Equals handles nulls and then defers to the overridden
			// Equals(object).
			return Equals(left, right);
		}

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator !=([CanBeNull] DesignableAttribute left, [CanBeNull] DesignableAttribute right)
		{
			return !Equals(left, right);
		}

		//
		// Methods inherited or overridden from System.Object
		//

		/// <summary>
		/// Overridden.
		/// </summary>

		public override bool Equals([CanBeNull] object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			DesignableAttribute other = obj as DesignableAttribute;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Overridden.
		/// </summary>

		public override int GetHashCode()
		{
			// The base hash, multiplied by 397, is XORed with the flag's hash.
			return base.GetHashCode() * 397 ^ this.Designable.GetHashCode();
		}

		//
		// Methods inherited or overridden from System.Attribute
		//

		/// <summary>
		/// Overridden. When overridden in a derived class, indicates whether the value of this instance is the default
		/// value for the derived class.
		/// </summary>
		/// <returns>
		/// True if this instance is the default attribute for the class, false otherwise.
		/// </returns>

		public override bool IsDefaultAttribute()
		{
			// An instance created with the parameterless constructor always reports itself as the
			// default.
			return this.Designable == DefaultDesignable;
		}

		//
		// Private methods
		//

		private bool Equals([NotNull] DesignableAttribute other)
		{
			// Only Equals(object) calls this overload, after its null and reference checks.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return false;
		}

	}

}
