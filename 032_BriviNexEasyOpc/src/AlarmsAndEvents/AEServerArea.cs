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
    /// <strong>Deprecated.</strong> OPC Alarms &amp; Events node (area) which has both a browser and a back-end
    /// (this class is a &quot;front-end&quot;). Usage of this class is now preferred over the previous
    /// &quot;-FrontEnd&quot; class names, equivalent to <see cref="AEServerArea"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// OPC Alarms &amp; Events area node, consisting of a browser back-end.
    /// </para>
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ToolboxItem(false)]
    public class AEServerArea : AEAreaFrontEnd
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AEServerArea()
            : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the node.</param>
        public AEServerArea([NotNull] string name) : base(name)
        {
            // Name is validated after the base constructor, which has already checked it the same
            // way.
            ContractUtils.RequiresNotNull(name, "name");
        }

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEServerArea left, [CanBeNull] AEServerArea right)
        {
            // Uses the AEServerArea-typed overload, so comparisons between two areas do not fall
            // back to reference identity.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEServerArea left, [CanBeNull] AEServerArea right)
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
        protected bool Equals([NotNull] AEServerArea other)
        {
            // Only reached from Equals2 with a non-null argument of exactly this type.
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
            // Exact type comparison means an AEServerRoot never equals a plain AEServerArea.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEServerArea)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <remarks>
        /// All objects derived from BranchFrontEnd are mutable, so hashing doesn't make much sense anyway.
        /// </remarks>
        protected override int GetHashCode2()
        {
            // Adds nothing to the base hash; the nodes are mutable, so a hash taken while stored
            // in a dictionary can go stale.
            int result = base.GetHashCode2();
            return result;
        }
        #endregion
        /// <summary>
        /// InvariantObject method for the Code Contracts.
        /// Defines invariants for code analysis.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
