/*
 * Holds the name, numeric type, size and kind of one licensing data field, as a sealed, cloneable
 * object. The public constructor checks that the name is non-empty and the kind is non-null, and
 * the invariant method states the same two rules. The internal copy constructor feeds the source's
 * four values back through that constructor, which is how Clone and DeepClone make a copy.
 * SetSizeWithBug replaces the size with a fixed library constant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Policy;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Represents a data field definition.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public sealed class DataFieldDefinition : ICloneable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataFieldDefinition([NotNull] string name, uint type, uint size, [NotNull] string kind)
        {
            // A non-empty name is needed because DataFieldDefinitionCollection uses Name as the
            // lookup key; Kind may be empty, just not null.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(name),
                "Name must be neither null nor empty.");
            ContractUtils.RequiresNotNull(kind, "kind");
            // Type and size are stored as given: zero is accepted for both here, but a zero Type
            // later blocks SetSizeWithBug.
            Name = name;
            Type = type;
            Size = size;
            Kind = kind;
        }

        /// <summary>
        /// Constructs a deep copy of a <see cref="DataFieldDefinition"/> object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal DataFieldDefinition([NotNull] DataFieldDefinition dataFieldDefinition)
            : this(dataFieldDefinition.Name, dataFieldDefinition.Type, dataFieldDefinition.Size, dataFieldDefinition.Kind)
        {
            // A copy shares nothing that can change with its source, because the members are two
            // uint values and two immutable strings.
            ContractUtils.RequiresNotNull(dataFieldDefinition, "DataFieldDefinition");
            Contract.Requires(!String.IsNullOrEmpty(dataFieldDefinition.Name));
        }

        /// <summary>
        /// Name of the data field.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Name
        {
            [JetBrains.Annotations.Pure]
            [System.Diagnostics.Contracts.Pure]
            get { return this.BackingName; }
            // The setter stores any value without a check; the non-empty rule for Name comes from
            // the constructor and from the invariant method.
            set { this.BackingName = value; }
        }
        private string BackingName;

        /// <summary>
        /// Licensing field type, defining its data type.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public uint Type
        {
            [JetBrains.Annotations.Pure]
            [System.Diagnostics.Contracts.Pure]
            get { return this.BackingType; }
            set { this.BackingType = value; }
        }
        private uint BackingType;

        /// <summary>
        /// Size and type of the field value.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public uint Size
        {
            [JetBrains.Annotations.Pure]
            [System.Diagnostics.Contracts.Pure]
            get { return this.BackingSize; }
            set { this.BackingSize = value; }
        }
        private uint BackingSize;

        /// <summary>
        /// Kind (name) of the field, from general point of view.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public string Kind
        {
            [JetBrains.Annotations.Pure]
            [System.Diagnostics.Contracts.Pure]
            get { return this.BackingKind; }
            set { this.BackingKind = value; }
        }
        private string BackingKind;

        /// <summary>
        /// Clears stupid server bug when value size=4294967295, which exactly equals to <see cref="IWinEvent.NullNumber"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void SetSizeWithBug(uint sizeWithBug)
        {
            // The argument's value is only checked for zero and is then ignored: whatever non-zero
            // size is passed, the stored size becomes LicensingConstants.ObjectSizeNegative.
            Contract.Requires<ArgumentException>(sizeWithBug != 0,
                "sizeWithBug must be non-zero.");
            // The type must already be set (non-zero) before the size can be overwritten this way.
            Contract.Requires<InvalidOperationException>(Type != 0);
            this.BackingSize = LicensingConstants.ObjectSizeNegative;
        }

        #region ICloneable

        /// <summary>
        /// Returns a deep copy of the <see cref="DataFieldDefinition"/> object.
        /// </summary>
        /// <returns>Deep copy.</returns>
        public object Clone()
        {
            // Clone passes the work to DeepClone, so ICloneable callers and internal callers get
            // the same copy; the result is typed as object only because ICloneable requires it.
            return DeepClone();
        }

        /// <summary>
        /// Returns a deep copy of the <see cref="DataFieldDefinition"/> object.
        /// </summary>
        /// <returns>Deep copy.</returns>
        [NotNull]
        internal DataFieldDefinition DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DataFieldDefinition>();

            return new DataFieldDefinition(this);
        }

        #endregion // ICloneable

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The same two rules the constructor checks, asserted again after public members run,
            // so a setter call that stores a null or empty Name or a null Kind breaks the
            // invariant.
            Contract.Invariant(!String.IsNullOrEmpty(Name));
            Contract.Invariant(Kind != null);
        }
    }
}
