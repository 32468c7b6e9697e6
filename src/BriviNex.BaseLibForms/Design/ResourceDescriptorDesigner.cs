using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Provides a design-time representation in the Visual Studio .NET environment
/// for instances of the <see cref="ResourceDescriptor"/> class.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ResourceDescriptorDesigner : ValueDesigner<ResourceDescriptor>, IDefaultAction, IControlReadOnly
{
    /// <summary>
    /// Gets or sets the property value that determines whether the control is read-only.
    /// </summary>
    public bool ReadOnly
    {
        get { return _readOnly; }
        set
        {
            // An unchanged value returns early, so sub-designers are not updated again.
            if (value == _readOnly)
                return;
            _readOnly = value;
            UpdateReadOnlyInDesigners();
        }
    }

    /// <summary>
    /// Gets default action text.
    /// </summary>
    public virtual string DefaultActionDescription => (_defaultDesigner as IDefaultAction)?.DefaultActionDescription;

    /// <summary>
    /// Gets text of the default action.
    /// </summary>
    public virtual string DefaultActionDisplayName => (_defaultDesigner as IDefaultAction)?.DefaultActionDisplayName;

    /// <summary>
    /// Returns the collection of design-time verbs supported by the designer.
    /// </summary>
    public override DesignerVerbCollection Verbs
    {
        get
        {
            // Null until Initialize has built the designer list or while there is no value.
            if ((Value == null) || (_designerList == null))
                return null;

            DesignerVerbCollection verbs = new DesignerVerbCollection();
            // Verbs are concatenated in the set's enumeration order, with no removal of
            // duplicates.
            foreach (IDesigner designer in _designerList)
            {
                DesignerVerbCollection designerVerbs = designer.Verbs;
                if (designerVerbs != null)
                    verbs.AddRange(designerVerbs);
            } // foreach
            return verbs;
        }
    }

    /// <summary>
    /// Performs the default action for this designer.
    /// </summary>
    /// <remarks>
    /// This invokes the default action of the default designer.
    /// </remarks>
    public override void DoDefaultAction()
    {
        _defaultDesigner?.DoDefaultAction();
    }

    /// <summary>
    /// Initializes the designer with the specified component.
    /// </summary>
    /// <param name="component">The component to associate with the designer.</param>
    /// <remarks>
    /// Here, we create instances of all of the designers requested by the <see cref="IDesignerComposition"/>.
    ///
    /// To import designers from other similar class that this one is derived from,
    /// use the <see cref="ImportDesignerType"/> method.
    /// </remarks>
    public override void Initialize(IComponent component)
    {
        Always.RequiresNotNull(component, nameof(component));

        base.Initialize(component);

        // Without a site or this service, only imported types are created and there is no default
        // designer.
        var designerComposition = Component?.Site?.GetService<IDesignerComposition>();
        if (designerComposition != null)
        {
            var designerTypes = designerComposition.GetDesignerTypes(component, typeof(IDesigner));
            // The set merges these with the imported types, so a type listed in both is created
            // once.
            _designerTypeSet.AddRange(designerTypes);
        } // if
        var defaultDesignerType = designerComposition?.GetDefaultDesignerType(component, typeof(IDesigner));
        var designerList = new List<IDesigner>();
        foreach (var designerType in _designerTypeSet)
        {
            // Passing true allows non-public parameterless constructors. A type without one
            // throws, and so does a type that is not an IDesigner.
            IDesigner designer = (IDesigner)Activator.CreateInstance(designerType, true);
            if (designer != null)
            {
                designer.Initialize(Component);
                designerList.Add(designer);
                // If the default type is not in the set, _defaultDesigner stays null and the
                // default action does nothing.
                if (designerType == defaultDesignerType)
                    _defaultDesigner = designer;
            } // if
        } // foreach designerType
        _designerList = designerList;
        // Applies a ReadOnly value that was set before the list existed.
        UpdateReadOnlyInDesigners();
    }

    /// <summary>
    /// Imports the specified designer type.
    /// </summary>
    protected void ImportDesignerType([NotNull] Type designerType)
    {
        Always.RequiresNotNull(designerType, nameof(designerType));

        // Only types added before Initialize are instantiated; adding a type twice has no effect.
        _designerTypeSet.Add(designerType);
    }

    [CanBeNull]
    private IDesigner _defaultDesigner;

    [NotNull, ItemNotNull]
    private readonly HashSet<Type> _designerTypeSet = new HashSet<Type>();

    [CanBeNull, ItemNotNull]
    private IReadOnlyList<IDesigner> _designerList;

    private bool _readOnly;

    private void UpdateReadOnlyInDesigners()
    {
        if (_designerList == null)
            return;
        foreach (var designer in _designerList)
        {
            var controlReadOnly = designer as IControlReadOnly;
            if (controlReadOnly != null)
                controlReadOnly.ReadOnly = _readOnly;
        } // foreach
    }
}

}
