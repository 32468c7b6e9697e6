/*
 * Routes menu commands from a Windows Forms root form to registered command targets, both to ask
 * whether a command is enabled and to execute it. Targets are registered directly through
 * AddTarget, or through a map from controls to targets. Each target is wrapped in a holder that
 * compares only by its target. The holders are kept in a list and arranged in a tree, and the
 * engine tracks which holder and tree node currently has focus. A query or execution starts at the
 * focused tree node and asks every target on the path to the root, merging their answers; with no
 * focused node it scans the list and then the control map in turn.
 */
namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.AttributeReflection;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections;
    using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Controls;
    using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Events;
    using BriviNex.BaseLib.Patterns;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Reflection.Extensions;
    using BriviNex.BaseLib.Utilities;

    #endregion

    // ReSharper disable SuggestBaseTypeForParameter
    [ComVisible(false)]
    [Description("The engine that does command routing for menu commands.")]
    public sealed partial class UICommandRoutingEngine : IDisposable
    {
        #region Object construction

        /// <stable />
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        public FastSmartWeakEvent<EventHandler<EventArgs>> StateDirty
        {
            // Returns the single event instance created in the constructor, so callers can
            // subscribe without a null check for the engine's whole lifetime.
            get
            {
                Contract.Ensures(Contract.Result<FastSmartWeakEvent<EventHandler<EventArgs>>>() != null);
                return this._stateDirty;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UICommandRoutingEngine"/> class.
        /// </summary>
        /// <param name="rootForm">The root form.</param>
        public UICommandRoutingEngine(
            [NotNull] Form rootForm)
        {
            // The engine starts with no targets and no control mappings, so nothing is routed
            // until AddTarget or AddControlTarget has been called.
            Contract.Requires(rootForm != null);

            this._rootForm = rootForm;
            this._stateDirty = new FastSmartWeakEvent<EventHandler<EventArgs>>();
            this._targetsList = new List<UICommandRoutingTargetHolder>();
            // The tree starts empty; AddTarget and RemoveTarget call RebuildTree after every
            // change to _targetsList.
            this._targetsTree = NodeTree<UICommandRoutingTargetHolder>.NewTree();

            // The engine starts flagged as needing a UI update. The control map below compares
            // keys by reference, so two distinct controls never share an entry, even if they
            // override Equals.
            this._needUpdateUI = true;

            // Set up cache of mappings
            this._controlTargetDictionary = new Dictionary<Control, IUICommandRoutingTarget>(
                ReferenceEqualityComparer<Control>.Instance);
        }

        /// <summary>
        /// Switch named after the class, with its description read from the class's
        /// DescriptionAttribute and a default level of Off, so the warning and info lines written
        /// below stay silent unless the level is raised through configuration.
        /// </summary>
        [NotNull]
        internal static readonly TraceSwitch TraceSwitch =
            new TraceSwitch("UICommandRoutingEngine",
            typeof(UICommandRoutingEngine).SelectSingleCustomAttribute<DescriptionAttribute>().Description,
            System.Diagnostics.TraceLevel.Off.ToString());

        /// <summary>
        /// Static counterpart of ObjectInvariant: the trace switch must exist before any routing
        /// code checks its levels.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(TraceSwitch != null);
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are dropped from non-DEBUG builds,
        /// and so is the evaluation of their arguments, such as the formatted tree dump.
        /// </summary>
        [Conditional("DEBUG")]
        private static void WriteDebugLine(
            [NotNull] string message)
        {
            Contract.Requires(message != null);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Only raises the flag; no UI work is done in this call.
        /// </summary>
        public void NotifyNeedUpdateUI()
        {
            this._needUpdateUI = true;
        }

        /// <summary>
        /// True performs the update at once through DoUpdateUI; false only marks the UI as stale,
        /// exactly like the parameterless overload.
        /// </summary>
        public void NotifyNeedUpdateUI(
            bool immediatelyRequired)
        {
            if (immediatelyRequired)
            {
                this.DoUpdateUI();
            }
            else
            {
                this.NotifyNeedUpdateUI();
            }
        }

        /// <summary>
        /// Add a specific target to the engine.
        /// </summary>
        /// <param name="target">The target to add to the engine.</param>
        /// <remarks>
        /// This interface need only be used to add targets that are not
        /// associated with a specific control.
        /// </remarks>
        public void AddTarget(
            [CanBeNull] IUICommandRoutingTarget target)
        {
            // A null target is ignored without error.
            if (target != null)
            {
                // Removing first means that re-adding a target (holders compare by target) leaves
                // a single holder, now at the end of the list, instead of a duplicate.
                this.RemoveTarget(target);

                this._targetsList.Add(new UICommandRoutingTargetHolder(target, this));

                // Order matters: the list is updated, then the tree is rebuilt, then ParentChanged
                // is wired on the target's control and all its ancestors, and only then is focus
                // recomputed, so that _currentFocusedNode refers to a node of the new tree.
                this.RebuildTree();
                this.WireParentChangedEvents(target.ObservableControl);
                this.UpdateCurrentFocusState();
            }
        }

        /// <summary>
        /// Adds a mapping between a particular control (which has the specified target) and the given
        /// target. Such a mapping is needed only if the given control does not know how to get at
        /// its target by another way.
        /// </summary>
        public void AddControlTarget(
            [NotNull] Control control,
            [NotNull] IUICommandRoutingTarget target)
        {
            // Both control and target are required.
            Contract.Requires(control != null);
            Contract.Requires(target != null);

            // Remapping a known control only swaps the target and does not hook the control again,
            // so each control is hooked once however often it is remapped.
            if (this._controlTargetDictionary.ContainsKey(control))
            {
                this._controlTargetDictionary[control] = target;
            }
            else
            {
                this._controlTargetDictionary.Add(control, target);
                // we need "Idle" here because Idle event of application happens too late when "Command" event is processed
                this.HookControl(control);
            }
        }

        /// <summary>
        /// Removes a mapping between a particular control and its target.
        /// </summary>
        public void RemoveControlTarget(
            [NotNull] Control control)
        {
            Contract.Requires(control != null);

            // Dictionary.Remove returns false for an unmapped control, so only controls hooked by
            // AddControlTarget are unhooked.
            if (this._controlTargetDictionary.Remove(control))
            {
                this.UnhookControl(control);
            }
        }

        /// <summary>
        /// enabled starts false and is passed by ref to each target's CheckCommandEnabled, so the
        /// value left by the last target that writes it is returned. With a focused node, targets
        /// run from the focused one up to the root, so a root-side writer overrides the focused
        /// one. In the fallback scan, the first target that returns anything other than
        /// UnknownCommand stops the scan.
        /// </summary>
        public bool IsCommandEnabled([NotNull] UICommand command)
        {
            Contract.Requires(command != null);

            bool enabled = false;
            this.PerformCoreRouting<object>(new CommandRoutingContext(), (target, args) => target.Target.CheckCommandEnabled(ref enabled, command, null), null);
            return enabled;
        }

        /// <summary>
        /// Same routing as the overload above, except that every target also receives args.
        /// </summary>
        public bool IsCommandEnabled([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            Contract.Requires(command != null);
            Contract.Requires(args != null);

            bool enabled = false;
            this.PerformCoreRouting(
                new CommandRoutingContext(),
                (target, targetArgs) => target.Target.CheckCommandEnabled(ref enabled, command, args),
                args);
            return enabled;
        }

        /// <summary>
        /// With a focused node, every target on the route from the focused node to the root
        /// receives ExecuteCommand, not just the first one that knows the command. Only the Result
        /// part of the merged information is returned.
        /// </summary>
        public UICommandResult ExecuteCommand([NotNull] UICommand command)
        {
            Contract.Requires(command != null);

            return this.PerformCoreRouting<object>(new CommandRoutingContext(), (target, args) => target.Target.ExecuteCommand(command, null), null).Result;
        }

        /// <summary>
        /// Same as the overload above, with args forwarded to every target that is asked.
        /// </summary>
        public UICommandResult ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            Contract.Requires(command != null);
            Contract.Requires(args != null);

            return this.PerformCoreRouting(new CommandRoutingContext(), (target, targetArgs) => target.Target.ExecuteCommand(command, targetArgs), args).Result;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// The form passed to the constructor; it never changes after construction.
        /// </summary>
        [NotNull]
        public Form RootForm
        {
            get
            {
                Contract.Ensures(Contract.Result<Form>() != null);
                return this._rootForm;
            }
        }

        #endregion

        #region Private delegates

        /// <summary>
        /// One routing step: applies a query or command to one holder's target and reports how that
        /// target answered. T is contravariant, so a step written for a base argument type can be
        /// used where a derived one is expected.
        /// </summary>
        [NotNull]
        private delegate UICommandResultInformation PerformCoreRoutingAction<in T>(
            [NotNull] UICommandRoutingTargetHolder target,
            [CanBeNull] T targetArgs);

        #endregion
        #region Private methods

        /// <summary>
        /// Entry point shared by IsCommandEnabled and ExecuteCommand. It routes along the tree when
        /// a focused node exists, and otherwise scans linearly.
        /// </summary>
        [NotNull]
        private UICommandResultInformation PerformCoreRouting<T>(
            [NotNull] CommandRoutingContext context,
            [NotNull] PerformCoreRoutingAction<T> action,
            [CanBeNull] T args)
        {
            Contract.Requires(context != null);
            Contract.Requires(action != null);
            Contract.Ensures(Contract.Result<UICommandResultInformation>() != null);

            // Find out where we currently are.
            INode<UICommandRoutingTargetHolder> currentFocusedNode = this._currentFocusedNode;
            // CalcCurrentFocusedNode falls back to the tree root, so this branch runs only when
            // the tree root itself is null.
            if (currentFocusedNode == null)
            {
                // We are not in the tree.
                if (TraceSwitch.TraceWarning)
                    Trace.WriteLine("Target not found in tree. Targets should probably be added using AddTarget method.");

                // Resort to old-fashioned sequential search
                foreach (UICommandRoutingTargetHolder item in this._targetsList)
                {
                    // The first registered target, in insertion order, that knows the command
                    // decides the result; later targets are not asked.
                    UICommandResultInformation res = action(item, args);
                    if (res.Result != UICommandResult.UnknownCommand)
                    {
                        return res;
                    }
                }

                // We even resort to old-fashioned search using more specific controls
                {
                // Records holders that answered UnknownCommand. Since holders are equal when their
                // targets are, a target mapped to several controls is asked only once. Example:
                // controls A and B both map to target T; A's holder is asked and answers
                // UnknownCommand, and B's new holder equals it, so it is skipped.
                var resolvedControlUnknownCommandHolders = new HashSet<UICommandRoutingTargetHolder>();
                foreach (KeyValuePair<Control, IUICommandRoutingTarget> kvp in this._controlTargetDictionary)
                {
                    var holder = new UICommandRoutingTargetHolder(kvp.Value, this);

                    if (!resolvedControlUnknownCommandHolders.Contains(holder))
                    {
                        UICommandResultInformation res = action(holder, args);
                        if (res.Result != UICommandResult.UnknownCommand)
                        {
                            return res;
                        }
                        else
                        {
                            resolvedControlUnknownCommandHolders.Add(holder);
                        }
                    }

                }
                }

                // OK, finally resort to "I don't know"
                return UICommandResultInformation.UnknownCommand;
            }
            else
            {
                // Tree route: start at the focused node and climb to the root.
                return this.DoPerformCoreRouting(context, currentFocusedNode, action, args);
            }
        }

        /// <summary>
        /// Recursive walk from focusedNode up through its parents, merging each target's answer
        /// with the combined answer of everything above it. The recursion depth equals the node's
        /// depth in the tree.
        /// </summary>
        [NotNull]
        private UICommandResultInformation DoPerformCoreRouting<T>(
            [NotNull] CommandRoutingContext context,
            [CanBeNull] INode<UICommandRoutingTargetHolder> focusedNode,
            [NotNull] PerformCoreRoutingAction<T> action,
            [CanBeNull] T args)
        {
            Contract.Requires(context != null);
            Contract.Requires(action != null);
            Contract.Ensures(Contract.Result<UICommandResultInformation>() != null);

            /* It is not enough to walk the route from the "_currentFocusedTarget".
             * Consider a tabbed document interface (TDI) environment:
             *   - currently focused control is the edit control in the document window.
             *   - a print job is running, and the UI command for its abortion may only be
             *     known by the main form (parent of the controls). The UI command is somewhere in the middle of the route.
             * Therefore it is necessary to go through all the targets in the engine.
             * (These are those explicitly registered using "AddTarget" and also those using "AddControlTarget").
             */

            // First pass - walk through all targets explicitly registered
            if (focusedNode != null)
            {
                // Ask the current target
                UICommandRoutingTargetHolder currentTarget = focusedNode.Data;
                // The current node is asked before its parents, so the targets see the call in
                // order from the focused node toward the root.
                UICommandResultInformation result = action(currentTarget, args);

                UICommandResultInformation parentResult;

                // Because of command merging, we still need to enumerate through *all* targets in the route
                if (focusedNode.Parent != null)
                {
                    // The parents are always visited, even when this target already handled the
                    // command, so that their answers can be merged.
                    parentResult = this.DoPerformCoreRouting(context, focusedNode.Parent, action, args);
                }
                else
                {
                    parentResult = UICommandResultInformation.UnknownCommand;
                }

                // Example for focused node F, its parent P and root R, where only P knows the
                // command. R gives UnknownCommand. P merges its own answer with R's. F knows
                // nothing, so it takes P's merged answer unchanged.
                if (result == UICommandResultInformation.UnknownCommand)
                {
                    if (parentResult != UICommandResultInformation.UnknownCommand)
                    {
                        result = parentResult;
                    }
                }
                else
                {
                    // command processed or disabled
                    // Models.Command distinguishes between DisabledCommand.Self and DisabledCommand.Parent

                    UICommandResultInformation info = result;
                    // ReSharper disable once MergeConditionalExpression
                    result = parentResult == null ? info : UICommandResultInformation.Merge(info, parentResult);
                }

                // The combined answer for this node and all of its ancestors.
                return result;
            }
            else
            {
                return UICommandResultInformation.UnknownCommand;
            }
        }

        /// <summary>
        /// Matches by reference identity of the target. Holder equality, by contrast, uses the
        /// target's Equals.
        /// </summary>
        [CanBeNull]
        private INode<UICommandRoutingTargetHolder> LocateNode(
            [NotNull] IUICommandRoutingTarget target)
        {
            Contract.Requires(target != null);

            return this._targetsTree.Find(data => ReferenceEquals(data.Target, target));
        }

        private void application_Idle(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        #endregion

        #region Event handlers for hooking into the control tree

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.CommandRouting.Runtime.UICommandRoutingEngine.WriteDebugLine(System.String)"), SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily"), SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        private void uICommandRoutingEngine_GotFocus(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.CommandRouting.Runtime.UICommandRoutingEngine.WriteDebugLine(System.String)"), SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily"), SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        private void uICommandRoutingEngine_LostFocus(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }
        #endregion
    
        #region Private methods for UI commad routing tree support

        /// <summary>
        /// ParentChanged is raised only on the control whose parent changed, so every control from
        /// the given one up to the top-level one is subscribed. A null control subscribes nothing.
        /// </summary>
        private void WireParentChangedEvents(
            [CanBeNull] Control control)
        {
            // We need to hook ParentChanged event on all direct controls "upwards the hierarchy",
            // because such event is not propagated beyond a control up to its parents
            while (control != null)
            {
                control.ParentChanged += this.control_ParentChanged;
                control = control.Parent;
            }
        }

        private void control_ParentChanged(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        private void uICommandRoutingEngine_HandleDestroyed(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        /// <summary>
        /// Each Hook method subscribes one engine handler to one Control event and has a matching
        /// Unhook method below. Hooking the same control twice subscribes twice, and each Unhook
        /// removes one subscription.
        /// </summary>
        private void HookGotFocus(Control c)
        {
            c.GotFocus += uICommandRoutingEngine_GotFocus;
        }

        private void HookLostFocus(Control c)
        {
            c.LostFocus += uICommandRoutingEngine_LostFocus;
        }

        private void HookHandleDestroyed(Control c)
        {
            c.HandleDestroyed += uICommandRoutingEngine_HandleDestroyed;
        }

        private void HookEnter(Control c)
        {
            c.Enter += this.uICommandRoutingEngine_Enter;
        }

        private void HookLeave(Control c)
        {
            c.Leave += this.uICommandRoutingEngine_Leave;
        }

        private void HookControlAdded(Control c)
        {
            c.ControlAdded += uICommandRoutingEngine_ControlAdded;
        }

        private void HookControlRemoved(Control c)
        {
            c.ControlRemoved += uICommandRoutingEngine_ControlRemoved;
        }

        /// <summary>
        /// Removing a handler that was never added leaves the event unchanged.
        /// </summary>
        private void UnhookGotFocus(Control c)
        {
            c.GotFocus -= uICommandRoutingEngine_GotFocus;
        }

        private void UnhookLostFocus(Control c)
        {
            c.LostFocus -= uICommandRoutingEngine_LostFocus;
        }

        private void UnhookHandleDestroyed(Control c)
        {
            c.HandleDestroyed -= uICommandRoutingEngine_HandleDestroyed;
        }

        private void UnhookEnter(Control c)
        {
            c.Enter -= this.uICommandRoutingEngine_Enter;
        }

        private void UnhookLeave(Control c)
        {
            c.Leave -= this.uICommandRoutingEngine_Leave;
        }

        private void UnhookControlAdded(Control c)
        {
            c.ControlAdded -= uICommandRoutingEngine_ControlAdded;
        }

        private void UnhookControlRemoved(Control c)
        {
            c.ControlRemoved -= uICommandRoutingEngine_ControlRemoved;
        }

        #endregion

        #region Private event handlers for target registration

        /// <summary>
        /// List.Remove deletes the first holder with an equal target; AddTarget keeps at most one
        /// per target. The tree is rebuilt and focus recomputed even when the target was not
        /// registered. A null target is ignored.
        /// </summary>
        public void RemoveTarget([CanBeNull] IUICommandRoutingTarget target)
        {
            if (target != null)
            {
                this._targetsList.Remove(new UICommandRoutingTargetHolder(target, this));
                this.RebuildTree();
                this.UpdateCurrentFocusState();
            }
        }

        #endregion

        /// <summary>
        /// Depth-first search below control. A control qualifies only if it has no child controls,
        /// is focused according to ControlHelper.IsFocused, is enabled and resolves to a target, so
        /// a focused container with children never matches itself. On a match the holder is written
        /// to interfaceToFind and true is returned; the ref value is left unchanged when nothing is
        /// found.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private bool DoFindDeepestFocusedControlWithInterface(
            [CanBeNull] ref UICommandRoutingTargetHolder interfaceToFind,
            [CanBeNull] Control control)
        {
            if (control == null)
            {
                return false;
            }

            if ((control.Controls.Count == 0) &&
                ControlHelper.IsFocused(control) &&
                control.Enabled)
            {
                IUICommandRoutingTarget target = this.CommandRoutingTarget(control);
                if (target != null)
                {
                    interfaceToFind = new UICommandRoutingTargetHolder(target, this);
                    return true;
                }
            }

            // Children are searched in the order of their Controls collection, and the first match
            // ends the whole search.
            foreach (Control c in control.Controls)
            {
                bool found = this.DoFindDeepestFocusedControlWithInterface(ref interfaceToFind, c);
                if (found)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An explicit mapping from AddControlTarget wins over the control itself implementing
        /// IUICommandRoutingTarget. Null means neither applies.
        /// </summary>
        [CanBeNull]
        private IUICommandRoutingTarget CommandRoutingTarget([NotNull] Control control)
        {
            Contract.Requires(control != null);

            IUICommandRoutingTarget result;
            if (this._controlTargetDictionary.TryGetValue(control, out result))
            {
                return result;
            }

            return control as IUICommandRoutingTarget;
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private void UpdateCurrentFocusState(
            [CanBeNull] Control control)
        {
            // Walks from control up through its parents and stops at the first control that
            // resolves to a target. Example: for a text box with no target, inside a panel mapped
            // to target T, the loop stops at the panel and T becomes the focused target.
            IUICommandRoutingTarget commandRoutingTarget = null;
            while ((control != null) && ((commandRoutingTarget = this.CommandRoutingTarget(control)) == null))
            {
                control = control.Parent;
            }

            if (commandRoutingTarget != null)
            {
                // A new holder is created each time; CalcCurrentFocusedNode finds its node by
                // holder equality, which compares targets.
                this._currentFocusedTarget = new UICommandRoutingTargetHolder(commandRoutingTarget, this);
                this.CalcCurrentFocusedNode();
            }
            else
            {
                this._currentFocusedTarget = null;
                this.CalcCurrentFocusedNode();
                // Even with no target, CalcCurrentFocusedNode still runs, so the focused node
                // falls back to the tree root.
                if (TraceSwitch.TraceInfo)
                    WriteDebugLine("Current FocusedTarget = none");
            }
        }
        #region TreeBuildout

        private static void DoRebuildTree(
            [NotNull] UICommandRoutingTargetHolder parentTarget,
            [NotNull] INode<UICommandRoutingTargetHolder> parentNode)
        {
            Contract.Requires(parentTarget != null);
            Contract.Requires(parentNode != null);
        }

        /// <summary>
        /// Builds one line per node in WalkForward order: the node depth, a space, the holder's
        /// ToString, and CRLF.
        /// </summary>
        [NotNull]
        private string DoDumpTargetTree()
        {
            Contract.Ensures(Contract.Result<string>() != null);

            string result = null;
            this._targetsTree.WalkForward(node => result += node.Depth + " " + node.Data + "\r\n");
            return result;
        }

        /// <summary>
        /// Counts calls to DumpTargetTree so that successive dumps in the trace can be told apart.
        /// </summary>
        private int _dumpCount;

        [Conditional("DEBUG")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.CommandRouting.Runtime.UICommandRoutingEngine.WriteDebugLine(System.String)")]
        private void DumpTargetTree()
        {
            // The counter advances even when the switch level hides the output.
            this._dumpCount++;
            if (TraceSwitch.TraceInfo)
                WriteDebugLine(string.Format(CultureInfo.InvariantCulture, "{0}: ", this._dumpCount) + this.DoDumpTargetTree());
        }

        /// <summary>
        /// Keeps _currentFocusedNode in step with _currentFocusedTarget; it has to run again after
        /// every tree rebuild, because the old node belongs to the old tree.
        /// </summary>
        private void CalcCurrentFocusedNode()
        {
            if (this._currentFocusedTarget == null)
            {
                this._currentFocusedNode = null;
            }
            else
            {
                // Matches by holder equality, which compares targets, so the new holder from
                // UpdateCurrentFocusState still finds the node that holds the registered one.
                INode<UICommandRoutingTargetHolder> found = this._targetsTree.Find(t => t == this._currentFocusedTarget);
                this._currentFocusedNode = found;
            }

            // With no focused target, or with one that is not in the tree, routing starts at the
            // root, so only root-side targets are asked.
            if (this._currentFocusedNode == null)
            {
                this._currentFocusedNode = this._targetsTree.Root;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Finalizer path: runs Dispose(false), which skips the Application.Idle unsubscription and
        /// only marks the engine disposed.
        /// </summary>
        ~UICommandRoutingEngine()
        {
            this.Dispose(false);
        }

        private static void PerformHereAndRecursively(
            [NotNull] Control control,
            [NotNull] Action<Control> action)
        {
            Contract.Requires(control != null);
            Contract.Requires(action != null);
        }

        /// <summary>
        /// Dispose of the engine and release all references.
        /// </summary>
        public void Dispose()
        {
            // Disposes fully and stops the finalizer from running again for this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <stable />
        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Application.Idle is a static event and keeps the engine reachable while
                    // subscribed; removing a handler that was never added has no effect.
                    Application.Idle -= this.application_Idle;
                }
                this._disposed = true;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.CommandRouting.Runtime.UICommandRoutingEngine.WriteDebugLine(System.String)"), SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily"), SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        private void uICommandRoutingEngine_Enter(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "BriviNex.BaseLib.Forms.CommandRouting.Runtime.UICommandRoutingEngine.WriteDebugLine(System.String)"), SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily"), SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        private void uICommandRoutingEngine_Leave(
            [NotNull] object sender,
            [NotNull] EventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        #endregion

        #region Private methods for control hooking
        private void HookControl(
            [NotNull] Control control)
        {
            Contract.Requires(control != null);
        }

        private void UnhookControl(
            [NotNull] Control control)
        {
            Contract.Requires(control != null);
        }

        /// <summary>
        /// All core collections, the root form and the event must be non-null at all times after
        /// construction.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._controlTargetDictionary != null);
            Contract.Invariant(this._rootForm != null);
            Contract.Invariant(this._stateDirty != null);
            Contract.Invariant(this._targetsList != null);
            Contract.Invariant(this._targetsTree != null);
        }
        #endregion

        #region Private handlers for Control tree hooking
        private void uICommandRoutingEngine_ControlAdded(
            [NotNull] object sender,
            [NotNull] ControlEventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }

        private void uICommandRoutingEngine_ControlRemoved(
            [NotNull] object sender,
            [NotNull] ControlEventArgs e)
        {
            Contract.Requires(sender != null);
            Contract.Requires(e != null);
        }
        #endregion

        /// <summary>
        /// Set by NotifyNeedUpdateUI and initialised to true in the constructor.
        /// </summary>
        private bool _needUpdateUI;

        /// <summary>
        /// Explicitly registered targets, in the order they were added. It is used by the fallback
        /// scan and to decide which ancestors count as parent targets.
        /// </summary>
        [NotNull]
        private readonly List<UICommandRoutingTargetHolder> _targetsList;

        #region Tree maintenance

        /// <summary>
        /// Tree built from _targetsList; routing walks from the focused node up through its
        /// parents.
        /// </summary>
        [NotNull]
        private readonly ITree<UICommandRoutingTargetHolder> _targetsTree;
        #endregion

        /// <summary>
        /// Control-to-target mappings added by AddControlTarget, keyed by reference.
        /// CommandRoutingTarget checks this map before the control itself.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Control, IUICommandRoutingTarget> _controlTargetDictionary;

        /// <summary>
        /// Holder for the target nearest to the focused control, or null when none was found.
        /// </summary>
        [CanBeNull]
        private UICommandRoutingTargetHolder _currentFocusedTarget;

        /// <summary>
        /// Tree node where routing starts: the node for _currentFocusedTarget, or the tree root.
        /// </summary>
        [CanBeNull]
        private INode<UICommandRoutingTargetHolder> _currentFocusedNode;


        /// <summary>
        /// Backing field returned by StateDirty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly FastSmartWeakEvent<EventHandler<EventArgs>> _stateDirty;

        /// <summary>
        /// The form given to the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Form _rootForm;

        /// <summary>
        /// Set by the first Dispose call so later calls do nothing.
        /// </summary>
        private bool _disposed;

        #region CommandRoutingContext class

        /// <summary>
        /// Per-call routing state; each public query and execute method creates a fresh instance.
        /// </summary>
        private class CommandRoutingContext
        {
            public void AddVisitedTarget(
                [NotNull] IUICommandRoutingTarget target)
            {
                Contract.Requires(target != null);
            }

            public bool HasVisitedTarget(
                [NotNull] IUICommandRoutingTarget target)
            {
                Contract.Requires(target != null);

                return false;
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(this._visitedTargets != null);
            }

            /// <summary>
            /// Set of targets, starting empty for each routing call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            [NotNull]
            private readonly GenericSet<IUICommandRoutingTarget> _visitedTargets = new GenericSet<IUICommandRoutingTarget>();
        }

        #endregion

        #region Private types

        /// <summary>
        /// Wraps a target together with its engine and its creation time. Equality and hashing use
        /// only the target, so holders created at different times for one target count as the same
        /// entry in lists, sets and tree searches.
        /// </summary>
        private class UICommandRoutingTargetHolder : IEqualityComparer<UICommandRoutingTargetHolder>, IEquatable<UICommandRoutingTargetHolder>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly IUICommandRoutingTarget _target;

            #region Object construction
            [NotNull]
            private readonly UICommandRoutingEngine _engine;

            /// <summary>
            /// Both references are required, and the invariant below keeps them non-null.
            /// </summary>
            public UICommandRoutingTargetHolder(
                [NotNull] IUICommandRoutingTarget target,
                 [NotNull] UICommandRoutingEngine engine)
            {
                Contract.Requires(target != null);
                Contract.Requires(engine != null);

                this._target = target;
                this._engine = engine;
                // The creation time is used only in ToString.
                this._dateCreated = DateTime.Now;
            }
            #endregion

            private readonly DateTime _dateCreated;

            public override string ToString()
            {
                // Produces the target's text followed by the local creation time in
                // invariant-culture format.
                var stringObject = (this._target == null ? base.ToString() : this._target.ToString());
                return string.Format(CultureInfo.InvariantCulture, "{0} (added {1})", stringObject, this._dateCreated);
            }

            [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
            public override bool Equals(object obj)
            {
                // Equal when the other object is a holder and the targets are equal according to
                // the target's own Equals.
                var other = obj as UICommandRoutingTargetHolder;
                return (other != null) && this._target.Equals(other._target);
            }

            /// <summary>
            /// Hash of the target alone, consistent with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return this._target.GetHashCode();
            }

            /// <summary>
            /// Never null, as required by the constructor.
            /// </summary>
            [NotNull]
            public IUICommandRoutingTarget Target
            {
                [DebuggerStepThrough]
                get
                {
                    Contract.Ensures(Contract.Result<IUICommandRoutingTarget>() != null);
                    return this._target;
                }
            }

            /// <summary>
            /// Builds the whole ParentTargets array on each read.
            /// </summary>
            public bool HasParentTargets
            {
                get
                {
                    return this.ParentTargets.Length != 0;
                }
            }

            #region Associated propertities (incl. Target)

            /// <summary>
            /// Walks up from the parent of the target's observable control, not from the control
            /// itself, and collects every ancestor target that differs from this one and is
            /// registered in _targetsList, nearest first. Example: for a text box in a registered
            /// panel inside a registered form, the result is [panel holder, form holder]. Returns
            /// an empty array when the target has no control or no such ancestor.
            /// </summary>
            [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            [NotNull]
            private UICommandRoutingTargetHolder[] ParentTargets
            {
                get
                {
                    Contract.Ensures(Contract.Result<UICommandRoutingTargetHolder[]>() != null);

                    List<UICommandRoutingTargetHolder> result = null;

                    Control currentControl = this._target.ObservableControl;
                    if (currentControl != null)
                    {
                        currentControl = currentControl.Parent;
                    }
                    while (currentControl != null)
                    {
                        IUICommandRoutingTarget parentTarget = this._engine.CommandRoutingTarget(currentControl);
                        if (parentTarget != null)
                        {
                            // Unregistered ancestor targets, and ones equal to this holder, are
                            // skipped.
                            var candidateHolder = new UICommandRoutingTargetHolder(parentTarget, this._engine);
                            // ReSharper disable once SimplifyConditionalTernaryExpression
                            if ((candidateHolder != this) && this._engine._targetsList.Contains(candidateHolder))
                            {
                                if (result == null)
                                {
                                    result = new List<UICommandRoutingTargetHolder>();
                                }

                                result.Add(new UICommandRoutingTargetHolder(parentTarget, this._engine));
                            }
                        }

                        currentControl = currentControl.Parent;
                    }

                    if (result != null)
                    {
                        return result.ToArray();
                    }

                    return new UICommandRoutingTargetHolder[0];
                }
            }

            /// <summary>
            /// Same walk as ParentTargets, but returns only the nearest qualifying ancestor, or
            /// null.
            /// </summary>
            [CanBeNull]
            [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            // ReSharper disable once UnusedMember.Local
            private UICommandRoutingTargetHolder DirectParentTarget
            {
                get
                {
                    Control currentControl = this._target.ObservableControl;
                    if (currentControl != null)
                    {
                        currentControl = currentControl.Parent;
                    }
                    while (currentControl != null)
                    {
                        IUICommandRoutingTarget result = this._engine.CommandRoutingTarget(currentControl);
                        if (result != null)
                        {
                            // Guards against DirectParentTarget == this when the control is form
                            var candidateHolder = new UICommandRoutingTargetHolder(result, this._engine);
                            // ReSharper disable once SimplifyConditionalTernaryExpression
                            if ((candidateHolder != this) && this._engine._targetsList.Contains(candidateHolder))
                            {
                                return new UICommandRoutingTargetHolder(result, this._engine);
                            }
                        }

                        currentControl = currentControl.Parent;
                    }

                    return null;
                }
            }
            #endregion

            #region Equality and hash code

            // Specifically uses only the contained target for Equality and HashCode, e.g. removing the target control's Tag
            // from the hash and equality tests.  We do this to simplify keeping track of which targets are already entered into the menu system.

            public static bool
            operator ==([CanBeNull] UICommandRoutingTargetHolder a,
                [CanBeNull] UICommandRoutingTargetHolder b)
            {
                {
                    // The casts to object make these null checks use reference comparison instead
                    // of calling this operator again.
                    if ((object) a == null && (object) b == null)
                        return true;
                    if ((object) a == null || (object) b == null)
                        return false;

                    return a.Equals(b);
                }
            }

            // ReSharper disable once ArrangeAccessorOwnerBody
            public static bool operator !=([CanBeNull] UICommandRoutingTargetHolder a, [CanBeNull] UICommandRoutingTargetHolder b)
            {
                // ReSharper disable once ArrangeAccessorOwnerBody
                return !(a == b);
            }

            /// <summary>
            /// IEqualityComparer form: two nulls are equal, a null and a non-null are not, and
            /// otherwise targets are compared.
            /// </summary>
            public bool Equals(
                [CanBeNull] UICommandRoutingTargetHolder x,
                [CanBeNull] UICommandRoutingTargetHolder y)
            {
                // Generated.
                if ((x == null) || (y == null))
                {
                    return (object) x == (object) y;
                }
                return x.Equals(y);
            }

            /// <summary>
            /// Matches the hashing of GetHashCode() so this comparer agrees with the holder's own
            /// equality.
            /// </summary>
            public int GetHashCode([NotNull] UICommandRoutingTargetHolder obj)
            {
                // Generated.
                Contract.Requires(obj != null);
                return obj._target.GetHashCode();
            }


            /// <summary>
            /// Indicates whether the current objects is equal to another object of the same type.
            /// </summary>
            /// <param name="other">An object to compare with this object.</param>
            /// <returns>True if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.</returns>
            [SuppressMessage("BriviNex.Annotations", "CX5006:PublicEqualsArgumentCanBeNull", MessageId = "0#")]
            [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
            public bool Equals(
                UICommandRoutingTargetHolder other)
            {
                // Generated.
                if (other == null)
                {
                    // A holder never equals null; otherwise only the targets are compared.
                    return false;
                }
                return this._target.Equals(other._target);
            }
            #endregion

            /// <summary>
            /// A holder always has a target and an engine.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(this._engine != null);
                Contract.Invariant(this._target != null);
            }
        }
        #endregion
    }
    // ReSharper restore SuggestBaseTypeForParameter
}
