using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Template for type editors that are implementing higher level CRT conventions.
/// </summary>
[CLSCompliant(false), ComVisible(false)]
public class CommonUITypeEditor : UITypeEditor
{

/// <summary>
/// Constructor.
/// </summary>
public CommonUITypeEditor()
{
}

/// <summary>
/// Gets the editing style of the <see cref="EditValue" /> method.
/// </summary>
/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
/// <returns>A UITypeEditorEditStyle value that indicates the style of editor used by the EditValue method.
/// If the UITypeEditor does not support this method, then GetEditStyle will return UITypeEditorEditStyle.None.</returns>
public sealed override UITypeEditorEditStyle GetEditStyle([CanBeNull] ITypeDescriptorContext? context)
{
	// An unexpected failure is reported and mapped to None, so the host treats the property as
	// having no editor instead of crashing.
	return FuncExtension.SafeInvoke(
		() =>
			UnsafeGetEditStyle(context),
		e =>
		{
			OnUnexpectedError(null, e);
		},
		UITypeEditorEditStyle.None);
}

/// <summary>
/// Paints a visual representation of the specified value by using the specified
/// <see cref="T:System.Drawing.Graphics" /> object. This method is generally used to paint a short text or graphical
/// representation of the object's value.
/// </summary>
/// <param name="e">A <see cref="T:System.Drawing.Design.PaintValueEventArgs" /> containing essential supporting
/// information for painting the representation of the value.</param>
public sealed override void PaintValue(PaintValueEventArgs e)
{
	// The null check runs outside the guarded call, so a null argument still reaches the caller
	// instead of being swallowed and reported.
	Always.RequiresNotNull(e, nameof(e));

	// Painting has no result to fall back on; an error is reported and the paint is skipped.
	ActionExtension.SafeInvoke(
		() =>
			UnsafePaintValue(e),
		ex =>
		{
			OnUnexpectedError(null, ex);
		});
}

/// <summary>
/// Indicates whether the <see cref="M:System.Drawing.Design.UITypeEditor.PaintValue" /> method is supported.
/// </summary>
/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
/// <returns>True if <see cref="M:System.Drawing.Design.UITypeEditor.PaintValue" /> is implemented; otherwise
/// false.</returns>
public sealed override bool GetPaintValueSupported([CanBeNull] ITypeDescriptorContext? context)
{
	// A failure here is reported and answered with false, so the host simply skips painting the
	// value.
	return FuncExtension.SafeInvoke(
		() =>
			UnsafeGetPaintValueSupported(context),
		e =>
		{
			OnUnexpectedError(null, e);
		},
		false);
}

/// <summary>
/// Edits the specified object's value using the editor style indicated by the
/// <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle" /> method.
/// </summary>
/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that can be used to
/// gain additional context information.</param>
/// <param name="provider">An <see cref="T:System.IServiceProvider" /> that this editor can use to obtain
/// services.</param>
/// <param name="value">The object to edit.</param>
/// <returns>The new value of the object. If the value of the object has not changed, this should return the same
/// object it was passed.</returns>
public sealed override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
{
	// If the override throws, the designer keeps the value it passed in, so a failed edit leaves
	// the property unchanged rather than cleared.
	return FuncExtension.SafeInvoke(
		() =>
			UnsafeEditValue(context, provider, value),
		e =>
		{
			// Only this path forwards the provider to the error hook, because only editing
			// receives one; the other entry points pass null.
			OnUnexpectedError(provider, e);
		},
		value);
}

/// <summary>
/// Invoked when an unexpected error is encountered.
/// </summary>
/// <param name="serviceProvider">A service provider.</param>
/// <param name="exception">The exception.</param>
/// <param name="methodName">Name of the method in which the error occurred.</param>
protected virtual void OnUnexpectedError([CanBeNull] IServiceProvider? serviceProvider, [NotNull] Exception exception,
	[CallerMemberName, CanBeNull] string? methodName = null)
{
	// The default hook only validates its argument; derived editors override it to log or show the
	// error. The caller name is filled in by the compiler, so overrides can tell which entry point
	// failed.
	Always.RequiresNotNull(exception, nameof(exception));
}

/// <summary>
/// (unsafe) Edits the specified object's value using the editor style indicated by the
/// <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle" /> method.
/// </summary>
/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that can be used to
/// gain additional context information.</param>
/// <param name="provider">An <see cref="T:System.IServiceProvider" /> that this editor can use to obtain
/// services.</param>
/// <param name="value">The object to edit.</param>
/// <returns>The new value of the object. If the value of the object has not changed, this should return the same
/// object it was passed.</returns>
[CanBeNull]
protected virtual object? UnsafeEditValue([CanBeNull] ITypeDescriptorContext? context, [CanBeNull] IServiceProvider? provider, [CanBeNull] object? value)
{
	// The default defers to the base editor; overrides do the real editing and may throw, since
	// the public wrapper catches and reports errors.
	return base.EditValue(context, provider, value!)!;
}

/// <summary>
/// (unsafe) Gets the editing style of the <see cref="EditValue" /> method.
/// </summary>
/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
/// <returns>A UITypeEditorEditStyle value that indicates the style of editor used by the EditValue method.
/// If the UITypeEditor does not support this method, then GetEditStyle will return UITypeEditorEditStyle.None.</returns>
protected virtual UITypeEditorEditStyle UnsafeGetEditStyle([CanBeNull] ITypeDescriptorContext? context)
{
	// The default keeps the base style; overrides choose Modal or DropDown to enable editing.
	return base.GetEditStyle(context!)!;
}

/// <summary>
/// (unsafe) Indicates whether the <see cref="M:System.Drawing.Design.UITypeEditor.PaintValue" /> method is
/// supported.
/// </summary>
/// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
/// <returns>True if <see cref="M:System.Drawing.Design.UITypeEditor.PaintValue" /> is implemented; otherwise
/// false.</returns>
protected virtual bool UnsafeGetPaintValueSupported([CanBeNull] ITypeDescriptorContext? context)
{
	// The default keeps the base answer; overrides return true when they also override the paint
	// method.
	return base.GetPaintValueSupported(context);
}

/// <summary>
/// (unsafe) Paints a visual representation of the specified value by using the specified
/// <see cref="T:System.Drawing.Graphics" /> object. This method is generally used to paint a short text or graphical
/// representation of the object's value.
/// </summary>
/// <param name="e">A <see cref="T:System.Drawing.Design.PaintValueEventArgs" /> containing essential supporting
/// information for painting the representation of the value.</param>
protected virtual void UnsafePaintValue([NotNull] PaintValueEventArgs e)
{
	// Checked again because derived classes or direct callers may reach this method without
	// passing through the public wrapper.
	Always.RequiresNotNull(e, nameof(e));
	base.PaintValue(e);

}

} // class CommonUITypeEditor
} // namespace BriviNex.BaseLib.Forms.Design
