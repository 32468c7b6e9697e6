using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// Base class for different types of filter operands.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAFilterOperand))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("92DE68FE-D1B6-4B4C-B237-9ECA22CE7298")]
    [DisplayName("OPC-UA Filter Operand")]
    [Description("Base class for different types of filter operands.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UALiteralOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [SerializableAttribute]
    [XmlSchemaProviderAttribute("", IsAny = true)]
    public class UAFilterOperand : Info, _UAFilterOperand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal UAFilterOperand() { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="filterOperand">The object to copy from.</param>
        internal UAFilterOperand([NotNull] UAFilterOperand filterOperand) { }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        protected UAFilterOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context) { Always.RequiresNotNull(info, "info"); }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull]UAFilterOperand left, [CanBeNull]UAFilterOperand right)
        {
            // The static object.Equals handles two nulls as equal and one null as unequal before
            // calling the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull]UAFilterOperand left, [CanBeNull]UAFilterOperand right)
        {
            // Mirrors the equality operator so that == and != never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        [DefaultValue(1)]
        [DisplayName("Total Elements")]
        [Description("The total number of content filter elements. -1 when it cannot be determined.")]
        public virtual int TotalElements
        {
            // A plain operand counts as one element; derived types may report more, or -1 when the
            // count cannot be determined.
            get { return 1; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type must match, so a base operand never equals an instance of a
            // derived operand type with the same base state.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast is safe because the type check above guarantees obj is an operand of this
            // exact type.
            return Equals((UAFilterOperand)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for
        /// use in hashing algorithms and data structures like a hash table.
        /// </summary> 
        public override int GetHashCode()
        {
            // A constant hash keeps equal objects hashing alike whatever state derived types
            // compare, at the cost of every operand landing in the same bucket.
            return 0;
        }

        #region _UAFilterOperand Members

        /// <summary>
        /// Clones the object - COM-compatible version.
        /// </summary>
        object _UAFilterOperand.Clone()
        {
            // COM clients receive the same deep copy as .NET callers.
            return Clone();
        }

        /// <summary>
        /// Clones the object - CLS-compliant version.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the operand contains a child given content filter element.
        /// </summary>
        internal virtual bool Contains([NotNull]UAContentFilterElement contentFilterElement)
        {
            // A plain operand holds no child elements, so the answer is always false here.
            return false;
        }

        /// <summary>
        /// Determines whether a provided object is equal to this instance.
        /// </summary>
        protected bool Equals([NotNull]UAFilterOperand other)
        {
            // Callers reach this only after the null and type checks in Equals(object).
            Always.RequiresNotNull(other, "other");
            return
                base.Equals(other);
        }

        [NotNull]
        private UAFilterOperand DeepClone()
        {
            // Builds a new base operand through the copy constructor, which copies no state of its
            // own.
            return new UAFilterOperand(this);
        }

        #endregion

        #region _UAFilterOperand Members

        /// <summary>
        /// Explicit implementation so COM clients can query the runtime type; it returns the same
        /// value as object.GetType.
        /// </summary>
        Type _UAFilterOperand.GetType()
        {
            return base.GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAFilterOperand.DisplayString
        {
            // Gives COM and debugger views the same text as ToString.
            get { return ToString(); }
        }

        #endregion
    }
}
