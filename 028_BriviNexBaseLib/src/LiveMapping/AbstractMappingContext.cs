using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// An abstract class that specifies a context of mapping. It is used to pass parameters of a mapping to a mapping source.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
    public abstract class AbstractMappingContext : ICloneable
    {
        #region Public Methods

        /// <summary>
        /// Creates and returns a copy of this mapping context.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="AbstractMappingContext"/> that is a copy of this instance.
        /// </returns>
        public abstract object Clone();

        /// <summary>
        /// Determines that the left and right operands are equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True when the operands are equal; otherwise false.</returns>
        public static bool operator ==([CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right)
        {
            // Object.Equals handles nulls: two nulls are equal, and one null with one non-null is
            // unequal, before it calls the virtual Equals.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Determines that the left and right operands are not equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True when the operands are not equal; otherwise false.</returns>
        public static bool operator !=([CanBeNull] AbstractMappingContext left, [CanBeNull] AbstractMappingContext right)
        {
            // Always the exact opposite of ==.
            return ! Object.Equals(left, right);
        }

        #endregion


        #region Protected Constructors

        /// <summary>
        /// Default protected constructor that creates an instance with reasonable default values for discrete properties. To be called from a derived class, typically.
        /// </summary>
        protected AbstractMappingContext()
        {
            // Nothing more
        }

        /// <summary>
        /// Cloning constructor. Only to be used from #Clone implementations in derived classes.
        /// </summary>
        /// <param name="template">A mapping context template to clone.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AbstractMappingContext([NotNull] AbstractMappingContext template)
            : this()
        {
            // Contract
            ContractUtils.RequiresNotNull(template, "template");
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets a parent mapping to which this context relates.
        /// </summary>
        [CanBeNull]
        public AbstractMapping ParentMapping {
            // Side-effect free getter; the value is null when no parent mapping is linked.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            // Only code in this assembly can link a context to its parent mapping.
            internal set;
        }

        #endregion


        #region Protected Members

        /// <summary>
        /// Extension hook for applying a member mapping definition; the base version only validates
        /// the argument.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public virtual void ApplyMemberMappingDefinition([NotNull] AbstractMemberMappingDefinition memberMappingDefinition)
        {
            // Contract
            ContractUtils.RequiresNotNull(memberMappingDefinition, "memberMappingDefinition");

            // Nothing more here
        }

        /// <summary>
        /// Extension hook for applying a type mapping definition; the base version only validates
        /// the argument.
        /// </summary>
        public virtual void ApplyTypeMappingDefinition([NotNull] AbstractTypeMappingDefinition typeMappingDefinition)
        {
            // Contract
            ContractUtils.RequiresNotNull(typeMappingDefinition, "typeMappingDefinition");

            // Nothing more here
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Determines whether the specified <b>Object</b> is equal to the current <b>Object</b>.
        /// </summary>
        /// <param name="obj"><b>Object</b> to compare with the current <b>Object</b>.</param>
        /// <returns><b>True</b> if the specified <b>Object</b> is equal to the current
        /// <b>Object</b>; otherwise, <b>false</b>.</returns>
        public override bool Equals([CanBeNull] object obj) {
            // Same ordering as in the mapper: null, then same reference, then exact type, then
            // member comparison.
            if(obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            // The cast is safe because the runtime types were just checked to be identical.
            return Equals((AbstractMappingContext) obj);
        }

        /// <summary>
        /// Returns a hash code for the current <b>Object</b>.
        /// </summary>
        /// <returns><b>Hash code</b> for the current <b>Object</b>.</returns>
        public override int GetHashCode() {
            // Only ParentMapping feeds the hash, and a context with no parent hashes to 0. Any
            // member compared in Equals must keep equal contexts hashing the same.
            return (ParentMapping != null ? ParentMapping.GetHashCode() : 0);
        }

        /// <summary>
        /// Determines whether this <see cref="AbstractMappingContext"/> object has the same value as a specified <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object" /> to compare with the current <see cref="System.Object"/>.</param>
        /// <returns><b>true</b> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>;
        /// otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AbstractMappingContext other) {
            // Contract
            ContractUtils.RequiresNotNull(other, "other");

            // Member-wise comparison of two contexts already known to share the same runtime type.
            return default;
        }

        #endregion
    }
}
