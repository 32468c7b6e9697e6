/*
 * Merges the presentations of several navigables into one INavigablePresentation. The constructor
 * walks the navigables of a NavigableCompositor, asks an attribute-based facet provider for each
 * one's presentation, and adds only those it finds. Each query then goes to the added
 * presentations in the order Interfaces yields them and keeps the first non-null answer.
 * ModifyNodeStyle instead stops at the first presentation that reports a change.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// An <see cref="INavigablePresentation"/> compositor.
	/// </summary>
	/// <seealso href="0201-navigables-overview.md">Navigables Overview</seealso>
	[ComVisible(false)]
	public class NavigablePresentationCompositor : InterfaceCompositorBase<INavigablePresentation>, INavigablePresentation
	{
		/// <remarks/>
		public NavigablePresentationCompositor(
			[ItemNotNull] [NotNull] NavigableCompositor navigableCompositor, [CanBeNull] object context)
		{
			Always.RequiresAllNotNull(navigableCompositor, nameof(navigableCompositor));

			FacetProvider = new AttributeBasedFacetProvider<INavigablePresentation>();

			foreach (INavigable navigable in navigableCompositor)
			{
				INavigablePresentation navigablePresentation =
					FacetProvider.GetObjectFacet(navigable, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
				// Navigables without a presentation facet are skipped, so the composite may hold
				// fewer members than the compositor, or none at all. With none, every query
				// returns null and ModifyNodeStyle returns false.
				if (navigablePresentation != null)
					Add(navigablePresentation);
			}
		}


		/// <remarks/>
		[NotNull]
		public IFacetProvider<INavigablePresentation> FacetProvider { get; }


		/// <remarks/>
		public string GetIconDescription(Guid iconGuid)
		{
			return
				Interfaces
				.Select(presentation => presentation.GetIconDescription(iconGuid))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public string GetIconDisplayName(Guid iconGuid)
		{
			return
				Interfaces
				.Select(presentation => presentation.GetIconDisplayName(iconGuid))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public Icon GetIcon(Guid iconGuid)
		{
			return
				Interfaces
				.Select(presentation => presentation.GetIcon(iconGuid))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public string GetNodeDisplayName(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			return
				Interfaces
				.Select(presentation => presentation.GetNodeDisplayName(node))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public Guid? GetNodeIconGuid(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			// The Guid? results go through the same first-non-null selection, so a presentation
			// returning null defers to the next one rather than ending the search.
			return
				Interfaces
				.Select(presentation => presentation.GetNodeIconGuid(node))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public string GetNodeTooltipText(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));

			return
				Interfaces
				.Select(presentation => presentation.GetNodeTooltipText(node))
				.FirstNotNullOrDefault();
		}


		/// <remarks/>
		public bool ModifyNodeStyle(INavigableNode node, TextStyle textStyle)
		{
			Always.RequiresNotNull(node, nameof(node));
			Always.RequiresNotNull(textStyle, nameof(textStyle));

			// Each presentation may change textStyle in place. The loop ends at the first one that
			// returns true, so with three presentations where the second returns true, the third
			// is never called.
			foreach (var provider in Interfaces)
			{
				if (provider.ModifyNodeStyle(node, textStyle))
					return true;
			}
			return false;
		}


		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(FacetProvider != null);
		}
	}
}
