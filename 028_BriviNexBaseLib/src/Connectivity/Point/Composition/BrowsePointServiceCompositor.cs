using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Browse point service compositor object.
	/// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	[Facet("BriviNex.BaseLib.Forms.Connectivity.Browsing.BrowsePointServiceCompositorNodePresentation, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	public class BrowsePointServiceCompositor : PointServiceCompositor<IBrowsePointService>, IBrowsePointService
	{
		private Dictionary<IBrowsePointService, IBrowseable> _browseableDictionary;

		#region Constructor

		/// <summary>
		/// Parameterless constructor.
		/// </summary>
		public BrowsePointServiceCompositor()
		{
			BrowseableDictionary = new Dictionary<IBrowsePointService, IBrowseable>(ReferenceEqualityComparer<IBrowsePointService>.Instance);
		}

		#endregion

		#region IBrowsePointService Members

		/// <summary>
		/// Determines whether a node is of a point type.
		/// </summary>
		/// <returns><c>True</c> if the given node is of a point type.</returns>
		public bool IsPointNode(object node)
		{
			return BrowseableDictionary.Keys.Any(browsePointService => browsePointService.IsPointNode(node));
		}

		/// <summary>
		/// Returns a node path to the group containing this point. 
		/// </summary>
		/// <param name="point">The point object.</param>
		public IEnumerable<object> NodePathFromPoint(object point)
		{
			IBrowsePointService matchingBrowsePointService = (point == null)
				? Interfaces.FirstOrDefault()
				: FindInterface(point.GetType());

			if (matchingBrowsePointService == null)
				return Enumerable.Empty<object>();

			return EnumerableUtilities.One(matchingBrowsePointService).Concat(matchingBrowsePointService.NodePathFromPoint(point));
		}

		#endregion

		/// <summary>
		/// Dictionary of browse services associated with each browse point service key.
		/// </summary>
		[NotNull]
		protected Dictionary<IBrowsePointService, IBrowseable> BrowseableDictionary
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				return _browseableDictionary;
			}

			private set
			{
				_browseableDictionary = value;
			}
		}

		/// <summary>
		/// Called every time a service is about to be removed.
		/// </summary>
		protected override void BeforeRemove(IBrowsePointService service)
		{
			base.BeforeRemove(service);
			BrowseableDictionary.RemoveExisting(service);
		}

		#region Invariant

#if CONTRACTS_FULL // Contracts Full

		/// <summary>
		/// Object invariant method required by Code Contracts.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// Code Contracts
			Contract.Invariant(BrowseableDictionary != null);
		}

#endif

		#endregion
	}
}
