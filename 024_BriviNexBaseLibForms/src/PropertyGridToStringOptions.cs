using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Represents the options used by the format function <see cref="PropertyGridTools.FormatValue(object, PropertyGridToStringOptions)"/>
    /// and related functions.
    /// </summary>
    /// <remarks>
    /// <para>All functions supporting formatting accepting this class as the formatting options argument and will,
    /// when null is passed instead of an instance of this type, use the default instance.</para>
    /// <para>Use any of the varying the <see cref="PropertyGridTools.FormatValue(object, PropertyGridToStringOptions)"/> functions
    /// to convert object properties to GUI nodes, which can then e.g. be displayed in a
    /// <see cref="PropertyGridTreeView"/> or <see cref="PropertyGrid"/> control as a string.</para>
    /// </remarks>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PropertyGridToStringOptions
    {
        /// <summary>
        /// None of the three collections is ever null. The constructor starts them empty and each
        /// setter rejects null, so readers can use them without null checks.
        /// </summary>
        [NotNull]
        private IList<Type> _notAllowedTypesToExpand;
        [NotNull]
        private IList<string> _notAllowedTypeNamesToExpand;
        [NotNull]
        private Dictionary<Type, IList<string>> _onlyAllowedPropertyNames;

        /// <summary>
        /// Initializes a <see cref="PropertyGridToStringOptions"/> instance with default options.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PropertyGridToStringOptions()
        {
            // The setter accepts any int, so a zero or negative limit is not rejected here; 100 is
            // only the starting default.
            this.MaximumLevel = 100;
            this.AutoExpand = false;  // This is essential for sanity of any formatting into simple strings; tables showing first level only, for example.
            // Empty collections mean that no type is blocked from expansion and no type has its
            // properties filtered.
            _notAllowedTypesToExpand = new List<Type>();
            _notAllowedTypeNamesToExpand = new List<string>();
            _onlyAllowedPropertyNames = new Dictionary<Type, IList<string>>();
        }

        /// <summary>
        /// Gets or sets the maximum expansion level while formatting to avoid stack overflow in case of
        /// malicious or accidentally cycling objects.
        /// </summary>
        /// <value>The maximum allowed expansion level, counting from 0.
        /// If 0, only properties of the root object are returned.</value>
        public int MaximumLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the formatted object should automatically be expanded.
        /// </summary>
        public bool AutoExpand { get; set; }

        /// <summary>
        /// Gets the list of types that are not allowed to be expanded.
        /// </summary>
        /// <remarks>
        /// This property can be used to prevent expanding types from third-party libraries with cyclic structures or
        /// with very many properties. When an exact type or its predecessor type is found on the list, its contents
        /// are not expanded, only displayed as a string.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IList<Type> NotAllowedTypesToExpand
        {
            get
            {
                return _notAllowedTypesToExpand;
            }
            set
            {
                // Rejecting null keeps the never-null rule promised by [NotNull] and relied on by
                // the getter.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // The caller's list is stored as is, not copied. Later changes to it affect these
                // options, and a read-only list makes the getter's result read-only too.
                _notAllowedTypesToExpand = value;
            }
        }

        /// <summary>
        /// Gets the list of type names that are not allowed to be expanded.
        /// </summary>
        /// <remarks>
        /// This property can be used to prevent expanding types from third-party libraries with cyclic structures or
        /// with very many properties. When an exact type or its predecessor type is found on the list (by name, not type),
        /// its contents are not expanded, only displayed as a string.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IList<string> NotAllowedTypeNamesToExpand
        {
            get
            {
                return _notAllowedTypeNamesToExpand;
            }
            set
            {
                // Same never-null rule as NotAllowedTypesToExpand.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // Stored by reference, as with the type list.
                _notAllowedTypeNamesToExpand = value;
            }
        }

        /// <summary>
        /// Gets the dictionary of type/property name lists.
        /// </summary>
        /// <remarks>
        /// This property can be used to enumerate only a desired subset of property names for
        /// individual types. If a type or its predecessor is found on the dictionary,
        /// only properties on the corresponding property name list are included.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<Type, IList<string>> OnlyAllowedPropertyNames
        {
            get
            {
                return _onlyAllowedPropertyNames;
            }
            set
            {
                // Same never-null rule. The value lists inside the dictionary are not checked here
                // and may be null.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // Stored by reference, so the caller and these options share one dictionary.
                _onlyAllowedPropertyNames = value;
            }
        }

    }
}
