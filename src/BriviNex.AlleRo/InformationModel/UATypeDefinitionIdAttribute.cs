using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Attribute associating a node type definition id with a class.
    /// This attribute is used if we need to specify that a <strong>UAKeyValueDictionary</strong> corresponds to certain node type definition.
    /// This attribute is intentionally non-inheritable, so we always precisely know which type definition it belongs to.
    /// </summary>
    /// <remarks>
    /// The class identified by this attribute does not have to be instantiatable (e.g. it may be abstract).
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    [MeansImplicitUse]
    [ComVisible(false)]
    public sealed class UATypeDefinitionIdAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UATypeDefinitionIdAttribute"/> class.
        /// </summary>
        /// <param name="expandedText">Type definition identifier (in expanded text format).</param>
        public UATypeDefinitionIdAttribute([NotNull] string expandedText)
        {
            // A null id is rejected, so ExpandedText and TypeId can never be built from null.
            Always.RequiresNotNull(expandedText, nameof(expandedText));
            ExpandedText = expandedText;
        }

        /// <summary>Gets the type definition identifier (in expanded text format).</summary>
        [NotNull]
        public string ExpandedText { get; }

        /// <summary>Gets a unique identifier for this Attribute.</summary>
        public override object TypeId
        {
            // AllowMultiple needs a distinct TypeId for each instance; otherwise tools that merge
            // attributes by TypeId would treat several ids on one class as one. The '\0' separator
            // keeps the type name and the id text apart.
            get { return this.GetType().FullName + '\0' + ExpandedText; }
        }

        #region Invariant
        
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
