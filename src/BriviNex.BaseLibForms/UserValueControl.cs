using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// A user control that is associated with a value, and is also a service scope.
/// </summary>
[ComVisible(false)]
[Designable(true)]
[Description("A user control that is associated with a value, and is also a service scope.")]
[DisplayName("User Value Control")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UserValueControl : System.Windows.Forms.UserControl, IServiceScope, IValueControl
{

/// <summary>
/// Constructor
/// </summary>
public UserValueControl()
{
    this.InitializeComponent();
}

/// <summary>
/// Returns the service provider.
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[NotNull]
public IServiceProvider ServiceProvider
{
    get
    {
        // Builds a new provider on every read, so the overrides reflect the control value at that
        // moment. Without a parent, or when none is found up the chain, the null provider is used
        // as the base.
        var serviceProvider = this.Parent?.FindRuntimeServiceProvider() ?? NullServiceProvider.Instance;
        var overridingServiceProvider = new OverridingServiceProvider(serviceProvider);
        // Overrides are layered over the base provider, so any service not overridden falls
        // through to the host.
        OverrideServices(overridingServiceProvider);
        return overridingServiceProvider;
    }
}


/// <summary>
/// Gets a value indicating whether the property can effectively be set to null by the interactive user.
/// </summary>
[Category("Traits")]
[DefaultValue(false)]
[Description("Determines whether the interactive user of the control can set the value to null.")]
[DisplayName("Is Nullable")]
public virtual bool IsNullable => this.RequestNullable;

/// <summary>
/// Gets a value indicating whether the property's (compatible) value can effectively have the type of the others by the interactive user.
/// </summary>
[Category("Traits")]
[DefaultValue(false)]
[Description("Determines whether the interactive user of the control can change the type of the value.")]
[DisplayName("Is Polymorphic")]
public virtual bool IsPolymorphic => this.RequestPolymorphic;

/// <summary>
/// Gets a value indicating whether the property can be written.
/// </summary>
[Category("Traits")]
[DefaultValue(true)]
[Description("Determines whether the interactive user of the control can change the value.")]
[DisplayName("Is Read-Write")]
public virtual bool IsReadWrite => this.RequestReadWrite;

/// <summary>
/// Gets the Id of the page that the control displays.
/// </summary>
[Category("Traits")]
[DefaultValue(0)]
[Description("The Id of the page that the control displays.")]
[DisplayName("Page Id")]
public virtual int PageId => 0;


/// <summary>
/// Gets or sets a value indicating whether the property can be set to null by the interactive user.
/// </summary>
[Category("Requirements")]
[DefaultValue(false)]
[Description("Requests that the interactive user of the control can set the value to null.")]
[DisplayName("Request Nullable")]
public bool RequestNullable
{
    get => this._requestNullable;
    set
    {
        // Equal values return early, so the change hook runs only on a real change and always
        // receives the previous value.
        if (value == _requestNullable)
            return;
        var oldValue = _requestNullable;
        _requestNullable = value;
        this.OnRequestNullableChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets a value indicating whether the property's (compatible) value can effectively have the type of the others by the interactive user.
/// </summary>
[Category("Requirements")]
[DefaultValue(false)]
[Description("Requests that the interactive user of the control can change the type of the value.")]
[DisplayName("Request Polymorphic")]
public bool RequestPolymorphic
{
    get => this._requestPolymorphic;
    set
    {
        if (value == _requestPolymorphic)
            return;
        var oldValue = _requestPolymorphic;
        _requestPolymorphic = value;
        this.OnRequestPolymorphicChanged(oldValue);
    }
}

/// <summary>
/// Gets or sets a value indicating whether the value can be written.
/// </summary>
[Category("Requirements")]
[DefaultValue(true)]
[Description("Requests that the interactive user of the control can change the value.")]
[DisplayName("Request Read-Write")]
public bool RequestReadWrite
{
    get => this._requestReadWrite;
    set
    {
        if (value == _requestReadWrite)
            return;
        var oldValue = _requestReadWrite;
        _requestReadWrite = value;
        this.OnRequestReadWriteChanged(oldValue);
    }
}

/// <summary>
/// Returns the actual value.
/// </summary>
public virtual Object GetControlValue()
{
    return null;
}

/// <summary>
/// Sets the value to actual value;
/// </summary>
public virtual void SetControlValue(Object value)
{
}

/// <summary>
/// Executes when the <see cref="RequestNullable"/> property has changed.
/// </summary>
protected virtual void OnRequestNullableChanged(bool oldValue)
{
}

/// <summary>
/// Executes when the <see cref="RequestPolymorphic"/> property has changed.
/// </summary>
protected virtual void OnRequestPolymorphicChanged(bool oldValue)
{
}

/// <summary>
/// Executes when the <see cref="RequestReadWrite"/> property has changed.
/// </summary>
protected virtual void OnRequestReadWriteChanged(bool oldValue)
{
}

/// <summary>
/// Performs a service override.
/// </summary>
protected virtual void OverrideServices([NotNull] OverridingServiceProvider overridingServiceProvider)
{
    Always.RequiresNotNull(overridingServiceProvider, nameof(overridingServiceProvider));

    // With no value there is nothing to edit, so no services are overridden and callers see only
    // the base provider.
    var controlValue = this.GetControlValue();
    if (controlValue == null)
        return;

    // Reading Handle creates the window handle if it does not exist yet, so this step needs a
    // control that can create its window.
    overridingServiceProvider.AddServiceOverride(typeof(IWin32Window), Win32Window.FromIntPtr(this.Handle));

    overridingServiceProvider.AddServiceOverride(
        typeof(IValueChangedNotificationSink),
        new ActionValueChangedNotificationSink(
            value =>
            {
                // The host's sink is notified first, so it sees every change. The value is written
                // back only when it is the same reference captured when the provider was built;
                // object == compares references here.
                overridingServiceProvider.BaseServiceProvider.GetService<IValueChangedNotificationSink>()?.OnValueChanged(value);
                if (value == controlValue)
                    this.SetControlValue(value);
            }));
}

/// <summary>
/// Sets the error text to the control.
/// </summary>
protected void SetControlError([NotNull] Control control, [CanBeNull] string value)
{
    Always.RequiresNotNull(control, nameof(control));

    // A null or empty text clears the error icon for that control.
    errorProvider1.SetError(control, value);
}


#region Private Stuff

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _requestNullable;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _requestPolymorphic;

/// <summary>
/// Starts as true to match the DefaultValue(true) declared on RequestReadWrite.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _requestReadWrite = true;


#endregion


#region Control's Designer Stuff

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private System.ComponentModel.IContainer components;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private System.Windows.Forms.ErrorProvider errorProvider1;

/// <summary>
/// Disposes the control.
/// </summary>
protected override void Dispose(bool disposing)
{
    // Disposing the container also disposes errorProvider1, which was created inside it.
    if (disposing && (this.components != null))
    {
        this.components.Dispose();
    }
    base.Dispose(disposing);
}

private void InitializeComponent()
{
    this.components = new System.ComponentModel.Container();
    this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
    this.SuspendLayout();
    // 
    // errorProvider1
    // 
    this.errorProvider1.ContainerControl = this;
    // 
    // UserValueControl
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Name = "UserValueControl";
    ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
    this.ResumeLayout(false);
}

#endregion


}

}
