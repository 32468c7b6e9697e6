using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.LiveBinding.Internal;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.EasyOpc.LiveBinding;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    #region Class DABinding

    /// <summary>
    /// OPC-DA live binding base class.
    /// </summary>
    /// <remarks>
    /// Contains common descriptions for all DA bindings.
    /// </remarks>
    [Obsolete("OBSOLETE: This class is only made available to assist in migrating older code.")]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    public class DABinding : CommonBinding
    {
        #region Constant string values

        /// <summary>
        /// Default value for properties and fields of a string type.
        /// </summary>
        public const string DefaultAsString = "";

        #endregion

        // The constructors that the item and property bindings call.
        protected DABinding()
        {
        }

        protected DABinding([NotNull] DABinding binding)
            : base(binding)
        {
        }

        protected DABinding([NotNull] IContainer container)
            : base(container)
        {
        }

        protected DABinding([NotNull] ServerDescriptor serverDescriptor)
            : base(serverDescriptor)
        {
        }

        #region Operator overloading

        /// <summary>
        /// Determines whether two specified objects have the same value.
        /// </summary>
        /// <param name="left">The left <see cref="DABinding" />.</param>
        /// <param name="right">The right <see cref="DABinding" />.</param>
        /// <returns>
        /// True if two instances of <see cref="DABinding" /> have the same values of members, otherwise false.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] DABinding left,
            [CanBeNull] DABinding right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DABinding" /> objects have different values.
        /// </summary>
        /// <param name="left">The left <see cref="DABinding" />.</param>
        /// <param name="right">The right <see cref="DABinding" />.</param>
        /// <returns>
        /// True if two instances of <see cref="DABinding" /> have different values of members, otherwise false.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] DABinding left,
            [CanBeNull] DABinding right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.
        /// </summary>
        [Description("The binding group. Determines behavior common for all bindings in the group. A default binding group is used if none specified.")]
        [Category("Binding")]
        [DefaultValue(null)]
        [CanBeNull]
        [PropertyBehavior(true)]
        public new DABindingGroup BindingGroup
        {
            // The getter throws InvalidCastException if a group of another type was assigned
            // through the base property.
            get { return (DABindingGroup)base.BindingGroup; }
            set { base.BindingGroup = value; }
        }

        /// <summary>
        /// Gets the current mapper.
        /// </summary>
        /// <remarks>
        /// In most cases, if the <see cref="P:BriviNex.BaseLib.LiveBinding.BinderBase.IsAttached" /> property is <c>false</c>, the <see cref="CurrentMapper" /> property returns <c>null</c>.
        /// It may not be the case when the mapper is shared with other binders (bindings or merges).
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new DAClientMapper CurrentMapper
        {
            // Cast from the base mapper; a mapper of another type throws InvalidCastException, and
            // null passes through.
            get { return (DAClientMapper)base.CurrentMapper; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DABinding other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            // Equality here adds no state of its own; derived types extend it with their own
            // members.
            return base.Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to the current
        /// <see cref="T:System.Object" />; otherwise, <c>false</c>.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type must match, so derived bindings never equal a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((DABinding)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        protected override int GetHashCode2()
        {
            // No extra state is hashed, which keeps the hash consistent with the equality above.
            return base.GetHashCode2();
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// For CodeContracts - defines contract invariants for this class.
        /// </summary>
        [ContractInvariantMethod]
        protected override void ContractInvariantMethod()
        {
            base.ContractInvariantMethod();
        }

        #endregion
    }
    #endregion
}
