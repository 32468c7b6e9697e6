/*
 * Defines the Data Access branch node front end. It is a BranchFrontEnd that also implements
 * IDABranch, and its NodeKind reports Branch unless a subclass overrides it. Equality uses the
 * base type's Equals2 and GetHashCode2 hooks. Equals2 filters out null, same-reference and
 * different-runtime-type cases, then hands the rest to the typed Equals overload. The == and !=
 * operators delegate to the static object.Equals. The parameterless constructor chains to the
 * named one with an empty name, so both paths run the base name setup and the null check.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.ObjectSpace;

    [Serializable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Designable]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.IDANodeEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(UITypeEditor))]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DABranchFrontEnd : BranchFrontEnd, IDABranch
    {
        //
        // Constructors
        //
        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        public DABranchFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="name"></param>
        protected DABranchFrontEnd([NotNull] String name)
            : base(name)
        {
            // A constructor initializer always runs before the body, so base(name) has already run
            // with this name when the contract helper rejects a null here.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// The static object.Equals returns true for two null operands and false when only one is
        /// null, so neither case calls an instance method.
        /// </summary>
        public static bool operator ==([CanBeNull] DABranchFrontEnd left, [CanBeNull] DABranchFrontEnd right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DABranchFrontEnd left, [CanBeNull] DABranchFrontEnd right)
        {
            return !Equals(left, right);
        }

        #region Public properties

        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DefaultValue(DANodeKind.Branch)]
        public virtual DANodeKind NodeKind
        {
            // Fixed to Branch. The DefaultValue attribute above names the same value, so a
            // property grid shows it as the default and the designer does not serialize it.
            get { return DANodeKind.Branch; }
        }

        #endregion

        #region Public methods

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DABranchFrontEnd other)
        {
            // When reached from Equals2, the null, identity and exact-type checks have already
            // passed, so other is a non-null object of the same runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        protected override bool Equals2(object obj)
        {
            // The null test must come before obj.GetType(). The identity shortcut returns true
            // before any comparison. Comparing runtime types, rather than using 'is', keeps a
            // DABranchFrontEnd from being equal to a derived DAServerBranch, so the relation stays
            // symmetric.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DABranchFrontEnd) obj);
        }

        protected override int GetHashCode2()
        {
            // Passes the base hash through unchanged; this type contributes no fields of its own
            // to it.
            return base.GetHashCode2();
        }

        /// <summary>
        /// Empty invariant method: this type adds no conditions beyond those of its base.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
