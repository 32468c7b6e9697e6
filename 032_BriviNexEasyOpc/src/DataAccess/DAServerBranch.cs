/*
 * Defines the server branch node, a DABranchFrontEnd with a public named constructor. It carries
 * DAServerBranchConverter as its TypeConverter, used by designers and string conversion. It
 * inherits NodeKind from its base and declares no fields. The == and != operators go through
 * object.Equals. Equals2 rejects null, accepts the same reference, and requires an identical
 * runtime type before calling the typed Equals. Hash codes come unchanged from the base.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    [Serializable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(DAServerBranchConverter))]
    public class DAServerBranch : DABranchFrontEnd
    {
        //
        // Constructors
        //
        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        public DAServerBranch()
            : this("")
        {
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="name"></param>
        public DAServerBranch([NotNull] String name)
            : base(name)
        {
            // Public here, unlike the protected base constructor, so callers can create named
            // server branches directly; the base has already run with the same name.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Delegates to the static object.Equals, so two nulls compare equal and a single null
        /// compares unequal.
        /// </summary>
        public static bool operator ==([CanBeNull] DAServerBranch left, [CanBeNull] DAServerBranch right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAServerBranch left, [CanBeNull] DAServerBranch right)
        {
            return !Equals(left, right);
        }

        #region Public methods

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAServerBranch other)
        {
            // When reached from Equals2, other is non-null and of exactly this runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type match means a DAServerBranch is never equal to a plain
            // DABranchFrontEnd, whichever side the comparison starts from.
            if (obj.GetType() != GetType()) return false;
            return Equals((DAServerBranch) obj);
        }

        protected override int GetHashCode2()
        {
            // Adds nothing to the base hash, since this type declares no fields.
            return base.GetHashCode2();
        }

        #endregion

        #region Code contracts

        /// <summary>
        /// Empty invariant method: no conditions beyond those of the base branch.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
