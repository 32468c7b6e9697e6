/*
 * Holds OPC-DA node elements in a collection looked up by each element's Name, on top of a keyed
 * base collection. Equality compares contents through ContentEquals, and the hash is built from
 * the elements. Clone makes a deep copy by copying every element and passing the copies to the
 * sequence constructor. A separate set of explicit members serves COM clients: they accept object
 * or possibly null string arguments, turn a null key into the empty string, and forward to the
 * typed members of the base. The class adds no fields of its own.
 */
namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    // ReSharper disable ArrangeThisQualifier
    // ReSharper disable InheritdocConsiderUsage
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable UseObjectOrCollectionInitializer

    [global::System.ComponentModel.Description("A collection of node elements (DANodeElement), keyed by their names.")]
    [global::System.ComponentModel.DisplayName("OPC-DA Node Element Collection")]
    [global::BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.Guid("CB8E8501-EA6A-4B4A-A915-9F50F041E618")]
    [global::BriviNex.BaseLib.Annotations.Designable]
    public sealed class DANodeElementCollection
        :
        global::BriviNex.BaseLib.Collections.ObjectModel.Internal.KeyedCollection2<string, DANodeElement>,
        global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection,
        global::System.ICloneable
    {
        #region Construction

        // Parameterless constructor, needed by the serializers and by COM activation; the
        // collection starts empty.
        public DANodeElementCollection()
        {
        }

        // Fills the collection through the base Add, one element at a time, so each element is
        // keyed by its Name as it arrives.
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        public DANodeElementCollection([global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IEnumerable<DANodeElement> collection)
            :
            base()
        {
            // A null sequence is rejected before anything is added, so a failed call leaves
            // nothing half-built.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(collection, nameof(collection));

            global::BriviNex.BaseLib.Collections.Generic.Extensions.ICollectionExtension.AddRange(this, collection);
        }

        // Value equality: true when both operands are the same reference, including both null;
        // false when only one is null; otherwise it falls back to Equals. For example, (null,
        // null) gives true and (c, null) gives false.
        public static bool operator ==([global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DANodeElementCollection left,
            [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DANodeElementCollection right)
        {
            // Each operand is checked against its ItemNotNull annotation before the comparison: it
            // may be null, but a non-null collection must not hold null elements.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            return ReferenceEquals(left, right) || !ReferenceEquals(left, null) && !ReferenceEquals(right, null) && left.Equals(right);
        }

        public static bool operator !=([global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DANodeElementCollection left,
            [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DANodeElementCollection right)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Defined as the negation of ==, so the two operators always agree.
            return !(left == right);
        }

        #endregion


        #region Public properties

        [global::System.ComponentModel.DefaultValue(null)]
        [global::System.ComponentModel.Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [global::System.ComponentModel.DisplayName("Keys")]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull]
        public global::System.Collections.Generic.ICollection<string> Keys
        {
            get
            {
                // Gives null rather than an empty collection whenever the base has no lookup
                // dictionary yet, so callers must check for null. XmlIgnore keeps these keys out
                // of XML output, because they can be rebuilt from the element names.
                return Dictionary?.Keys;
            }
        }

        #endregion

        #region Equals

        // Two collections are equal only if they have exactly the same runtime type and
        // ContentEquals finds matching contents. A null argument, or any other type, gives false.
        public override bool Equals([global::JetBrains.Annotations.CanBeNull] object obj)
        {
            // We want null objects not to be equal.
            // ReSharper disable once MergeIntoPattern
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (DANodeElementCollection) obj;
            return global::BriviNex.BaseLib.Collections.ObjectModel.Extensions.KeyedCollectionExtension.ContentEquals(this, other);
        }

        // The hash comes from the current elements, so adding or removing elements changes it. Do
        // not change a collection while it sits as a key in a hashed container.
        public override int GetHashCode()
        {
            return global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(this, false);
        }

        #endregion

        #region ToString

        // Produces a fixed prefix followed by the count and the first element, formatted with the
        // current culture.
        public override string ToString()
        {
            return string.Concat("OPC DA node elements: ", global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IReadOnlyListExtension.ToStringWithCount(this, global::System.Globalization.CultureInfo.CurrentCulture, global::BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement));
        }

        #endregion


        #region ICloneable Members
        // Returns a deep copy: later changes to the copy's elements do not reach this collection.
        public object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region _DANodeElementCollection Members

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        DANodeElement global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.this[string key]
        {
            get
            {
                // COM clients may pass null; it is looked up as the empty string instead of being
                // passed to the base indexer.
                return this[key ?? ""];
            }
        }

        global::System.Collections.IEnumerator global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        // Lets COM clients add an untyped item. Null is rejected first; any other value that is
        // not a DANodeElement fails at the cast.
        void global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.Add(object item)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            Add((DANodeElement) item);
        }

        // As with the indexer, a null key is treated as the empty string.
        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.Contains(string key)
        {
            return Contains(key ?? "");
        }

        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.Remove(string key)
        {
            return Remove(key ?? "");
        }

        global::BriviNex.BaseLib.Collections.ComTypes._ElasticVector global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.ToList()
        {
            // ToArray copies the current elements, so the returned vector is a snapshot and does
            // not follow later changes to the collection.
            object[] items = global::System.Linq.Enumerable.ToArray(this);
            return new global::BriviNex.BaseLib.Collections.ElasticVector(items);
        }

        // COM-friendly lookup: on a miss the out value is set to null and false is returned;
        // otherwise the element is returned as an object.
        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.TryGetValue(string key, out object item)
        {
            if (!TryGetValue(key ?? "", out DANodeElement element))
            {
                item = null;
                return false;
            }
            item = element;
            return true;
        }

        #endregion

        #region Predecessor methods
        // The key of every element is its Name, so two elements with the same Name cannot both be
        // keyed here.
        [global::JetBrains.Annotations.NotNull]
        protected override string GetKeyForItem([global::JetBrains.Annotations.NotNull] DANodeElement item) => item.Name;
        #endregion

        #region Declaring methods
        [global::JetBrains.Annotations.NotNull]
        [global::JetBrains.Annotations.ItemNotNull]
        private DANodeElementCollection DeepClone()
        {
            // Each element is copied before the copy constructor re-adds it, rebuilding the key index
            // for the new instance; the new collection shares no element with this one.
            return new DANodeElementCollection(global::System.Linq.Enumerable.Select(this, element => new DANodeElement(element)));
        }

        // Exposes the runtime type to COM. The unqualified GetType inside calls object.GetType,
        // not this explicit member, so it does not recurse.
        global::System.Type global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DANodeElementCollection.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
