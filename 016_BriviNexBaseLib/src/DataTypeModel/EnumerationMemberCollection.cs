/*
 * Holds enumeration members keyed by each member's Name, and adds content-based equality, a "V"
 * text format and an explicit COM-facing interface on top of the keyed collection base. The
 * default constructor gives the base a selector that takes Name as the key. The copy constructor
 * checks the source and its items for null before passing it on. Equality runs from the operators
 * through the static object.Equals to the Equals override, then to an element comparison, and the
 * hash code is also built from the elements. COM callers reach the same storage through explicit
 * members that turn null keys into the empty string and cast object arguments to
 * EnumerationMember.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A collection of enumeration members.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(_EnumerationMemberCollection))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.DisplayName("Enumeration Member Collection")]
    [System.ComponentModel.Description("A collection of enumeration members.")]
    [System.Runtime.InteropServices.Guid("73329871-9777-49D4-8307-626C6FF1AC38")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationMemberCollectionInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Annotations.Designable]
    public sealed class EnumerationMemberCollection : SelectorDefinedKeyedCollection<string, EnumerationMember>,
        _EnumerationMemberCollection, IFormattable
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="EnumerationMemberCollection" /> class.
        /// </summary>
        public EnumerationMemberCollection()
            : base(member => member.Name)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EnumerationMemberCollection" /> class as a copy of given instance.
        /// </summary>
        public EnumerationMemberCollection(
            [ItemNotNull] [NotNull] EnumerationMemberCollection enumerationMemberCollection)
            : base(Always.PassThroughAllNonNull(enumerationMemberCollection, nameof(enumerationMemberCollection)))
        {
        }

        #endregion

        #region Overloaded Operators

        /// <summary>
        /// Overloaded <c>==</c> operator for equality test.
        /// </summary>
        public static bool operator ==([CanBeNull] [ItemNotNull] EnumerationMemberCollection left,
            [CanBeNull] [ItemNotNull] EnumerationMemberCollection right)
        {
            // Either operand may be null, but a non-null collection must contain no null items,
            // and this is checked before any comparison.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // With two arguments this resolves to the static object.Equals. It returns true for
            // the same reference or when both are null, and false when only one is null. Otherwise
            // it calls the Equals(object) override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Overloaded <c>!=</c> operator for non-equality test.
        /// </summary>
        public static bool operator !=([CanBeNull] [ItemNotNull] EnumerationMemberCollection left,
            [CanBeNull] [ItemNotNull] EnumerationMemberCollection right)
        {
            // The same null checks as ==, so the two operators accept the same inputs and always
            // return opposite results.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            return !Equals(left, right);
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified Object is equal to the <see cref="EnumerationMemberCollection"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
                return false;

            // Optimization for a common success case.
            if (ReferenceEquals(this, obj))
                return true;

            // The pattern match rejects any object that is not an EnumerationMemberCollection.
            // Subclasses cannot occur because the class is sealed.
            if (!(obj is EnumerationMemberCollection other))
                return false;

            // Binds to the private typed overload, which compares contents rather than references.
            return Equals(other);
        }

        /// <summary>
        /// Gets a hash code computed for the object.
        /// </summary>
        public override int GetHashCode()
        {
            // Computed from the elements rather than the reference, matching the content-based
            // Equals.
            return this.HashCodeOfElements(false);
        }

        /// <summary>
        /// Returns a string that represents the object.
        /// </summary>
        public override string ToString()
        {
            // A null format takes the non-"V" branch of ToString(format, provider).
            return ToString(null, null);
        }

        #endregion

        #region IFormattable Members

        /// <summary>
        /// Returns a string that represents the object.
        /// </summary>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns a string that represents the object.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only the exact, case-sensitive "V" gets the custom rendering. Null, "v" or any other
            // format falls through to the base text, and the format provider is not used on that
            // path.
            if (format == "V")
            {
                var stringBuilder = new StringBuilder();
                // Members are sorted by Value, not by insertion order or key. For example, members
                // with values 2 and 1 produce the value-1 text followed by the value-2 text,
                // joined with no separator. An empty collection yields "".
                foreach (EnumerationMember member in this.OrderBy(member => member.Value))
                {
                    stringBuilder.Append(member.ToString("V", formatProvider));
                }
                return stringBuilder.ToString();
            }
            // The null-coalescing fallback ensures callers always get a non-null string.
            return base.ToString() ?? "";
        }

        #endregion

        #region _EnumerationMemberCollection Members

        // Hidden from debugger views because it only repeats ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EnumerationMemberCollection.DisplayString => ToString();

        // A null key from a COM caller becomes "", so the base indexer never receives null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        EnumerationMember _EnumerationMemberCollection.this[string key] => this[key ?? ""];
        IEnumerator _EnumerationMemberCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _EnumerationMemberCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Null is rejected first. Any other object that is not an EnumerationMember makes the
            // cast throw InvalidCastException.
            Add((EnumerationMember)item);
        }

        bool _EnumerationMemberCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Uses the same null check and cast as Add, so a wrong type throws instead of
            // returning false.
            return Contains((EnumerationMember) item);
        }

        int _EnumerationMemberCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Uses the same null check and cast as Add, so a wrong type throws instead of
            // returning -1.
            return IndexOf((EnumerationMember) item);
        }

        bool _EnumerationMemberCollection.Remove(string key)
        {
            // A null key is mapped to "" before removal, matching the indexer and TryGetValue.
            return Remove(key ?? "");
        }

        [Annotations.ElementsNotNull]
        _ElasticVector _EnumerationMemberCollection.ToList()
        {
            // ToArray builds a fresh array, so a later Add or Remove on this collection does not
            // change it.
            object[] array = this.ToArray();
            return new ElasticVector(array);
        }

        bool _EnumerationMemberCollection.TryGetValue(string key, out object item)
        {
            // A null key is looked up as "". On a miss the out value is set to null explicitly,
            // because C# requires the out parameter to be assigned on every path.
            if (!TryGetValue(key ?? "", out var member))
            {
                item = null;
                return false;
            }

            item = member;
            return true;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is a new
            // EnumerationMemberCollection with the same members and the same Name-based keying.
            return DeepClone();
        }

        [ItemNotNull]
        [NotNull]
        private EnumerationMemberCollection DeepClone()
        {
            return new EnumerationMemberCollection(this);
        }

        #endregion

        #region Private Methods

        private bool Equals(
            [ItemNotNull] [NotNull] EnumerationMemberCollection other)
        {
            // Delegates to the element-sequence helper, so two different instances holding
            // matching members count as equal.
            return this.AnnotatedSequenceEqual(other);
        }

        #endregion

        #region COM-Visible Members

        Type _EnumerationMemberCollection.GetType()
        {
            // Forwards to object.GetType so COM clients can obtain the runtime type through the
            // interface.
            return GetType();
        }

        #endregion
    }
}
