using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{

#region Type

/// <summary>
/// A check box grid for displaying enumerations that are bit fields (Flags). It also allows bit fields
/// to be edited by checking boxes.
/// </summary>

#endregion
[ComVisible(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class FlagsCheckBoxGrid : CheckBoxGrid
{

#region Construction

/// <summary>
/// Creates an instance of this type.
/// </summary>

#endregion
public FlagsCheckBoxGrid()
{
}

#region Public Properties

/// <summary>
/// The set of check boxes (each box in the grid corresponds to an element in this list).
/// </summary>

#endregion
// ReSharper disable once RedundantOverriddenMember
[Browsable(false)]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[EditorBrowsable(EditorBrowsableState.Never)]
[NotNull]
public new ObservableCollection<bool> Checked
{
    get { return base.Checked; }
}

#region Public Properties

/// <summary>
/// The type of the enumeration.
/// </summary>

#endregion
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CanBeNull]
public Type EnumType
{
    [Pure]
    get
    {
        if (!String.IsNullOrEmpty(_enumTypeName))
        {
            return TypeUtilities.SafeGetType(_enumTypeName);
        }

        return null;
    }
    // A null type is stored as the empty string because EnumTypeName rejects null.
    set { EnumTypeName = value?.AssemblyQualifiedName ?? ""; }
}

#region Public Properties

/// <summary>
/// The name of the enumeration type.
/// </summary>

#endregion
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public string EnumTypeName
{
    get { return _enumTypeName; }
    set
    {
        Always.RequiresNotNull(value, nameof(value));
        var oldValue = _enumTypeName;
        _enumTypeName = value;

        // There is no equality check, so assigning the same name still rebuilds the texts and
        // tooltips. Value and Checked are left as they were.
        OnEnumTypeNameChanged(oldValue);
    }
}

#region Public Properties

/// <summary>
/// The set of texts (corresponding to check box labels).
/// </summary>

#endregion
// ReSharper disable once RedundantOverriddenMember
[Browsable(false)]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[EditorBrowsable(EditorBrowsableState.Never)]
[NotNull, ElementsNotNull]
public new ObservableCollection<string> Texts
{
    get { return base.Texts; }
}

#region Public Properties

/// <summary>
/// The set of tooltip texts (corresponding to check box tooltips).
/// </summary>

#endregion
// ReSharper disable once RedundantOverriddenMember
[Browsable(false)]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[EditorBrowsable(EditorBrowsableState.Never)]
[NotNull, ElementsNotNull]
public new ObservableCollection<string> ToolTipTexts
{
    get { return base.ToolTipTexts; }
}

#region Public Properties

/// <summary>
/// The currently selected value.
/// </summary>

#endregion
[CanBeNull]
public object Value
{
    get { return _value; }
    set
    {
        // This compares object references, so two separately boxed equal enum values still count
        // as a change.
        if (value == _value)
            return;

        var oldValue = _value;
        _value = value;

        OnValueChanged(oldValue);
    }
}

#region Events

/// <summary>
/// Occurs when the value of the <see cref="Value"/> property has changed.
/// </summary>

#endregion
[field: NonSerialized]
public event EventHandler ValueChanged;

#region Protected Methods

/// <summary>
/// Raises the <see cref="E:System.Collections.ObjectModel.ObservableCollection`1.CollectionChanged">CollectionChanged</see> event.
/// </summary>
///
/// <param name="e">
/// Arguments of the event being raised.
/// </param>

#endregion
protected override void OnCheckedCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
{
    Always.RequiresNotNull(e, nameof(e));

    base.OnCheckedCollectionChanged(e);

    // Prevent deep recursion (StackOverflow) from calling OnCheckedChanged of our base
    if (_inCheckedCollectionChanged)
        return;
    // Setting Value writes back into Checked through SetValueToControl. While this flag is set,
    // those writes do not recompute Value.
    _inCheckedCollectionChanged = true;
    try
    {
        // Without a resolved member list the value is cleared, whatever the boxes show.
        if (_enumMemberInfoArray == null)
        {
            Value = null;
            return;
        }

        long result = 0;

        for (int index = 0; index < _enumMemberInfoArray.Length; index++)
        {
            // Checked may be shorter than the member list; members without a box count as
            // unchecked.
            if (index >= Checked.Count)
                continue;

            if (!Checked[index])
                continue;
            var memberInfo = _enumMemberInfoArray[index];

            var memberValue = Enum.Parse(EnumType, memberInfo.Name);
            var longMemberValue = Convert.ToInt64(memberValue, CultureInfo.InvariantCulture);

            // Example: for members 1, 2 and 4 with boxes 0 and 2 checked, the result is 1 | 4 = 5.
            result |= longMemberValue;
        }

        // Parsing a numeric string also yields combinations that have no named member, such as 5.
        Value = Enum.Parse(EnumType, result.ToString(CultureInfo.InvariantCulture));
    }
    finally
    {
        _inCheckedCollectionChanged = false;
    }
}

#region Invariants

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

#region Private Data

private bool _inCheckedCollectionChanged;

#endregion


#region Private Methods

private void OnEnumTypeNameChanged([NotNull] string oldValue)
{
    Texts.Clear();
    ToolTipTexts.Clear();

    _enumMemberInfoArray = null;

    var type = EnumType;
    if (type == null)
        return;

    // Index i of this array matches index i of Texts, ToolTipTexts and Checked. Enum.GetNames
    // returns the names ordered by value.
    _enumMemberInfoArray = Enum.GetNames(type).Select(name => type.GetSingleMember(name)).ToArray();

    foreach (var memberInfo in _enumMemberInfoArray)
    {
        var text = memberInfo.GetDisplayName();

        Texts.Add(text);
        ToolTipTexts.Add(memberInfo.GetDescription());
    }
}

private void OnValueChanged()
{
    ValueChanged?.Invoke(this, EventArgs.Empty);
}

private void OnValueChanged([CanBeNull] object oldValue)
{
    OnValueChanged();

    // ValueChanged is raised before the boxes are updated, so handlers still see the old check
    // states.
    SetValueToControl(_value);
}

private void SetValueToControl([CanBeNull] object value)
{
    if (value == null)
        return;
    // A non-null value that is not an Enum throws InvalidCastException here.
    var enumValue = (Enum)value;

    var longValue = Convert.ToInt64(enumValue, CultureInfo.InvariantCulture);

    var type = EnumType;
    if (type == null)
        return;

    // Box writes made here must not recompute Value from partly updated boxes.
    var wasInCheckedCollectionChanged = _inCheckedCollectionChanged;
    _inCheckedCollectionChanged = true;
    try
    {
        for (int index = 0; index < _enumMemberInfoArray.Length; index++)
        {
            if (index >= Checked.Count)
                continue;
            var memberInfo = _enumMemberInfoArray[index];

            var memberValue = Enum.Parse(EnumType, memberInfo.Name);
            var longMemberValue = Convert.ToInt64(memberValue, CultureInfo.InvariantCulture);

            // A member is checked only if all of its bits are set. A zero-valued member is always
            // checked. For value 5 and members 1, 2, 4 and 3, only 1 and 4 are checked.
            var memberChecked = (longValue & longMemberValue) == longMemberValue;
            Checked[index] = memberChecked;
        }
    }
    finally
    {
        _inCheckedCollectionChanged = wasInCheckedCollectionChanged;
    }
}

#endregion


#region Data Part

[NotNull]
private string _enumTypeName = "";
[CanBeNull]
private object _value;

[CanBeNull, ElementsNotNull]
private MemberInfo[] _enumMemberInfoArray;
#endregion
} //class
} //namespace
