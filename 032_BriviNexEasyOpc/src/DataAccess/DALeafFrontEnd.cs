/*
 * Defines the Data Access leaf node front end. It is a LeafFrontEnd that also implements IDALeaf,
 * and its NodeKind reports Leaf unless a subclass overrides it. Equality goes through the base
 * Equals2 and GetHashCode2 hooks: Equals2 filters null, identity and different runtime types
 * before calling the typed Equals. The == and != operators delegate to the static object.Equals.
 * The parameterless constructor chains to the named one with an empty name.
 */
#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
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
    public class DALeafFrontEnd : LeafFrontEnd, IDALeaf
    {
        //
        // Constructors
        //
        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        public DALeafFrontEnd()
            : this("")
        {
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="name"></param>
        protected DALeafFrontEnd([NotNull] String name)
            : base(name)
        {
            // Runs after base(name) has already received the same name, because the constructor
            // initializer executes before the body.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// The static object.Equals treats two nulls as equal and a single null as unequal without
        /// calling an instance method.
        /// </summary>
        public static bool operator ==([CanBeNull] DALeafFrontEnd left, [CanBeNull] DALeafFrontEnd right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DALeafFrontEnd left, [CanBeNull] DALeafFrontEnd right)
        {
            return !Equals(left, right);
        }

        #region Public properties

        [Category("Classification")]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DefaultValue(DANodeKind.Leaf)]
        public virtual DANodeKind NodeKind
        {
            // Fixed to Leaf, matching the DefaultValue attribute, so the designer treats it as the
            // default and does not serialize it.
            get { return DANodeKind.Leaf; }
        }

        #endregion

        #region Public methods

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DALeafFrontEnd other)
        {
            // When called from Equals2, other is non-null and has exactly this object's runtime
            // type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        protected override bool Equals2(object obj)
        {
            // The null check must come before obj.GetType(). An exact type match, rather than
            // 'is', keeps a leaf from being equal to an instance of a derived leaf type, so
            // equality stays symmetric.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DALeafFrontEnd) obj);
        }

        protected override int GetHashCode2()
        {
            // Passes the base hash through unchanged; this type adds no fields of its own to it.
            return base.GetHashCode2();
        }

        #endregion
    }
}
