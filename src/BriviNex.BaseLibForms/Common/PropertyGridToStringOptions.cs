using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Options for 'InstancePropertiesToString' methods.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class PropertyGridToStringOptions
{

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyGridToStringOptions"/> class.
    /// </summary>
    public PropertyGridToStringOptions()
    {
        // 100 is the top of the documented 0 to 100 range, so by default export goes as deep as
        // allowed. With AutoExpand off, items are not expanded unless asked.
        MaximumLevel = 100;
        AutoExpand = false;

        // Collections start empty rather than null, which keeps the NotNull contracts on the
        // properties from the first use.
        _notAllowedTypesToExpand = new List<Type>();
        _notAllowedTypeNamesToExpand = new List<string>();
        _onlyAllowedPropertyNames = new Dictionary<Type, IList<string>>();
    }

    /// <summary>
    /// Gets or sets the maximum level of the returned item collection (from 0 to 100).
    /// </summary>
    /// <value>The maximum level of returned item collection.</value>
    public int MaximumLevel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to expand all the items returned in the colllection.
    /// </summary>
    /// <value>Auto expand all items in the colllection.</value>
    public bool AutoExpand { get; set; }

    /// <summary>
    /// Gets or sets the collection of types not allowed to expand. The collection must not be <b>null</b>.
    /// </summary>
    /// <seealso cref="NotAllowedTypeNamesToExpand"/>
    /// <value>The not allowed types to expand.</value>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, ItemNotNull]
    public IList<Type> NotAllowedTypesToExpand
    {
        // The getter returns the stored list itself, so callers adding to it change these options
        // in place.
        get { return _notAllowedTypesToExpand; }
        set { if (value == null) throw new ArgumentNullException("value"); _notAllowedTypesToExpand = value; }
    }

    /// <summary>
    /// Gets or sets the collection of AsmTypeNames not allowed to expand. The collection must not be <b>null</b>.
    /// </summary>
    /// <seealso cref="NotAllowedTypesToExpand"/>
    /// <value>The not allowed type names to expand.</value>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull, ItemNotNull]
    public IList<string> NotAllowedTypeNamesToExpand
    {
        get { return _notAllowedTypeNamesToExpand; }
        set { if (value == null) throw new ArgumentNullException("value"); _notAllowedTypeNamesToExpand = value; }
    }

    /// <summary>
    /// Gets or sets the collection of property names associated with a given type.
    /// If the value is not null, only the property names from the collection will be exported.
    /// </summary>
    /// <value>The only allowed property names.</value>
    [ElementsNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public Dictionary<Type, IList<string>> OnlyAllowedPropertyNames
    {
        // Entries are keyed by type. By contract, neither the dictionary nor its values may be
        // null.
        get { return _onlyAllowedPropertyNames; }
        set { if (value == null) throw new ArgumentNullException("value"); _onlyAllowedPropertyNames = value; }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Backing fields are hidden in the debugger, so each collection shows once, through its
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private IList<Type> _notAllowedTypesToExpand;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private IList<string> _notAllowedTypeNamesToExpand;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private Dictionary<Type, IList<string>> _onlyAllowedPropertyNames;

}

}
