#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;

using JetBrains.Annotations;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <strong>Deprecated.</strong> OPC Alarms &amp; Events area, usage of which is now preferred over the previous
    /// &quot;-FrontEnd&quot; class names, equivalent to <see cref="AEArea"/>.
    /// </summary>
    [ToolboxItem(false)]
    [Designable]
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class AEAreaFrontEnd : BranchFrontEnd, IAEArea
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AEAreaFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the node.</param>
        protected AEAreaFrontEnd([NotNull] string name)
            : base(name)
        {
            // The check runs after the base constructor has already received the name; the
            // parameterless constructor passes an empty string, which is allowed.
            ContractUtils.RequiresNotNull(name, "name");
        }


        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEAreaFrontEnd left, [CanBeNull] AEAreaFrontEnd right)
        {
            // Static Equals routes through the virtual equality, so two nulls are equal and null
            // against an instance is not.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEAreaFrontEnd left, [CanBeNull] AEAreaFrontEnd right)
        {
            return (!Equals(left, right));
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(AENodeKind.Area)]
        [Description("Determines whether the node is an event source, event area, or an event root.")]
        public virtual AENodeKind NodeKind
        {
            // Derived root nodes override this to report Root; the DefaultValue attribute must
            // match the value returned here.
            get { return AENodeKind.Area; }
        }

        #endregion


        #region Protected Methods and Operators

        /// <summary>
        /// Type-specific equality check.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEAreaFrontEnd other)
        {
            // Callers reach this only after Equals2 has ruled out null, the same reference and a
            // differing runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Computes equality. Helper method.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            // The order matters: null first, then identity, then exact type, so the cast below
            // cannot fail.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type is compared, so an area never equals a root or derived area with
            // the same contents.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEAreaFrontEnd)obj);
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
