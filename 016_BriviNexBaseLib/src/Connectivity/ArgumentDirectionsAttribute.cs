/*
 * Defines an attribute placed on methods, properties or fields that records one ArgumentDirections
 * value, given once to the constructor and readable but not writable afterwards. Two instances are
 * equal when the Attribute base comparison agrees and their direction values match. The hash code
 * is derived from the same two parts. IsDefaultAttribute reports whether the stored value is the
 * default, InputOutput.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

#endregion

namespace BriviNex.BaseLib.Connectivity
{
	/// <summary>
	///    Instances of this class are used to specify the directions of arguments
	///    of a method or property getter/setter.
	/// </summary>
	/// 
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
	public sealed class ArgumentDirectionsAttribute : Attribute
	{
		/// <summary>
		/// The value IsDefaultAttribute compares against; an attribute built with InputOutput
		/// counts as the default one.
		/// </summary>
		public const ArgumentDirections DefaultArgumentDirections = ArgumentDirections.InputOutput;

		public ArgumentDirectionsAttribute(ArgumentDirections argumentDirections)
		{
			ArgumentDirections = argumentDirections;
		}


		#region ArgumentDirections
		/// <summary>
		/// The setter is private and only the constructor assigns it, so the value is fixed once
		/// the attribute exists.
		/// </summary>
		public ArgumentDirections ArgumentDirections { get; private set; }
		#endregion


		#region public static bool operator ==(...)
		public static bool operator ==([CanBeNull] ArgumentDirectionsAttribute left, [CanBeNull] ArgumentDirectionsAttribute right)
		{
			// object.Equals(left, right) treats two nulls as equal and one null as unequal,
			// otherwise it calls the virtual Equals below.
			return Equals(left, right);
		}
		#endregion

		#region public static bool operator !=(...)
		public static bool operator !=([CanBeNull] ArgumentDirectionsAttribute left, [CanBeNull] ArgumentDirectionsAttribute right)
		{
			return !Equals(left, right);
		}
		#endregion

		
		#region public override bool Equals(...)
		public override bool Equals([CanBeNull] object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// The class is sealed, so this cast succeeds only for another
			// ArgumentDirectionsAttribute.
			var other = obj as ArgumentDirectionsAttribute;
			return other != null && this.Equals(other);
		}
		#endregion

		#region private bool Equals(...)
		private bool Equals([NotNull] ArgumentDirectionsAttribute other)
		{
			// Contracts
			Contract.Requires<ArgumentNullException>(other != null, "other");

			// Both the Attribute base comparison and the direction value must agree.
			return base.Equals(other)
				&& (ArgumentDirections == other.ArgumentDirections);
		}
		#endregion

		#region public override int GetHashCode()
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				// The base hash is multiplied by 397 and XORed with the direction hash, for
				// example base hash 2 and direction hash 3 give 794 ^ 3 = 793; unchecked lets the
				// multiplication wrap on overflow.
				hashCode = (hashCode * 397) ^ ArgumentDirections.GetHashCode();
				hashCode = hashCode ^ 0;
				return hashCode;
			}
		}
		#endregion


		#region public override bool IsDefaultAttribute()
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		public override bool IsDefaultAttribute()
		{
			// True only for InputOutput; any other direction makes the attribute non-default.
			return ArgumentDirections == DefaultArgumentDirections;
		}
		#endregion
	}
}
