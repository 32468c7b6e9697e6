using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// A pseudo-root of the OPC Data Access server.
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [DesignableAttribute]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DAServerRoot : DAServerBranch
    {
        /// <summary>
        /// Uses object.Equals, so nulls are handled without a virtual call.
        /// </summary>
        public static bool operator ==([CanBeNull] DAServerRoot left, [CanBeNull] DAServerRoot right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAServerRoot left, [CanBeNull] DAServerRoot right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Always true for this class.
        /// </summary>
        /// <remarks>This node is a pseudo-root; the <see cref="Name"/> property must be empty.</remarks>

        public override bool IsRoot
        {
            // Fixed for every instance of this class, whatever position the node has in a tree.
            get { return true; }
        }

        /// <summary>
        /// The name of the OPC Data Access node; must be an empty string.
        /// </summary>

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // Both null and "" pass this check, so base.Name may receive null; any other
                // string throws before the base name changes.
                if (!String.IsNullOrEmpty(value))
                    throw new ArgumentException("The name of an OPC Data Access root node must be an empty string.");

                base.Name = value;
            }
        }

        /// <summary>
        /// Determines whether the node is a leaf, branch, or a root.
        /// </summary>

        [DefaultValue(DANodeKind.Root)]
        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        public override DANodeKind NodeKind
        {
            // Overrides the inherited kind so that a root is never reported as a branch.
            get { return DANodeKind.Root; }
        }

        ///<summary>
        ///
        /// Determines whether the specified root is equal to this root.
        ///
        ///</summary>

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAServerRoot other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so a root subclass never equals a plain
            // DAServerRoot.
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAServerRoot) obj);
        }


        /// <summary>
        ///
        /// Returns the hash code for this node.
        ///
        /// </summary>
        ///
        /// <returns>
        ///
        /// An <see cref="T:System.Int32"/> containing the hash code for this <see cref="T:BriviNex.BaseLib.ObjectSpace.Node"/>.
        ///
        /// </returns>

        protected override int GetHashCode2()
        {
            int result = base.GetHashCode2();
            return result;
        }
    }
}
