using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using PublicBaseLibAPI = BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// The builder for content filter element.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Description("The builder for content filter element.")]
    [DisplayName("OPC-UA Content Filter Element Builder")]
    [Designable(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementBuilderInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAContentFilterElementBuilder : PublicBaseLibAPI::Object2, IEnumerable<UAFilterOperand>
    {
        /// <summary>The default value of the filterOperator property.</summary>
        public const UAFilterOperator DefaultFilterOperator = UAFilterOperator.None;

        /// <summary>
        /// Never null; the constructor and the FilterOperands setter both reject null collections
        /// and null items before assigning.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private UAFilterOperandCollection _filterOperands;

        /// <summary>
        /// Constructs an object with default values.
        /// </summary>
        public UAContentFilterElementBuilder()
            : this(DefaultFilterOperator)
        { }

        /// <summary>
        /// Constructs a copy of an object.
        /// </summary>
        public UAContentFilterElementBuilder([NotNull] UAContentFilterElement contentFilterElement)
            : this(Always.PassThroughNonNull(contentFilterElement, nameof(contentFilterElement)).FilterOperator, Always.PassThroughNonNull(contentFilterElement, nameof(contentFilterElement)).FilterOperands)
        { }

        /// <summary>
        /// Constructs an object with specified values.
        /// </summary>
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator)
            : this(filterOperator, DefaultFilterOperands)
        { }

        /// <summary>
        /// Constructs an object with specified values.
        /// </summary>
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator, [NotNull] IEnumerable<UAFilterOperand> filterOperands)
            : this(filterOperator, new UAFilterOperandCollection(Always.PassThroughNonNull(filterOperands, nameof(filterOperands)).ToList()))
        { }

        /// <summary>
        /// Constructs an object with specified values.
        /// </summary>
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator, [ItemNotNull] [NotNull] UAFilterOperandCollection filterOperands)
        {
            // Rejects both a null collection and any null item in it; the collection passed here
            // is kept as is, not copied, so later changes by the caller show through.
            Always.RequiresAllNotNull(filterOperands, nameof(filterOperands));

            FilterOperator = filterOperator;
            // This is the only constructor that assigns, so every other overload funnels through
            // this null check.
            _filterOperands = filterOperands;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public static UAFilterOperandCollection DefaultFilterOperands
        {
            // Returns a new empty collection on every read, so builders made with defaults never
            // share one operand list.
            get
            {
                return new UAFilterOperandCollection();
            }
        }

        /// <summary>
        /// Defines an implicit conversion of <see cref="BriviNex.EasyOpc.UA.Filtering.UAContentFilterElementBuilder"/> to <see cref="BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement"/>.
        /// </summary>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator UAContentFilterElement([CanBeNull] UAContentFilterElementBuilder contentFilterElementBuilder)
        {
            // A null builder converts to null instead of throwing, matching
            // ToUAContentFilterElement.
            return ToUAContentFilterElement(contentFilterElementBuilder);
        }

        /// <summary>
        /// Returns a <see cref="BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement"/> corresponding to this builder.
        /// Returns null when the builder is null.
        /// </summary>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static UAContentFilterElement ToUAContentFilterElement([CanBeNull] UAContentFilterElementBuilder contentFilterElementBuilder)
        {
            if (contentFilterElementBuilder is null)
                return null;

            // The element gets the builder's current operator and operand collection; operands
            // added to the builder afterwards are not part of this call's arguments.
            return new UAContentFilterElement(contentFilterElementBuilder.FilterOperator, contentFilterElementBuilder.FilterOperands);
        }

        /// <summary>
        /// The filter operands.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAFilterOperandCollection FilterOperands
        {
            get
            {
                return _filterOperands;
            }
            set
            {
                // A null value, or one holding a null item, is rejected with
                // ArgumentNullException, as declared by the InvalidValue attribute.
                Always.RequiresAllNotNull(value, nameof(value));

                _filterOperands = value;
            }
        }

        /// <summary>
        /// The default value of this property is <seealso cref="BriviNex.EasyOpc.UA.Filtering.UAContentFilterElementBuilder.DefaultFilterOperator"/>.
        /// </summary>
        [PropertyBehavior(true)]
        public UAFilterOperator FilterOperator { get; set; }

        /// <summary>
        /// Adds an element of type <see cref="BriviNex.EasyOpc.UA.Filtering.UAFilterOperand"/> to the internal collection.
        /// </summary>
        public void Add([NotNull] UAFilterOperand filterOperand)
        {
            // Checked here because adding goes straight to the collection, bypassing the setter's
            // item check.
            Always.RequiresNotNull(filterOperand, nameof(filterOperand));

            FilterOperands.Add(filterOperand);
        }

        /// <summary>
        /// Removes all instances of an element of type <see cref="BriviNex.EasyOpc.UA.Filtering.UAFilterOperand"/>
        /// from the internal collection.
        /// </summary>
        /// <returns>True if an element (or elements) was removed.</returns>
        public bool Remove([NotNull] UAFilterOperand filterOperand)
        {
            // The summary speaks of removing all instances, but the result is whatever the
            // collection's Remove returns.
            Always.RequiresNotNull(filterOperand, nameof(filterOperand));

            return FilterOperands.Remove(filterOperand);
        }

        /// <summary>
        /// Converts the value of this object to its equivalent string representation (Human friendly).
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        public override string ToString()
        {
            // Example: an And operator with three operands prints as "And/3"; the invariant
            // culture keeps the count free of culture-specific formatting.
            return string.Format(CultureInfo.InvariantCulture, "{0}/{1}",
                FilterOperator, FilterOperands.Count);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection and returns only elements of a given type.
        /// </summary>
        public IEnumerator<UAFilterOperand> GetEnumerator()
        {
            // Enumerates the collection held at this moment; replacing FilterOperands during
            // enumeration does not affect the running enumerator.
            return FilterOperands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checks the same non-null rule enforced by the constructor and the setter.
            Debug.Assert(_filterOperands != null);
        }
    }
}
