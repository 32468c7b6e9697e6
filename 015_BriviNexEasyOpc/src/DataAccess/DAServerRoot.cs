using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <summary>
	/// A root node in the OPC Data Access directory tree.
	/// </summary>

	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Serializable]
	[Designable]
	public class DAServerRoot : DAServerBranch
	{
		/// <inheritdoc/>
		public override bool IsRoot
		{
			get
			{
				// Root nodes are always roots...
				return true;
			}
		}

		/// <inheritdoc/>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is <b>null</b>.</exception>
		/// <exception cref="T:System.ArgumentException">Root name must be an empty string.</exception>
		public override string Name
		{
			get
			{
				Contract.Ensures(Contract.Result<string>() != null);
				string result = base.Name;
				return result;
			}
			set
			{
				Contract.Requires<ArgumentNullException>(value != null, "value");

				// Null is already rejected by the contract above, and every non-empty string is
				// rejected here, so this property only ever accepts an empty name for a root.
				if (!string.IsNullOrEmpty(value))
				{
					throw new ArgumentException("The name of an OPC Data Access root node must be an empty string.");
				}
				base.Name = value;
			}
		}

		/// <summary>
		/// Determines whether the node is a leaf, branch, or a root.
		/// </summary>
		/// <value>The node kind.</value>
		/// <remarks>Returns always <see cref="DANodeKind"/>.Root in this class.</remarks>
		[Category("Classification")]
		[Description("Determines whether the node is a leaf, branch, or a root.")]
		[DefaultValue(DANodeKind.Root)]
		public override DANodeKind NodeKind
		{
			get
			{
				// This fixed value matches the DefaultValue attribute, so the designer never
				// persists it.
				DANodeKind result = DANodeKind.Root;
				return result;
			}
		}

		/// <summary>
		/// Compares two <see cref="DAServerRoot"/> objects for equality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		public static bool operator ==([CanBeNull] DAServerRoot left, [CanBeNull] DAServerRoot right)
		{
			return object.Equals(left, right);
		}

		/// <summary>
		/// Compares two <see cref="DAServerRoot"/> objects for inequality.
		/// </summary>
		/// <param name="left">The left operand.</param>
		/// <param name="right">The right operand.</param>
		public static bool operator !=([CanBeNull] DAServerRoot left, [CanBeNull] DAServerRoot right)
		{
			return !object.Equals(left, right);
		}

		/// <summary>
		/// Compares to another object for value equality.
		/// </summary>
		/// <param name="other">An object to compare to.</param>
		/// <returns>A boolean indicating whether all properties of the bojects are the same.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull] DAServerRoot other)
		{
			Contract.Requires<ArgumentNullException>(other != null, "other");

			// The root adds no state of its own, so its equality is that of the branch. Equals2
			// still demands the exact type, so a root never equals a plain branch.
			bool result = base.Equals(other);
			return result;
		}

		///<summary>
		///Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
		///</summary>
		///
		///<returns>
		///true if the specified object  is equal to the current object; otherwise, false.
		///</returns>
		///
		///<param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>. </param>
		///<filterpriority>2</filterpriority>
		protected override bool Equals2(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((DAServerRoot)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"></see>.</returns>
		protected override int GetHashCode2()
		{
			// The hash comes from the base part only, which matches Equals.
			int result = base.GetHashCode2();
			return result;
		}

		#region Contracts

		/// <summary>
		/// Specifies class invariants. Code contracts use only. DO NOT CALL MANUALLY.
		/// </summary>
		[ContractInvariantMethod]
		protected override void ObjectInvariant()
		{
			// There are no invariants beyond those of the branch.
			base.ObjectInvariant();
		}

		#endregion
	}
}
