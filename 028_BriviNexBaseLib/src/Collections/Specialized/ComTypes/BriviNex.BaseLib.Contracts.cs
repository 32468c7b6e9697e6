/*
 * Declares Code Contracts contract classes for three COM-facing collection interfaces, a resource
 * accessor and a design-time converter for string sets, two cloneable collection types, and a
 * matrix addressed by row and column keys. The contract classes hold only preconditions and
 * postconditions, which the Code Contracts tooling attaches to implementations of the interfaces
 * named in their ContractClassFor attributes. StringSetConverter takes its error text from
 * Resource1, which loads strings from an embedded resource on first use. AssociativeMatrix keeps
 * two key-to-index dictionaries beside a two-dimensional value array indexed [row, column], so a
 * key lookup yields a position in that array. The two defines keep Contract calls and
 * SuppressMessage attributes compiled into this file, since both are conditional on these symbols.
 */
#define CONTRACTS_FULL
#define CODE_ANALYSIS
namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Reflection;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Design;
    using BriviNex.BaseLib.Diagnostics.Tracing;
    /// <summary>
    /// Contract class for _StringSet. Its bodies are not meant to be called; the Code Contracts
    /// rewriter copies their checks into implementations of the interface. Members left abstract
    /// add no contract of their own.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_StringSet))]
    internal abstract class _StringSetContract : BriviNex.BaseLib.Collections.Specialized.ComTypes._StringSet
    {
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Postcondition: an implementation must return a non-null enumerator, so callers can
            // start iterating without a null check.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            System.Collections.IEnumerator return_value = default(System.Collections.IEnumerator);
            return return_value;
        }
        /// <summary>
        /// Abstract here, so Count and the single-item methods below carry no extra contract; null
        /// handling for a string item is left to the implementation.
        /// </summary>
        public abstract int Count
        {
            get;
        }

        public abstract bool Add(string item);

        public abstract void Clear();

        public abstract bool Contains(string item);

        public abstract bool Remove(string item);

        /// <summary>
        /// Each set operation takes its other operand as object and demands only that it is
        /// non-null; which element sources it accepts is left to the implementation.
        /// </summary>
        public void UnionWith(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
        }

        public void IntersectWith(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
        }

        public void ExceptWith(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
        }

        public void SymmetricExceptWith(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
        }

        /// <summary>
        /// The predicate queries share the same single precondition on other and place no
        /// postcondition on the boolean result.
        /// </summary>
        public bool IsSubsetOf(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }

        public bool IsSupersetOf(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }

        public bool IsProperSupersetOf(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }

        public bool IsProperSubsetOf(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }

        public bool Overlaps(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }

        public bool SetEquals(object other)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, "other");
            bool return_value = default(bool);
            return return_value;
        }
    }
}
namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.ComTypes;
    using BriviNex.BaseLib.OpcCommon.OpcTypes;
    using BriviNex.BaseLib.TypeSystem;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Parsing;
    /// <summary>
    /// Contract class for _NormalizedExceptionCollection. Items cross the interface as object, so
    /// the only checks are that item arguments are non-null; typed access goes through the indexer,
    /// which returns NormalizedException.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_NormalizedExceptionCollection))]
    internal abstract class _NormalizedExceptionCollectionContract : BriviNex.BaseLib.Collections.Specialized.ComTypes._NormalizedExceptionCollection
    {
        public abstract int Count
        {
            get;
        }
        /// <summary>
        /// The indexer has no contract, so index range checks and item type checks are the
        /// implementation's job.
        /// </summary>
        public abstract NormalizedException this[int index]{
            get;
            set;
        }

        /// <summary>
        /// A null item fails this precondition before the implementation runs, so a null cannot be
        /// added through the interface.
        /// </summary>
        public void Add(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void Clear();

        /// <summary>
        /// Contains and IndexOf reject a null item instead of reporting it as absent or returning
        /// an index for it.
        /// </summary>
        public bool Contains(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            bool return_value = default(bool);
            return return_value;
        }

        public int IndexOf(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            int return_value = default(int);
            return return_value;
        }

        /// <summary>
        /// Only the item is checked; the index is not range-checked by this contract.
        /// </summary>
        public void Insert(int index, object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        public bool Remove(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            bool return_value = default(bool);
            return return_value;
        }

        /// <summary>
        /// RemoveAt carries no contract, so an out-of-range index is handled by the implementation.
        /// </summary>
        public abstract void RemoveAt(int index);

        public abstract System.Collections.IEnumerator GetEnumerator();
    }
}
namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.ComTypes;
    using BriviNex.BaseLib.OpcCommon.OpcTypes;
    using BriviNex.BaseLib.TypeSystem;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Parsing;
    /// <summary>
    /// Contract class for _ExceptionCollection, mirroring the normalized-exception contract above
    /// but with an indexer typed System.Exception.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_ExceptionCollection))]
    internal abstract class _ExceptionCollectionContract : BriviNex.BaseLib.Collections.Specialized.ComTypes._ExceptionCollection
    {
        public abstract int Count
        {
            get;
        }
        public abstract System.Exception this[int index]{
            get;
            set;
        }

        /// <summary>
        /// A null item fails this precondition before the implementation runs.
        /// </summary>
        public void Add(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void Clear();

        /// <summary>
        /// Contains and IndexOf reject a null item instead of reporting it as absent.
        /// </summary>
        public bool Contains(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            bool return_value = default(bool);
            return return_value;
        }

        public int IndexOf(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            int return_value = default(int);
            return return_value;
        }

        /// <summary>
        /// Only the item is checked; the index has no range precondition here.
        /// </summary>
        public void Insert(int index, object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        public bool Remove(object item)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            bool return_value = default(bool);
            return return_value;
        }

        public abstract void RemoveAt(int index);

        public abstract System.Collections.IEnumerator GetEnumerator();
    }
}
namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
    internal class NamespaceDoc
    {
    }
}
namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.ComponentModel.Design.Serialization;
    using BriviNex.BaseLib.Testing;
    /// <summary>
    /// Strongly typed accessor for the embedded resource Resource1 in this type's assembly;
    /// DebuggerNonUserCode makes the debugger step over its members.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resource1
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused by every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Stays null until set through Culture; with null, ResourceManager.GetString uses the
        /// current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal constructor: every member is static, so code outside the assembly has no reason
        /// to create an instance.
        /// </summary>
        internal Resource1()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Builds the manager only when none is cached; later calls return the stored
                // instance.
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's full name in this assembly,
                    // otherwise later GetString calls fail to find the resource set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Collections.Specialized.Internal.Resource1", global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(Resource1)).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // The field is static, so a culture set here applies to every later lookup through
                // this class on every thread.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string reporting that a value is not a string set.
        /// </summary>
        public static string StringSetConverter_ConvertTo_NotAStringSet
        {
            get
            {
                // Text used by StringSetConverter.ConvertTo, which passes it to string.Format with
                // the offending value's type as the sole argument.
                return ResourceManager.GetString("StringSetConverter_ConvertTo_NotAStringSet", resourceCulture);
            }
        }
    }
}
namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.ComponentModel.Design.Serialization;
    using BriviNex.BaseLib.Testing;
    /// <summary>
    /// Type converter for StringSet that adds InstanceDescriptor output to the expandable-property
    /// behaviour of ExpandableObjectConverter, so a designer serializer can recreate a set through
    /// one of its constructors.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Cul" +
        "ture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class StringSetConverter : System.ComponentModel.ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {

            // Advertises InstanceDescriptor support; every other destination is decided by
            // ExpandableObjectConverter.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {

                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [System.Security.SecuritySafeCritical()]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {

            // The type check comes before the destination check, so a value that is not a
            // StringSet fails for any destination, string included. Null passes this check.
            if (value != null && !(value is StringSet))
            {

                // The message comes from Resource1, formatted with the current culture, and names
                // the value's runtime type; the parameter name reported is "value".
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, BriviNex.BaseLib.Collections.Specialized.Internal.Resource1.StringSetConverter_ConvertTo_NotAStringSet, value.GetType()), "value");
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {

                // A null set becomes an empty string rather than a descriptor.
                if (value == null)
                {

                    return string.Empty;
                }

                // Non-empty sets use the IEnumerable<string> constructor. Example: a set holding
                // "a" and "b" gives a descriptor for StringSet(IEnumerable<string>) with one
                // argument, a string array of those two items.
                if (((StringSet)value).Count > 0)
                {

                    // The lookup needs a public constructor whose only parameter is exactly
                    // IEnumerable<string>.
                    ConstructorInfo ctor = typeof(StringSet).GetConstructor(new Type[] {
                            typeof(IEnumerable<string>)});

                    // The array is wrapped in an object[] because InstanceDescriptor takes one
                    // entry per constructor parameter, and this constructor has one.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] {
                                ((StringSet)value).ToArray()});
                }
                else
                {

                    // An empty set uses the parameterless constructor, so the descriptor has no
                    // arguments at all.
                    ConstructorInfo ctor = typeof(StringSet).GetConstructor(System.Type.EmptyTypes);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[0]);
                }
            }
            // Other destinations, including string for a null or StringSet value, go to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
namespace BriviNex.BaseLib.Collections.ObjectModel
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Testing;
    /// <summary>
    /// Collection&lt;T&gt; that also implements ICloneable. It is hidden from COM, marked
    /// serializable, and names a design-time collection editor by assembly-qualified string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.SerializableAttribute()]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Cul" +
        "ture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Cultu" +
        "re=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.EditorAttribute("BriviNex.BaseLib.Design.CollectionEditor2, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Cultu" +
        "re=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("BriviNex.VSI", "CX5210:EditorImpliesDesignable")]
    public class Collection2<T> : System.Collections.ObjectModel.Collection<T>, ICloneable
    {

        /// <summary>
        /// Starts empty over the List&lt;T&gt; that Collection&lt;T&gt; creates internally.
        /// </summary>
        public Collection2()
        {
        }

        /// <summary>
        /// Collection&lt;T&gt; wraps the given list rather than copying it, so changes made through
        /// either the collection or the list are seen by both.
        /// </summary>
        public Collection2([JetBrains.Annotations.NotNull] IList<T> list) : 
                base(list)
        {
            // This runs after base(list), whose own constructor already throws
            // ArgumentNullException on null; here the precondition is stated for the contract
            // tools.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(list, "list");
        }

        /// <summary>
        /// Virtual, so a subclass may override it to clone its own state. The result is typed
        /// object, as ICloneable requires, and comes from DeepClone.
        /// </summary>
        public virtual object Clone()
        {

            return this.DeepClone();
        }

        [JetBrains.Annotations.NotNull()]
        private Collection2<T> DeepClone()
        {

            // Postcondition: Clone never hands its caller a null copy.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Collection2<T>>();
            Collection2<T> result = default(Collection2<T>);
            return result;
        }
    }
}
namespace BriviNex.BaseLib.Collections.ObjectModel
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Testing;
    /// <summary>
    /// ReadOnlyCollection&lt;T&gt; that also implements ICloneable, hidden from COM, marked
    /// serializable, and tied to a read-only design-time editor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.SerializableAttribute()]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Cultu" +
        "re=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.EditorAttribute("BriviNex.BaseLib.Design.ReadOnlyCollection2Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1" +
        ", Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("BriviNex.VSI", "CX5210:EditorImpliesDesignable")]
    public class ReadOnlyCollection2<T> : System.Collections.ObjectModel.ReadOnlyCollection<T>, ICloneable
    {

        /// <summary>
        /// A read-only view over the caller's list, not a copy. Changes the list's owner makes
        /// later show through this view, while this type itself offers no way to modify them.
        /// </summary>
        public ReadOnlyCollection2([JetBrains.Annotations.NotNull] IList<T> list) : 
                base(list)
        {
            // Runs after the base constructor, which already rejects a null list; this call states
            // the same precondition for the contract tools.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(list, "list");
        }

        /// <summary>
        /// Virtual, so a subclass may override it; the copy is produced by DeepClone.
        /// </summary>
        public virtual object Clone()
        {

            return this.DeepClone();
        }

        [JetBrains.Annotations.NotNull()]
        private ReadOnlyCollection2<T> DeepClone()
        {

            // Postcondition: the clone is never null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<ReadOnlyCollection2<T>>();
            ReadOnlyCollection2<T> result = default(ReadOnlyCollection2<T>);
            return result;
        }
    }
}
namespace BriviNex.BaseLib.Collections.ObjectModel
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Testing;
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Cul" +
        "ture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    public partial class AssociativeMatrix<TRowKey, TColumnKey, TValue>
    {

        /// <summary>
        /// Dimension number of columns in _valueArray, as used with GetLength; it matches the
        /// second subscript in [row, column].
        /// </summary>
        private const int ColumnDimensionIndex = 1;

        /// <summary>
        /// Dimension number of rows in _valueArray; rows come first in every [row, column] access
        /// below.
        /// </summary>
        private const int RowDimensionIndex = 0;

        /// <summary>
        /// Maps each column key to its column position in _valueArray, using the column comparer
        /// chosen in the constructor.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        private readonly Dictionary<TColumnKey, int> _columnIndexDictionary;

        /// <summary>
        /// Maps each row key to its row position in _valueArray, using the row comparer chosen in
        /// the constructor.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        private readonly Dictionary<TRowKey, int> _rowIndexDictionary;

        /// <summary>
        /// Cells are stored at [rowIndex, columnIndex]. The array starts as 0 by 0, so an empty
        /// matrix can be read and iterated without null checks.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Member")]
        private TValue[,] _valueArray = new TValue[0, 0];

        /// <summary>
        /// The casts give the null arguments explicit types, so the call binds to the two-comparer
        /// constructor, which then falls back to the default comparers.
        /// </summary>
        public AssociativeMatrix() : 
                this(((IEqualityComparer<TRowKey>)(null)), ((IEqualityComparer<TColumnKey>)(null)))
        {
        }

        /// <summary>
        /// A null comparer means EqualityComparer&lt;T&gt;.Default. Example: passing
        /// StringComparer.OrdinalIgnoreCase as rowKeyComparer makes "A" and "a" name the same row.
        /// </summary>
        public AssociativeMatrix([JetBrains.Annotations.CanBeNull] IEqualityComparer<TRowKey> rowKeyComparer, [JetBrains.Annotations.CanBeNull] IEqualityComparer<TColumnKey> columnKeyComparer)
        {
            this._columnIndexDictionary = new Dictionary<TColumnKey, int>(columnKeyComparer == null ? EqualityComparer<TColumnKey>.Default : columnKeyComparer);
            this._rowIndexDictionary = new Dictionary<TRowKey, int>(rowKeyComparer == null ? EqualityComparer<TRowKey>.Default : rowKeyComparer);
        }

        [JetBrains.Annotations.NotNull()]
        public IEnumerable<TColumnKey> ColumnKeys
        {
            get
            {
                // Postcondition: the column key sequence is never null, even for an empty matrix.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TColumnKey>>();
                IEnumerable<TColumnKey> return_value = default(IEnumerable<TColumnKey>);
                return return_value;
            }
        }
        [JetBrains.Annotations.NotNull()]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public int[] Counts
        {
            get
            {
                // Postcondition: Counts never returns null.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<int[]>();
                int[] return_value = default(int[]);
                return return_value;
            }
        }
        [JetBrains.Annotations.NotNull()]
        public IEnumerable<TRowKey> RowKeys
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TRowKey>>();
                IEnumerable<TRowKey> return_value = default(IEnumerable<TRowKey>);
                return return_value;
            }
        }
        /// <summary>
        /// Both keys must be non-null for get and for set. The getter is marked CanBeNull, so
        /// reference-type cells may come back null.
        /// </summary>
        [JetBrains.Annotations.CanBeNull()]
        [SuppressMessage("Microsoft.Design", "CA1023:IndexersShouldNotBeMultidimensional")]
        public TValue this [[JetBrains.Annotations.NotNull()] TRowKey rowKey, [JetBrains.Annotations.NotNull()] TColumnKey columnKey]{
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
                TValue return_value = default(TValue);
                return return_value;
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            }
        }

        /// <summary>
        /// AddColumn and AddRow report their outcome as bool; the contract only demands a non-null
        /// key.
        /// </summary>
        public bool AddColumn([JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            bool return_value = default(bool);
            return return_value;
        }

        public bool AddRow([JetBrains.Annotations.NotNull()] TRowKey rowKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            bool return_value = default(bool);
            return return_value;
        }

        /// <summary>
        /// Key lookups reject null keys through the contract instead of answering false.
        /// </summary>
        public bool ContainsColumnKey([JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            bool return_value = default(bool);
            return return_value;
        }

        public bool ContainsRowKey([JetBrains.Annotations.NotNull()] TRowKey rowKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            bool return_value = default(bool);
            return return_value;
        }

        /// <summary>
        /// Same preconditions as the indexer getter; the result may be null.
        /// </summary>
        [JetBrains.Annotations.CanBeNull()]
        public TValue GetAt([JetBrains.Annotations.NotNull()] TRowKey rowKey, [JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            TValue return_value = default(TValue);
            return return_value;
        }

        /// <summary>
        /// The key-based overload requires a non-null key and promises a non-null sequence of row
        /// key and value pairs.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<KeyValuePair<TRowKey, TValue>> GetColumn([JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<KeyValuePair<TRowKey, TValue>>>();
            IEnumerable<KeyValuePair<TRowKey, TValue>> return_value = default(IEnumerable<KeyValuePair<TRowKey, TValue>>);
            return return_value;
        }

        /// <summary>
        /// Requires a non-null key and promises a non-null sequence of the column's values.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        public IEnumerable<TValue> GetColumnValues([JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TValue>>();
            IEnumerable<TValue> return_value = default(IEnumerable<TValue>);
            return return_value;
        }

        /// <summary>
        /// Requires a non-null row key and promises a non-null sequence of column key and value
        /// pairs.
        /// </summary>
        [JetBrains.Annotations.NotNull()]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<KeyValuePair<TColumnKey, TValue>> GetRow([JetBrains.Annotations.NotNull()] TRowKey rowKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<KeyValuePair<TColumnKey, TValue>>>();
            IEnumerable<KeyValuePair<TColumnKey, TValue>> return_value = default(IEnumerable<KeyValuePair<TColumnKey, TValue>>);
            return return_value;
        }

        [JetBrains.Annotations.NotNull()]
        public IEnumerable<TValue> GetRowValues([JetBrains.Annotations.NotNull()] TRowKey rowKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TValue>>();
            IEnumerable<TValue> return_value = default(IEnumerable<TValue>);
            return return_value;
        }

        /// <summary>
        /// RemoveColumn and RemoveRow require a non-null key.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body")]
        public void RemoveColumn([JetBrains.Annotations.NotNull()] TColumnKey columnKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
        }

        [SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", MessageId = "Body")]
        public void RemoveRow([JetBrains.Annotations.NotNull()] TRowKey rowKey)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
        }

        /// <summary>
        /// Keys must be non-null, while value may be null, matching the CanBeNull on the indexer.
        /// </summary>
        public void SetAt([JetBrains.Annotations.NotNull()] TRowKey rowKey, [JetBrains.Annotations.NotNull()] TColumnKey columnKey, [JetBrains.Annotations.CanBeNull()] TValue value)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
        }

        /// <summary>
        /// Both the column key and the pair sequence are checked for null through ContractUtils.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void SetColumn([JetBrains.Annotations.NotNull()] TColumnKey columnKey, [JetBrains.Annotations.NotNull()] IEnumerable<KeyValuePair<TRowKey, TValue>> column)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(column, "column");
        }

        /// <summary>
        /// Both the row key and the pair sequence are checked for null through ContractUtils.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void SetRow([JetBrains.Annotations.NotNull()] TRowKey rowKey, [JetBrains.Annotations.NotNull()] IEnumerable<KeyValuePair<TColumnKey, TValue>> row)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(row, "row");
        }

        public override string ToString()
        {

            // Invariant culture keeps the text stable across locales; a matrix with 3 rows and 4
            // columns prints "Counts = 3,4".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Counts = {0},{1}", this.RowCount, this.ColumnCount);
        }

        public bool TryGetValue([JetBrains.Annotations.NotNull()] TRowKey rowKey, [JetBrains.Annotations.NotNull()] TColumnKey columnKey, [JetBrains.Annotations.CanBeNull()] out TValue value)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(rowKey, "rowKey");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(columnKey, "columnKey");
            // out parameters must be assigned on every path, so value starts as default(TValue).
            value = default(TValue);
            bool return_value = default(bool);
            return return_value;
        }

        [JetBrains.Annotations.NotNull()]
        private IEnumerable<KeyValuePair<TRowKey, TValue>> GetColumn(int columnIndex)
        {

            // The private overloads take array positions rather than keys, so the checks concern
            // the index being non-negative; violations raise ArgumentOutOfRangeException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(0 <= columnIndex);
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(columnIndex <= this.ColumnCount);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<KeyValuePair<TRowKey, TValue>>>();
            IEnumerable<KeyValuePair<TRowKey, TValue>> return_value = default(IEnumerable<KeyValuePair<TRowKey, TValue>>);
            return return_value;
        }

        [JetBrains.Annotations.NotNull()]
        private IEnumerable<TValue> GetColumnValues(int columnIndex)
        {

            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(0 <= columnIndex);
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(columnIndex <= this.ColumnCount);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TValue>>();
            // Walks down one column: the row index runs from 0 to RowCount - 1 while columnIndex
            // stays fixed. Example: with 3 rows and columnIndex 1 it yields cells [0,1], [1,1] and
            // [2,1].
            for (int row = 0; (row < this.RowCount); row++)
            {

                // Each value is read from _valueArray only as the iterator advances, so a change
                // to a cell made between MoveNext calls is seen.
                yield return this._valueArray[row, columnIndex];
            }
        }

        [JetBrains.Annotations.NotNull()]
        private IEnumerable<KeyValuePair<TColumnKey, TValue>> GetRow(int rowIndex)
        {

            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(0 <= rowIndex);
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(rowIndex <= this.RowCount);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<KeyValuePair<TColumnKey, TValue>>>();
            IEnumerable<KeyValuePair<TColumnKey, TValue>> return_value = default(IEnumerable<KeyValuePair<TColumnKey, TValue>>);
            return return_value;
        }

        [JetBrains.Annotations.NotNull()]
        private IEnumerable<TValue> GetRowValues(int rowIndex)
        {

            // Same index checks as the column version, applied to rowIndex against RowCount.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(0 <= rowIndex);
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(rowIndex <= this.RowCount);
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<TValue>>();
            // Walks across one row: the column index runs from 0 to ColumnCount - 1 while rowIndex
            // stays fixed. Example: with 2 columns and rowIndex 0 it yields cells [0,0] and [0,1].
            for (int column = 0; (column < this.ColumnCount); column++)
            {

                yield return this._valueArray[rowIndex, column];
            }
        }
    }
}
