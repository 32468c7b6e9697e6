#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <strong>Deprecated.</strong> Root node (area) of the OPC-A&amp;E browser. Usage of this class is now preferred over the
    /// previous &quot;-FrontEnd&quot; class names, equivalent to <see cref="AEServerRoot"/>.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class AEServerRoot : AEServerArea
    {
        /// <summary>
        /// Flag that specifies whether the node is a root.
        /// </summary>
        public override bool IsRoot
        {
            // Always true for this type, regardless of name or children.
            get { return true; }
        }

        /// <summary>
        /// Name of the node.
        /// </summary>
        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Null and empty are both accepted; any other text raises ArgumentException before
                // the base name changes.
                if (!string.IsNullOrEmpty(value))
                    throw new ArgumentException("The name of an OPC Alarms&amp;Events root node must be an empty string.");
                // Reached only with null or empty, so a root keeps an empty name.
                base.Name = value;
            }
        }

        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(AENodeKind.Root)]
        [Description("Determines whether the node is an event source, event area, or an event root.")]
        public override AENodeKind NodeKind
        {
            // Overrides the Area kind of the base; DefaultValue is Root to match.
            get { return AENodeKind.Root; }
        }

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEServerRoot left, [CanBeNull] AEServerRoot right)
        {
            // Root-typed operator, so two roots compare by value rather than by reference.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEServerRoot left, [CanBeNull] AEServerRoot right)
        {
            return (!Equals(left, right));
        }

        #endregion

        #region Protected Methods and Operators

        /// <summary>
        /// Type-specific equality check.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEServerRoot other)
        {
            // Only called from Equals2 after null, identity and exact type checks.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Computes equality. Helper method.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type check; a root is never equal to an area even with the same
            // contents.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEServerRoot)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <remarks>
        /// All objects derived from BranchFrontEnd are mutable, so hashing doesn't make much sense anyway.
        /// </remarks>
        protected override int GetHashCode2()
        {
            // Adds nothing to the base hash; mutable nodes make a stored hash unreliable.
            int result = base.GetHashCode2();
            return result;
        }
        #endregion
    }
}
