/*
 * Routes menu commands through a tree of command-routing targets inside one Windows Forms form,
 * starting from the target that holds the focus. Registered targets are kept in a flat list of
 * holders. The tree is rebuilt from that list whenever a target is added or removed or a watched
 * control changes parent; parent links come from walking each target's control up its Parent
 * chain. Focus, enter and leave events from every control under the root form keep the current
 * focused target and its tree node up to date. Enablement checks and execution share one recursive
 * routing walk, and UI refresh is deferred to Application.Idle through a dirty flag.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Controls;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime.Events;

using JetBrains.Annotations;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
	/// <summary>
	/// The engine that does command routing for menu commands.
	/// </summary>
	[ComVisible(false)]
	[Description("The engine that does command routing for menu commands.")]
	[Designable(false)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	// ReSharper disable once RedundantNameQualifier
	public sealed class UICommandRoutingEngine : BriviNex.BaseLib.Object2, IDisposable
	{
		#region Private types

		/// <summary>
		/// Per-routing state passed through the recursive walk: the trace switch chosen by the
		/// caller, the current nesting depth, a serial number and the set of targets already
		/// entered.
		/// </summary>
		private class CommandRoutingContext
		{
			#region Private fields

			/// <summary>
			/// Shared by every context and incremented once per constructed context, so the first
			/// routing gets number 1, the second 2, and so on.
			/// </summary>
			private static int _routingCount;

			/// <summary>
			/// Targets entered through DoPerformCoreRouting during this routing; checking it stops
			/// a suggestion that points back to an earlier target from looping.
			/// </summary>
			[NotNull, ItemNotNull]
			[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
// ReSharper disable once RedundantNameQualifier
			private readonly BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.GenericSet<IUICommandRoutingTarget>
				_visitedTargets = new BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.GenericSet<IUICommandRoutingTarget>();

			#endregion

			#region Private methods

			[UsedImplicitly]
			// ReSharper disable once RedundantNameQualifier
			private void ObjectInvariant()
			{
			}

			#endregion

			#region Construction

			/// <summary>
			/// Each new context takes the next value of the shared counter as its routing number.
			/// </summary>
			public CommandRoutingContext([NotNull] TraceSwitch traceSwitch)
			{
				TraceSwitch = traceSwitch;

				_routingCount++;
				RoutingNumber = _routingCount;
			}

			#endregion

			#region Public properties

			[NotNull]
			public TraceSwitch TraceSwitch { get; }

			/// <summary>
			/// Raised and lowered by DoPerformCoreRouting around each nested call, so it reflects
			/// how deep the recursion currently is.
			/// </summary>
			public int RoutingLevel { get; set; }

			public int RoutingNumber { get; }

			#endregion

			#region Public methods

			/// <summary>
			/// Called just before the routing action runs on a node, so a later visit to the same
			/// target is skipped.
			/// </summary>
			public void AddVisitedTarget([NotNull] IUICommandRoutingTarget target)
			{
				_visitedTargets.Add(target);
			}

			public bool HasVisitedTarget([NotNull] IUICommandRoutingTarget target)
			{
				return _visitedTargets.Contains(target);
			}

			#endregion
		}

		/// <summary>
		/// Wraps a routing target together with its engine so parent and child lookups can consult
		/// the engine's registered list. Equality and hash codes delegate to the wrapped target, so
		/// two holders created at different times for the same target are equal; RemoveTarget,
		/// Contains and focus lookups rely on this by building throwaway holders.
		/// </summary>
		private class UICommandRoutingTargetHolder : IEqualityComparer<UICommandRoutingTargetHolder>,
			IEquatable<UICommandRoutingTargetHolder>
		{
			#region Private fields

			[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
			private readonly IUICommandRoutingTarget _target;

			[NotNull]
			private readonly UICommandRoutingEngine _engine;

			// ReSharper disable once NotAccessedField.Local
			private readonly DateTime _dateCreated;

			#endregion

			#region Private properties

			/// <summary>
			/// Walks from the target's control up the Parent chain and collects every ancestor
			/// control that resolves to a registered target other than this one. It returns an
			/// empty array when the target has no control.
			/// </summary>
			[NotNull, ItemNotNull]
			private UICommandRoutingTargetHolder[] ParentTargets
			{
				get
				{
					List<UICommandRoutingTargetHolder> result = new List<UICommandRoutingTargetHolder>();
					Control parentControl = _target.ObservableControl?.Parent;
					while (parentControl != null)
					{
						IUICommandRoutingTarget parentRoutingTarget = _engine.CommandRoutingTarget(parentControl);
						if (parentRoutingTarget != null)
						{
							UICommandRoutingTargetHolder targetHolder =
								new UICommandRoutingTargetHolder(parentRoutingTarget, _engine);
							// Contains uses holder equality, so an ancestor only counts if its
							// target is already in the engine's list.
							if ((targetHolder != this) && (_engine._targetsList.Contains(targetHolder)))
								result.Add(new UICommandRoutingTargetHolder(parentRoutingTarget, _engine));
						}
						parentControl = parentControl.Parent;
					}
					return result.ToArray();
				}
			}

			// ReSharper disable once InconsistentNaming

			[CanBeNull]
			private UICommandRoutingTargetHolder DirectParentTarget
			{
				// Same upward walk as ParentTargets but stops at the first registered ancestor,
				// giving the nearest one. It returns null for a top-level target.
				get
				{
					Control parentControl = _target.ObservableControl?.Parent;
					while (parentControl != null)
					{
						IUICommandRoutingTarget parentRoutingTarget = _engine.CommandRoutingTarget(parentControl);
						if (parentRoutingTarget != null)
						{
							UICommandRoutingTargetHolder targetHolder =
								new UICommandRoutingTargetHolder(parentRoutingTarget, _engine);
							if ((targetHolder != this) && (_engine._targetsList.Contains(targetHolder)))
								return new UICommandRoutingTargetHolder(parentRoutingTarget, _engine);
						}
						parentControl = parentControl.Parent;
					}
					return null;
				}
			}

			#endregion

			#region Construction

			/// <summary>
			/// The creation time is only used by ToString to show when the holder was made.
			/// </summary>
			public UICommandRoutingTargetHolder([NotNull] IUICommandRoutingTarget target,
				[NotNull] UICommandRoutingEngine engine)
			{
				_target = target;
				_engine = engine;
				_dateCreated = DateTime.Now;
			}

			#endregion

			#region Public methods

			[MustUseReturnValue]
			public override string ToString()
			{
				string targetText = _target == null ? base.ToString() : _target.ToString();
				return string.Format(CultureInfo.InvariantCulture,
					"{0} (added {1})", targetText, _dateCreated);
			}

			// ReSharper disable once RedundantNameQualifier
			[MustUseReturnValue]
			public override bool Equals(object obj)
			{
				// ReSharper disable once RedundantNameQualifier
				if (!(obj is UICommandRoutingTargetHolder other))
					return false;
				// Compares the wrapped targets rather than the holders, so equality follows the
				// target's own Equals.
				return _target.Equals(other._target);
			}

			[MustUseReturnValue]
			public override int GetHashCode()
			{
				return _target.GetHashCode();
			}

			[NotNull]
			public IUICommandRoutingTarget Target => _target;
			/// <summary>
			/// RebuildTree uses this to decide which holders sit directly under the tree root.
			/// </summary>
			public bool HasParentTargets => ParentTargets.Length != 0;

			/// <summary>
			/// Scans every registered holder and keeps those whose nearest registered ancestor
			/// equals this one. Each call walks every holder's parent chain, so rebuilding the tree
			/// costs roughly the square of the target count. For example, with form target F
			/// containing panel target P containing grid target G, F yields [P] and P yields [G].
			/// </summary>
			[NotNull, ItemNotNull]
			public UICommandRoutingTargetHolder[] DirectChildTargets
			{
				get
				{
					List<UICommandRoutingTargetHolder> list = new List<UICommandRoutingTargetHolder>();
					foreach (UICommandRoutingTargetHolder targetHolder in _engine._targetsList)
					{
						// ReSharper disable once InconsistentNaming
						UICommandRoutingTargetHolder directParentRoutingTarget = targetHolder.DirectParentTarget;
						if ((directParentRoutingTarget != null) && (directParentRoutingTarget == this))
						{
							list.Add(targetHolder);
						}
					}
					return list.ToArray();
				}
			}

			#endregion

			#region Operators

			/// <summary>
			/// Null-safe value equality over the wrapped targets. Comparisons such as the
			/// focused-target checks elsewhere go through this operator rather than reference
			/// identity.
			/// </summary>
			public static bool operator ==([CanBeNull] UICommandRoutingTargetHolder a,
				[CanBeNull] UICommandRoutingTargetHolder b)
			{
				// If both are null, or both are same instance, return true.
				if (ReferenceEquals(a, b))
				{
					return true;
				}

				// If one is null, but not both, return false.
				if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				{
					return false;
				}

				return a.Equals(b);
			}

			/// <summary>
			/// Exact negation of the == operator, using the same null handling.
			/// </summary>
			public static bool operator !=([CanBeNull] UICommandRoutingTargetHolder a,
				[CanBeNull] UICommandRoutingTargetHolder b)
			{
				// If both are null, or both are same instance, return false.
				if (ReferenceEquals(a, b))
				{
					return false;
				}

				// If one is null, but not both, return true.
				if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				{
					return true;
				}

				return !a.Equals(b);
			}

			#endregion

			#region IEqualityComparer<UICommandRoutingTargetHolder> Members

			/// <summary>
			/// Uses the overloaded == for the null cases, so two nulls are equal and one null is
			/// unequal.
			/// </summary>
			public bool Equals([CanBeNull] UICommandRoutingTargetHolder x, [CanBeNull] UICommandRoutingTargetHolder y)
			{
				if (x == null || y == null)
					return x == y;
				else
					return x.Equals(y);
			}

			[Throws(typeof(ArgumentNullException))]
			public int GetHashCode([NotNull] UICommandRoutingTargetHolder obj)
			{
				return obj._target.GetHashCode();
			}
			#endregion

			#region IEquatable<UICommandRoutingTargetHolder> Members

			/// <summary>
			/// Same target-based comparison as Equals(object), used by List.Contains and
			/// List.Remove on the holder list.
			/// </summary>
			public bool Equals(UICommandRoutingTargetHolder other)
			{
// ReSharper disable once RedundantNameQualifier
				if (other == null)
					return false;
				return _target.Equals(other._target);
			}

			#endregion

			#region Private methods

			[UsedImplicitly]
			// ReSharper disable once RedundantNameQualifier
			private void ObjectInvariant()
			{
			}
			#endregion
		}

		/// <summary>
		/// A routing step applied to one holder. Returning WasProcessed stops the whole routing,
		/// and a ContinueTargetSuggestion in the result redirects routing to another target's node.
		/// </summary>
		[NotNull]
		private delegate UICommandResultInformation PerformCoreRoutingAction<in T>([NotNull] UICommandRoutingTargetHolder target,
			[CanBeNull] T targetArgs);
		#endregion

		#region Private constants

		/// <summary>
		/// Switch names for the three trace switches below; each is registered with a default level
		/// of Off.
		/// </summary>
		private const string RoutingTestTraceSwitchName = "BriviNex.Forms.UICommandRoutingEngine.RoutingTest";

		private const string RoutingExecuteTraceSwitchName = "BriviNex.Forms.UICommandRoutingEngine.RoutingExecute";

		private const string TraceSwitchName = "BriviNex.Forms.UICommandRoutingEngine";

		#endregion

		#region Private static properties

		/// <summary>
		/// Trace switch handed to the contexts created by IsCommandEnabled.
		/// </summary>
		[NotNull]
		// ReSharper disable once InconsistentNaming
		[Switch(RoutingTestTraceSwitchName, typeof(TraceSwitch), SwitchDescription = "UI command routing test")]
		[SwitchDefault(RoutingTestTraceSwitchName, "Off")]
		internal static TraceSwitch RoutingTestTraceSwitch { get; } =
			SwitchManager.Instance.ProtectedGetTraceSwitch(RoutingTestTraceSwitchName);

		/// <summary>
		/// Trace switch handed to the contexts created by ExecuteCommand.
		/// </summary>
		[NotNull]
		// ReSharper disable once InconsistentNaming
		[Switch(RoutingExecuteTraceSwitchName, typeof(TraceSwitch),
			SwitchDescription = "UI command routing execution")]
		[SwitchDefault(RoutingExecuteTraceSwitchName, "Off")]
		internal static TraceSwitch RoutingExecuteTraceSwitch { get; } =
			SwitchManager.Instance.ProtectedGetTraceSwitch(RoutingExecuteTraceSwitchName);

		[NotNull]
		[Switch(TraceSwitchName, typeof(TraceSwitch), SwitchDescription = "UI command routing engine.")]
		[SwitchDefault(TraceSwitchName, "Off")]
		internal static TraceSwitch TraceSwitch { get; } =
			SwitchManager.Instance.ProtectedGetTraceSwitch(TraceSwitchName);
		#endregion

		#region Private fields

		/// <summary>
		/// Root of the control hierarchy that is hooked for events and searched for the focused
		/// control.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Form _rootForm;

		/// <summary>
		/// Raised by NotifyStateDirty before the UI is marked for refresh.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		// ReSharper disable once InconsistentNaming
		private readonly FastSmartWeakEvent<EventHandler<EventArgs>> _stateDirty =
			new FastSmartWeakEvent<EventHandler<EventArgs>>();

		/// <summary>
		/// Authoritative set of registered targets; _targetsTree is always rebuilt from it, never
		/// edited directly.
		/// </summary>
		[NotNull, ItemNotNull]
		// ReSharper disable once InconsistentNaming
		private readonly List<UICommandRoutingTargetHolder> _targetsList =
			new List<UICommandRoutingTargetHolder>();

		// ReSharper disable once InconsistentNaming
		[NotNull]
		// ReSharper disable once RedundantNameQualifier
		private readonly BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.ITree<UICommandRoutingTargetHolder>
			_targetsTree
				= NodeTree<UICommandRoutingTargetHolder>.NewTree();

		// ReSharper disable once InconsistentNaming
		private bool _needUpdateUI = true;

		// ReSharper disable once InconsistentNaming
		[CanBeNull]
		// ReSharper disable once InconsistentNaming
		private UICommandRoutingTargetHolder _currentFocusedTarget;

		// ReSharper disable once InconsistentNaming
		[CanBeNull]
		// ReSharper disable once RedundantNameQualifier
		private BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.INode<UICommandRoutingTargetHolder>
			_currentFocusedNode;

		// ReSharper disable once NotAccessedField.Local
		private int _dumpCount;

		/// <summary>
		/// Maps controls that do not implement the routing interface themselves to their targets.
		/// Reference equality keeps distinct controls apart even if a control type overrides
		/// Equals.
		/// </summary>
		[ElementsNotNull]
		[NotNull]
		// ReSharper disable once InconsistentNaming
		private readonly Dictionary<Control, IUICommandRoutingTarget> _controlTargetDictionary =
			new Dictionary<Control, IUICommandRoutingTarget>(
				ReferenceEqualityComparer<Control>.Default);

		/// <summary>
		/// Set after the first Dispose call, so later calls skip the cleanup branch.
		/// </summary>
		private bool _disposed;

		#endregion

		#region Private methods

		/// <summary>
		/// Class invariant, implementing the interdependencies between the properties.
		/// </summary>
		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}
		#endregion

		#region Construction

		/// <summary>
		/// Hooks the root form and all its current descendants for focus and child events. It then
		/// subscribes to the static Application.Idle event, which keeps the engine reachable until
		/// Dispose unsubscribes.
		/// </summary>
		public UICommandRoutingEngine([NotNull] Form rootForm)
		{
			Always.RequiresNotNull(rootForm, nameof(rootForm));

			_rootForm = rootForm;

			HookControl(rootForm);

			Application.Idle += application_Idle;
		}

		#endregion

		#region Public events

		/// <summary>
		/// Exposes the event that NotifyStateDirty raises, so callers can add and remove handlers.
		/// </summary>
		[NotNull]
		public FastSmartWeakEvent<EventHandler<EventArgs>> StateDirty => _stateDirty;
		#endregion

		#region Public methods

		/// <summary>
		/// Notifies subscribers first, then flags a UI refresh for the next idle pass.
		/// </summary>
		public void NotifyStateDirty()
		{
			EventArgs args = EventArgs.Empty;
			_stateDirty.Raise(this, args);
			NotifyNeedUpdateUI();
		}

		/// <summary>
		/// Only sets the flag; OnIdle performs the actual refresh and clears it.
		/// </summary>
		public void NotifyNeedUpdateUI()
		{
			_needUpdateUI = true;
		}

		/// <summary>
		/// The immediate path refreshes synchronously but leaves the flag as it was, so an already
		/// pending idle refresh still runs.
		/// </summary>
		public void NotifyNeedUpdateUI(bool immediatelyRequired)
		{
			if (immediatelyRequired)
			{
				DoUpdateUI();
				return; // ===>
			}
			NotifyNeedUpdateUI();
		}

		/// <summary>
		/// Removing first means re-adding the same target leaves one list entry and one set of
		/// focus handlers. The tree is rebuilt before the focus update so CalcCurrentFocusedNode
		/// can find the new target's node. ParentChanged is wired on the control and every
		/// ancestor, so any later re-parenting rebuilds the tree.
		/// </summary>
		public void AddTarget([CanBeNull] IUICommandRoutingTarget target)
		{
			if (target == null)
				return; // ==>

			RemoveTarget(target);

			_targetsList.Add(new UICommandRoutingTargetHolder(target, this));

			RebuildTree();

			Control control = target.ObservableControl;

			if (control != null)
			{
				control.GotFocus += uICommandRoutingEngine_GotFocus;
				control.LostFocus += uICommandRoutingEngine_LostFocus;
				control.HandleDestroyed += uICommandRoutingEngine_HandleDestroyed;
			}

			WireParentChangedEvents(control);

			UpdateCurrentFocusState();
		}

		public bool IsCommandEnabled([NotNull] UICommand command)
		{
			Always.RequiresNotNull(command, nameof(command));
			return IsCommandEnabled(command, UICommandEventArgs.Empty);
		}

		/// <summary>
		/// The closure captures enabled, and each target's CheckCommandEnabled may set it through
		/// ref. The method returns whatever value it holds when routing stops, and false if no
		/// target sets it.
		/// </summary>
		public bool IsCommandEnabled([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
		{
			Always.RequiresNotNull(command, nameof(command));
			Always.RequiresNotNull(args, nameof(args));
			// ReSharper disable once UnusedVariable
			bool verbose = RoutingTestTraceSwitch.TraceVerbose;
			bool enabled = false;
			CommandRoutingContext context =
				new CommandRoutingContext(RoutingTestTraceSwitch);
			// The target's returned result decides whether routing stops here or continues to
			// other targets.
			PerformCoreRoutingAction<object> action = (target, _) => target.Target.CheckCommandEnabled(ref enabled, command, args);
			PerformCoreRouting(context, action, null);
			return enabled;
		}

		public UICommandResult ExecuteCommand([NotNull] UICommand command)
		{
			Always.RequiresNotNull(command, nameof(command));
			return ExecuteCommand(command, UICommandEventArgs.Empty);
		}

		/// <summary>
		/// Runs the same routing as IsCommandEnabled but calls ExecuteCommand on each target,
		/// inside a telemetry activity named from the form name and the command.
		/// </summary>
		public UICommandResult ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
		{
			Always.RequiresNotNull(command, nameof(command));
			Always.RequiresNotNull(args, nameof(args));
			// ReSharper disable once UnusedVariable
			bool verbose = RoutingExecuteTraceSwitch.TraceVerbose;
			Debug.WriteLineIf(verbose, "Starting routing.");
			string name = $"{RootForm.Name} {command}";
			UICommandResult commandResult;
			using (Activity activity = UICommandRoutingTelemetry.UserCommandsActivitySource
				.StartActivity(name, ActivityKind.Internal))
			{
				CommandRoutingContext context = new CommandRoutingContext(RoutingExecuteTraceSwitch);
				PerformCoreRoutingAction<object> action = (target, _) => target.Target.ExecuteCommand(command, args);
				commandResult = PerformCoreRouting(context, action, null).CommandResult;
				// StartActivity returns null when nothing listens to the source, so the tag is
				// only added when an activity exists.
				activity?.AddTag("CommandResult", commandResult);
			}

			return commandResult;
		}

		[NotNull]
		public Form RootForm => _rootForm;
		#endregion

		#region Private methods

		/// <summary>
		/// Calls UpdateUI on every registered target in list order.
		/// </summary>
		private void DoUpdateUI()
		{
			foreach (UICommandRoutingTargetHolder targetHolder in _targetsList)
			{
				targetHolder.Target.UpdateUI();
			}
		}

		/// <summary>
		/// Routing always begins at the current focused node, which CalcCurrentFocusedNode keeps
		/// set.
		/// </summary>
		[NotNull]
		private UICommandResultInformation PerformCoreRouting<T>([NotNull] CommandRoutingContext context,
			[NotNull] PerformCoreRoutingAction<T> action,
			[CanBeNull] T args)
		{
			return DoPerformCoreRouting(context, _currentFocusedNode, action, args);
		}

		/// <summary>
		/// Brackets each nested routing call with a depth increment and decrement on the context.
		/// </summary>
		[NotNull]
		private UICommandResultInformation DoPerformCoreRouting<T>([NotNull] CommandRoutingContext context,
			[CanBeNull] INode<UICommandRoutingTargetHolder> focusedNode,
			[NotNull] PerformCoreRoutingAction<T> action,
			[CanBeNull] T args)
		{
			context.RoutingLevel++;
			UICommandResultInformation resultInformation =
				InternalDoPerformCoreRouting(context, focusedNode, action, args);
			context.RoutingLevel--;
			return resultInformation;
		}

		/// <summary>
		/// Order of search: the focused node and its own subtree, then its siblings and their
		/// subtrees, then the same search again one level up. A null node or a node without data
		/// ends the climb with ContinueRouting. For example, with focus on G under P, G and G's
		/// children are tried first, then P's other children, then routing restarts at P.
		/// </summary>
		[NotNull]
		private UICommandResultInformation InternalDoPerformCoreRouting<T>([NotNull] CommandRoutingContext context,
			[CanBeNull] INode<UICommandRoutingTargetHolder> focusedNode,
			[NotNull] PerformCoreRoutingAction<T> action,
			[CanBeNull] T args)
		{
			if ((focusedNode == null) || (focusedNode.Data == null))
			{
				DebugWriteLineIfVerbose(context, @"No focused node, continue routing");
				return new UICommandResultInformation(UICommandResult.ContinueRouting);
			}
			DebugWriteLineIfVerbose(context, String.Format(@"Focused node is: {0}", focusedNode));
			// A target already entered in this routing is not re-run; this is what breaks cycles
			// created by continue-target suggestions.
			if (context.HasVisitedTarget(focusedNode.Data.Target))
			{
				DebugWriteLineIfVerbose(context, @"Target node already visited, continue routing");
				return new UICommandResultInformation(UICommandResult.ContinueRouting);
			}
			context.AddVisitedTarget(focusedNode.Data.Target);
			DebugWriteLineIfVerbose(context, @"Performing the routing action on focused node");
			UICommandResultInformation resultInformation =
				InternalPerformRoutingAction(context, focusedNode, action, args);
			if (resultInformation.CommandResult == UICommandResult.WasProcessed)
			{
				DebugWriteLineIfVerbose(context, @"Command was processed on the focused node");
				return resultInformation;
			}
			DebugWriteLineIfVerbose(context, @"Command not processed on the focused node, search active siblings");
			INode<UICommandRoutingTargetHolder> parentNode = focusedNode.Parent;
			// Passes the focused node as the exception so siblings are tried without repeating it.
			resultInformation = InternalRouteToChildren(context, parentNode, focusedNode, action, args);
			if (resultInformation.CommandResult == UICommandResult.WasProcessed)
				return resultInformation;
			DebugWriteLineIfVerbose(context, @"Search active parents");
			// Climbs one level; the parent is checked against the visited set like any other
			// entered node.
			UICommandResultInformation resultInformation2 = DoPerformCoreRouting(context, parentNode, action, args);
			DebugWriteLineIfVerbose(context, String.Format(@"Active parent search returned: {0}", resultInformation2));
			return resultInformation2;
		}

		/// <summary>
		/// Tries each direct child except exceptNode in tree order. Each child goes through
		/// InternalPerformRoutingAction, so its whole subtree is searched depth-first. The first
		/// WasProcessed result is returned; otherwise ContinueRouting.
		/// </summary>
		[NotNull]
		private UICommandResultInformation InternalRouteToChildren<T>([NotNull] CommandRoutingContext context,
			[NotNull] INode<UICommandRoutingTargetHolder> parentNode,
			[CanBeNull] INode<UICommandRoutingTargetHolder> exceptNode,
			[NotNull] PerformCoreRoutingAction<T> action, [CanBeNull] T args)
		{
			foreach (INode<UICommandRoutingTargetHolder> node in parentNode.DirectChildren.Nodes)
			{
				if (!ReferenceEquals(node, exceptNode))
				{
					DebugWriteLineIfVerbose(context,
						String.Format(@"Performing the routing action on child node: {0}", node));

					UICommandResultInformation resultInformation = InternalPerformRoutingAction(context, node,
						action, args);
					if (resultInformation.CommandResult == UICommandResult.WasProcessed)
					{
						DebugWriteLineIfVerbose(context, @"Command was processed on the child node");
						return resultInformation;
					}
				}
			}
			return UICommandResultInformation.ContinueRouting;
		}

		/// <summary>
		/// Runs the action on one node. If the node does not process it, a suggested target is
		/// routed from its own node through DoPerformCoreRouting, and only then are this node's
		/// children tried.
		/// </summary>
		[NotNull]
		private UICommandResultInformation InternalPerformRoutingAction<T>([NotNull] CommandRoutingContext context,
			[NotNull] INode<UICommandRoutingTargetHolder> node,
			[NotNull] PerformCoreRoutingAction<T> action,
			[CanBeNull] T args)
		{
			// ReSharper disable once InconsistentNaming
			UICommandRoutingTargetHolder targetHolder = node.Data;
			UICommandResultInformation resultInformation = action(targetHolder, args);
			if (resultInformation.CommandResult == UICommandResult.WasProcessed)
			{
				return resultInformation;
			}
			// ReSharper disable once InconsistentNaming
			IUICommandRoutingTarget continueTargetSuggestion = resultInformation.ContinueTargetSuggestion;
			if (continueTargetSuggestion != null)
			{
				DebugWriteLineIfVerbose(context,
					String.Format(@"The called action suggested an alternative target: {0}",
						continueTargetSuggestion));
				// ReSharper disable once RedundantNameQualifier
				BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.INode<UICommandRoutingTargetHolder>
					continueTargetNode = LocateNode(continueTargetSuggestion);
				// A suggestion whose target is not in the tree is ignored and routing falls
				// through to the children.
				if (continueTargetNode != null)
				{
					UICommandResultInformation result =
						DoPerformCoreRouting(context, continueTargetNode, action, args);
					if (result.CommandResult == UICommandResult.WasProcessed)
						return result;
				}
			}
			UICommandResultInformation resultInformation2 = InternalRouteToChildren(context, node, null, action, args);
			return resultInformation2;
		}

		/// <summary>
		/// Has an empty body, so the routing messages built by callers are not written anywhere.
		/// </summary>
		private void DebugWriteLineIfVerbose([NotNull] CommandRoutingContext context, [NotNull] string message)
		{
		}

		/// <summary>
		/// Finds the first tree node whose holder wraps this exact target object; == on the
		/// interface type compares references, unlike holder equality.
		/// </summary>
		[CanBeNull]
		private INode<UICommandRoutingTargetHolder> LocateNode([NotNull] IUICommandRoutingTarget target)
		{
			return _targetsTree.Find(data => (data.Target == target));
		}

		private void application_Idle([NotNull] object sender, [NotNull] EventArgs e)
		{
			OnIdle();
		}

		/// <summary>
		/// Clearing the flag before refreshing means a refresh requested while UpdateUI runs is
		/// picked up on the next idle pass.
		/// </summary>
		private void OnIdle()
		{
			if (_needUpdateUI)
			{
				_needUpdateUI = false;
				DoUpdateUI();
			}
		}

		/// <summary>
		/// Sets the focused target to the nearest target found from the sender upward, then
		/// refreshes immediately the holder whose ObservableControl matches the sender or one of
		/// its ancestors.
		/// </summary>
		private void uICommandRoutingEngine_GotFocus([NotNull] object sender, [NotNull] EventArgs e)
		{
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
			NotifyNeedUpdateUI();
			UpdateCurrentFocusState(sender as Control);
			UICommandRoutingTargetHolder targetHolder = LookupTarget(sender as Control);
			targetHolder?.Target.UpdateUI();
		}

		/// <summary>
		/// Repeats the focus handling for the control that lost focus, so the focused target points
		/// at that control's target until the next GotFocus or Enter arrives.
		/// </summary>
		private void uICommandRoutingEngine_LostFocus([NotNull] object sender, [NotNull] EventArgs e)
		{
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
			NotifyNeedUpdateUI();
			UpdateCurrentFocusState(sender as Control);

			UICommandRoutingTargetHolder targetHolder = LookupTarget(sender as Control);
			targetHolder?.Target.UpdateUI();
		}

		/// <summary>
		/// Removing before adding keeps exactly one ParentChanged handler per control, however
		/// often the chain is rewired.
		/// </summary>
		private void WireParentChangedEvents([CanBeNull] Control control)
		{
			while (control != null)
			{
				control.ParentChanged -= control_ParentChanged;
				control.ParentChanged += control_ParentChanged;
				control = control.Parent;
			}
		}

		/// <summary>
		/// Wires the new ancestor chain, rebuilds the tree and re-resolves the node for the
		/// existing focused target; it does not search for a new focused control.
		/// </summary>
		private void control_ParentChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			Control parentControl = ((Control)sender).Parent;
			WireParentChangedEvents(parentControl);
			RebuildTree();
			CalcCurrentFocusedNode();
		}

		/// <summary>
		/// Climbs from the control through its parents and returns the first registered holder
		/// whose ObservableControl is that exact control, or null once the chain ends.
		/// </summary>
		[CanBeNull]
		private UICommandRoutingTargetHolder LookupTarget([CanBeNull] Control control)
		{
			while (true)
			{
				if (control == null)
					return null; // ==>

				foreach (UICommandRoutingTargetHolder targetHolder in _targetsList)
				{
					if (ReferenceEquals(targetHolder.Target.ObservableControl, control))
						return targetHolder;
				}
				control = control.Parent;
			}
		}

		/// <summary>
		/// Only targets registered through AddControlTarget are removed here; a control that is
		/// itself a target has no dictionary entry, so nothing happens.
		/// </summary>
		private void uICommandRoutingEngine_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
		{
			RemoveControlTarget((Control)sender);
		}

		/// <summary>
		/// Does nothing for null or unregistered targets. Otherwise it detaches the focus handlers,
		/// removes the holder by target equality, rebuilds the tree and recomputes focus.
		/// </summary>
		public void RemoveTarget([CanBeNull] IUICommandRoutingTarget target)
		{
			if (target == null)
				return; // ==>

			if (!_targetsList.Contains(new UICommandRoutingTargetHolder(target, this)))
				return;

			Control control = target.ObservableControl;

			if (control != null)
			{
				control.GotFocus -= uICommandRoutingEngine_GotFocus;
				control.LostFocus -= uICommandRoutingEngine_LostFocus;
				control.HandleDestroyed -= uICommandRoutingEngine_HandleDestroyed;
			}

			_targetsList.Remove(new UICommandRoutingTargetHolder(target, this));
			RebuildTree();
			UpdateCurrentFocusState();
		}

		/// <summary>
		/// Full search from the root form, used after the target set changes; it clears the focused
		/// target when no focused leaf control resolves to a target.
		/// </summary>
		private void UpdateCurrentFocusState()
		{
			Control rootControl = RootForm;

			UICommandRoutingTargetHolder newTarget = null;
			DoFindDeepestFocusedControlWithInterface(ref newTarget, rootControl);
			_currentFocusedTarget = newTarget;
			CalcCurrentFocusedNode();
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
		}

		/// <summary>
		/// Depth-first search for an enabled, focused control with no children, then climbs from it
		/// to the nearest control that resolves to a target. For example, a focused TextBox inside
		/// a Panel registered via AddControlTarget yields a holder for the Panel's target. True
		/// stops the search; a focused leaf with no target above it lets the search continue.
		/// </summary>
		private bool DoFindDeepestFocusedControlWithInterface([CanBeNull] ref UICommandRoutingTargetHolder interfaceToFind, [CanBeNull] Control control)
		{
			if (control == null)
			{
				return false;
			}
			// Find a control with the focus and get its target interface
			if ((control.Controls.Count <= 0) && (ControlHelper.IsFocused(control)) && control.Enabled)
			{
				Control traversalControl = control;

				// ReSharper disable once InconsistentNaming
				IUICommandRoutingTarget targetInterface;
				do
				{
					targetInterface = CommandRoutingTarget(traversalControl);
					traversalControl = traversalControl.Parent;
				} while ((targetInterface == null) && (traversalControl != null));

				if (targetInterface != null)
				{
					interfaceToFind = new UICommandRoutingTargetHolder(targetInterface, this);
					return true;
				}
			}

			foreach (Control childControl in control.Controls)
			{
				if (DoFindDeepestFocusedControlWithInterface(ref interfaceToFind, childControl))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Climbs from the given control to the first control that resolves to a target, including
		/// the control itself. When none is found the focused target is cleared; both branches then
		/// recompute the focused node.
		/// </summary>
		private void UpdateCurrentFocusState([CanBeNull] Control control)
		{
			// ReSharper disable once InconsistentNaming
			IUICommandRoutingTarget targetInterface = null;
			while ((control != null) && ((targetInterface = CommandRoutingTarget(control)) == null))
			{
				control = control.Parent;
			}
			if (targetInterface != null)
			{
				_currentFocusedTarget = new UICommandRoutingTargetHolder(targetInterface, this);
				CalcCurrentFocusedNode();
			}
			else
			{
				_currentFocusedTarget = null;
				CalcCurrentFocusedNode();
			}
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
		}

		/// <summary>
		/// Top-level holders, those with no registered ancestor, become children of the tree root.
		/// Each is then expanded recursively, so the tree stores the same holder instances as the
		/// list.
		/// </summary>
		private void RebuildTree()
		{
			_targetsTree.Clear();
			foreach (UICommandRoutingTargetHolder targetHolder in _targetsList)
			{
				if (!targetHolder.HasParentTargets)
				{
					var childNode = _targetsTree.AddChild(targetHolder);
					DoRebuildTree(targetHolder, childNode);
				}
			}
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
		}

		/// <summary>
		/// Adds each direct child target under parentNode and recurses into it.
		/// </summary>
		private static void DoRebuildTree([NotNull] UICommandRoutingTargetHolder parentTarget,
// ReSharper disable once RedundantNameQualifier
			[NotNull] BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.INode<UICommandRoutingTargetHolder>
				parentNode)
		{
			foreach (UICommandRoutingTargetHolder childTarget in parentTarget.DirectChildTargets)
			{
				var childNode = parentNode.AddChild(childTarget);
				DoRebuildTree(childTarget, childNode);
			}
		}

		/// <summary>
		/// Builds one line per node, indented with a tab per depth and marked [visible] and
		/// [FOCUSED] where they apply.
		/// </summary>
		[NotNull]
		private string DoDumpTargetTree()
		{
			return _targetsTree.ToStringRecursive(node =>
			{
				UICommandRoutingTargetHolder targetHolder = node.Data;
				bool focused = (_currentFocusedTarget == targetHolder);
				bool visible = targetHolder.Target.ObservableControl?.Visible ?? false;
				return string.Format(CultureInfo.InvariantCulture,
					@"{0}{1} {2}{3}{4}", new string('\t', node.Depth), node, visible ? "[visible]" : string.Empty,
					focused ? "[FOCUSED]" : string.Empty,
					Environment.NewLine);
			});
		}

		/// <summary>
		/// Conditional on DEBUG, so calls to it are removed from builds without that symbol.
		/// </summary>
		[Conditional("DEBUG")]
		private void DumpTargetTree()
		{
			_dumpCount++;
			// ReSharper disable once UnusedVariable
			int count = _targetsTree.Count;
		}

		/// <summary>
		/// Finds the node whose holder equals the focused target by value. When there is no focused
		/// target or it has no node, the tree root is used, so routing always has a starting node.
		/// </summary>
		private void CalcCurrentFocusedNode()
		{
			if (_currentFocusedTarget == null)
			{
				_currentFocusedNode = null;
			}
			else
			{
				// ReSharper disable once RedundantNameQualifier
				BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections.INode<UICommandRoutingTargetHolder>
					node = _targetsTree.Find(t => t == _currentFocusedTarget);
				_currentFocusedNode = node;
				DumpTargetTree();
			}
			if (_currentFocusedNode == null)
			{
				_currentFocusedNode = _targetsTree.Root;
			}
		}
		#endregion

		#region Destruction

		/// <summary>
		/// Finalizer path: calls Dispose(false), which skips the Idle unsubscription.
		/// </summary>
		~UICommandRoutingEngine()
		{
			Dispose(false);
		}

		/// <summary>
		/// Pre-order walk: the action runs on the control, then on each descendant.
		/// </summary>
		private static void PerformHereAndRecursively([NotNull] Control control, [NotNull] Action<Control> action)
		{
			action(control);
			foreach (Control ctrl in control.Controls)
				PerformHereAndRecursively(ctrl, action);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Overwrites any earlier mapping for the same control, then registers the target as usual.
		/// </summary>
		public void AddControlTarget([NotNull] Control control, [NotNull] IUICommandRoutingTarget target)
		{
			Always.RequiresNotNull(control, nameof(control));
			Always.RequiresNotNull(target, nameof(target));
			_controlTargetDictionary[control] = target;
			AddTarget(target);
		}

		/// <summary>
		/// Suppressing finalization is safe here because Dispose(true) has already done the
		/// cleanup.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Controls that were never mapped are ignored.
		/// </summary>
		public void RemoveControlTarget([NotNull] Control control)
		{
			Always.RequiresNotNull(control, nameof(control));

			if (_controlTargetDictionary.TryGetValue(control, out IUICommandRoutingTarget target))
			{
				_controlTargetDictionary.Remove(control);
				RemoveTarget(target);
			}
		}

		/// <summary>
		/// A control that implements the routing interface is its own target and takes precedence
		/// over any dictionary entry.
		/// </summary>
		[CanBeNull]
		private IUICommandRoutingTarget CommandRoutingTarget([NotNull] Control control)
		{
			IUICommandRoutingTarget result = control as IUICommandRoutingTarget;
			if (result != null)
				return result;
			// ReSharper disable once ValueParameterNotUsed
			_controlTargetDictionary.TryGetValue(control, out result);
			return result;
		}

		/// <summary>
		/// Hooks the added control's whole subtree so controls created after construction also
		/// report focus changes.
		/// </summary>
		private void uICommandRoutingEngine_ControlAdded([NotNull] object sender, [NotNull] ControlEventArgs e)
		{
			HookControl(e.Control);
		}

		/// <summary>
		/// Detaches the removed control's whole subtree from all engine handlers.
		/// </summary>
		private void uICommandRoutingEngine_ControlRemoved([NotNull] object sender, [NotNull] ControlEventArgs e)
		{
			UnhookControl(e.Control);
		}

		/// <summary>
		/// Only an explicit Dispose unsubscribes from Application.Idle; repeated calls skip that
		/// step because of _disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!_disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					Application.Idle -= application_Idle;
				}

				// Note that this is not thread safe.
				// Another thread could start disposing the object
				// after the managed resources are disposed,
				// but before the disposed flag is set to true.
				// If thread safety is necessary, it must be
				// implemented by the client.
			}
			_disposed = true;
		}

		/// <summary>
		/// Same handling as the GotFocus handler; Enter also fires for container controls, so focus
		/// moving into a panel updates the focused target too.
		/// </summary>
		private void uICommandRoutingEngine_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
			NotifyNeedUpdateUI();
			UpdateCurrentFocusState(sender as Control);
			UICommandRoutingTargetHolder targetHolder = LookupTarget(sender as Control);
			targetHolder?.Target.UpdateUI();
		}

		/// <summary>
		/// Same handling as the LostFocus handler, triggered when focus leaves a control or
		/// container.
		/// </summary>
		private void uICommandRoutingEngine_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			// ReSharper disable once UnusedVariable
			bool info = TraceSwitch.TraceInfo;
			NotifyNeedUpdateUI();
			UpdateCurrentFocusState(sender as Control);
			UICommandRoutingTargetHolder targetHolder = LookupTarget(sender as Control);
			targetHolder?.Target.UpdateUI();
		}

		/// <summary>
		/// Each pass subscribes one handler on the control and all its current descendants;
		/// ControlAdded extends the hooks to controls added later.
		/// </summary>
		private void HookControl([NotNull] Control control)
		{
			PerformHereAndRecursively(control, c => c.GotFocus += uICommandRoutingEngine_GotFocus);
			PerformHereAndRecursively(control, c => c.LostFocus += uICommandRoutingEngine_LostFocus);
			PerformHereAndRecursively(control, c => c.HandleDestroyed += uICommandRoutingEngine_HandleDestroyed);

			PerformHereAndRecursively(control, c => c.Enter += uICommandRoutingEngine_Enter);
			PerformHereAndRecursively(control, c => c.Leave += uICommandRoutingEngine_Leave);
			// ReSharper disable once AssignNullToNotNullAttribute
			PerformHereAndRecursively(control, c => c.ControlAdded += uICommandRoutingEngine_ControlAdded);
			// ReSharper disable once AssignNullToNotNullAttribute
			PerformHereAndRecursively(control, c => c.ControlRemoved += uICommandRoutingEngine_ControlRemoved);
		}

		/// <summary>
		/// Empty body; the attribute marks it as used even though nothing in this class calls it.
		/// </summary>
		[UsedImplicitly]
		// ReSharper disable once RedundantNameQualifier
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Mirror of HookControl, removing each handler from the control and all its descendants.
		/// </summary>
		private void UnhookControl([NotNull] Control control)
		{
			PerformHereAndRecursively(control, c => c.GotFocus -= uICommandRoutingEngine_GotFocus);
			PerformHereAndRecursively(control, c => c.LostFocus -= uICommandRoutingEngine_LostFocus);
			PerformHereAndRecursively(control, c => c.HandleDestroyed -= uICommandRoutingEngine_HandleDestroyed);

			PerformHereAndRecursively(control, c => c.Enter -= uICommandRoutingEngine_Enter);
			PerformHereAndRecursively(control, c => c.Leave -= uICommandRoutingEngine_Leave);
			PerformHereAndRecursively(control, c => c.ControlAdded -= uICommandRoutingEngine_ControlAdded);
			PerformHereAndRecursively(control, c => c.ControlRemoved -= uICommandRoutingEngine_ControlRemoved);
		}

		/// <summary>
		/// Conditional on DEBUG and with an empty body, so calls have no effect in any build.
		/// </summary>
		[Conditional("DEBUG")]
		private static void WriteDebugLine([NotNull] string message)
		{
		}
		#endregion
	}
}
