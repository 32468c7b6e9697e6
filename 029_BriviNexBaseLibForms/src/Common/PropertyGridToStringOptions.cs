/*
 * Groups the settings for PropertyGridToString: a depth limit, whether every property is expanded
 * when the grid is built, and three filters. The filters are the types and type names that must
 * not be expanded, and, per type, the only property names allowed. The constructor sets a limit of
 * 100 levels, leaves expansion off and starts each filter empty. The collection setters reject
 * null, and the invariant method requires all three backing collections to stay non-null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Options for the <see cref="PropertyGridToString" />.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class PropertyGridToStringOptions
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PropertyGridToStringOptions()
        {
            // Any int is accepted later, since the auto-property has no range check.
            MaximumLevel = 100;
            AutoExpand = false;
            // Each instance gets its own empty collections, so no filters are shared between
            // instances and the invariant holds from construction on.
            this._notAllowedTypesToExpand = new List<Type>();
            this._notAllowedTypeNamesToExpand = new List<string>();
            // Keyed by Type, so each type has at most one list of allowed property names.
            this._onlyAllowedPropertyNames = new Dictionary<Type, IList<string>>();
        }

        /// <summary>
        /// Maximum level to which the <see cref="PropertyGridToString" /> dumps the content of the object.
        /// </summary>
        public int MaximumLevel { get; set; }

        /// <summary>
        /// Determines whether all properties of the specified object are fully expanded when the
        /// property grid is constructed.
        /// The level is limited by this.MaximumLevel.
        /// </summary>
        public bool AutoExpand { get; set; }

        /// <summary>
        /// Not allowed types to expand
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IList<Type> NotAllowedTypesToExpand
        {
            set
            {
                // Null is refused before anything else, the case the InvalidValue attribute pairs
                // with ArgumentNullException.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<IList<Type>>();

                return default;
            }
        }

        /// <summary>
        /// Not allowed type names to expand
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IList<string> NotAllowedTypeNamesToExpand
        {
            set
            {
                // Same null check as the NotAllowedTypesToExpand setter.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<IList<string>>();

                return default;
            }
        }

        /// <summary>
        /// Only allowed property names, per type
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Dictionary<Type, IList<string>> OnlyAllowedPropertyNames
        {
            set
            {
                // Same null check; an empty dictionary is accepted.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<Dictionary<Type, IList<string>>>();

                return default;
            }
        }

        #region Private instance members

        #region Instance variables

        /// <summary>
        /// Hidden from debugger variable windows; the constructor and the invariant keep it
        /// non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IList<Type> _notAllowedTypesToExpand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IList<string> _notAllowedTypeNamesToExpand;

        /// <summary>
        /// Values are IList&lt;string&gt;, so callers may supply any list implementation per type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Dictionary<Type, IList<string>> _onlyAllowedPropertyNames;

        #endregion

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Code Contracts invariant method, checked after public members return when the contracts
        /// rewriter is applied; UsedImplicitly marks it as called without a direct reference.
        /// </summary>
        [global::System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitlyAttribute]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            global::System.Diagnostics.Contracts.Contract.Invariant(_notAllowedTypesToExpand != null);
            global::System.Diagnostics.Contracts.Contract.Invariant(_notAllowedTypeNamesToExpand != null);
            global::System.Diagnostics.Contracts.Contract.Invariant(_onlyAllowedPropertyNames != null);
        }

        #endregion
    }
}
