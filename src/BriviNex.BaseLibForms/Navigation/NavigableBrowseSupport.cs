/*
 * Connects a navigable hierarchy to the generalized browse control by answering its setup queries:
 * the browseable, the presentations, the control options, the initial path and the selection
 * rules. It reads the current navigable and starting node through two delegates supplied by the
 * owner. It calls them each time a browseable, node presentation or path is requested, rather than
 * once at construction. Node presentation comes from a facet looked up on the navigable; when none
 * is found, it falls back to DefaultNavigablePresentation, which answers null or false to every
 * query. Selection is single, starts empty and accepts any node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Navigation.Internal;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A (browse) support for a <see cref="INavigable"/>.
	/// </summary>
	internal class NavigableBrowseSupport : IBrowseSupport, IDisposable
	{
		/// <remarks/>
		[NotNull]
		public IFacetProvider<INavigablePresentation> FacetProvider { get; }


		/// <remarks/>
		public IEnumerable<object> CurrentPath
		{
			// Builds a one-element path holding a new NavigableBrowseNode for the starting node as
			// it is at this moment; the second argument is left at its default value.
			get => EnumerableUtilities.One(new NavigableBrowseNode(_getStartingNodeFunction(), default));
		}


		/// <remarks/>
		public int MinimumLevel
		{
			get => 1;
		}


		/// <remarks/>
		public bool MultiSelect
		{
			get => false;
		}


		/// <remarks/>
		public IEnumerable<IEnumerable<object>> SelectedNodePaths
		{
			get => Array.Empty<IEnumerable<object>>();
		}


		/// <remarks/>
		public BrowseTerminalNodePlace TerminalNodePlace
		{
			get => BrowseTerminalNodePlace.PreferTree;
		}


		/// <remarks/>
		public IBrowseable CreateBrowseable()
		{
			// Invokes the delegate on each call, so a browseable created after the owner swaps its
			// navigable wraps the new one.
			return new NavigableToBrowseable(_getNavigableFunction());
		}


		/// <remarks/>
		public IBrowsePresentation CreateBrowsePresentation()
		{
			return new NavigableBrowsePresentation();
		}


		/// <remarks/>
		public BrowseNodesControlOptions CreateControlOptions()
		{
			// A new options object is built on every call, so a caller that changes it affects
			// nothing else. The values set up a tree with branches only, a list without leaves, a
			// toolbar at the top, a 160-wide actions pane and a 300-high legend box, with the
			// adding, deleting and selected-list controls hidden.
			BrowseNodesControlOptions result = new BrowseNodesControlOptions
			{
				ShowBackwardButton                   = true,
				ShowForwardButton                    = true,
				ShowFormInformationBox               = false,
				ShowListWithLeaves                   = false,
				ShowToolBar                          = true,
				ShowTreeWithBranches                 = true,
				ShowSelectedNodesList                = false,
				SelectedListBoxOnRight               = false,
				ShowUpButton                         = true,
				ListAllowViewDetails                 = true,
				ShowImagesInNodesList                = true,
				ShowImagesInNodesTree                = true,
				ShowImagesInSelectedNodesList        = false,
				ShowNodeInformationLabel             = false,
				ShowNodeInformationBox               = true,
				ToolBarLocation                      = BrowseNodesToolBarLocation.TopOnForm,
				NodeInformationVariableHeightAllowed = true,
				NodeInformationMinimumHeight         = 0,
				ShowListLabel                        = false,
				ShowTreeLabel                        = false,
				ShowStatusInformation                = false,
				ShowStatusLights                     = false,
				ActionsBoxWidth                      = 160,
				ShowActionsPane                      = true,
				ShowLegendPane                       = true,
				LegendBoxHeight                      = 300,
				EnabledOkButtonWhenNoSelected        = false,
				ListAllowViewList                    = true,
				ListAllowViewSmallIcon               = true,
				ListAllowViewLargeIcon               = true,
				ShowAddNewLeaves                     = false,
				ShowAddNewBranches                   = false,
				ShowDeleteButton                     = false,
				ShowErrorsBox                        = true,
				ShowNumberOfChildrenInNodesTree      = false,
				ShowToolsButton                      = true,
				TurnErrorsPaneOnOff                  = false,
				UpdateNodeInformationFromNodesTree   = true,
				ListBoxMinimumHeight                 = 80,
				ToolBarVerticalHeight                = 33,
				TreeBoxMinimumHeight                 = 80,
				NodeInformationBoxHeight             = 96,
			};
			return result;
		}


		/// <remarks/>
		public INodePresentation CreateNodePresentation()
		{
			var navigable = _getNavigableFunction();
			// The facet provider is asked for a presentation attached to the navigable. When none
			// is found, the default presentation keeps the node presentation working with empty
			// answers.
			var navigablePresentation =
				FacetProvider.GetObjectFacet(navigable, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null)
				?? new DefaultNavigablePresentation();
			return new NavigableToNodePresentation(navigablePresentation);
		}


		/// <remarks/>
		public bool SelectableFilter(object node)
		{
			return true;
		}


		#region IDisposable

		private bool _disposed;


		/// <remarks/>
		~NavigableBrowseSupport()
		{
			Dispose(false);
		}


		/// <remarks/>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <remarks/>
		protected virtual void Dispose(bool disposing)
		{
			// Only the flag changes. The same path runs from Dispose and from the finalizer, and a
			// second call finds the flag already set and does nothing.
			if (!_disposed)
			{
				// Indicate that the instance has been disposed.
				_disposed = true;
			}
		}

		#endregion


		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_getNavigableFunction != null);
			Contract.Invariant(_getStartingNodeFunction != null);
		}


		/// <remarks/>
		[NotNull]
		private readonly Func<INavigable> _getNavigableFunction;

		/// <remarks/>
		[NotNull]
		private readonly Func<INavigableNode> _getStartingNodeFunction;


		/// <remarks/>
		public NavigableBrowseSupport([NotNull] Func<INavigable> getNavigableFunction, [NotNull] Func<INavigableNode> getStartingNodeFunction)
		{
			_getNavigableFunction = getNavigableFunction;
			_getStartingNodeFunction = getStartingNodeFunction;

			FacetProvider = new AttributeBasedFacetProvider<INavigablePresentation>();
		}
	}
}
