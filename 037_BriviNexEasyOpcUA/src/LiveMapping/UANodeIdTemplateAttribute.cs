using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Specifies that the class represents a node Id template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [ComVisible(false)]
    public sealed class UANodeIdTemplateAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeIdTemplateString">The node Id template string.</param>
        public UANodeIdTemplateAttribute([CanBeNull] string nodeIdTemplateString)
        {
            // The template string is stored as given, with no parsing or validation here. Null is
            // accepted and kept, so consumers must handle a missing template.
            this.NodeIdTemplateString = nodeIdTemplateString;
        }

        /// <summary>
        /// Node Id template string.
        /// </summary>
        [CanBeNull]
        public string NodeIdTemplateString { get; }
    }
}
