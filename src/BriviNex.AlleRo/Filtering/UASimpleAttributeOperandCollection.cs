/*
 * Keeps an ordered list of simple attribute operands. The constructor that takes an enumerable
 * copies the items into a new list with ToList, so later changes to the source do not show in the
 * collection. The copy constructor builds a new UASimpleAttributeOperand from each operand of the
 * source collection, so the two collections share no operand objects. The explicit
 * _UASimpleAttributeOperandCollection members give COM callers object-typed access: each checks
 * its argument for null, casts it and calls the matching Collection<T> member.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// A collection of simple attribute operands.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UASimpleAttributeOperandCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4798AB3C-0F5B-4E53-B731-BADD17D29C1A")]
    [DisplayName("OPC-UA Simple Attribute Operand Collection")]
    [Description("A collection of simple attribute operands.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [SerializableAttribute]
    public sealed class UASimpleAttributeOperandCollection : Collection<UASimpleAttributeOperand>, 
        _UASimpleAttributeOperandCollection
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UASimpleAttributeOperandCollection() {}

        /// <summary>
        /// Constructor.
        /// </summary>
        public UASimpleAttributeOperandCollection([NotNull] IEnumerable<UASimpleAttributeOperand> items)
            : base(Always.PassThroughNonNull(items, "items").ToList()) { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="simpleAttributeOperandCollection">The object to copy from.</param>
        public UASimpleAttributeOperandCollection(
            [NotNull, ItemNotNull] UASimpleAttributeOperandCollection simpleAttributeOperandCollection)
            : this(from operand in Always.PassThroughAllNonNull(simpleAttributeOperandCollection,
                "simpleAttributeOperandCollection")
                select new UASimpleAttributeOperand(operand)) { }

        #region _UASimpleAttributeOperandCollection Members

        /// <summary>
        /// A non-null object that is not a UASimpleAttributeOperand makes the cast throw
        /// InvalidCastException. The same holds for the other object-typed members below.
        /// </summary>
        void _UASimpleAttributeOperandCollection.Add(object item)
        {
            Always.RequiresNotNull(item, "item");
            Add((UASimpleAttributeOperand)item);
        }

        /// <summary>
        /// Contains, IndexOf and Remove go through Collection&lt;T&gt;, which compares with the
        /// default equality comparer for UASimpleAttributeOperand, so the result depends on how
        /// that type defines Equals.
        /// </summary>
        bool _UASimpleAttributeOperandCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, "item");
            return Contains((UASimpleAttributeOperand)item);
        }

        /// <summary>
        /// Hands the typed Collection&lt;T&gt; enumerator to COM callers as a non-generic
        /// IEnumerator.
        /// </summary>
        System.Collections.IEnumerator _UASimpleAttributeOperandCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int _UASimpleAttributeOperandCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, "item");
            return IndexOf((UASimpleAttributeOperand)item);
        }

        /// <summary>
        /// The index may range from 0 to Count inclusive, where Count appends at the end. Outside
        /// that range Collection&lt;T&gt; throws ArgumentOutOfRangeException.
        /// </summary>
        void _UASimpleAttributeOperandCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, "item");
            Insert(index, (UASimpleAttributeOperand)item);
        }

        bool _UASimpleAttributeOperandCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, "item");
            return Remove((UASimpleAttributeOperand)item);
        }

        /// <summary>
        /// Returns the runtime type, which is always UASimpleAttributeOperandCollection because the
        /// class is sealed.
        /// </summary>
        Type _UASimpleAttributeOperandCollection.GetType()
        {
            return this.GetType();
        }
                
        #endregion
    }
}
