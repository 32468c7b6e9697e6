/*
 * Holds plug-in setups keyed by each setup's URI string, which the base keyed collection reads
 * through the selector given in the constructor, so two setups with the same URI string are one
 * key. Equality and hashing go by the elements rather than by reference, and Clone builds a new
 * collection through the copying constructor. The explicit COM members adapt loose COM input to
 * the typed members: null keys and names become empty strings, and object items are cast to
 * PluginSetup. A nested type converter reuses the standard collection converter for designer and
 * string conversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.ComTypes;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;

namespace BriviNex.BaseLib.Extensibility
{
    /// <summary>
    ///     A collection of plug-in setup parameters.
    /// </summary>
#pragma warning disable CA1010
    [CLSCompliant(true)]
    [Designable]
    [ComVisible(true), Guid("8AFE777A-B487-484D-B4EA-81B7EBAE95E4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_PluginSetupCollection))]
    [Instances("BriviNex.BaseLibFactory.Extensibility.PluginSetupCollectionInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Plug-in Setup Collection"), Description("A collection of plug-in setup parameters.")]
    // Collections SHOULD be marked as serializable (http://msdn.microsoft.com/en-us/library/system.serializableattribute.aspx)
    [Serializable]
    [TypeConverter(typeof(ThisTypeConverter))]
    [Editor("BriviNex.BaseLib.Forms.Design.PluginSetupCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PluginSetupCollection : Collections.ObjectModel.Internal.SelectorDefinedKeyedCollection<string, PluginSetup>, _PluginSetupCollection
#pragma warning restore CA1010
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetupCollection" /> class that is empty.
        /// </summary>
        public PluginSetupCollection()
            : base(setup => setup.UriString)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetupCollection" /> class using an existing collection
        /// </summary>
        public PluginSetupCollection([ItemNotNull][NotNull] PluginSetupCollection pluginSetupCollection)
            : base(Always.PassThroughAllNonNull(pluginSetupCollection, nameof(pluginSetupCollection)))
        {
        }

        // Either side may be null, but a non-null side must hold no null items before the
        // comparison runs.
        public static bool operator ==([CanBeNull][ItemNotNull] PluginSetupCollection left,
            [CanBeNull][ItemNotNull] PluginSetupCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // The static object.Equals returns true for two nulls and false for one null;
            // otherwise it calls the Equals override below, which compares content.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull][ItemNotNull] PluginSetupCollection left,
            [CanBeNull][ItemNotNull] PluginSetupCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Negates the same content comparison, so == and != always disagree for the same pair.
            return !Equals(left, right);
        }

        /// <summary>
        ///     Determines whether the specified object is equal to the current collection.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The class is sealed, so a successful cast already means the exact same type; any
            // other type yields false.
            var other = obj as PluginSetupCollection;
            return other != null && Equals(other);
        }

        // Returns null when no setup matches; a null name is rejected rather than treated as "no
        // match".
        [CanBeNull]
        public PluginSetup FindName([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));
            // A linear scan in collection order, comparing against each setup's Name, the text
            // after the last '/' of its URI string. For example, "plugins/a/Reader" and
            // "other/Reader" are different keys, but both have the Name "Reader", so only the
            // first one listed is found.
            return this.FirstOrDefault(setup => setup.Name == name);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Built from the elements so that it agrees with the content-based Equals, which keeps
            // equal collections hashing alike in dictionaries.
            return this.HashCodeOfElements();
        }

        /// <summary>
        ///     Overridden to provide an application-specific outlook.
        /// </summary>
        public override string ToString()
        {
            // Prefixes the element count and the first element, formatted with the current
            // culture.
            return "Plugin setups: "
                                         + this.ToStringWithCount(CultureInfo.CurrentCulture,
                                             ArrayFormattingParameters.FirstElement);
        }


        // A null key from COM is looked up as the empty string; a missing key behaves as the base
        // indexer does.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        PluginSetup _PluginSetupCollection.this[string key] => this[key ?? ""];

        IEnumerator _PluginSetupCollection.GetEnumerator() { return GetEnumerator(); }

        void _PluginSetupCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // A non-null item that is not a PluginSetup throws InvalidCastException here rather
            // than being ignored.
            Add((PluginSetup) item);
        }

        bool _PluginSetupCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Same cast rule as Add, so a foreign object throws instead of returning false.
            return Contains((PluginSetup) item);
        }

        int _PluginSetupCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // Same cast rule as Add; the index comes from the typed IndexOf.
            return IndexOf((PluginSetup) item);
        }

        /// <summary>
        ///     Creates a new object that is a deep copy of the current instance.
        /// </summary>
        /// <returns cref="Object">A deep copy of this instance.</returns>
        public override object Clone()
        {
            // Produces a distinct collection instance through the copying constructor, so adding
            // or removing on the clone leaves this collection unchanged.
            return DeepClone();
        }

        // Removes by key, mapping a null key to the empty string; returns false when nothing was
        // removed.
        bool _PluginSetupCollection.Remove(string key) => Remove(key ?? "");

        PluginSetup _PluginSetupCollection.FindName(string name) => FindName(name ?? "");

        [ElementsNotNull]
        _ElasticVector _PluginSetupCollection.ToList()
        {
            // ToArray copies the current elements, so later adds or removes on this collection do
            // not change the returned vector's contents.
            var array = this.ToArray();
            return new ElasticVector(array);
        }

        // Gives COM callers a try-lookup whose out value is typed as object.
        bool _PluginSetupCollection.TryGetValue(string key, out object item)
        {
            // A null key is looked up as the empty string, as in the indexer.
            if (!TryGetValue(key ?? "", out var setup))
            {
                // On a miss the out value is set to null and false is returned, so callers do not
                // need to catch a missing-key exception.
                item = null;
                return false;
            }

            item = setup;
            return true;
        }


        [NotNull]
        [ItemNotNull]
        private PluginSetupCollection DeepClone()
        {
            return new PluginSetupCollection(this);
        }

        // Called only with a non-null collection of the same type; Equals(object) guarantees this
        // before it calls here.
        private bool Equals([NotNull][ItemNotNull] PluginSetupCollection other)
        {
            // Compares element by element, so two collections with equal setups count as equal
            // even when they are different instances.
            return this.ContentEquals(other);
        }

        #region ComTypes

        Type _PluginSetupCollection.GetType() => GetType();

        #endregion


        /// <summary>
        ///     Converts values to type <see cref="PluginSetupCollection"/>.
        /// </summary>
        private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
        {
            /// <summary>
            /// Wraps the framework's CollectionConverter, which handles the conversions the base
            /// converter passes on.
            /// </summary>
            public ThisTypeConverter()
                : base(new CollectionConverter())
            {
            }
        }



    }
}
