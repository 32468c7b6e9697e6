using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;


namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <summary>
    /// Provides a simple way to sort strings.
    /// Used in creation of signatures of types contained in an XmlInclude attribute.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class StringSorter
    {
        #region Public methods
        /// <summary>
        /// Adds a string to the list of strings to be sorted.
        /// </summary>
        public void AddString([NotNull] string s)
        {
            Always.RequiresNotNull(s, nameof(s));

            _list.Add(s);
        }

        /// <summary>
        /// Returns array of sorted strings.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public string[] GetOrderedArray()
        {
            // Sorts in place with the default string comparer. That comparer is culture-sensitive,
            // so the order can depend on the current culture. Duplicates are kept.
            _list.Sort();
            // Returns a copy, so strings added later do not appear in arrays already returned.
            // With no strings added, the array is empty.
            return _list.ToArray();
        }
        #endregion

        #region Object invariant
        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Fields
        /// <summary>
        /// RootHidden shows the stored strings directly in the debugger, without the list node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        [ItemNotNull]
        [NotNull]
        private readonly List<string> _list = new List<string>();
        #endregion
    }
}
