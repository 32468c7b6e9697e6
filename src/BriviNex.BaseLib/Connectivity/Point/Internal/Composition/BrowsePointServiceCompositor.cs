using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Provides compositing point reading/writing/subscription capabilities.
    /// </summary>
    [Facet(
        "BriviNex.BaseLib.Forms.Connectivity.Browsing.Internal.BrowsePointServiceCompositorNodePresentation, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"
    )]
    [Description("Connectivities that allow point reading, writing or subscription.")]
    [DisplayName("Points (Composite)")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Drawing.ToolboxBitmap(typeof(BrowsePointServiceCompositor))]
    public class BrowsePointServiceCompositor : PointServiceCompositor<IBrowsePointService>, IBrowsePointService
    {
        #region Public methods

        /// <summary>
        /// Creates a point browseable.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <returns>
        ///   The new point browseable. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="rootNode"/> argument is <c>null</c>.
        /// </exception>
        public IBrowseable CreatePointBrowseable(object rootNode)
        {
            // A null root node is rejected here, before any per-service browseable is extended or
            // rooted.
            Always.RequiresNotNull(rootNode, nameof(rootNode));

            // This empty browseable is the fallback that the composite extends. A root node that
            // matches no association therefore yields no children rather than failing.
            var emptyBrowseable = new EnumeratedBrowseable(Interfaces, Array.Empty<object>());

            var compositeBrowseable = new CompositeBrowseable();
            // Each member's browseable is extended by every other member, so each subtree shows
            // nodes that any service can contribute. With three services A, B and C, A's
            // browseable is wrapped by B and then by C. The wrapping follows dictionary order,
            // which a later extension may depend on.
            foreach (var keyValuePair in BrowseableDictionary)
            {
                var browsePointService = keyValuePair.Key;
                var browseable = keyValuePair.Value;
                foreach (var keyValuePair2 in BrowseableDictionary)
                {
                    var otherService = keyValuePair2.Key;
                    // A service never extends its own browseable. Extending it with itself would
                    // wrap the same nodes twice.
                    if (!ReferenceEquals(otherService, browsePointService))
                    {
                        browseable = otherService.ExtendBrowseable(browseable);
                    }
                }
                // Each branch is rooted at its own service object. The service then becomes the
                // first node of every path in that branch, which is what PointFromNodePath casts
                // back from.
                compositeBrowseable.AddAssociation(typeof(object), browseable.Root(browsePointService));
            }
            return compositeBrowseable.Extend(rootNode, emptyBrowseable);
        }

        /// <summary>
        /// Extends the supplied <see cref="IBrowseable"/> to the point browseable.
        /// </summary>
        /// <param name="browseable">The browseable.</param>
        /// <returns>
        ///   The new point browseable. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="browseable"/> argument is <c>null</c>.
        /// </exception>
        public IBrowseable ExtendBrowseable(IBrowseable browseable)
        {
            // This compositor adds nothing when it extends another browseable. The contributions
            // of member services are already applied in CreatePointBrowseable.
            return Always.PassThroughNonNull(browseable, nameof(browseable));
        }

        /// <summary>
        /// Gets a value indicating whether the node represents a point.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        ///  <c>true</c> if the specified node represents a point; otherwise <c>false</c>.
        /// </returns>
        public bool IsPointNode(object node)
        {
            // The node is checked here, before any service sees it, so member IsPointNode calls
            // never receive null.
            Always.RequiresNotNull(node, nameof(node));

            // A node counts as a point if any member service recognizes it. Enumeration stops at
            // the first service that does.
            return BrowseableDictionary.Keys.Any(browsePointService => browsePointService.IsPointNode(node));
        }

        /// <summary>
        /// Gets the node path of the node from which the point can be created
        /// with the <see cref="IBrowseable.Root"/> facet.
        /// </summary>
        /// <remarks>
        /// You should use the <see cref="O:BriviNex.BaseLib.Browsing.Extensions.IBrowseableExtension.PointByNodePath"></see> extension method
        /// to obtain the point from the node path.
        /// </remarks>
        /// <param name="point">The point.</param>
        /// <returns>
        /// The node path.
        /// </returns>
        public IEnumerable<object> NodePathFromPoint(object point)
        {
            // A null point carries no type, so the first member service handles it. A point of a
            // type that no member supports gives an empty path.
            var service = point == null ? Interfaces.FirstOrDefault() : FindInterface(point.GetType());
            if (service == null)
                return Array.Empty<object>();
            // The service is prepended as the first path element. This mirrors the root that
            // CreatePointBrowseable gives each branch, and PointFromNodePath relies on it.
            return EnumerableUtilities.One(service).Concat(service.NodePathFromPoint(point));
        }

        /// <summary>
        /// Creates the point object given an identification, i.e. the path of the node
        /// from which it can be created with the <see cref="IBrowseable.Root"/> facet.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <returns>
        ///  The point.
        /// </returns>
        /// <remarks>You need to call this instance method for the corresponding
        /// <see cref="IBrowseable" /> instance, and the latter needs to be
        /// the exact same instance as the one which had been used to discover the
        /// components of this composite namespace.</remarks>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="nodePath"/> argument is <c>null</c>.
        /// - or -
        /// The <paramref name="nodePath"/> argument contains a <c>null</c> element.
        /// </exception>
        public object PointFromNodePath(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // An IList path is used as it is. Any other sequence is copied once, so the path is
            // enumerated only one time.
            var enumerablePath = (nodePath as IList<object>) ?? nodePath.ToList();
            Always.RequiresAllNotNull(enumerablePath, nameof(nodePath));
            // The first element must be the member service placed there by NodePathFromPoint. A
            // cast fails on any other object, and an empty path fails in First.
            var primaryBrowsePointService = (IBrowsePointService)enumerablePath.First();
            var restOfPath = enumerablePath.Skip(1).ToList();
            var point = primaryBrowsePointService.PointFromNodePath(restOfPath);
            if (point != null)
                return point;
            // If the owning service returns null, the remaining members are tried in composition
            // order with the same tail path. The first non-null point wins.
            var otherServices = Interfaces.Where(service => !ReferenceEquals(service, primaryBrowsePointService));
            foreach (var otherService in otherServices)
            {
                point = otherService.PointFromNodePath(restOfPath);
                if (point != null)
                    return point;
            }
            // Null means no member could build a point from this path.
            return null;
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the collection of sub-browseables of individual point browse services.
        /// </summary>
        /// <value>
        /// The browseable dictionary.
        /// </value>
        [JetBrains.Annotations.NotNull][ElementsNotNull]
        protected Dictionary<IBrowsePointService, IBrowseable> BrowseableDictionary
        {
            [Pure]
            get => _browseableDictionary;
        }

        #endregion

        /// <summary>
        /// Implements the custom actions to be done after a service was added to the constituent service collection.
        /// </summary>
        /// <param name="service">The service.</param>
        protected override void AfterAdd(IBrowsePointService service)
        {
            Always.RequiresNotNull(service, nameof(service));

            base.AfterAdd(service);

            // The service itself is the root node, so the first path element identifies it again
            // in PointFromNodePath.
            object rootNode = service;
            var browseable = service.CreatePointBrowseable(rootNode);
            // The browseable is added after the base bookkeeping and is keyed by reference. Adding
            // the same service twice goes to AddNew with a key that is already present.
            BrowseableDictionary.AddNew(service, browseable);
        }

        /// <summary>
        /// Implements the custom actions to be done before a service is removed from the constituent service collection.
        /// </summary>
        /// <param name="service">The service.</param>
        protected override void BeforeRemove(IBrowsePointService service)
        {
            Always.RequiresNotNull(service, nameof(service));

            base.BeforeRemove(service);

            // The browseable entry is dropped together with the member, so CreatePointBrowseable
            // never roots a branch at a removed service.
            BrowseableDictionary.RemoveExisting(service);
        }

        #region Instance fields

        // Keys are compared by reference, so two services that are equal by value stay as separate
        // entries.
        private readonly Dictionary<IBrowsePointService, IBrowseable> _browseableDictionary =
            new Dictionary<IBrowsePointService, IBrowseable>(Collections.Generic.Internal.ReferenceEqualityComparer<IBrowsePointService>.Default);

        #endregion
    }
}
