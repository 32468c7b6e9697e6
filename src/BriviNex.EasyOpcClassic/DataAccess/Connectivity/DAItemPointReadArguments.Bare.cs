using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
	/// <summary>
	/// Arguments used when reading OPC-DA item points.
	/// </summary>
	public sealed partial class DAItemPointReadArguments
	{
		#region Public methods

		/// <summary>
		/// Assigns the specified <c>vtqResult</c> and <c>itemPoint</c> to the <see cref="DAItemPointReadArguments"/>
		/// object.
		/// </summary>
		/// <param name="vtqResult">
		/// The <c>vtqResult</c> to be assigned to the <see cref="DAItemPointReadArguments"/> object.
		/// </param>
		/// <param name="itemPoint">The <c>itemPoint</c> to be assigned to the <see cref="DAItemPointReadArguments"/>
		/// object.</param>
		/// <seealso cref="Value"/>
		/// <seealso cref="Vtq"/>
		public void Assign([NotNull] DAVtqResult vtqResult, [NotNull] DAItemPoint itemPoint)
		{
			Always.RequiresNotNull(vtqResult, nameof(vtqResult));
			Always.RequiresNotNull(itemPoint, nameof(itemPoint));

			// The base part of the result is copied first; the status and the value, timestamp and
			// quality follow, so they are set from this result and not left from an earlier one.
			base.Assign(vtqResult);
			StatusInfo = vtqResult.StatusInfo;

			// A failed read passes null on, so no value, timestamp or quality from a failed result
			// reaches this object.
			DAVtq vtq = null;
			if (vtqResult.Succeeded)
			{
				// Succeeded alone does not make Vtq non-null; the base assignment below has to
				// accept null here.
				vtq = vtqResult.Vtq;  // Might still be null.
			}

			// Perform the underlying assignment.
			base.Assign(vtq, itemPoint);
		}

		/// <summary>
		/// Assigns the specified specified <c>valueResult</c> and <c>itemPoint</c> to the
		/// <see cref="DAItemPointReadArguments"/> object.
		/// </summary>
		/// <param name="valueResult">
		/// The <c>valueResult</c> to be assigned to the <see cref="DAItemPointReadArguments"/> object.
		/// </param>
		/// <param name="itemPoint">The <c>itemPoint</c> to be assigned to the
		/// <see cref="DAItemPointReadArguments"/> object.</param>
		/// <seealso cref="Value"/>
		public void Assign([NotNull] ValueResult valueResult, [NotNull] DAItemPoint itemPoint)
		{
			Always.RequiresNotNull(valueResult, nameof(valueResult));
			Always.RequiresNotNull(itemPoint, nameof(itemPoint));

			// Unlike the DAVtqResult overload, the status here comes only from Succeeded: Ok on
			// success, Unknown on failure, never any other StatusInfo value.
			base.Assign(valueResult);
			// Note that the old semantics is kept, i.e. it is *not* based on result of assignment.
			StatusInfo = valueResult.Succeeded ? StatusInfo.Ok : StatusInfo.Unknown;

			// Special assignment from output.
			if (valueResult.Succeeded)
			{
				// Only the value is taken from the result; quality and timestamp are whatever the
				// item point and AssignInput give, since a ValueResult carries no timestamp or
				// quality.
				AssignInput(valueResult.Value, itemPoint);
			}
			else
			{
				// On failure only Value is cleared; Timestamp, Quality and Vtq keep what they held
				// before this call.
				Value = null;
			}
		}

		/// <summary>
		/// Compares for equality to another <see cref="DAItemPointReadArguments"/> object.
		/// </summary>
		/// <param name="other">The <see cref="DAItemPointReadArguments"/> object to compare this object to.</param>
		/// <returns>
		/// <c>true</c> if the two <see cref="DAItemPointReadArguments"/> objects are to be considered equal; otherwise,
		/// <c>false</c>.
		/// </returns>
		public bool Equals([CanBeNull] DAItemPointReadArguments other)
		{
			if (other == null)
			{
				return false;
			}

			// StatusInfo takes part in equality, so two objects with the same item point and data
			// but a different status are unequal.
			return base.Equals(other) && StatusInfo == other.StatusInfo;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
		/// <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">
		/// The object to compare with the current <see cref="T:System.Object"/>.
		/// </param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current
		/// <see cref="T:System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type match is needed, not just "is", so Equals stays symmetric with the
			// base class and its other subclasses.
			if (!Equals(obj.GetType(), GetType()))
				return false;
			var other = (DAItemPointReadArguments) obj;
			return Equals(other);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
		public override int GetHashCode()
		{
			// Uses the same fields as Equals (base state and StatusInfo), so equal objects hash
			// alike. The fields are mutable, so an instance must not change while it is a key in a
			// hashed collection.
			return base.GetHashCode() ^ StatusInfo.GetHashCode();
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		[NotNull]
		public override object Clone()
		{
			// Clone goes through the copy constructor, so the copy gets StatusInfo along with the
			// base state.
			return DeepClone();
		}

		#endregion
	}
}
