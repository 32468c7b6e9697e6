using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// Adapts file and folder browsing to the generic browse support: it chooses which entries can
	/// be selected, lays out the browsing panes from the mode, and supplies node presentation.
	/// </summary>
	internal class FileSystemBrowseSupport : IBrowseSupport, IDisposable
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public FileSystemBrowseSupport(
			[NotNull] FileSystemBrowseMode mode,
			[NotNull] FileSystemBrowseInputs inputs,
			[NotNull] FileSystemBrowseInputsOutputs inputsOutputs,
			[CanBeNull] Func<string, string> textToRtfTransformer
			)
		{
			Mode = mode;
			Inputs = inputs;
			InputsOutputs = inputsOutputs;
			_textToRtfTransformer = textToRtfTransformer;
		}

		/// <summary>
		/// The finalizer only calls Dispose(false); the class holds no unmanaged handles of its
		/// own.
		/// </summary>
		~FileSystemBrowseSupport()
		{
			Dispose(false);
		}

		#endregion

		#region Private Fields

		private bool _disposed;
		[CanBeNull]
		private readonly Func<string, string> _textToRtfTransformer;

		#endregion

		#region Private Static Methods

		/// <summary>
		/// A path here always has exactly one element, the entry itself, with no parent chain;
		/// RetrieveNode depends on this by taking the last element.
		/// </summary>
		[NotNull]
		private static IEnumerable<object> MakeNodePath([NotNull] FileSystemInfo fileSystemInfo)
		{
			return EnumerableUtilities.One(fileSystemInfo);
		}

		#endregion

		#region IBrowseSupport

		/// <summary>
		/// Gets the inputs of this browse support.
		/// </summary>
		[NotNull]
		public FileSystemBrowseInputs Inputs { get; }

		/// <summary>
		/// Gets the in-out value of this browse support.
		/// </summary>
		[NotNull]
		public FileSystemBrowseInputsOutputs InputsOutputs { get; }

		[NotNull]
		public FileSystemBrowseMode Mode { get; }

		/// <summary>
		/// Retrieves a node from a browse presentation.
		/// </summary>
		/// <param name="nodePath">The node path
		/// coming from an event raised by this browse presentation.
		/// Implementation-dependent.</param>
		/// <param name="fileSystemInfo">Returned file system info.</param>
		public void RetrieveNode([NotNull] IEnumerable<object> nodePath, [NotNull] out FileSystemInfo fileSystemInfo)
		{
			// Only the last element of the path is used; a non-FileSystemInfo element throws
			// InvalidCastException, and an empty path throws from Last().
			var selectedInfo = nodePath.Last();
			fileSystemInfo = (FileSystemInfo) selectedInfo;
		}

		/// <summary>
		/// Gets the current path of the browse support.
		/// </summary>
		/// <value>
		/// The current path  of the browse support.
		/// </value>
		public IEnumerable<object> CurrentPath => MakeNodePath(InputsOutputs.CurrentInfo);

		/// <summary>
		/// Gets the minimum level of the node path at which the browse support will allow for a selection operation.
		/// </summary>
		/// <value>
		/// The minimum level of the node path at which the browse support will allow for a selection operation.
		/// </value>
		public int MinimumLevel => 1;

		/// <summary>
		/// Gets the value indicating whether the browse support supports multiple selected nodes.
		/// </summary>
		/// <value>
		/// The value indicating whether the browse support supports multiple selected nodes.
		/// </value>
		public bool MultiSelect => Mode.MultiSelect;

		/// <summary>
		/// Gets the selected node paths.
		/// </summary>
		/// <value>
		/// The selected node paths.
		/// </value>
		public IEnumerable<IEnumerable<object>> SelectedNodePaths => Array.Empty<IEnumerable<object>>();

		/// <summary>
		/// Gets the browse terminal node place that this browse supports prefers for user selection of the terminal nodes.
		/// </summary>
		/// <value>
		/// The browse terminal node place that this browse supports prefers for user selection of the terminal nodes.
		/// </value>
		public BrowseTerminalNodePlace TerminalNodePlace => BrowseTerminalNodePlace.PreferTree;

		/// <summary>
		/// Creates a browseable of this browse support.
		/// </summary>
		/// <returns>
		/// Browseable object.
		/// </returns>
		public IBrowseable CreateBrowseable()
		{
			return new FileSystemBrowseable();
		}

		/// <summary>
		/// Creates a browse presentation of this browse support.
		/// </summary>
		/// <returns>
		/// Browse presentation object.
		/// </returns>
		public IBrowsePresentation CreateBrowsePresentation()
		{
			return new FileSystemBrowsePresentation();
		}

		/// <summary>
		/// Creates control options of this browse support.
		/// </summary>
		/// <returns>
		/// Control options object.
		/// </returns>
		public BrowseNodesControlOptions CreateControlOptions()
		{
			// Options that are not taken from Mode are fixed. Negative box widths are passed as
			// given to BrowseNodesControlOptions, for example -28 for the tree and -72 for the
			// list.
			return new BrowseNodesControlOptions
			{
				// Cannot select a branch, but there ae just two lists.
				ShowTreeWithBranches = true,
				ShowListWithLeaves = true,
				ShowListWithBranches = Mode.ShowListBranches,
				ShowSelectedNodesList = MultiSelect,

				// We do not see the usability of this feature, unlike in generalized browsing.
				ShowBranchesFilter = false,
				ShowLeavesFilter = false,

				ShowImagesInNodesList = true,
				ShowImagesInNodesTree = true,
				ShowImagesInSelectedNodesList = true,

				SelectedListBoxOnRight = false,
				ShowNodeInformationBox = Mode.ShowDescriptionPane,

				ShowAddNewLeaves = Mode.ManualNodes,
				ShowAddNewBranches = Mode.ManualNodes,
				ShowDeleteButton = Mode.ManualNodes,
				ShowStatusInformation = true,
				ShowNodePathInToolTip = true,
				ShowNumberOfChildrenInNodesTree = false,
				NodeInformationPaneInListPanel = Mode.DescriptionPaneBelowListView,
				NodeInformationVariableHeightAllowed = true,

				ShowToolBar = false,
				ShowTreeLabel = false,
				ShowTreeExpandAndShowThisLevelButtons = false,
				ShowListLabel = false,
				ShowListViewButton = false,

				ShowErrorsBox = false,
				ShowStatusBar = false,

				ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
				BranchesFilterLocation = BrowseNodesFilterLocation.Top,
				LeavesFilterLocation = BrowseNodesFilterLocation.Top,

				ListAllowAllViews = true,
				SelectedListAllowAllViews = true,
				SelectedHeaderStyle = ColumnHeaderStyle.None,
				ExpandFirstLevelAfterShowForm = false,
				UpdateNodeInformationFromNodesTree = true,
				UpdateNodeInformationFromNodesList = true,
				UpdateNodeInformationFromSelectedList = true,

				EagerlyDeterminePresenceOfChildBranches = true,
				EagerlyDeterminePresenceOfChildLeaves = true,

				BranchesFilterGridHeight = 66,
				LeavesFilterGridHeight = 66,

				TreeBoxWidth = -28,
				ListBoxWidth = -72,
				TreeBoxMinimumWidth = 70,
				ListBoxMinimumWidth = 50,
				SelectedListBoxMinimumHeight = 96,
				NodeInformationBoxHeight = Mode.DescriptionPaneBelowListView
						? 315
						: 120,
			};
		}

		/// <summary>
		/// Creates a node presentation of this browse support.
		/// </summary>
		/// <returns>
		/// Node presentation object.
		/// </returns>
		public INodePresentation CreateNodePresentation()
		{
			// The node presentation gets the same optional RTF transformer, which may be null.
			return new FileSystemInfoNodePresentation(_textToRtfTransformer)
			{
				ShowExtensions = Mode.ShowExtensions,
			};
		}

		/// <summary>
		/// Determines whether a node can be selected.
		/// </summary>
		/// <returns>
		/// True if the node can be selected, false otherwise.
		/// </returns>
		public bool SelectableFilter(object node)
		{
			// When directories are allowed every node can be selected, and the cast below is
			// skipped, so non-FileSystemInfo nodes are accepted too.
			if (Mode.AllowSelectDirectories)
				return true;

			// The node must be a FileSystemInfo, or the cast throws. Only entries without the
			// Directory attribute count as selectable.
			var fileSystemInfo = (FileSystemInfo) node;
			return (fileSystemInfo.Attributes & FileAttributes.Directory) == 0;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Finalization is suppressed only after cleanup has run, so the finalizer cannot
			// repeat it.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IDisposable implementation

		protected virtual void Dispose(bool disposing)
		{
			// Repeated calls do nothing, because the flag is set on the first call.
			if (_disposed)
				return;

			_disposed = true;
		}

		#endregion

		#region Object Invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}
