using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies what kind of functionality the COM-interop needs to support for a .NET interface.
	/// </summary>
	/// <seealso cref="ComInteropAttribute"/>

	[AttributeUsage(AttributeTargets.Interface)]

	[ComVisible(false)]

	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]

	public sealed class InterfaceKindAttribute : Attribute
	{
		/// <summary>
		/// Default value for the <see cref="AllowWiderInputs"/> property.
		/// </summary>

		public const bool DefaultAllowWiderInputs = false;

		/// <summary>
		/// Default value for the <see cref="AllowWiderOutputs"/> property.
		/// </summary>

		public const bool DefaultAllowWiderOutputs = false;

		/// <summary>
		/// Default value for the <see cref="Kind"/> property.
		/// </summary>

		public const ComInterfaceKind DefaultKind = ComInterfaceKind.Object;

		//
		// Construction
		//

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="kind">
		/// An <see cref="ComInterfaceKind"/> representing the kind of interface.
		/// </param>

		public InterfaceKindAttribute(ComInterfaceKind kind)
			: this(kind, false, false)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="kind">
		/// An <see cref="ComInterfaceKind"/> representing the kind of interface.
		/// </param>
		/// <param name="allowWiderInputs">
		/// Whether the generated interface allows wider types as its inputs.
		/// </param>
		/// <param name="allowWiderOutputs">
		/// Whether the generated interface allows wider types as its outputs.
		/// </param>

		public InterfaceKindAttribute(ComInterfaceKind kind, bool allowWiderInputs, bool allowWiderOutputs)
		{
			// Kind is get-only, whereas the two wider flags can also be changed later through
			// their setters.
			this.Kind = kind;
			this.AllowWiderInputs = allowWiderInputs;
			this.AllowWiderOutputs = allowWiderOutputs;
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets or sets whether the generated interface allows wider types as its inputs.
		/// </summary>

		public bool AllowWiderInputs { get; set; }

		/// <summary>
		/// Gets or sets whether the generated interface allows wider types as its outputs.
		/// </summary>

		public bool AllowWiderOutputs { get; set; }

		/// <summary>
		/// Gets the kind of COM-interop interface (dispatch/custom) to be generated.
		/// </summary>

		public ComInterfaceKind Kind { get; }

		//
		// Operator overloads
		//

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator ==([CanBeNull] InterfaceKindAttribute left, [CanBeNull] InterfaceKindAttribute right)
		{
			// The static Object.Equals handles null on either side before the virtual
			// Equals(object) is invoked.
			return Equals(left, right);
		}

		/// <summary>
		/// Implementation of the operator.
		/// </summary>

		public static bool operator !=([CanBeNull] InterfaceKindAttribute left, [CanBeNull] InterfaceKindAttribute right)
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

			InterfaceKindAttribute other = obj as InterfaceKindAttribute;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Overridden.
		/// </summary>

		public override int GetHashCode()
		{
			// Each boolean hash is multiplied by 397 before the XOR, so with both flags true (hash
			// 1 each) the terms are 397 ^ 397 and cancel; the same holds when both are false.
			return base.GetHashCode() * 397
				^ this.AllowWiderInputs.GetHashCode() * 397
				^ this.AllowWiderOutputs.GetHashCode() * 397
				^ this.Kind.GetHashCode()
				^ 0;
		}

		//
		// Methods inherited or overridden from Attribute
		//

		/// <summary>
		/// Overridden.
		/// </summary>

		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		public override bool IsDefaultAttribute()
		{
			// All three values must match their defaults; for example, the constructor taking only
			// a kind yields the default when that kind is ComInterfaceKind.Object.
			return this.AllowWiderInputs == DefaultAllowWiderInputs
				&& this.AllowWiderOutputs == DefaultAllowWiderOutputs
				&& this.Kind == DefaultKind;
		}

		//
		// Other methods
		//

		/// <summary>
		/// Invariants for this type.
		/// </summary>

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		//
		// Private methods
		//

		private bool Equals([NotNull] InterfaceKindAttribute other)
		{
			// Equals(object) has already filtered out null and a reference match before calling
			// this overload.
			ContractUtils.RequiresNotNull(other, nameof(other));

			return false;
		}

	}

}
