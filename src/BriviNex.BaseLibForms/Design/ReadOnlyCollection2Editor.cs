using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Editor form for the read-only versions of the collection classes (ReadOnlyCollection2 type).
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "Built-in .NET interface name (ICollection) needs not to be propagated")]
    [ComVisible(false)]
    public class ReadOnlyCollection2Editor : CollectionEditor2
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ReadOnlyCollection2Editor([NotNull] Type type)
            : base(Always.PassThroughNonNull(type, nameof(type)))
        {
            // Items are cloned, so nothing in the dialog can write back into the read-only source
            // collection.
            this.Parameters.AttemptToClone = true;
            // Adding, removing and ordering are all turned off, so the dialog can only show items
            // and edit their properties.
            this.Parameters.SupportAddRemove = false;
            this.Parameters.SupportOrdering = false;
        }
    }
}
