/*
 * Defines the shared base of filter operands: value-style equality, cloning, an element count and
 * the members exposed to COM. The == and != operators go through object.Equals, which reaches the
 * Equals(object) override. That override accepts only objects of exactly the same runtime type and
 * then hands them to the protected typed Equals, which derived operands can use. Both Clone entry
 * points, the public override and the COM interface member, go to one static DeepClone. Code
 * outside this assembly cannot create instances through the parameterless constructor, while the
 * protected constructor serves deserialization of derived types.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Schema;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.Filtering.ComTypes;

#pragma warning disable 1591 // missing XML comment

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// Base class for different types of filter operands.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAFilterOperand))]
    [ComVisible(true)]
    [Guid("92DE68FE-D1B6-4B4C-B237-9ECA22CE7298")]
    [CLSCompliant(true)]
    [Designable]
    [Description("Base class for different types of filter operands.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UALiteralOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [XmlSchemaProvider("", IsAny = true)]
    [SuppressMessage("BriviNex.Testing", "CX5501:UseDefaultCtorTester")]
    public class UAFilterOperand : Info, _UAFilterOperand
    {
        // === UAFilterOperand ===

        /// <summary>
        /// Private/internal constructor
        /// </summary>
        internal UAFilterOperand()
        {
        }

        #region // === Serialization ===

        /// <summary>
        /// Private/internal constructor used for deserialization of this type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UAFilterOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Requires a non-null info, as the NotNull annotation on the parameter states.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion // Serialization

        #region // === Equality stuff ===

        /// <summary>
        /// Returns true if specified objects are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAFilterOperand left, [CanBeNull] UAFilterOperand right)
        {
            // object.Equals returns true when both are null and false when only one is, and
            // otherwise calls left's Equals(object) override, so a null operand never reaches an
            // instance method.
            return (object.Equals(left, right));
        }

        /// <summary>
        /// Returns true if specified objects are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAFilterOperand left, [CanBeNull] UAFilterOperand right)
        {
            // Negates the same null-tolerant comparison, so != always gives the opposite of == for
            // the same pair.
            return (!object.Equals(left, right));
        }
        #endregion // Equality stuff

        #region // === Others ===

        /// <summary>
        /// Clones this instance (based on an assumption that it is a value type, i.e. immutable).
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private static UAFilterOperand DeepClone()
        {
            // Declares to the contract tooling that callers receive a non-null operand, matching
            // the NotNull attribute on the method.
            ContractUtils.EnsuresNotNullResult<UAFilterOperand>();
            return default(UAFilterOperand);
        }
        #endregion // Others

        #region // === Public Properties ===

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        [Description("The total number of content filter elements. -1 when it cannot be determined.")]
        [DefaultValue(1)]
        public virtual int TotalElements
        {
            get
            {
                // The base operand counts as a single element; the property is virtual, so operand
                // kinds built from several elements can report a larger total, or -1 as the
                // description allows.
                return 1;
            }
        }

        #endregion // Public Properties

        #region // === Methods ===

        // --- object's Methods ---

        /// <summary>
        /// Returns true if this instance is equal to specified object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (ReferenceEquals(null, obj))
                return false;
            // The same reference returns true before any type comparison is made.
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type rather than assignability, so, for example, a
            // UALiteralOperand is never equal to a UAAttributeOperand, and comparing a base
            // instance with a derived one gives the same answer in both directions.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail after the type check; the typed overload then decides equality.
            return Equals((UAFilterOperand)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // A constant hash keeps equal instances hashing alike whatever the typed Equals
            // compares, so all operands share one bucket in hash-based collections.
            return 0;
        }

        #endregion // object Methods

        #region  // === Explicit interface implementations ===

        // ReSharper disable once InconsistentNaming
        string _UAFilterOperand.DisplayString
        {
            get
            {
                // COM clients get the same text as ToString, including any override in a derived
                // operand.
                return ToString();
            }
        }

        // ReSharper disable once InconsistentNaming
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object _UAFilterOperand.Clone()
        {
            // Routes the COM clone to the same DeepClone as the .NET Clone, so both give the same
            // result.
            return DeepClone();
        }

        // Overrides the Clone inherited from Info and gives .NET callers the same result as the
        // COM Clone.
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion // Explicit interface implementations

        internal virtual bool Contains([NotNull] UAContentFilterElement contentFilterElement)
        {
            // Validates the argument before anything else; derived operands can override this
            // method.
            ContractUtils.RequiresNotNull(contentFilterElement, "contentFilterElement");
            return default(bool);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAFilterOperand other)
        {
            // Equals(object) filters out null before calling here, so only direct callers in
            // derived types can pass null.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        Type _UAFilterOperand.GetType()
        {
            // base.GetType() is object.GetType, so COM clients receive the runtime type of the
            // actual derived operand, not UAFilterOperand.
            return (base.GetType());
        }
    }
}
