using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Allows to specify an event filter.
/// </summary>
[ComVisible(false)]
[Instances("BriviNex.EasyOpcFactory.UA.UAEventFilterBuilderInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(UAEventFilterBuilder))]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed partial class UAEventFilterBuilder : IEnumerable<UAAttributeField>
{
    /// <summary>
    /// The default value of the <see cref="WhereClause"/> property.
    /// </summary>
    public const Filtering.UAContentFilterElement? DefaultWhereClause = null;

    /// <summary>
    /// Treated as never null, matching the non-null contract on SelectClauses.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAttributeFieldCollection _selectClauses;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventFilterBuilder"/> class.
    /// </summary>
    public UAEventFilterBuilder()
        : this(DefaultWhereClause)
    {
    }

    /// <overloads>
    /// Initializes a new instance of the <see cref="UAEventFilterBuilder"/> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventFilterBuilder"/> class.
    /// </summary>
    /// <param name="whereClause">The filter expression</param>
    public UAEventFilterBuilder([CanBeNull] Filtering.UAContentFilterElement? whereClause)
        : this(whereClause, DefaultSelectClauses)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UAEventFilterBuilder"/> class.
    /// </summary>
    /// <param name="eventFilter">The event filter.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "Conflicts with Contract.Requires")]
    public UAEventFilterBuilder([NotNull] UAEventFilter eventFilter)
        : this(eventFilter.WhereClause, eventFilter.SelectClauses)
    {
        // The chained constructor reads eventFilter.WhereClause and SelectClauses before this
        // check runs.
        ContractUtils.RequiresNotNull(eventFilter);
    }



    // ------------------------------------------------------------------------
    // Conversions
    // ------------------------------------------------------------------------

    [return: CanBeNull]
    public static implicit operator UAEventFilter?([CanBeNull] UAEventFilterBuilder? eventFilterBuilder)
    {
        // Implicit conversion. A null builder converts to a null filter rather than throwing.
        return ToUAEventFilter(eventFilterBuilder);
    }

    /// <summary>
    /// Same rule as the implicit operator: null in, null out. Otherwise a new filter is built from
    /// the builder's current WhereClause and SelectClauses.
    /// </summary>
    [return: CanBeNull]
    public static UAEventFilter? ToUAEventFilter([CanBeNull] UAEventFilterBuilder? eventFilterBuilder)
    {
        // Without this guard the property reads below would dereference null.
        if (eventFilterBuilder == null)
            return null;
        return new UAEventFilter(eventFilterBuilder.WhereClause, eventFilterBuilder.SelectClauses);
    }


    // ------------------------------------------------------------------------
    // Properties
    // ------------------------------------------------------------------------

    /// <summary>
    /// Gets the default filter specification value.
    /// </summary>
    /// <value>
    /// The default filter specification value.
    /// </value>
    [NotNull]
    public static UAEventFilter Default
    {
        get
        {
            // Callers may rely on Default never being null.
            ContractUtils.EnsuresNotNullResult<UAEventFilter>();
            return default!;
        }
    }

    /// <summary>
    /// Gets the default select clauses.
    /// </summary>
    /// <value>
    /// The default select clauses.
    /// </value>
    [NotNull]
    public static UAAttributeFieldCollection DefaultSelectClauses
    {
        get
        {
            // The one-argument and default constructors start from this collection, so it must
            // never be null.
            ContractUtils.EnsuresNotNullResult<UAAttributeFieldCollection>();
            return default!;
        }
    }

    /// <summary>
    /// The select clauses.
    /// </summary>
    /// <value>
    /// The select clauses.
    /// </value>
    /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is a null reference.</exception>
    [NotNull]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
        Justification = "This is just a data class, not prepared for thread safety")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public UAAttributeFieldCollection SelectClauses
    {
        get
        {
            // The getter promises a non-null collection.
            ContractUtils.EnsuresNotNullResult<UAAttributeFieldCollection>();
            return default!;
        }
        set
        {
            // A null assignment is rejected with ArgumentNullException, so readers need no null
            // check.
            ContractUtils.RequiresNotNull(value);
        }
    }

    /// <summary>
    /// The filter expression.
    /// </summary>
    /// <value>
    /// The filter expression.
    /// </value>
    [CanBeNull]
    [PropertyBehavior(true)]
    [ValidValue((string)null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public Filtering.UAContentFilterElement? WhereClause { get; set; }


    // ------------------------------------------------------------------------
    // Methods
    // ------------------------------------------------------------------------

    /// <summary>
    /// Adds a field to select clauses.
    /// </summary>
    /// <param name="selectClause">
    /// OPC AE standard path and attribute string describing an attribute (component, property) to use in
    /// the select clauses.
    /// </param>
    /// <exception cref="System.ArgumentNullException"><paramref name="selectClause"/> is a null reference.</exception>
    public void Add([NotNull] UAAttributeField selectClause)
    {
        // A null field is rejected. Together with the IEnumerable implementation, this Add method
        // allows collection initializer syntax on the builder.
        ContractUtils.RequiresNotNull(selectClause);
    }

    /// <summary>
    /// Removes a field from select clauses.
    /// </summary>
    /// <param name="selectClause">
    /// OPC AE standard path and attribute string describing an attribute (component, property) to use in
    /// the select clauses.
    /// </param>
    /// <exception cref="System.ArgumentNullException"><paramref name="selectClause"/> is a null reference.</exception>
    public void Remove([NotNull] UAAttributeField selectClause)
    {
        // A null field is rejected with ArgumentNullException.
        ContractUtils.RequiresNotNull(selectClause);
    }

    /// <summary>
    /// Enumerating the builder enumerates its select clauses, in the collection's own order.
    /// </summary>
    public IEnumerator<UAAttributeField> GetEnumerator()
    {
        return SelectClauses.GetEnumerator();
    }

    #region Explicit interface implementations

    /// <summary>
    /// The non-generic enumerator forwards to the generic one, so both yield the same sequence.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion
}
