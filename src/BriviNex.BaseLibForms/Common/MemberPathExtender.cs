using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Component that extends controls with abstract type and member path, and provides these information to other
/// components.
/// </summary>
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[Designer("")]
[DisplayName("Member Path Extender")]
[ProvideProperty("MemberPath", typeof(Control))]
public class MemberPathExtender : Component, IExtenderProvider
{
    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public MemberPathExtender()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public MemberPathExtender([NotNull] IContainer container)
    {
        // Registering with the container ties this component's disposal to the container's
        // lifetime.
        Always.RequiresNotNull(container, nameof(container));

        container.Add(this);
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Sets a value of the MemberPath property on the specified control.
    /// </summary>
    /// <param name="control">Control the property of which is to be set.</param>
    /// <param name="memberPath">String representation of the member path to set.</param>
    public void SetMemberPath([NotNull] Control control, [CanBeNull] string memberPath)
    {
        Always.RequiresNotNull(control, nameof(control));

        // A control with no entry reads as null, so setting null on it raises no event.
        if (_memberPaths[control] as string != memberPath)
        {
            // Remove when an existing path is cleared to null, Refresh when it is replaced, Add
            // for a control seen for the first time.
            var action = _memberPaths.ContainsKey(control)
                ? memberPath == null
                    ? CollectionChangeAction.Remove
                    : CollectionChangeAction.Refresh
                : CollectionChangeAction.Add;
            // A null path is stored as null rather than removing the key, so the control stays in
            // the Controls list.
            _memberPaths[control] = memberPath;
            MemberPathChanged(action, control);
        }
    }

    /// <summary>
    /// Retrieves a value of the MemberPath property on the specified control.
    /// </summary>
    /// <param name="control">Control the property of which is to be retrieved.</param>
    /// <returns>
    /// String representation of the member path.
    /// </returns>
    [CanBeNull]
    [DefaultValue(null)]
    [Editor(typeof(MemberPathEditor), typeof(UITypeEditor))]
    public string GetMemberPath([NotNull] Control control)
    {
        Always.RequiresNotNull(control, nameof(control));

        // Null when no path was set for the control.
        return _memberPaths[control] as string;
    }
    #endregion
    #region Public Properties

    /// <summary>
    /// Specifies target type.
    /// </summary>
    [Description("Specifies target type.")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Target Type")]
    [CanBeNull]
    public Type TargetType
    {
        get
        {
            // An empty name means no type; a name that cannot be resolved is handed to SafeGetType
            // rather than resolved here.
            if (!string.IsNullOrEmpty(_targetTypeName))
            {
                return TypeUtilities.SafeGetType(_targetTypeName);
            }
            return null;
        }
        set
        {
            // Null is stored as the empty string, because the name property rejects null.
            var valueAsString = value == null ? "" : value.AssemblyQualifiedName ?? "";
            TargetTypeName = valueAsString;
        }
    }

    /// <summary>
    /// Specifies target type name.
    /// </summary>
    [Description("Specifies target type name.")]
    [DefaultValue("")]
    [DisplayName("Target Type Name")]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string TargetTypeName
    {
        get => _targetTypeName;
        set
        {
            // Every assignment raises the change event, even when the value is unchanged.
            Always.RequiresNotNull(value, nameof(value));

            _targetTypeName = value;
            TargetTypeNameChanged();
        }
    }

    /// <summary>
    /// Controls that are extended by the MemberPathExtender.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    [ItemNotNull]
    public Control[] Controls
    {
        // Returns a snapshot copy; changes to member paths afterwards do not affect the returned
        // array.
        get
        {
            var c = _memberPaths.Keys;
            var array = new Control[c.Count];
            c.CopyTo(array, 0);

            return array;
        }
    }

    #endregion
    #region Public Events
    /// <summary>
    /// Occurs when member path or target type is changed.
    /// </summary>
    [field: NonSerialized]
    [Description("Occurs when member path or target type is changed.")]
    [DisplayName("Link Clicked")]
    public event CollectionChangeEventHandler MemberPathOrTargetTypeChanged;

    #endregion
    #region Implementation of IExtenderProvider
    /// <summary>
    /// Specifies whether this object can be extended.
    /// </summary>
    /// <param name="extendee">The Object to receive the extender properties.</param>
    /// <returns>
    /// True if this object can be extended, otherwise false.
    /// </returns>
    public bool CanExtend([NotNull] object extendee)
    {
        Always.RequiresNotNull(extendee, nameof(extendee));

        // Only controls can carry a member path.
        if (extendee is Control)
            return true;

        return false;
    }
    #endregion

    [CanBeNull]
    private Type ObjectType => TargetType;


    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {

    }

    #endregion

    #region Private Methods
    private void TargetTypeNameChanged()
    {
        // A target type change affects every control, so the event carries no control.
        OnMemberPathOrTargetTypeChanged(CollectionChangeAction.Refresh, null);
    }

    private void MemberPathChanged(CollectionChangeAction action, [NotNull] Control control)
    {
        OnMemberPathOrTargetTypeChanged(action, control);
    }

    private void OnMemberPathOrTargetTypeChanged(CollectionChangeAction action, [CanBeNull] Control control)
    {
        MemberPathOrTargetTypeChanged?.Invoke(this, new CollectionChangeEventArgs(action, control));
    }
    #endregion

    #region Private Data Members
    /// <summary>
    /// Maps each control to its member path string; keys stay until the extender is discarded.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly Hashtable _memberPaths = new Hashtable();

    [NotNull]
    private string _targetTypeName = "";

    [NotNull]
    private object TargetObject { get; } = new object();
    #endregion
}
