using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Front-end of a leaf (typically, a source) in an <see cref="EasyAEClient"/>'s address space object model.
    /// </summary>
    /// <seealso cref="IAESource"/>
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [DesignableAttribute]
    [ToolboxItem(false)]
    [Serializable]
    public class AESourceFrontEnd : LeafFrontEnd, IAESource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AESourceFrontEnd"/> class.
        /// </summary>
        public AESourceFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESourceFrontEnd"/> class
        /// using the specified source name.
        /// </summary>
        /// <param name="name">A string that identifies the source (its last name component).</param>
        protected AESourceFrontEnd([NotNull] string name)
            : base(name)
        {
            // The base constructor has already run with this name by the time this check executes,
            // so a null name reaches the base class before it is rejected here.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Indicates whether two component's front-end objects are equal (op_Equality version).
        /// </summary>
        /// <param name="left">The first operand. May be <see langword="null"/>.</param>
        /// <param name="right">The second operand. May be <see langword="null"/>.</param>
        public static bool operator ==([CanBeNull] AESourceFrontEnd left, [CanBeNull] AESourceFrontEnd right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is, and otherwise calls the virtual Equals, so null operands never throw.
            return (Equals(left, right));
        }

        /// <summary>
        /// Indicates whether two component's front-end objects are not equal (op_Inequality version).
        /// </summary>
        /// <param name="left">The first operand. May be <see langword="null"/>.</param>
        /// <param name="right">The second operand. May be <see langword="null"/>.</param>
        public static bool operator !=([CanBeNull] AESourceFrontEnd left, [CanBeNull] AESourceFrontEnd right)
        {
            // This must stay the exact negation of the equality operator, so that the two
            // operators never disagree for the same pair of operands.
            return (!Equals(left, right));
        }

        /// <summary>
        /// Indicates whether node kind is event source or event area, or an event root.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the node is an event source, event area, or an event root.")]
        [DefaultValue(AENodeKind.Source)]
        public virtual AENodeKind NodeKind
        {
            // Derived front-ends override this getter to report their own kind; a source always
            // reports Source.
            get
            {
                // This matches the DefaultValue attribute above, so a designer treats a source's
                // kind as unchanged and does not serialize it.
                return AENodeKind.Source;
            }
        }

        #region Equality support

        /// <summary>
        /// Indicates whether this instance is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">Another front-end instance. May not be <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if this instance is equal to the value of the <paramref name="other"/> parameter,
        /// <see langword="false"/> otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AESourceFrontEnd other)
        {
            // The caller must pass a non-null instance; Equals2 guarantees this by rejecting null
            // before it calls this overload.
            ContractUtils.RequiresNotNull(other, "other");

            return base.Equals2(other);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to. May be <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="obj"/> and this instance are the same type and represent equivalent instances,
        /// <see langword="false"/> otherwise.
        /// </returns>
        protected override bool Equals2(object obj)
        {
#pragma warning disable 162 // Unreachable code detected.
            // The order of these checks matters: null is rejected before GetType is called on obj,
            // and same-reference comparisons succeed without reaching the typed overload.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so an instance of a derived front-end never equals
            // an instance of this class, which keeps the comparison symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the type check above has already proven that obj has
            // this instance's exact type.
            return Equals((AESourceFrontEnd) obj);
#pragma warning restore 162
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.
        /// </returns>
        protected override int GetHashCode2()
        {
            // This class adds no state of its own, so it keeps the base hash, and objects that
            // compare equal still hash alike.
            int hashCode = base.GetHashCode2();
            return hashCode;
        }
        #endregion
    }
}
