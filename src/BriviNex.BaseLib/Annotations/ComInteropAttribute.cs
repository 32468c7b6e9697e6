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
	/// Represents information that an element should expose its functionality through COM-interop.
	/// </summary>
	/// <seealso cref="DesignableAttribute"/>
	/// <seealso cref="InterfaceKindAttribute"/>.

	[AttributeUsage(AttributeTargets.Assembly)]

	[ComVisible(false)]

	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]

	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

	public sealed class ComInteropAttribute : Attribute
	{
		/// <summary>
		/// Default value for the <see cref="ComInterop"/> property.
		/// </summary>

		public const bool DefaultComInterop = true;

		//
		// Construction
		//

		/// <summary>
		/// Constructor.
		/// </summary>

		public ComInteropAttribute()
			: this(DefaultComInterop)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="comInterop">
		/// A logical value representing whether the COM-interop is enabled.
		/// </param>

		public ComInteropAttribute(bool comInterop)
		{
			// The stored value is what IsDefaultAttribute compares against DefaultComInterop.
			this.ComInterop = comInterop;
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets and a logical value representing whether the COM-interop is enabled.
		/// </summary>

		public bool ComInterop { get; }

		//
		// Operator overloads
		//

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator ==([CanBeNull] ComInteropAttribute left, [CanBeNull] ComInteropAttribute right)
		{
			// The static Object.Equals handles null on either side and then calls the virtual
			// Equals(object).
			return Equals(left, right);
		}

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator !=([CanBeNull] ComInteropAttribute left, [CanBeNull] ComInteropAttribute right)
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

			ComInteropAttribute other = obj as ComInteropAttribute;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Overridden.
		/// </summary>

		public override int GetHashCode()
		{
			// The base hash is multiplied by 397 before the flag's hash is XORed in, so the base
			// contribution and the flag do not simply cancel.
			return base.GetHashCode() * 397 ^ this.ComInterop.GetHashCode();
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
			// The parameterless constructor passes DefaultComInterop, so an instance built with it
			// always reports itself as the default.
			return this.ComInterop == DefaultComInterop;
		}

		//
		// Private methods
		//

		private bool Equals([NotNull] ComInteropAttribute other)
		{
			// This overload is reached only after Equals(object) has ruled out null and a
			// reference match.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return false;
		}

	}

}
