using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using _EnumerationMemberCollection = BriviNex.BaseLib.DataTypeModel.ComTypes._EnumerationMemberCollection;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A collection of enumeration members.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <seealso cref="EnumerationMember"/>

    [ComVisible(true)]
    [Serializable]
    [Designable]
    [Description("A collection of enumeration members.")]
    [DisplayName("Enumeration Member Collection")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EnumerationMemberCollection))]
    [CLSCompliant(true)]
    [Guid("73329871-9777-49D4-8307-626C6FF1AC38")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationMemberCollectionInstances, BriviNex.BaseLibFactory")]
    public sealed class EnumerationMemberCollection :
        SelectorDefinedKeyedCollection<string, EnumerationMember>,
        _EnumerationMemberCollection,
        IFormattable
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public EnumerationMemberCollection()
            : base((EnumerationMember member) => member.Name)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="enumerationMemberCollection">The enumeration member collection to be copied.</param>
        /// <remarks>
        /// <para>
        /// This constructor initializes a new instance of <b>EnumerationMemberCollection</b> in such a way
        /// that it is equal to <i>enumerationMemberCollection</i>.
        /// </para>
        /// </remarks>
        public EnumerationMemberCollection([ItemNotNull] [NotNull] EnumerationMemberCollection enumerationMemberCollection)
            : base(Always.PassThroughAllNonNull(enumerationMemberCollection, nameof(enumerationMemberCollection)))
        {
        }
        #endregion

        #region Equivalence and equality

        /// <summary>
        /// Determines whether the specified enumeration member collections are equal.
        /// </summary>
        /// <param name="left">Left-hand-side argument.</param>
        /// <param name="right">Right-hand-side argument.</param>
        /// <returns>
        /// <c>true</c> if objects are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Optional - can remove")]
        public static bool operator ==([CanBeNull] [ItemNotNull] EnumerationMemberCollection left, [CanBeNull] [ItemNotNull] EnumerationMemberCollection right)
        {
            // Either side may be null. A non-null side must not contain null members, since
            // element comparison would dereference them.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // The static object.Equals handles null and same-reference cases before the override,
            // so null == null is true.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified enumeration member collections are not equal.
        /// </summary>
        /// <param name="left">Left-hand-side argument.</param>
        /// <param name="right">Right-hand-side argument.</param>
        /// <returns>
        /// <c>true</c> if objects are not equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Optional - can remove")]
        public static bool operator !=([CanBeNull] [ItemNotNull] EnumerationMemberCollection left, [CanBeNull] [ItemNotNull] EnumerationMemberCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether this object is equal to another object.
        /// </summary>
        /// <param name="obj">The <b>System.Object</b> to be compared to this instance.</param>
        /// <returns>
        /// <c>true</c> if the other object passed represents the same values as this one; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method uses equality-like comparison, as opposed to equivalence-like comparison.
        /// </para>
        /// </remarks>
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
            public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Sealed class, so only an exact EnumerationMemberCollection passes this cast.
            EnumerationMemberCollection other = obj as EnumerationMemberCollection;
            return !(other is null) && Equals(other);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// An hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Element-based so that sequence-equal collections hash alike. The hash changes when
            // members are added or removed.
            return this.HashCodeOfElements();
        }


        /// <summary>
        /// Returns the string representation of this instance that is suitable for debugging purposes.
        /// </summary>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <param name="format">
        /// The format to use. This parameter can be null (Nothing in Visual Basic), which means
        /// it will be taken from the default formatting property on this instance.
        /// </param>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <param name="format">
        /// The format to use. This parameter can be null (Nothing in Visual Basic), which means
        /// it will be taken from the default formatting property on this instance.
        /// </param>
        /// <param name="formatProvider">
        /// The provider of the formatting specification. This parameter can be null (Nothing
        /// in Visual Basic), which means that appropriate formatting information will be taken from
        /// <see cref="System.Globalization.CultureInfo.CurrentCulture"/> .
        /// </param>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Default
            if (format == null)
                return base.ToString() ?? "";

            // My formatting
            if (format == "V")
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Sorting by Value rather than Name makes the "V" output follow member values
                // regardless of insertion order. For example, members with values 2 and 1 print
                // the 1 member first. Pieces are joined with no separator, and an empty collection
                // yields "".
                foreach (EnumerationMember member in this.OrderBy((member) => member.Value))
                {
                    stringBuilder.Append(member.ToString("V", formatProvider));
                }
                return stringBuilder.ToString();
            }

            // Default
            return base.ToString() ?? "";
        }
        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>
        /// The copy of the object. This method creates a deep copy.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region Internal stuff

        [ItemNotNull]
        [NotNull]
        private EnumerationMemberCollection DeepClone()
        {
            return new EnumerationMemberCollection(this);
        }

        bool _EnumerationMemberCollection.Remove(string key)
        {
            // A null key from COM is treated as the empty member name.
            return Remove(key ?? "");
        }

        /// <summary>
        /// Determines whether this collection is equivalent to another,
        /// without using an instance of <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The collection to compare to this instance.</param>
        /// <returns>
        /// <c>true</c> if the collections are equivalent; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The <paramref name="other"/> collection must be exactly of the same class as
        /// <b>this</b> collection.
        /// </para>
        /// </remarks>
        private bool Equals([ItemNotNull] [NotNull] EnumerationMemberCollection other)
        {
            // Sequence comparison: equal members in a different order may compare unequal.
            // GetHashCode must agree with this.
            return this.AnnotatedSequenceEqual(other);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EnumerationMemberCollection.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        EnumerationMember _EnumerationMemberCollection.this[string key]
        {
            // Same null-to-empty mapping as Remove for COM lookups.
            get { return this[key ?? ""]; }
        }


        System.Collections.IEnumerator _EnumerationMemberCollection.GetEnumerator()
        {
            return (GetEnumerator());
        }

        void _EnumerationMemberCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Any non-EnumerationMember argument throws InvalidCastException at this cast instead
            // of being stored.
            Add((EnumerationMember)item);
        }

        bool _EnumerationMemberCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Contains((EnumerationMember)item);
        }

        int _EnumerationMemberCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return IndexOf((EnumerationMember)item);
        }

        [Annotations.ElementsNotNull]
        _ElasticVector _EnumerationMemberCollection.ToList()
        {
            // ToArray takes a snapshot, so the returned vector does not track later changes to
            // this collection.
            object[] objectArray = this.ToArray();
            return new ElasticVector(objectArray);
        }

        bool _EnumerationMemberCollection.TryGetValue(string key, out object item)
        {
            EnumerationMember itemAsEnumerationMember;
            // On a miss, item is null and the result is false, so COM callers must check the
            // return value.
            if (!TryGetValue(key ?? "", out itemAsEnumerationMember))
            {
                item = null!;
                return false;
            }
            item = itemAsEnumerationMember;
            return true;
        }

        Type _EnumerationMemberCollection.GetType()
        {
            // Exposed through the COM interface because COM clients cannot reach Object.GetType
            // directly.
            return this.GetType();
        }
        #endregion
    }
}
