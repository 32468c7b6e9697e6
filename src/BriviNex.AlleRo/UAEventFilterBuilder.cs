using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A builder object for an OPC-UA event filter.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This object may have multiple purposes.
    /// See properties of the <see cref="UAEventFilter">UAEventFilter</see> class,
    /// for the use and meaning of its individual components.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.UAEventFilterBuilderInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAEventFilterBuilder))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEventFilterBuilder : INonNullEnumerable<UAAttributeField>
    {
        /// <summary>
        /// A default value of the <see cref="WhereClause"/> property.
        /// </summary>
        public const Filtering.UAContentFilterElement DefaultWhereClause = null;

        /// <summary>
        /// A default event filter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAEventFilter Default { get { return new UAEventFilter(); } }

        /// <summary>
        /// A default collection of select clauses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public static UAAttributeFieldCollection DefaultSelectClauses { get { return new UAAttributeFieldCollection(); } }

        /// <summary>
        /// Implicit conversion operator.
        /// </summary>
        /// <param name="eventFilterBuilder">The <see cref="UAEventFilterBuilder">UAEventFilterBuilder</see> object.</param>
        /// <returns>A <see cref="UAEventFilter">UAEventFilter</see> object.</returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        // ReSharper disable once UnusedMember.Global
        public static implicit operator UAEventFilter([CanBeNull] UAEventFilterBuilder eventFilterBuilder)
        {
            // Delegates so that the implicit conversion and the named method share the
            // null-to-null behavior.
            return ToUAEventFilter(eventFilterBuilder);
        }

        /// <summary>
        /// Converts an <see cref="UAEventFilterBuilder"/> object to an <see cref="UAEventFilter"/> object.
        /// </summary>
        /// <param name="eventFilterBuilder">The <see cref="UAEventFilterBuilder">UAEventFilterBuilder</see> object.</param>
        /// <returns>A <see cref="UAEventFilter">UAEventFilter</see> object.</returns>
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static UAEventFilter ToUAEventFilter([CanBeNull] UAEventFilterBuilder eventFilterBuilder)
        {
            // A new filter is built from the builder's current where clause and select clauses, so
            // later edits to the builder do not replace the parts of a filter already produced.
            return eventFilterBuilder == null ? null : new UAEventFilter(eventFilterBuilder.WhereClause, eventFilterBuilder.SelectClauses);
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        public UAEventFilterBuilder()
            : this(DefaultWhereClause)
        {
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        /// <param name="whereClause">Where clause. May be null to indicate that the default should be used.</param>
        public UAEventFilterBuilder(
            [CanBeNull] EasyOpc.UA.Filtering.UAContentFilterElement whereClause
            )
            : this(whereClause, DefaultSelectClauses)
        {
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="eventFilter">Filter from which to copy the initial values.</param>
        public UAEventFilterBuilder (
            [NotNull] UAEventFilter eventFilter
            )
            : this(eventFilter.PassThroughNonNull("eventFilter").WhereClause, eventFilter.PassThroughNonNull("eventFilter").SelectClauses)
        {
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        /// <param name="selectClauses">Select clauses.</param>
        public UAEventFilterBuilder(
            [NotNull] IEnumerable<UAAttributeField> selectClauses
            )
            : this(DefaultWhereClause, selectClauses.PassThroughAllNonNull("selectClauses"))
        {
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        /// <param name="selectClauseArray">Select clauses array.</param>
        public UAEventFilterBuilder(
            [ItemNotNull] [NotNull] params UAAttributeField[] selectClauseArray
            )
            : this((IEnumerable<UAAttributeField>)selectClauseArray.PassThroughAllNonNull("selectClauseArray"))
        {
        }

        /// <summary>
        /// The detailed constructor.
        /// </summary>
        /// <param name="whereClause">Where clause.</param>
        /// <param name="selectClauses">Select clauses.</param>
        public UAEventFilterBuilder(
            [CanBeNull] EasyOpc.UA.Filtering.UAContentFilterElement whereClause,
            [NotNull] IEnumerable<UAAttributeField> selectClauses
        )
            : this(whereClause, new UAAttributeFieldCollection(selectClauses.PassThroughAllNonNull("selectClauses").ToList()))
        {
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        /// <param name="whereClause">Where clause. May be null to indicate that the default should be used.</param>
        /// <param name="selectClauseArray">Select clauses array.</param>
        public UAEventFilterBuilder(
            [CanBeNull] EasyOpc.UA.Filtering.UAContentFilterElement whereClause,
            [ItemNotNull] [NotNull] params UAAttributeField[] selectClauseArray
            )
            : this(whereClause, (IEnumerable<UAAttributeField>)selectClauseArray.PassThroughAllNonNull("selectClauseArray"))
        {
        }

        /// <summary>
        /// A convenience constructor.
        /// </summary>
        /// <param name="selectClauses">Select clauses.</param>
        public UAEventFilterBuilder(
            [ItemNotNull] [NotNull] UAAttributeFieldCollection selectClauses
            )
            : this(DefaultWhereClause, selectClauses.PassThroughAllNonNull("selectClauses"))
        {
        }

        /// <summary>
        /// The detailed constructor.
        /// </summary>
        /// <param name="whereClause">Where clause. May be null to indicate that the default should be used.</param>
        /// <param name="selectClauses">Select clauses.</param>
        public UAEventFilterBuilder(
            [CanBeNull] EasyOpc.UA.Filtering.UAContentFilterElement whereClause,
            [ItemNotNull] [NotNull] UAAttributeFieldCollection selectClauses
            )
        {
            // Both the collection and its elements must be non-null; the other constructors funnel
            // into this one, so the check covers them all.
            selectClauses.RequiresAllNotNull("selectClauses");

            // Null is accepted and kept as is; a null where clause stands for no restriction,
            // which is the default.
            WhereClause = whereClause;
            // The collection passed in is stored by reference, not copied, so changes made by the
            // caller show through the builder.
            _selectClauses = selectClauses;
        }

        /// <summary>
        /// The collection of select clauses that define the values to be returned.
        /// </summary>
        /// <seealso cref="UAEventFilter"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        [NotNull]
        [PropertyBehavior(true)]
        public UAAttributeFieldCollection SelectClauses
        {
            get { return _selectClauses; }
            set
            {
                // The setter enforces the same rule as the constructor: a non-null collection with
                // non-null elements.
                value.RequiresAllNotNull("value");

                _selectClauses = value;
            }
        }

        /// <summary>
        /// The where clause that defines the restriction being applied to filter the events delivered.
        /// </summary>
        [CanBeNull]
        [PropertyBehavior(true)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public Filtering.UAContentFilterElement WhereClause { get; set; }

        /// <summary>
        /// Adds a select clause.
        /// </summary>
        /// <param name="selectClause">Select clause.</param>
        // ReSharper disable once UnusedMember.Global
        public void Add([NotNull] UAAttributeField selectClause)
        {
            selectClause.RequiresNotNull("selectClause");

            // Goes through the property getter, so it updates whatever collection is currently
            // assigned, which may be shared with the caller.
            SelectClauses.AddNew(selectClause);
        }

        /// <summary>
        /// Removes a select clause.
        /// </summary>
        /// <param name="selectClause">Select clause.</param>
        // ReSharper disable once UnusedMember.Global
        public void Remove([NotNull] UAAttributeField selectClause)
        {
            selectClause.RequiresNotNull("selectClause");

            // Removes from the current collection in the same way Add adds to it.
            SelectClauses.RemoveExisting(selectClause);
        }

        // ReSharper disable once UnusedMember.Global
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // ReSharper disable once UnusedMember.Global
        public IEnumerator<UAAttributeField> GetEnumerator()
        {
            // Enumerates the select clauses only; the where clause is not part of the enumeration.
            return SelectClauses.GetEnumerator();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private UAAttributeFieldCollection _selectClauses;
    }
}
