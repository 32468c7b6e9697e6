#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <strong>Deprecated.</strong> Node (source) of the OPC-A&amp;E browser, usage of which is now preferred over the previous
    /// &quot;-FrontEnd&quot; class names, equivalent to <see cref="AEServerSource"/>.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ToolboxItem(false)]
    public class AEServerSource : AESourceFrontEnd
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEServerSource()
            : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEServerSource([NotNull] string name) : base(name)
        {
            // The empty name from the parameterless constructor passes this check; only null is
            // rejected.
            ContractUtils.RequiresNotNull(name, "name");
        }

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEServerSource left, [CanBeNull] AEServerSource right)
        {
            // Source-typed operator so two sources compare by value rather than by reference.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEServerSource left, [CanBeNull] AEServerSource right)
        {
            return (!Equals(left, right));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Back-end object associated with this node.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public IAESourceBackEnd LeafBackEnd
        {
            // The cast throws InvalidCastException if the base holds a back-end that is not an
            // IAESourceBackEnd; null passes through.
            get { return (IAESourceBackEnd)base.LeafBackEnd; }
            // Only IAESourceBackEnd values can be set here, so values set through this property
            // always pass the cast in the getter.
            set { base.LeafBackEnd = value; }
        }

        #endregion

        #region Protected Methods and Operators

        /// <summary>
        /// Type-specific equality check.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEServerSource other)
        {
            // Reached from Equals2 only after null, identity and exact type checks.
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
            // Exact type match: a derived source never compares equal to an AEServerSource.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEServerSource)obj);
        }
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        protected override int GetHashCode2()
        {
            // Adds nothing to the base hash; equal nodes therefore share the base's hash.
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
