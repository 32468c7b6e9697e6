/*
 * Holds a fixed pair of a caller name and a list of context types, with the first type having the
 * highest priority. A shared Empty instance is built from an empty list and an empty name. Both
 * fields are set once in the constructor, which rejects null, and the contract invariant keeps
 * them non-null afterwards. Equality and hashing look only at the type list, so contexts from
 * different callers over the same list compare equal.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// A context of licensing.
    /// </summary>
    [System.CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LicensingContext
    {
        /// <summary>
        /// Empty context.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly LicensingContext Empty = new LicensingContext();

        #region Private Fields

        /// <summary>
        /// Never null: the constructor rejects null, and the parameterless constructor passes
        /// string.Empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]private readonly string _callerName;

        /// <summary>
        /// This is the only field that Equals and GetHashCode use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]private readonly FunctionalList<System.Type> _contextTypes;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public LicensingContext() : this(FunctionalList.Empty<System.Type>(), string.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contextTypes">The list of types.</param>
        /// <param name="callerName">The name of the caller.</param>
        public LicensingContext([NotNull] FunctionalList<System.Type> contextTypes, [NotNull] string callerName)
        {
            if (contextTypes == null) throw new System.ArgumentNullException(nameof(contextTypes));
            if (callerName == null) throw new System.ArgumentNullException(nameof(callerName));

            _contextTypes = contextTypes;
            _callerName = callerName;
        }

        /// <summary>
        /// Gets the name of the caller that requested the license.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public string CallerName
        {
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return _callerName;
            }
        }

        /// <summary>
        /// Gets the list of context types, the first one having the highest priority.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public FunctionalList<System.Type> ContextTypes
        {
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<FunctionalList<System.Type>>();

                return _contextTypes;
            }
        }

        public static bool operator ==([CanBeNull] LicensingContext left, [CanBeNull] LicensingContext right)
        {
            // Goes through static object.Equals, so two null operands are equal and one null
            // operand is unequal. Otherwise the virtual Equals(object) below decides, and the
            // operator does not call itself again.
            return Equals(left, right);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires exactly the same runtime type, so an instance of a derived class never
            // equals a plain LicensingContext, even when both hold the same type list.
            if (obj.GetType() != GetType()) return false;
            return Equals((LicensingContext) obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected bool Equals([NotNull] LicensingContext other)
        {
            if (other == null) throw new System.ArgumentNullException(nameof(other));

            // Static object.Equals over the two lists returns true when they are the same
            // reference and otherwise lets the list's own Equals decide. The caller name is
            // ignored, so a context for caller A and one for caller B over the same list are
            // equal.
            return Equals(_contextTypes, other._contextTypes);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes only the type list, which keeps equal contexts on equal hash codes
                // because Equals also ignores the caller name.
                return _contextTypes.GetHashCode();
            }
        }

        /// <summary>
        /// Checks whether the given operand is not equal to this operand.
        /// </summary>
        /// <param name="left">Left hand side.</param>
        /// <param name="right">Right hand side.</param>
        public static bool operator !=([CanBeNull] LicensingContext left, [CanBeNull] LicensingContext right)
        {
            // Negates the same null-tolerant comparison that == uses.
            return !Equals(left, right);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Restates the constructor's null checks as object invariants for Code Contracts.
            System.Diagnostics.Contracts.Contract.Invariant(_callerName != null);
            System.Diagnostics.Contracts.Contract.Invariant(_contextTypes != null);
        }

        /// <summary>
        /// Declares no conditions; the per-instance checks live in ObjectInvariant.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
