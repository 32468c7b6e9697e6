using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Specifies that the class represents a UA namespace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [ComVisible(false)]
    public sealed class UANamespaceAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uriString">The namespace URI, as a string.</param>
        public UANamespaceAttribute([CanBeNull] string uriString)
        {
            // The string is stored as given, without validation, so a malformed URI does not make
            // the attribute fail at construction. Null is kept as null and means no namespace is
            // specified.
            this.UriString = uriString;
        }

        /// <summary>
        /// Namespace URI, used when no namespace is specified in browse path elements or node Ids.
        /// </summary>
        [CanBeNull]
        [DisplayName("URI")]
        [Description("Namespace URI, used when no namespace is specified in browse path elements or node Ids.")]
        [PropertyBehavior(false)]
        public Uri Uri
        {
            // The Uri is rebuilt on every read from UriString rather than cached. A null string
            // gives null without calling UriUtilities.SafeCreate; any other string, including a
            // malformed one, is passed to it.
            get { return (UriString == null) ? null : UriUtilities.SafeCreate(UriString); }
        }

        /// <summary>
        /// Namespace URI as string, used when no namespace is specified in browse path elements or node Ids.
        /// </summary>
        [CanBeNull]
        public string UriString { get; }
    }
}
