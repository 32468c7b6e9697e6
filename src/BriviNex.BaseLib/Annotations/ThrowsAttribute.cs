using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Specifies that a specific constructor, method, or delegate throws the exception of specified class.
	/// </summary>
	/// <remarks>
	/// <para>
	/// When more than one exception is specified for the same constructor, method, or delegate, it means that
	/// the constructor, method, or delegate can throw an exception of type matching <i>any</i> of the exceptions;
	/// all of such exceptions must be documented; undocumented exceptions mean a contract violation and may
	/// cause undetermined results.
	/// </para>
	/// </remarks>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
	public sealed class ThrowsAttribute : Attribute
	{
		/// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exceptionTypeName">Assembly qualified exception type name (e.g. "System.ObjectDisposedException")</param>
        public ThrowsAttribute([NotNull] string exceptionTypeName)
		{
            // A null name is rejected. The Type overload below passes "" rather than null when the
            // type has no assembly-qualified name.
            ContractUtils.RequiresNotNull(exceptionTypeName, "exceptionTypeName");
            ExceptionTypeName = exceptionTypeName;
            ExceptionTypeNames = new[] { exceptionTypeName };
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="elementType">Element type</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ThrowsAttribute([NotNull] Type elementType)

			: this(elementType.AssemblyQualifiedName ?? "") // Use Assembly Qualified Name
		{
            ContractUtils.RequiresNotNull(elementType, "elementType");
		}

		/// <summary>
		/// Constructor for more exception types at once.
		/// </summary>
		/// <param name="elementType">Element type</param>
		/// <param name="otherElementTypes">Further element types</param>
		public ThrowsAttribute([NotNull] Type elementType, [NotNull, ItemNotNull] params Type[] otherElementTypes)
			: this(elementType)
		{
			ContractUtils.RequiresNotNull(otherElementTypes, "otherElementTypes");
			ExceptionTypeNames = new[] { elementType }.Concat(otherElementTypes)
				.Select(type => type.AssemblyQualifiedName ?? "").ToArray();
		}
        #region '=' Operators

		/// <summary>
		/// Returns true if the two objects are equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are equal.</returns>
		public static bool operator ==([CanBeNull] ThrowsAttribute left, [CanBeNull] ThrowsAttribute right)
		{
			// Object.Equals handles nulls and calls the virtual Equals, which avoids recursion.
			return Object.Equals(left, right);
		}


		/// <summary>
		/// Returns true if the two objects are not equal.
		/// </summary>
		/// <param name="left">Left object.</param>
		/// <param name="right">Right object.</param>
		/// <returns>True if the two objects are not equal.</returns>
		public static bool operator !=([CanBeNull] ThrowsAttribute left, [CanBeNull] ThrowsAttribute right)
		{
			// This negates operator ==, so the two operators stay consistent.
			return !Object.Equals(left, right);
		}
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets exception type name.
        /// </summary>
        /// <value>Exception type name.</value>
        [NotNull]
        public string ExceptionTypeName { get; private set; }

        /// <summary>
        /// Gets the names of all exception types given (the first is <see cref="ExceptionTypeName"/>).
        /// </summary>
        [NotNull, ItemNotNull]
        public string[] ExceptionTypeNames { get; private set; }
		#endregion

		#region Public and Internal Methods

		/// <inheritdoc/>
        public override bool Equals([CanBeNull] Object obj)
		{
			// A null argument is never equal.
			if (obj == null)
				return false;
			// Object-typed operands make this a reference check rather than a call to the
			// overloaded ==.
			if (this == obj)
				return true;
            // Only a ThrowsAttribute can compare equal.
            ThrowsAttribute other = obj as ThrowsAttribute;
            return (other != null && Equals(other));
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// The exception type name is dereferenced here, which the invariant below relies on.
			hashCode = (hashCode * 397) ^ ExceptionTypeName.GetHashCode();
			return hashCode ^ 0;
		}
        #endregion

		#region Object Invariant

		/// <summary>
		/// Object invariant.
		/// </summary>
		/// <remarks>
		/// Specifies conditions that will remain unchanged throughout the life of the object.
		/// Object invariant is checked after every public method or constructor has finished
		/// executing but before that method or constructor returns to its caller.
		/// In the debugger, if a breakpoint is set on the body of the ObjectInvariant method,
		/// it will break after every method call that can affect the invariant.
		/// It will also break on invariant failures.
        /// Requires CCCheck to check that the invariants are indeed true.
		/// </remarks>
        [ContractInvariantMethod]
        [UsedImplicitly]
		private void ObjectInvariant()
		{
            // GetHashCode dereferences ExceptionTypeName, so it must stay non-null.
            Contract.Invariant(ExceptionTypeName != null);
        }
		#endregion
        #region Private Methods

        /// <summary>
        /// This is called only after the public Equals has ruled out null and a wrong type.
        /// </summary>
        private bool Equals([NotNull] ThrowsAttribute other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return ExceptionTypeNames.SequenceEqual(other.ExceptionTypeNames);
        }
		#endregion
	}
}
