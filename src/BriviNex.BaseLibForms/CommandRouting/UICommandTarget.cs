using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.CommandRouting.Extensions;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting;

/// <summary>
/// Command target for UI commands.
/// </summary>
/// <remarks>
/// This type does not surface the whole functionality of <see cref="UICommandRoutingEngine"/>. The control itself is used
/// as the observable control, and the component places itself into its parent control's <see cref="UICommandRouter"/> class.
/// For more complex routing scenarios, use either the lower-level UICommandRoutingEngine or UICommandRouter class.
/// </remarks>
[ComVisible(false)]
[Description("Command target for UI commands.")]
[DisplayName("UI Command Target")]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public sealed class UICommandTarget : Component, IUICommandRoutingTarget
{
    /// <summary>
    /// The trace switch used by the component.
    /// </summary>
    [Switch(TraceSwitchName, typeof(TraceSwitch), SwitchDescription = "Command target for UI commands.")]
    [SwitchDefault(TraceSwitchName, "Off")]
    [NotNull]
    internal static TraceSwitch TraceSwitch { get; } = BriviNex.BaseLib.Diagnostics.Managed.SwitchManager.Instance
        .ProtectedGetTraceSwitch(TraceSwitchName);

    private const string TraceSwitchName = "BriviNex.Forms.UICommandTarget";

    /// <summary>
    /// The container control.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Control _containerControl;

    /// <summary>
    /// The command routing engine.
    /// </summary>
    [CanBeNull]
    private UICommandRoutingEngine _engine;

    /// <summary>
    /// The observable control.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Control _observableControl;

    /// <summary>
    /// The command router.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UICommandRouter _router;

    /// <summary>
    /// The command handler tuples of all defined commands. A command handled by several target
    /// objects has one tuple for each of them.
    /// </summary>
    [NotNull] [ItemNotNull]
    private readonly List<Tuple<EventHandler<UIExecuteCommandEventArgs>,
        EventHandler<UICheckCommandEnabledEventArgs>>> _commandTupleList = new();

    /// <summary>
    /// The list of objects defining the commands.
    /// </summary>
    [ItemNotNull] [NotNull]
    private readonly List<object> _targetObjectList = new();

    /// <summary>
    /// Required designer variable.
    /// </summary>
    [CanBeNull]
    private IContainer components;

    /// <summary>
    /// Constructs a new instance of the <see cref="UICommandTarget" /> class.
    /// </summary>
    public UICommandTarget()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Constructs a new instance of the <see cref="UICommandTarget" /> class given the container.
    /// </summary>
    /// <param name="container">The container to use.</param>
    public UICommandTarget([NotNull] IContainer container)
    {
        Always.RequiresNotNull(container);

        // The component joins the container before its own components container is created.
        container.Add(this);
        InitializeComponent();
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Tells whether to enable/disable the menu item or tool button.
    /// </summary>
    [Description("Tells whether to enable/disable the menu item or tool button.")]
    [DisplayName("Check Command Enabled")]
    [field: NonSerialized]
    public event EventHandler<UICheckCommandEnabledEventArgs> CheckCommandEnabled;

    /// <summary>
    /// Executes the given command.
    /// </summary>
    [Description("Executes the given command.")]
    [DisplayName("Execute Command")]
    [field: NonSerialized]
    public event EventHandler<UIExecuteCommandEventArgs> ExecuteCommand;

    /// <summary>
    /// Update UI states.
    /// </summary>
    [Description("Update UI states.")]
    [DisplayName("Update UI")]
    [field: NonSerialized]
    public event EventHandler UpdateUI;

    /// <summary>
    /// The container control.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The container control.")]
    [DisplayName("Container Control")]
    public Control ContainerControl
    {
        get => _containerControl;
        set => _containerControl = value;
    }

    [CanBeNull]
    [DefaultValue(null)]
    [Description("The observable control.")]
    [DisplayName("Observable Control")]
    public Control ObservableControl
    {
        get => _observableControl;
        set
        {
            var oldValue = _observableControl;
            // Assigning the current value again returns early, so handle event handlers are never
            // subscribed twice.
            if (value == oldValue)
                return;
            _observableControl = value;
            OnObservableControlChanged(oldValue);
        }
    }

    /// <summary>
    /// The command router.
    /// </summary>
    /// <remarks>
    /// The property is automatically connected to the value of the container control's router.
    /// </remarks>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("The command router.")]
    [DisplayName("Router")]
    public UICommandRouter Router
    {
        get => _router;
        private set
        {
            var oldValue = _router;
            if (value == oldValue)
                return;
            _router = value;
            OnRouterChanged(oldValue);
        }
    }

    [CanBeNull]
    public override ISite Site
    {
        get => base.Site;
        set
        {
            // Setting Site to a value without a designer host, or to null, clears both
            // ContainerControl and ObservableControl.
            if (value == base.Site)
                return;
            base.Site = value;
            ContainerControl containerControl = null;
            var designerHost = value?.GetService(typeof(IDesignerHost)) as IDesignerHost;
            // Only a root component that is a ContainerControl is used. Any other root leaves both
            // controls null.
            if (designerHost != null)
                containerControl = designerHost.RootComponent as ContainerControl;
            // ContainerControl is set first, because the handle handlers triggered by
            // ObservableControl look up the router through it.
            ContainerControl = containerControl;
            ObservableControl = containerControl;
        }
    }

    /// <summary>
    /// Method adds a new target object to the command target.
    /// </summary>
    /// <param name="targetObject">The object being a target. This object may declare methods marked with UIExecuteCommandAttribute
    /// as well as UICheckCommandEnabledAttribute to become UI targets for the UI command routing.</param>
    public void AddTargetObject([NotNull] object targetObject)
    {
        Always.RequiresNotNull(targetObject);

        _targetObjectList.AddNew(targetObject);
    }

    /// <summary>
    /// Notify the router about that the state of the commands defined in this target is dirty and the UI check needs
    /// to be updated.
    /// </summary>
    public void CommandStateDirty()
    {
        // This does nothing when no router has been found yet, for example before the handle
        // exists.
        Router?.NotifyStateDirty();
    }

    /// <summary>
    /// Causes the engine to update the UI states for the command that have their invalidation method defined by this
    /// target (by calling its UpdateUI method).
    /// </summary>
    public void InvalidateUI()
    {
        // This does nothing while the router has no engine.
        Engine?.NotifyNeedUpdateUI();
    }

    /// <summary>
    /// Method removes an existing target object from the command target.
    /// </summary>
    /// <param name="targetObject">The object being a target. This object may declare methods marked with
    /// UIExecuteCommandAttribute as well as UICheckCommandEnabledAttribute to become UI targets for the
    /// UI command routing.</param>
    public void RemoveTargetObject([NotNull] object targetObject)
    {
        Always.RequiresNotNull(targetObject);

        _targetObjectList.RemoveExisting(targetObject);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>A formatted <see cref="System.String" /> that represents this instance.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, "UICommandTarget, observable {0}", ObservableControl);
    }

    #region Methods related to UI command routing

    /// <exclude/>
    UICommandResultInformation IUICommandRoutingTarget.CheckCommandEnabled(ref bool isEnabled,
        UICommand command, UICommandEventArgs args)
    {
        Always.RequiresNotNull(command);
        Always.RequiresNotNull(args);

        // IsEnabled is seeded with the incoming value. If no handler touches it, the caller gets
        // its own value back through the ref parameter.
        var eventArgs = new UICheckCommandEnabledEventArgs(command, args) { IsEnabled = isEnabled };
        OnCheckCommandEnabled(eventArgs);
        isEnabled = eventArgs.IsEnabled;
        return MakeCommandResultInformation(eventArgs.CommandResult, eventArgs.ContinueTargetSuggestion);
    }

    /// <exclude/>
    UICommandResultInformation IUICommandRoutingTarget.ExecuteCommand(UICommand command,
        UICommandEventArgs args)
    {
        Always.RequiresNotNull(command);
        Always.RequiresNotNull(args);

        var eventArgs = new UIExecuteCommandEventArgs(command, args);
        OnExecuteCommand(eventArgs);
        return MakeCommandResultInformation(eventArgs.CommandResult, eventArgs.ContinueTargetSuggestion);
    }

    /// <exclude/>
    void IUICommandRoutingTarget.UpdateUI()
    {
        OnUpdateUI();
    }

    /// <exclude/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    Control IUICommandRoutingTarget.ObservableControl => ObservableControl;

    #endregion

    /// <exclude/>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                // Clearing ObservableControl unhooks the handle events and removes the control
                // from the target list. components is null after the first Dispose, so a second
                // call skips this block.
                ObservableControl = null;
                components.Dispose();
                components = null;
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The command routing engine.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    private UICommandRoutingEngine Engine
    {
        [Pure]
        get => _engine;
        set
        {
            var oldValue = _engine;
            if (value == oldValue)
                return;
            _engine = value;
            OnEngineChanged(oldValue);
        }
    }

    /// <summary>
    /// Method adds sources detected by attributes to this target.
    /// </summary>
    private void AddSourceObjects()
    {
        // ObservableControl is non-null here because this runs only from its own HandleCreated
        // handler.
        var type = ObservableControl.GetType();
        var fieldInfoArray = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // Both fields and properties are scanned, public and non-public. GetFields does not return
        // private fields declared in base classes, so a source object there is not found.
        IEnumerable<MemberInfo> propertyInfoArray = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        foreach (var memberInfo in fieldInfoArray.Concat(propertyInfoArray))
        {
            var attribute = memberInfo.SelectSingleCustomAttribute<UISourceObjectAttribute>(true);
            if (attribute == null)
                continue;
            var sourceObject = memberInfo.GetValue(ObservableControl, null);
            // A marked member that is still null when the handle is created throws, instead of
            // being skipped.
            if (sourceObject == null)
                throw new UICommandRoutingException(
                    string.Format(CultureInfo.CurrentCulture, "Member '{0}' on type '{1}' has returned a null source object.",
                        memberInfo, type)).SetErrorId("BriviNex.{22E78CDC}");
            // Only ToolStrip source objects are supported. Any other type marked as a source
            // object throws.
            if (!AddSourceObject(sourceObject))
                throw new UICommandRoutingException(
                    string.Format(CultureInfo.CurrentCulture, "Cannot add source object of type \"{0}\", returned by member '{1}' on type '{2}'.",
                        sourceObject.GetType(), memberInfo, type)).SetErrorId("BriviNex.{39F961AE}");
        }
    }

    /// <summary>
    /// Method that is called for each member marked by "signaling source object" attribute.
    /// </summary>
    /// <param name="obj">The object to add.</param>
    /// <returns>True on success, false if the conversion failed.</returns>
    private bool AddSourceObject([NotNull] object obj)
    {
        if (obj is ToolStrip toolStrip)
        {
            this.AddSourceToolStrip(toolStrip);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Method defines the commands from all target objects.
    /// </summary>
    private void DefineAllCommands()
    {
        foreach (var targetObject in _targetObjectList)
            DefineCommands(targetObject);
    }

    /// <summary>
    /// Method defines the targets using attributes.
    /// </summary>
    /// <param name="targetObject">The target object that is being defined.</param>
    private void DefineCommands([NotNull] object targetObject)
    {
        var type = targetObject.GetType();
        // Find execute command handlers
        var executeDictionary = new Dictionary<UICommand, EventHandler<UIExecuteCommandEventArgs>>();
        var checkEnabledDictionary = new Dictionary<UICommand, EventHandler<UICheckCommandEnabledEventArgs>>();
        // Static methods are included. They are invoked with a null target.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        var methodInfoArray = type.GetMethods(flags);
        foreach (var methodInfo in methodInfoArray)
        {
            // Declarations of this command.
            var executeCommandAttributes = methodInfo.GetCustomAttributes<UIExecuteCommandAttribute>(true);
            foreach (var attribute in executeCommandAttributes)
            {
                var command = attribute.Command;
                var newEventHandler = MakeExecuteCommandEventHandler(targetObject, command, methodInfo);
                // Duplicates are only detected within one target object. Two different target
                // objects may both handle the same command.
                if (executeDictionary.ContainsKeyWithCheck(command))
                    throw new UICommandRoutingException(string.Format(CultureInfo.CurrentCulture, "Attempt to define method '{0}' on type '{1}' as duplicate execute command handler for command '{2}'.",
                        methodInfo, type, command)).SetErrorId("BriviNex.{8D6A91A4}");
                executeDictionary.AddNew(command, newEventHandler);
            }
            // Declarations of this command.
            var checkCommandAttributes = methodInfo.GetCustomAttributes<UICheckCommandEnabledAttribute>(true);
            foreach (var attribute in checkCommandAttributes)
            {
                var command = attribute.Command;
                var newEventHandler = MakeCheckCommandEnabledEventHandler(targetObject, command, methodInfo);
                if (checkEnabledDictionary.ContainsKeyWithCheck(command))
                    throw new UICommandRoutingException(string.Format(CultureInfo.CurrentCulture, "Attempt to define method '{0}' on type '{1}' as duplicate check command enabled handler for command '{2}'.",
                        methodInfo, type, command)).SetErrorId("BriviNex.{9EB21A52}");
                checkEnabledDictionary.AddNew(command, newEventHandler);
            }
        }

        // define commands, knowing all execute and check handlers for each specified command ("default" handlers in case caller has not specified any)
        foreach (var command in executeDictionary.Keys.Union(checkEnabledDictionary.Keys))
        {
            if (!executeDictionary.TryGetValue(command, out var executeCommandEventHandler))
                executeCommandEventHandler = (_, _) => { };

            if (!checkEnabledDictionary.TryGetValue(command, out var checkCommandEnabledEventHandler))
                checkCommandEnabledEventHandler = (_, args) =>
                {
                    // Every registered handler is raised for every command, so each one must
                    // ignore commands other than its own.
                    if (args.Command == command)
                    {
                        args.IsEnabled = true;
                        args.CommandResult = UICommandResult.WasProcessed;
                    }
                };

            var commandTuple = this.AddCommandHandlers(executeCommandEventHandler,
                checkCommandEnabledEventHandler);

            // Put it where Removal knows about it
            _commandTupleList.Add(commandTuple);
        }
    }

    /// <summary>
    /// Method that generates event handler for execute command given the target object, command and methodInfo.
    /// </summary>
    /// <param name="targetObject">The target object that is being defined.</param>
    /// <param name="command">The command.</param>
    /// <param name="methodInfo">The method information.</param>
    /// <returns>Event handler for execute command.</returns>
    [NotNull]
    private static EventHandler<UIExecuteCommandEventArgs> MakeExecuteCommandEventHandler(
        [NotNull] object targetObject, [NotNull] UICommand command, [NotNull] MethodInfo methodInfo)
    {
        return delegate(object _, UIExecuteCommandEventArgs args)
        {
            // This is the same per-command filter as in the check handler, because all execute
            // handlers share one event.
            if (args.Command != command)
                return;
            var target = methodInfo.IsStatic ? null : targetObject;
            object returnValue;
            switch (methodInfo.GetParameters().Length)
            {
                case 0:
                    returnValue = methodInfo.Invoke(target, null);
                    break;
                case 1:
                    // A single parameter receives the command's Data unchanged, so its type must
                    // match whatever the sender put there.
                    returnValue = methodInfo.Invoke(target, new[] { args.CommandEventArgs.Data });
                    break;
                default:
                    throw new NotImplementedException("Attribute-based UI methods with more than one parameter are not yet implemented.")
                        .SetErrorId("BriviNex.{D16085AA}");
            }
            // A void or non-bool return counts as handled. A bool method returning false leaves
            // CommandResult as it was before the call.
            var eventResult = true;
            if (methodInfo.ReturnType == typeof(bool))
                eventResult = (bool)returnValue;
            if (eventResult)
                args.CommandResult = UICommandResult.WasProcessed;
        };
    }

    /// <summary>
    /// Method that generates event handler for 'check command enabled' given the target object, command and methodInfo.
    /// </summary>
    /// <param name="targetObject">The target object that is being defined.</param>
    /// <param name="command">The command.</param>
    /// <param name="methodInfo">The method information.</param>
    /// <returns>Event handler for check command enabled.</returns>
    [NotNull]
    private static EventHandler<UICheckCommandEnabledEventArgs> MakeCheckCommandEnabledEventHandler(
        [NotNull] object targetObject, [NotNull] UICommand command, [NotNull] MethodInfo methodInfo)
    {
        return delegate(object _, UICheckCommandEnabledEventArgs args)
        {
            if (args.Command != command)
                return;
            var returnType = methodInfo.ReturnType;
            // The return type is checked only when the command is first checked, not when it is
            // defined. A wrongly declared method therefore fails at runtime on first use.
            if (returnType != typeof(bool))
                throw new UICommandRoutingException(
                    string.Format(CultureInfo.CurrentCulture, "Return type of check command enabled method '{0}' on type '{1}' is '{2}', but it should be 'System.Boolean'.",
                        methodInfo, methodInfo.DeclaringType, returnType)).SetErrorId("BriviNex.{B91339C1}");
            var target = methodInfo.IsStatic ? null : targetObject;
            object isEnabledObject;

            switch (methodInfo.GetParameters().Length)
            {
                case 0:
                    isEnabledObject = methodInfo.Invoke(target, null);
                    break;
                case 1:
                    // The method fills the array slot through its ref or out parameter, and
                    // reflection copies that value back into the array. The value is then handed
                    // back through Data, which must be a Wrapper, or the cast throws.
                    var parameters = new object[1];
                    isEnabledObject = methodInfo.Invoke(target, parameters);
                    ((Wrapper<object>)args.CommandEventArgs.Data).Wrapped = parameters[0];
                    break;
                default:
                    throw new NotImplementedException("Attribute-based UI methods with more than one parameter are not yet implemented.")
                        .SetErrorId("BriviNex.{8512AB0A}");
            }

            // A bool return is guaranteed by the check above, so this unboxing cannot fail.
            args.IsEnabled = (bool)isEnabledObject;
            args.CommandResult = UICommandResult.WasProcessed;
        };
    }

    /// <summary>
    /// Method that creates a UICommandResultInformation from the UICommandResult. It retains the continue target
    /// suggestion if present.
    /// </summary>
    /// <param name="commandResult">The command result.</param>
    /// <param name="continueTargetSuggestion">The continue target suggestion.</param>
    /// <returns>UICommandResultInformation.</returns>
    [NotNull]
    private static UICommandResultInformation MakeCommandResultInformation(UICommandResult commandResult, [CanBeNull] IUICommandRoutingTarget continueTargetSuggestion)
    {
        // A continue target suggestion needs its own instance to carry it. Otherwise the two
        // common results reuse the shared static instances, and any other result gets a fresh one.
        if (continueTargetSuggestion != null)
            return new UICommandResultInformation(commandResult)
            {
                ContinueTargetSuggestion = continueTargetSuggestion,
            };
        switch (commandResult)
        {
            case UICommandResult.WasProcessed:
                return UICommandResultInformation.WasProcessed;
            case UICommandResult.ContinueRouting:
                return UICommandResultInformation.ContinueRouting;
            default:
                return new UICommandResultInformation(commandResult);
        }
    }

    /// <summary>
    /// Router and Engine are resolved before the commands are defined. Setting Engine registers
    /// this target with the engine through OnEngineChanged, so the target is attached by the time
    /// its command handlers are added. Source objects are scanned last, after all commands exist.
    /// </summary>
    private void ObservableControlOnHandleCreated([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        UpdateRouter();
        DefineAllCommands();
        AddSourceObjects();
    }

    /// <summary>
    /// Commands are undefined while Router and Engine still hold their current values, and only
    /// then is the router looked up again. The handle can be created again later, so this pair of
    /// handlers may run more than once for the same control.
    /// </summary>
    private void ObservableControlOnHandleDestroyed([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        UndefineAllCommands();
        UpdateRouter();
    }

    /// <summary>
    /// Raises the CheckCommandEnabled event.
    /// </summary>
    /// <param name="e">The instance containing the event data.</param>
    private void OnCheckCommandEnabled([NotNull] UICheckCommandEnabledEventArgs e)
    {
        CheckCommandEnabled?.Invoke(this, e);
    }

    /// <summary>
    /// Handles a change of the Engine property.
    /// </summary>
    /// <param name="oldValue">The old value of the property.</param>
    private void OnEngineChanged([CanBeNull] UICommandRoutingEngine oldValue)
    {
        // Without a container control nothing is registered with or removed from any engine. This
        // includes the old engine.
        if (ContainerControl == null)
            return;

        // The old engine is unregistered using the current ContainerControl, so the two must not
        // be changed independently.
        oldValue?.RemoveControlTarget(ContainerControl);

        if (Engine != null)
            Engine.AddControlTarget(ContainerControl, this);
    }

    /// <summary>
    /// Raises the ExecuteCommand event.
    /// </summary>
    /// <param name="e">The instance containing the event data.</param>
    private void OnExecuteCommand([NotNull] UIExecuteCommandEventArgs e)
    {
        ExecuteCommand?.Invoke(this, e);
    }

    /// <summary>
    /// Handles a change of the ObservableControl property.
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    private void OnObservableControlChanged([CanBeNull] Control oldValue)
    {
        if (oldValue != null)
        {
            // The observable control is itself a target object, so its own attributed methods
            // become command handlers. It is removed before unsubscribing, mirroring the order
            // used when it is added.
            RemoveTargetObject(oldValue);
            oldValue.HandleCreated -= ObservableControlOnHandleCreated;
            oldValue.HandleDestroyed -= ObservableControlOnHandleDestroyed;
        }

        var newValue = _observableControl;
        if (newValue != null)
        {
            // Subscribing before the handle exists is what triggers the whole setup. If the handle
            // already exists, HandleCreated will not fire for it.
            newValue.HandleCreated += ObservableControlOnHandleCreated;
            newValue.HandleDestroyed += ObservableControlOnHandleDestroyed;
            AddTargetObject(newValue);
        }
    }

    /// <summary>
    /// Handles a change of the Router property.
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    private void OnRouterChanged([CanBeNull] UICommandRouter oldValue)
    {
        // The EngineChanged subscription follows the router, so only the current router can change
        // Engine.
        if (oldValue != null)
            oldValue.EngineChanged -= RouterOnEngineChanged;

        if (Router != null)
            Router.EngineChanged += RouterOnEngineChanged;
    }

    /// <summary>
    /// Raises the UpdateUI event.
    /// </summary>
    private void OnUpdateUI()
    {
        UpdateUI?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Handles the EngineChanged event of the Router object.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void RouterOnEngineChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        Engine = Router?.Engine;
    }

    /// <summary>
    /// Method that undefines all defined commands.
    /// </summary>
    private void UndefineAllCommands()
    {
        foreach (var value in _commandTupleList)
            this.UndefineCommand(value);
        // The list is emptied so that a later HandleCreated can define the same commands
        // again from scratch.
        _commandTupleList.Clear();
    }

    /// <summary>
    /// Method that updates the router.
    /// </summary>
    private void UpdateRouter()
    {
        // Without a container control there is no router, and therefore no engine.
        Router = ContainerControl == null ? null : UICommandRouter.FindRouter(ContainerControl);
        Engine = Router?.Engine;
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
}
