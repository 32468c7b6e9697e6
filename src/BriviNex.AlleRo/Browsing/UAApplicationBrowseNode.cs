/*
 * Holds the discovery information for one OPC-UA application in a browse tree, plus how its
 * discovery endpoints are displayed, and gives such nodes value equality. Two nodes are equal only
 * when their runtime types match exactly, their discovery elements are equal and their endpoint
 * displays are the same. The hash uses only the discovery element, so nodes that differ only in
 * display share a hash.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    public abstract partial class UAApplicationBrowseNode
    {
        #region Construction

        /// <summary>
        /// Copy constructor: checks the source for null, passes its discovery element (or null) to
        /// a new UADiscoveryElement, and chains to the element constructor, which first sets the
        /// default display.
        /// </summary>
        protected UAApplicationBrowseNode([NotNull] UAApplicationBrowseNode applicationBrowseNode)
           : this(Always.PassThroughNonNull(applicationBrowseNode, "applicationBrowseNode").DiscoveryElement == null ? null :
             new UADiscoveryElement(Always.PassThroughNonNull(applicationBrowseNode, "applicationBrowseNode").DiscoveryElement))
        {
            // Runs after the chained constructor, so the source's display replaces the
            // UriAndProfileSpecifier default.
            DiscoveryEndpointDisplay = applicationBrowseNode.DiscoveryEndpointDisplay;
        }

        protected UAApplicationBrowseNode([CanBeNull] UADiscoveryElement discoveryElement)
        {
            DiscoveryElement = discoveryElement;
            // Default for nodes built straight from an element; the copy constructor and derived
            // types may overwrite it.
            DiscoveryEndpointDisplay = UAEndpointDisplay.UriAndProfileSpecifier;
        }

        #endregion

        #region Operator Overloading

        public static bool operator ==([CanBeNull] UAApplicationBrowseNode left,
            [CanBeNull] UAApplicationBrowseNode right)
        {
            // The static object.Equals returns true for two nulls and false for one null,
            // otherwise it calls the virtual Equals(object) below.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAApplicationBrowseNode left,
            [CanBeNull] UAApplicationBrowseNode right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        [CanBeNull]
        [DefaultValue(null)]
        [Description("Gets the information about the OPC-UA application.")]
        [DisplayName("Application Element")]
        public UADiscoveryElement DiscoveryElement { get; }

        public UAEndpointDisplay DiscoveryEndpointDisplay { get; set; }

        #endregion

        #region Overridable Methods

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check keeps a derived node from equalling a base instance, so equality
            // stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAApplicationBrowseNode) obj);
        }

        public override int GetHashCode()
        {
            // Equal nodes have equal elements, so this stays consistent with Equals; a null
            // element hashes to 0.
            return DiscoveryElement?.GetHashCode() ?? 0;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // Without an element, this falls back to object's default text, the type name.
            return DiscoveryElement != null ? DiscoveryElement.ToString() : base.ToString();
        }

        #endregion

        #region Auxiliary Methods

        protected bool Equals([NotNull] UAApplicationBrowseNode other)
        {
            Always.RequiresNotNull(other, "other");

            if (ReferenceEquals(this, other)) return true;
            return
                Equals(other.DiscoveryElement, DiscoveryElement) &&
                other.DiscoveryEndpointDisplay == DiscoveryEndpointDisplay;
        }

        #endregion
    }
}
