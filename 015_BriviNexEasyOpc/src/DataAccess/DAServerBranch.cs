using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// A <see cref="DAServerBranch"/> represents a server in a <see cref="DAComponent">DAComponent</see>'s
    /// <see cref="DAComponent.Nodes">Nodes collection</see>.
    /// It is the top-most object in the collection hierarchy.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(DAServerBranchConverter))]
    [Serializable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    public class DAServerBranch : DABranchFrontEnd
    {
        #region Equality

        /// <summary>
        /// Returns a value indicating whether two objects are equal in value.
        /// </summary>
        /// <param name="left">
        /// A reference to the first object to compare. This object can be a null reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// A reference to the second object to compare. This object can be a null reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects refer to the same instance or are both null references (<b>Nothing</b>
        /// in Visual Basic) or if their actual <b>Equals</b> methods
        /// return <b>true</b> when passed (left, right) or (right, left), respectively; 
        /// otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAServerBranch left, [CanBeNull] DAServerBranch right)
        {
            var result = Equals(left, right);
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether two objects are not equal in value.
        /// </summary>
        /// <param name="left">
        /// A reference to the first object to compare. This object can be a null reference (<b>Nothing</b>
        /// in Visual Basic).
        /// </param>
        /// <param name="right">
        /// A reference to the second object to compare. This object can be a null reference (<b>Nothing</b>
        /// in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects can not be considered equal.
        /// </returns>
        public static bool operator !=([CanBeNull] DAServerBranch left, [CanBeNull] DAServerBranch right)
        {
            var result = !Equals(left, right);
            return result;
        }

        /// <summary>
        /// The comparison is delegated entirely to the base branch. This type adds no state of its
        /// own to compare.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        #pragma warning disable 3005
        protected bool Equals([NotNull] DAServerBranch other)
        #pragma warning restore 3005
        {
            Contract.Requires<ArgumentNullException>(other != null);
            // BASE EQUALS

            // NOT MEMBER SPECIFIC

            var result = base.Equals(other);

            return result;
        }

        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so subclasses never compare equal to this type,
            // which keeps equality symmetric. The cast below therefore cannot fail.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            var result = Equals((DAServerBranch) obj);
            return result;
        }

        /// <summary>
        /// The hash code is taken from the base branch unchanged. It uses the same state as Equals,
        /// so equal branches always hash alike.
        /// </summary>
        protected override int GetHashCode2()
        {
            var result = base.GetHashCode2();
            return result;
        }

        #endregion Equality
        #region Protected Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool _invariantSuspended;

        #endregion

        // extends base
        #region Object Invariant

        [ContractInvariantMethod]
        protected override void __n0b645b34a53a190514324bd4()
        {
            // The base invariant runs first and independently, since the base class keeps its own
            // separate suspension flag. The suspension guard that follows adds no checks for this
            // type.
            base.__n0b645b34a53a190514324bd4();
            if (!this._invariantSuspended)
            {
                this._invariantSuspended = true;
                try
                {
                }
                finally
                {
                    this._invariantSuspended = false;
                }
            }
        }

        #endregion
    }
}
