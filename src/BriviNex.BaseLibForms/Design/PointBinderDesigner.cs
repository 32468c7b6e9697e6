using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Connectivity;
using BriviNex.BaseLib.LiveBinding;

namespace BriviNex.BaseLib.Forms.Design
{

///////////////////////////////////////////////////////////////////////////////////////////////////

/// <summary>
/// Provides a design-time representation in the Visual Studio .NET environment
/// for instances of the <see cref="PointBinder"/> class.
/// </summary>
[ComVisible(false)]
public class PointBinderDesigner : AbstractBinderDesigner
{
    /// <summary>
    /// Gets the point binder that is associated with this designer.
    /// </summary>
    [CanBeNull]
    public new PointBinder Binder
    {
        // The cast throws if the component is not a PointBinder; a null Component gives null.
        get { return (PointBinder)Component; }
    }

    /// <summary>
    /// Overrides the <see cref="AbstractBinderDesigner.GetExtendeeVerbs" /> method.
    /// </summary>
    [ItemNotNull, NotNull]
    public override DesignerVerbCollection GetExtendeeVerbs(BindingExtender bindingExtender, IComponent extendee)
    {
        Always.RequiresNotNull(bindingExtender, nameof(bindingExtender));
        Always.RequiresNotNull(extendee, nameof(extendee));

        DesignerVerbCollection verbs = base.GetExtendeeVerbs(bindingExtender, extendee);
        verbs.Add(new CommandVerb(Resource1.PointBinderDesigner_GetExtendeeVerbs_BindToPoint,
            () => BindToPoint(bindingExtender, extendee),
            OnCommandVerbUnexpectedError));
        return verbs;
    }

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    /// <param name="disposing">
    /// <strong>true</strong> to release both unmanaged and managed resources,
    /// otherwise, <strong>false</strong>.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // ValueOrDefault is used here because reading Value on the Lazy would create a dialog just
        // to dispose it.
        _lazyPointEditorDialog.ValueOrDefault()?.Dispose();
        base.Dispose(disposing);
    }

    [NotNull]
    private PointEditorDialog PointEditorDialog => _lazyPointEditorDialog.Value;

    [NotNull]
    private readonly Lazy<PointEditorDialog> _lazyPointEditorDialog = new Lazy<PointEditorDialog>();

    [ThrowsNothing]
    private void BindToPoint([NotNull] BindingExtender bindingExtender, [NotNull] IComponent extendee)
    {
        var connectivity = Binder.Connectivity;
        if (connectivity != null)
        {
            // When the binder has no connectivity, the dialog keeps the one from an earlier bind.
            PointEditorDialog.Connectivity = connectivity;
        } // if

        var binding = (PointBinding)Binder.CreateBinding(typeof(PointBinding));
        if (PointEditorDialog.Point == null)
        {
            PointEditorDialog.Point = binding.Point;
        }
        else
        {
            // The dialog's point from a previous bind may already belong to a binding, so a clone
            // is edited instead. A point that is not ICloneable falls back to the new binding's
            // own point.
            PointEditorDialog.Point = (PointEditorDialog.Point as ICloneable)?.Clone() ?? binding.Point;
        } // if
        // On cancel the created binding is dropped without being added.
        if (PointEditorDialog.ShowDialog() != DialogResult.OK)
            return;
        binding.Point = PointEditorDialog.Point;
        binding.ValueTarget.TargetComponent = extendee;

        AddBinding(bindingExtender, extendee, binding);
    }
}

///////////////////////////////////////////////////////////////////////////////////////////////////

} // BriviNex.BaseLib.Forms.Design
