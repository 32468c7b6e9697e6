using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// Drives the browse form (BaseLibForms' BrowseNodesForm) that a dialog opens: waits for nodes to appear in its tree
	/// or list, selects them as a user would, and accepts the form. Each step is retried on the next timer tick until
	/// the browsing has delivered what it looks for.
	/// </summary>
	internal sealed class BrowseForm
	{
		private readonly List<Func<Form, bool>> _steps = new List<Func<Form, bool>>();
		private int _step;

		/// <summary>What the form showed when the steps stopped (for failure messages).</summary>
		public string Description { get; private set; } = "(the browse form did not open)";

		/// <summary>Whether all the steps have been carried out.</summary>
		public bool Done => _step == _steps.Count;

		/// <summary>
		/// Selects the tree node (at any depth) with the given caption, which expands it. (A tree node may show the
		/// number of its children after its caption.)
		/// </summary>
		public BrowseForm SelectInTree(string text) =>
			SelectInTree(nodeText => nodeText == text || nodeText.StartsWith(text + " ", StringComparison.Ordinal));

		/// <summary>Selects (and expands) the first tree node, at any depth, whose caption satisfies the predicate.</summary>
		public BrowseForm SelectInTree(Func<string, bool> textPredicate)
		{
			_steps.Add(form =>
			{
				var treeView = Tree(form);
				var node = treeView?.Nodes.Cast<TreeNode>().SelectMany(Descendants).FirstOrDefault(n => textPredicate(n.Text));
				if (node == null)
					return false;
				treeView.SelectedNode = node;
				node.Expand();
				return true;
			});
			return this;
		}

		/// <summary>
		/// Selects the list item with the given text (or, failing that, the first whose text starts with it and a space,
		/// for items that show more after their name), and waits until it has stayed selected for a few ticks (the list may
		/// still be refreshed by the browsing).
		/// </summary>
		public BrowseForm SelectInList(string text) =>
			SelectInList(itemText => itemText == text, itemText => itemText.StartsWith(text + " ", StringComparison.Ordinal));

		/// <summary>
		/// Selects the first list item whose text satisfies the first predicate that any item satisfies, and waits until
		/// it has stayed selected for a few ticks.
		/// </summary>
		public BrowseForm SelectInList(params Func<string, bool>[] textPredicates)
		{
			int stableTicks = 0;
			_steps.Add(form =>
			{
				var listView = List(form);
				var item = textPredicates.Select(predicate => listView?.Items.Cast<ListViewItem>().FirstOrDefault(i => predicate(i.Text)))
					.FirstOrDefault(found => found != null);
				if (item == null)
				{
					stableTicks = 0;
					return false;
				}
				if (item.Selected && listView.SelectedItems.Count == 1)
					return ++stableTicks >= 3;
				stableTicks = 0;
				listView.Focus();
				listView.SelectedItems.Clear();
				item.Focused = true;
				item.Selected = true;
				return false;
			});
			return this;
		}

		/// <summary>Carries out an action on the form (for what a user does through a command, such as adding a node).</summary>
		public BrowseForm Do(Func<Form, bool> action)
		{
			_steps.Add(action);
			return this;
		}

		/// <summary>
		/// Adds a node the way a user adds one by hand (the browse control's AddManualNode, which its commands call), at
		/// the node path made from the control's current path, and selects it.
		/// </summary>
		public BrowseForm AddManualNode(Func<object[], IEnumerable<object>> nodePathFromCurrentPath)
		{
			bool added = false;
			int idleTicks = 0;
			_steps.Add(form =>
			{
				var control = UiThread.Find<Control>(form, c => c.GetType().Name == "BrowseNodesControl");
				if (control == null)
					return false;
				var type = control.GetType();
				// The node is added (and then taken as done) only once the control has been idle (its status none) for a
				// few ticks, so that its first browsing, which resets the tree, does not drop the node again.
				if (Convert.ToInt64(type.GetProperty("Status").GetValue(control)) != 0)
				{
					idleTicks = 0;
					return false;
				}
				if (++idleTicks < 3)
					return false;
				if (added)
					return true;
				var currentPath = ((IEnumerable<object>)type.GetProperty("CurrentPath").GetValue(control)).ToArray();
				if (currentPath.Length == 0)
					return false;
				type.GetMethod("AddManualNode").Invoke(control, new object[] { nodePathFromCurrentPath(currentPath).ToList(), true });
				added = true;
				idleTicks = 0;
				return false;
			});
			return this;
		}

		/// <summary>Clicks OK once it is enabled.</summary>
		public BrowseForm Accept()
		{
			_steps.Add(form =>
			{
				var okButton = UiThread.Find<Button>(form, b => b.Name == "okButton");
				if (okButton == null || !okButton.Enabled)
					return false;
				okButton.PerformClick();
				return true;
			});
			return this;
		}

		/// <summary>Carries the steps out on the browse form once it opens (call before showing the dialog).</summary>
		public BrowseForm Run()
		{
			UiThread.WhenFormOpens(form => Tree(form) != null || List(form) != null, form =>
			{
				// The latest view of the form is kept for the failure message.
				string description = Describe(form) + " | open forms: " + string.Join(", ",
					Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " \"" + f.Text + "\""));
				Description = "step " + _step + ": " + description;
				while (_step < _steps.Count)
				{
					if (!_steps[_step](form))
						return false;
					_step++;
				}
				return true;
			}, 60000);
			return this;
		}

		internal static TreeView Tree(Form form) => UiThread.Find<TreeView>(form, t => t.Name == "nodesTreeView");

		internal static ListView List(Form form) => UiThread.Find<ListView>(form, l => l.Name == "nodesListView");

		internal static IEnumerable<TreeNode> Descendants(TreeNode node) =>
			new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Descendants));

		private static string Describe(Form form)
		{
			var builder = new StringBuilder(form.Text).Append(" | tree:");
			foreach (var node in Tree(form)?.Nodes.Cast<TreeNode>().SelectMany(Descendants) ?? Enumerable.Empty<TreeNode>())
				builder.Append(' ').Append(node.Text).Append(';');
			builder.Append(" | list:");
			foreach (var item in List(form)?.Items.Cast<ListViewItem>() ?? Enumerable.Empty<ListViewItem>())
				builder.Append(' ').Append(item.Text).Append(';');
			builder.Append(" | errors: ").Append(UiThread.Find<RichTextBox>(form, r => r.Name == "errorRichTextBox")?.Text);
			// The exceptions behind the error messages (the errors pane shows them through its Details button).
			var errorsControl = UiThread.Find<Control>(form, c => c.GetType().GetField("_errorMessages",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null);
			if (errorsControl?.GetType().GetField("_errorMessages", System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.NonPublic).GetValue(errorsControl) is System.Collections.IEnumerable messages)
				foreach (object message in messages)
					builder.Append(" | ").Append(message.GetType().GetProperty("Exception")?.GetValue(message));
			return builder.ToString();
		}
	}
}
