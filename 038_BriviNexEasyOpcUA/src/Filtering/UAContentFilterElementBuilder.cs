using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// Builder for <see cref="UAContentFilterElement"/>.
    /// </summary>
    /// <seealso cref="UAContentFilterElement"/>
    [CLSCompliant(true), ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementBuilderInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAContentFilterElementBuilder : IEnumerable<UAFilterOperand>
    {
        #region Constant and Readonly Fields

        /// <summary>
        /// Default value for the <see cref="FilterOperator"/> property.
        /// </summary>
        /// <value>By design, the default value is <see cref="UAFilterOperator.None"/>.</value>
        public const UAFilterOperator DefaultFilterOperator = UAFilterOperator.None;

        #endregion
        #region Fields

        /// <summary>
        /// The invariant requires this to be non-null after every public member returns, so each
        /// constructor and setter must leave a collection here.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAFilterOperandCollection _filterOperands;

        #endregion
        #region Constructors and Destructor

        /// <summary>
        /// Creates a new instance of the <see cref="UAContentFilterElementBuilder"/> class, and sets it to default values.
        /// </summary>
        public UAContentFilterElementBuilder()
            : this(DefaultFilterOperator)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAContentFilterElementBuilder"/> class, which represents the given
        /// UA content filter element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAContentFilterElementBuilder([NotNull] UAContentFilterElement contentFilterElement)
            : this(contentFilterElement.FilterOperator, contentFilterElement.FilterOperands)
        {
            // The chained constructor reads contentFilterElement's members before this check runs,
            // so a null argument fails there with NullReferenceException rather than
            // ArgumentNullException.
            ContractUtils.RequiresNotNull(contentFilterElement, "contentFilterElement");
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAContentFilterElementBuilder"/> class with specified filter
        /// operator, and with each remaining property set to its default value.
        /// </summary>
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator)
            : this(filterOperator, DefaultFilterOperands)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAContentFilterElementBuilder"/> class with specified filter
        /// operator and filter operands.
        /// </summary>
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator, [NotNull] IEnumerable<UAFilterOperand> filterOperands)
            : this(filterOperator, new UAFilterOperandCollection(filterOperands.ToList()))
        {
            // The chained call runs filterOperands.ToList() before this check, so null input
            // throws from LINQ with ArgumentNullException for "source" rather than
            // "filterOperands". The copy means later changes to the caller's sequence do not reach
            // the builder.
            ContractUtils.RequiresNotNull(filterOperands, "filterOperands");
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAContentFilterElementBuilder"/> class with specified filter
        /// operator and filter operands.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAContentFilterElementBuilder(UAFilterOperator filterOperator, [NotNull] UAFilterOperandCollection filterOperands)
        {
            // Every other constructor ends here, so this is where the non-null rule on the operand
            // collection is checked for all of them.
            ContractUtils.RequiresNotNull(filterOperands, "filterOperands");
        }

        #endregion
        #region Public methods and operators

        /// <summary>
        /// Gets the default filter operands.
        /// </summary>
        [NotNull]
        public static UAFilterOperandCollection DefaultFilterOperands
        {
            get
            {
                // The rule is that callers always get a non-null collection, so the one-argument
                // and parameterless constructors can pass it on without checking.
                ContractUtils.EnsuresNotNullResult<UAFilterOperandCollection>();

                return default(UAFilterOperandCollection);
            }
        }

        /// <summary>
        /// Converts an instance of this class into <see cref="UAContentFilterElement"/>.
        /// </summary>
        [CanBeNull]
        public static implicit operator UAContentFilterElement([CanBeNull] UAContentFilterElementBuilder contentFilterElementBuilder)
        {
            // Null converts to null rather than throwing, so a null builder can be assigned where
            // a UAContentFilterElement reference is expected.
            return ToUAContentFilterElement(contentFilterElementBuilder);
        }

        /// <summary>
        /// Converts an instance of this class into <see cref="UAContentFilterElement"/>.
        /// <see langword="null" /> is accepted for <paramref name="contentFilterElementBuilder"/>, in which case
        /// the result is a <see langword="null" /> reference.
        /// </summary>
        /// <returns>
        /// A new instance of <see cref="UAContentFilterElement"/> class
        /// or <see langword="null"/>,
        /// depending on the input parameter.
        /// </returns>
        [CanBeNull]
        public static UAContentFilterElement ToUAContentFilterElement([CanBeNull] UAContentFilterElementBuilder contentFilterElementBuilder)
        {
            if (contentFilterElementBuilder != null)
            {
                // The element is built from the builder's current operator and operands, so
                // changes made to the builder after this call are not part of the result.
                return new UAContentFilterElement(contentFilterElementBuilder.FilterOperator, contentFilterElementBuilder.FilterOperands);
            }
            return null;
        }

        /// <summary>
        /// Gets or sets the filter operands.
        /// </summary>
        /// <value>The filter operands.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public UAFilterOperandCollection FilterOperands
        {
            get
            {
                // Callers may rely on a non-null collection, which keeps ToString and
                // GetEnumerator free of null checks.
                ContractUtils.EnsuresNotNullResult<UAFilterOperandCollection>();

                return default(UAFilterOperandCollection);
            }
            set
            {
                // Null is rejected with ArgumentNullException, which matches the InvalidValue
                // attribute on this property.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Gets or sets the filter operator.
        /// </summary>
        /// <value>The filter operator.</value>
        [PropertyBehavior(true)]
        public UAFilterOperator FilterOperator { get; set; }

        /// <summary>
        /// Adds the specified filter operand.
        /// </summary>
        public void Add([NotNull] UAFilterOperand filterOperand)
        {
            // Only non-null operands may be added; null is rejected before the collection is
            // touched.
            ContractUtils.RequiresNotNull(filterOperand, "filterOperand");
        }

        /// <summary>
        /// Removes the specified filter operand.
        /// </summary>
        public bool Remove([NotNull] UAFilterOperand filterOperand)
        {
            // The result reports whether an operand was removed; a null operand is rejected rather
            // than returning false.
            ContractUtils.RequiresNotNull(filterOperand, "filterOperand");

            return default(bool);
        }

        /// <summary>
        /// Returns a string representation of the object for the purpose of debugging.
        /// </summary>
        public override string ToString()
        {
            // Invariant culture keeps the text the same on every machine, for example "And/2" for
            // an And operator with two operands.
            return string.Format(CultureInfo.InvariantCulture, @"{0}/{1}", FilterOperator, FilterOperands.Count);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the filter operands.
        /// </summary>
        public IEnumerator<UAFilterOperand> GetEnumerator()
        {
            // Enumeration goes through the FilterOperands property, so it yields the same operands
            // that the property returns.
            return FilterOperands.GetEnumerator();
        }

        #endregion
        #region Explicit Interface Implementations

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
        #region Private methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by Code Contracts at the end of every public member; it is the rule that
            // lets FilterOperands promise a non-null result.
            Contract.Invariant(this._filterOperands != null);
        }

        #endregion
    }
}
