/*
 * Lays out a set of child panes inside one panel as a row or column and acts as their IPaneOwner.
 * The first visible pane is docked to fill, and each later visible pane is docked right or bottom
 * behind an optional splitter. Child panes call back through TurnOnOff and SetSize. In Variable
 * mode a pane is hidden by collapsing its splitter to 0 or by pushing the next pane's splitter to
 * its maximum, and the old position is kept in OriginalSplitPosition so it can be restored.
 * Reconfigure rebuilds the docking whenever a pane's visibility changes, and Panel_SizeChanged
 * keeps splitter positions in range as the panel resizes.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	internal class PaneGroupDescriptor : BasePaneDescriptor, IPaneOwner
	{
		/// <summary>
		/// Ordered entries. The entry at index i holds the splitter between pane i-1 and pane i, so
		/// the first entry has no splitter.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		private readonly System.Collections.Generic.List<ChildPane> _panes = new System.Collections.Generic.List<ChildPane>();

		/// <summary>
		/// Set while a pane is turned on in a group that is off, so OnOff reads true during the
		/// child adjustments that run before the group itself is turned on.
		/// </summary>
		private bool _simulateThatOn;

		/// <summary>
		/// Guards Reconfigure against re-entry, because changing Dock or Visible inside it can
		/// raise VisibleChanged on the panes.
		/// </summary>
		private bool _reconfiguring;

		/// <summary>
		/// Panel dimension along Orientation at the last resize. Panel_SizeChanged uses it to work
		/// out how far the panel grew or shrank.
		/// </summary>
		private int _lastPanelDimension;

		public PaneGroupDescriptor([NotNull] string name, [NotNull] System.Windows.Forms.Panel panel, bool currentPanelVisible, [NotNull] IPaneDescriptor pane)
			: base(Diagnostics.Check.PassThroughNonNull(name, "name"), Diagnostics.Check.PassThroughNonNull(panel, "panel"), currentPanelVisible)
		{
			// The first pane never has a splitter before it.
			this._panes.Add(new ChildPane(pane, null));
			pane.Owner = this;
			this._lastPanelDimension = this.GetDimension(this.Size);
			pane.VisibleChanged += Pane_VisibleChanged;
			panel.SizeChanged += Panel_SizeChanged;
			this.Reconfigure();
		}

		public System.Windows.Forms.Orientation Orientation { get; set; }

		public bool Variable { get; set; }

		/// <summary>
		/// Appends a pane after the existing ones. The splitter is the one placed between it and
		/// the previous pane, and Reconfigure then reapplies docking to the whole list.
		/// </summary>
		public void AddPane([NotNull] IPaneDescriptor pane, [CanBeNull] System.Windows.Forms.Splitter splitter)
		{
			this._panes.Add(new ChildPane(pane, splitter));
			pane.Owner = this;
			pane.VisibleChanged += Pane_VisibleChanged;
			this.Reconfigure();
		}

		/// <summary>
		/// Returns -1 both when nothing has been saved and when the pane is not in this group.
		/// </summary>
		public int GetOriginalSplitPosition([NotNull] IPaneDescriptor pane)
		{
			var childPane = this.GetChildPane(pane);
			return childPane?.OriginalSplitPosition ?? -1;
		}

		/// <summary>
		/// Records the current splitter position so a later turn-on can restore it. Does nothing
		/// for the first pane or for an unknown pane.
		/// </summary>
		public void SaveSplitterPosition([NotNull] IPaneDescriptor pane)
		{
			var childPane = this.GetChildPane(pane);
			if (childPane?.Splitter != null)
				childPane.OriginalSplitPosition = childPane.Splitter.SplitPosition;
		}

		/// <summary>
		/// The predefined position is the fallback used on turn-on when no positive original
		/// position has been saved.
		/// </summary>
		public void SetPredefinedSplitPosition([NotNull] IPaneDescriptor pane, int predefinedSplitPosition)
		{
			var childPane = this.GetChildPane(pane);
			if (childPane != null)
				childPane.PredefinedSplitPosition = predefinedSplitPosition;
		}

		public void SetOriginalSplitPosition([NotNull] IPaneDescriptor pane, int predefinedSplitPosition)
		{
			var childPane = this.GetChildPane(pane);
			if (childPane != null)
				childPane.OriginalSplitPosition = predefinedSplitPosition;
		}

		public override bool OnOff
		{
			get
			{
				return this._simulateThatOn || base.OnOff;
			}
		}

		bool IPaneOwner.IsTurnedOnOff(IPaneDescriptor pane)
		{
			return this.IsTurnedOnOff(pane);
		}

		void IPaneOwner.TurnOnOff(IPaneDescriptor pane, bool onOff)
		{
			if (onOff)
			{
				try
				{
					// True when the group was off before this call. In that case the requested
					// pane ends up as the only pane left on.
					var something = false;
					if (!this.OnOff)
					{
						this._simulateThatOn = true;
						something = true;
					}
					if (this.Variable)
					{
						// Captured before the pane is made visible, so the restore below runs only
						// for a pane that was off on entry.
						var paneOnOff = pane.OnOff;

						if (!pane.Visible)
							pane.Visible = true;

						if (!paneOnOff)
						{
							// "Before" is the pane's own entry, whose splitter sits in front of
							// it; "after" is the next entry.
							this.GetSplitters(pane, out var childPaneBefore, out var childPaneAfter);
							if (childPaneBefore?.Splitter != null)
							{
								// If the preceding pane is on, this pane regains its saved size,
								// or the predefined one when the saved value is -1 or 0. Otherwise
								// it takes the maximum position.
								childPaneBefore.Splitter.SplitPosition = this.
									IsOnOffPaneBefore(pane) ? childPaneBefore.OriginalSplitPosition > 0 ?
									childPaneBefore.OriginalSplitPosition : childPaneBefore.PredefinedSplitPosition : this.GetMaxSplitPosition(childPaneBefore.Splitter);
							}
							else
							{
								// The first pane has no splitter, so room is made through the next
								// pane's splitter. That pane gets its saved or predefined size if
								// it is on, or 0 so the first pane fills.
								if (childPaneAfter?.Splitter != null)
								{
									childPaneAfter.Splitter.SplitPosition = childPaneAfter.Pane.OnOff ? childPaneAfter.OriginalSplitPosition > 0 ? childPaneAfter.OriginalSplitPosition : childPaneAfter.PredefinedSplitPosition : 0;
								}
							}
						}
					}
					else
					{
						if (!pane.Visible)
							pane.Visible = true;
					}

					// Siblings are turned off only after the requested pane has been set up.
					if (something)
					{
						foreach (var childPane in this._panes)
						{
							if (!ReferenceEquals(childPane.Pane, pane))
								childPane.Pane.TurnOnOff(false);
						}
					}

					// The flag is cleared before the group's own TurnOnOff, so OnOff falls back to
					// the base state during that call. The finally block clears it again if
					// anything above throws.
					if (this._simulateThatOn)
					{
						this._simulateThatOn = false;
						this.TurnOnOff(onOff: true);
					}
				}
				finally
				{
					this._simulateThatOn = false;
				}
			}
			else
			{
				if (!this.OnOff)
					return;

				// Counts the other panes that are still on. If there are none, the whole group is
				// turned off instead of one splitter being collapsed.
				var onOffPanes = 0;
				foreach (var childPane in this._panes)
				{
					if (!ReferenceEquals(childPane.Pane, pane) && childPane.Pane.OnOff)
						onOffPanes++;
				}

				if (onOffPanes == 0)
				{
					this.TurnOnOff(onOff: false);
					return;
				}

				if (this.Variable)
				{
					this.GetSplitters(pane, out var childPaneBefore, out var childPaneAfter);
					if (childPaneBefore?.Splitter != null)
					{
						// Setting the pane's own splitter to 0 collapses it, and the saved
						// position lets a later turn-on restore it.
						childPaneBefore.OriginalSplitPosition = childPaneBefore.Splitter.SplitPosition;
						childPaneBefore.Splitter.SplitPosition = 0;
						return;
					}
					else
					{
						if (childPaneAfter?.Splitter != null)
						{
							// For the first pane, the next pane's splitter is pushed to the
							// maximum so that pane covers the first one.
							childPaneAfter.OriginalSplitPosition = childPaneAfter.Splitter.SplitPosition;
							childPaneAfter.Splitter.SplitPosition = this.GetMaxSplitPosition(childPaneAfter.Splitter);
						}
					}
				}
			}
		}

		void IPaneOwner.SetSize(IPaneDescriptor pane, System.Drawing.Size size)
		{
			if (!this.Variable)
				return;

			// Example: with a group dimension of 600 and a requested size of 200, the pane's own
			// splitter goes to 200 and the next pane's splitter to 400.
			this.GetSplitters(pane, out var childPaneBefore, out var childPaneAfter);
			if (childPaneBefore?.Splitter != null)
				childPaneBefore.Splitter.SplitPosition = this.GetDimension(size);

			if (childPaneAfter?.Splitter != null)
				childPaneAfter.Splitter.SplitPosition = this.GetDimension(this.Size) - this.GetDimension(size);
		}

		/// <summary>
		/// Width for a horizontal layout, height otherwise. Every split calculation uses this axis.
		/// </summary>
		private int GetDimension(System.Drawing.Size size)
		{
			return this.Orientation == System.Windows.Forms.Orientation.Horizontal ? size.Width : size.Height;
		}

		[CanBeNull]
		private ChildPane GetChildPane([NotNull] IPaneDescriptor pane)
		{
			foreach (var childPane in this._panes)
			{
				if (ReferenceEquals(childPane.Pane, pane))
					return childPane;
			}

			return null;
		}

		/// <summary>
		/// Matches by reference and stops at the first match. An unknown pane yields two nulls.
		/// </summary>
		private void GetSplitters([NotNull] IPaneDescriptor pane, [CanBeNull] out ChildPane splitterBefore, [CanBeNull] out ChildPane splitterAfter)
		{
			for (var i = 0; i < this._panes.Count; i++)
			{
				if (ReferenceEquals(pane, this._panes[i].Pane))
				{
					splitterBefore = this._panes[i];
					splitterAfter = i + 1 < this._panes.Count ? this._panes[i + 1] : null;
					return;
				}
			}

			splitterBefore = null;
			splitterAfter = null;
		}

		/// <summary>
		/// Without variable splitters a pane counts as on whenever the group is on. With them it
		/// must also have a nonzero size along the axis.
		/// </summary>
		private bool IsTurnedOnOff([NotNull] IPaneDescriptor pane)
		{
			if (!this.OnOff)
				return false;

			return this.Variable ? this.GetDimension(pane.Size) > 0 : true;
		}

		/// <summary>
		/// True only when the entry directly before the pane holds a pane that is on. False for the
		/// first pane or an unknown one.
		/// </summary>
		private bool IsOnOffPaneBefore([NotNull] IPaneDescriptor pane)
		{
			ChildPane previousChildPane = null;
			foreach (var childPane in this._panes)
			{
				if (ReferenceEquals(pane, childPane.Pane))
					return previousChildPane?.Pane.OnOff ?? false;

				previousChildPane = childPane;
			}

			return false;
		}

		private void Panel_SizeChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			if (!this.Variable)
				return;
			var dimension = this.GetDimension(this.Size);
			if (this._lastPanelDimension < 0 || this._lastPanelDimension != dimension)
			{
				// Positive when the panel shrank, negative when it grew.
				var delta = this._lastPanelDimension - dimension;
				foreach (var pane in this._panes)
				{
					var splitter = pane.Splitter;
					if (splitter != null && splitter.Visible)
					{
						// Example: a maximum of 650 gives an optimum floor of 630. A splitter
						// beyond 650 moves back by delta, is clamped to MinSize and then into
						// 630..650. One that lands exactly on the maximum after the shift is set
						// to it. Any other above 630 is pulled down to 630.
						var maxSplitPosition = this.GetMaxSplitPosition(splitter);
						var minOptimumSplitPosition = maxSplitPosition - 20;
						if (minOptimumSplitPosition < splitter.MinSize)
							minOptimumSplitPosition = splitter.MinSize;
						if (splitter.SplitPosition > maxSplitPosition)
						{
							var newPosition = splitter.SplitPosition - delta;
							if (newPosition < splitter.MinSize)
								newPosition = splitter.MinSize;
							if (newPosition <= maxSplitPosition)
							{
								splitter.SplitPosition = newPosition < minOptimumSplitPosition ? minOptimumSplitPosition : newPosition;
							}
							else
								splitter.SplitPosition = maxSplitPosition;
						}
						else if (splitter.SplitPosition - delta == maxSplitPosition)
						{
							splitter.SplitPosition = maxSplitPosition;
						}
						else if (splitter.SplitPosition > minOptimumSplitPosition)
						{
							splitter.SplitPosition = minOptimumSplitPosition;
						}
					}
				}
				this._lastPanelDimension = dimension;
			}
		}

		/// <summary>
		/// Example: a parent client width of 800, MinExtra of 46 and a splitter width of 4 give
		/// 750. Returns 0 for a splitter with no parent.
		/// </summary>
		private int GetMaxSplitPosition([NotNull] System.Windows.Forms.Splitter splitter)
		{
			return splitter.Parent == null ? 0 : this.GetDimension(splitter.Parent.ClientSize) - splitter.MinExtra - this.GetDimension(splitter.Size);
		}

		private void Pane_VisibleChanged([NotNull] object sender, [NotNull] System.EventArgs e)
		{
			this.Reconfigure();
		}

		/// <summary>
		/// Walks the panes in order. The first visible pane docks Fill and hides its splitter.
		/// Later visible panes dock Right or Bottom, with their splitter shown only in Variable
		/// mode. Hidden panes hide their splitter.
		/// </summary>
		private void Reconfigure()
		{
			if (this._reconfiguring)
				return;

			try
			{
				this._reconfiguring = true;

				var fill = false;
				var minSize = 0;

				foreach (var pane in this._panes)
				{
					var childPane = pane.Pane;
					var splitterBefore = pane.Splitter;
					if (splitterBefore?.Parent != null)
					{
						// MinExtra reserves the minimum size of the last visible pane before this
						// splitter plus the parent's leading padding. A splitter beyond the
						// resulting maximum is pulled back to it.
						var extraMin = minSize + (this.Orientation == System.Windows.Forms.Orientation.Horizontal ? splitterBefore.Parent.Padding.Left : splitterBefore.Parent.Padding.Top);
						splitterBefore.MinExtra = extraMin;
						var maxSplitPosition = this.GetMaxSplitPosition(splitterBefore);
						if (splitterBefore.SplitPosition > maxSplitPosition)
							splitterBefore.SplitPosition = maxSplitPosition;
					}

					if (childPane.Visible)
					{
						// Updated only for visible panes, so hidden panes add nothing to the next
						// splitter's MinExtra.
						minSize = this.GetDimension(childPane.MinimumSize);
						if (!fill)
						{
							childPane.Dock = System.Windows.Forms.DockStyle.Fill;
							if (splitterBefore != null)
								splitterBefore.Visible = false;
							fill = true;
						}
						else
						{
							var style = this.Orientation == System.Windows.Forms.Orientation.Horizontal ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Bottom;

							childPane.Dock = style;
							if (splitterBefore != null)
							{
								splitterBefore.Dock = style;
								splitterBefore.Visible = this.Variable;
							}
						}
					}
					else if (splitterBefore != null)
						splitterBefore.Visible = false;
				}

				// The group itself is visible only if at least one child pane is.
				this.Visible = fill;
			}
			finally
			{
				this._reconfiguring = false;
			}
		}

		private class ChildPane
		{
			public ChildPane([NotNull] IPaneDescriptor pane, [CanBeNull] System.Windows.Forms.Splitter splitterBefore)
			{
				this.Pane = pane;
				this.Splitter = splitterBefore;
			}

			/// <summary>
			/// -1 means no position has been saved.
			/// </summary>
			public int OriginalSplitPosition { get; set; } = -1;

			[NotNull]
			public IPaneDescriptor Pane { get; }

			[CanBeNull]
			public System.Windows.Forms.Splitter Splitter { get; }

			public int PredefinedSplitPosition { get; set; }
		}

		[JetBrains.Annotations.UsedImplicitlyAttribute]
		private void ObjectInvariant()
		{
		}
	}
}
