using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Extensibility;

/// <summary>
/// A collection of plug-in setup parameters.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._PluginSetupCollection))]
[ComVisible(true)]
[Description("A collection of plug-in setup parameters.")]
[Annotations.Designable]
[DisplayName("Plug-in Setup Collection")]
[Editor("BriviNex.BaseLib.Forms.Design.PluginSetupCollectionEditor, BriviNex.BaseLibForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Guid("8AFE777A-B487-484D-B4EA-81B7EBAE95E4")]
[Testing.Instances("BriviNex.BaseLibFactory.Extensibility.PluginSetupCollectionInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ThisTypeConverter))]
public sealed class PluginSetupCollection : SelectorDefinedKeyedCollection<string, PluginSetup>, ComTypes._PluginSetupCollection
{
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.FindName.M(string) start ---
    /// <summary>
    /// Finds the element having the specified name.
    /// </summary>
    /// <param name="name">The name to look for.</param>
    /// <returns>
    /// An element that has the specified name; null if none found.
    /// </returns>
    [CanBeNull]
    public PluginSetup FindName([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        // This is a linear scan that returns the first match in collection order. Entries are
        // keyed by UriString, not Name, so names can repeat. For example, "a/X.dll" and "b/X.dll"
        // are both named "X.dll", and only the first is returned.
        return this.FirstOrDefault(setup => setup.Name == name);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.FindName.M(string) end ---

    #region ComTypes._PluginSetupCollection members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    PluginSetup ComTypes._PluginSetupCollection.this[string key]
    {
        // A null key from COM looks up the entry whose UriString is empty, instead of reaching the
        // indexer with null.
        get { return this[key ?? ""]; }
    }

    #region IEnumerable members

    IEnumerator ComTypes._PluginSetupCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region _IList members

    void ComTypes._PluginSetupCollection.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // An item that is not a PluginSetup fails at this cast with InvalidCastException.
        Add((PluginSetup) item);
    }

    bool ComTypes._PluginSetupCollection.Contains(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return Contains((PluginSetup) item);
    }

    int ComTypes._PluginSetupCollection.IndexOf(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return IndexOf((PluginSetup) item);
    }

    #endregion

    #region _ICollection members

    bool ComTypes._PluginSetupCollection.Remove(string key)
    {
        // A null key from COM is treated as the empty UriString.
        return Remove(key ?? "");
    }

    #endregion

    #region _IBaseLibKeyedCollection members

    PluginSetup ComTypes._PluginSetupCollection.FindName(string name)
    {
        // A null name is searched as "", which matches entries whose UriString is empty or ends in
        // '/'.
        return FindName(name ?? "");
    }

    #endregion

    #region _IBaseLibList members

    [Annotations.ElementsNotNull]
    Collections.ComTypes._ElasticVector ComTypes._PluginSetupCollection.ToList()
    {
        // ToArray takes a snapshot. Later adds or removes do not reach the returned vector, but
        // its elements are the same PluginSetup objects, not copies.
        var array = this.ToArray();
        var result = new Collections.ElasticVector(array);
        return result;
    }

    #endregion

    #region _IBaseLibKeyedCollection members

    bool ComTypes._PluginSetupCollection.TryGetValue(string key, out object item)
    {
        // Null maps to the empty key, as in the other COM members.
        var result = TryGetValue(key ?? "", out PluginSetup setup);
        // The out value is copied even on failure, so COM sees whatever setup holds in that case.
        item = setup;
        return result;
    }

    #endregion

    Type ComTypes._PluginSetupCollection.GetType()
    {
        return GetType();
    }

    #endregion

    // ICloneable redispatch
    /// <summary>
    /// Returns a copy of this object. (Implements <c>ICloneable</c>).
    /// </summary>
    /// <returns>
    /// A copy of this <c>PluginSetupCollection</c> object.
    /// </returns>
    public override object Clone()
    {
        // Delegates to DeepClone, which goes through the copy constructor.
        return DeepClone();
    }

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Constructor.C() start ---
    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public PluginSetupCollection()
        : base(setup => setup.UriString)
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Constructor.C() end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Constructor.C(PluginSetupCollection) start ---
    /// <summary>
    /// Initializes a new instance of the <c>PluginSetupCollection</c> class as a copy of another <c>PluginSetupCollection</c> instance.
    /// </summary>
    /// <param name="pluginSetupCollection">A <c>PluginSetupCollection</c> instance to copy from.</param>
    public PluginSetupCollection([ItemNotNull, NotNull] PluginSetupCollection pluginSetupCollection)
        : base(Always.PassThroughAllNonNull(pluginSetupCollection, nameof(pluginSetupCollection)))
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Constructor.C(PluginSetupCollection) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.OperatorEquality start ---
    /// <summary>
    /// Determines whether the specified instances have the same (by-value) content.
    /// </summary>
    /// <param name="left">The left instance.</param>
    /// <param name="right">The right instance.</param>
    /// <returns>
    /// True if the instances have the same content; false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull, ItemNotNull] PluginSetupCollection left, [CanBeNull, ItemNotNull] PluginSetupCollection right)
    {
        // Either argument may be null. A non-null collection must not hold null elements.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Static object.Equals handles the null cases and reference identity before calling the
        // override.
        return Equals(left, right);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.OperatorEquality end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.OperatorInequality start ---
    /// <summary>
    /// Determines whether the specified instances do not have the same (by-value) content.
    /// </summary>
    /// <param name="left">The left instance.</param>
    /// <param name="right">The right instance.</param>
    /// <returns>
    /// True if the instances do not have the same content; false otherwise.
    /// </returns>
    /// <remarks>
    /// This operator is implemented because some programming languages (such as VB) are not capable of
    /// automatically resolving the "not" with a result of "equals".
    /// </remarks>
    public static bool operator !=([CanBeNull, ItemNotNull] PluginSetupCollection left, [CanBeNull, ItemNotNull] PluginSetupCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        return ! Equals(left, right);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.OperatorInequality end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Equals(object) start ---
    /// <summary>
    /// Determines whether the specified object has the same (by-value) content as this instance. (Overrides <c>Object</c>).
    /// </summary>
    /// <param name="obj">The object to be tested.</param>
    /// <returns>
    /// <c>true</c> if the instances have the same content; <c>false</c> otherwise.
    /// </returns>
    /// <remarks>
    /// The style of comparison is by content, i.e. not by reference.
    /// Objects of different types are considered unequal.
    /// </remarks>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // The cast to object forces a reference comparison. Using == here would call the
        // overloaded operator, which calls Equals again and never returns.
        if ((object) this == obj)
            return true;
        // The class is sealed, so as succeeds only for the exact same type.
        var other = obj as PluginSetupCollection;
        // The cast to object again avoids the overloaded operator.
        if ((object) other == null)
            return false;
        return Equals(other);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Equals(object) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.GetHashCode start ---
    /// <summary>
    /// Serves as a hash function for this type. (Overrides <c>Object</c>).
    /// </summary>
    /// <returns>
    /// A hash code for the instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Built from the elements, so it changes whenever the contents change. It must stay
        // consistent with ContentEquals, so that equal collections give equal hashes.
        return this.HashCodeOfElements(false);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.GetHashCode end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.ToString start ---
    /// <summary>
    /// Returns the string representation of this instance.
    /// </summary>
    /// <returns>
    /// The string representation of this instance.
    /// </returns>
    public override string ToString()
    {
        return "Plugin setups: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.ToString end ---

    // ICloneable redispatch
    [NotNull, ItemNotNull]
    private PluginSetupCollection DeepClone()
    {
        return new PluginSetupCollection(this);
    }

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Equals(PluginSetupCollection) start ---
    /// <summary>
    /// Determines whether this instance has the same (by-value) content as another instance.
    /// </summary>
    /// <param name="other">The other collection.</param>
    /// <returns>
    /// True if the collections have the same (by-value) content; false otherwise.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ParameterHidesMember")]
    private bool Equals([ItemNotNull, NotNull] PluginSetupCollection other)
    {
        // Only reached with a non-null other of the same type, after the reference check.
        return this.ContentEquals(other);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection.Equals(PluginSetupCollection) end ---

    private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
    {
        // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection+ThisTypeConverter.Constructor.C() start ---
        public ThisTypeConverter()
            : base(new CollectionConverter())
        {
        }
        // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetupCollection+ThisTypeConverter.Constructor.C() end ---
    }
}
