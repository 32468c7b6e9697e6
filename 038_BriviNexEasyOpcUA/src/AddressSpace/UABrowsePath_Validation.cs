namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Used namespaces

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Parsing;

    #endregion

    /// <content>
    /// A part of the <see cref="UABrowsePath"/> class contains validation code.
    /// </content>
    public partial class UABrowsePath
    {
        /// <summary>
        /// A sequence of browse path elements that form the browse path, beginning from the starting node.
        /// </summary>
        [Description("A sequence of browse path elements that form the browse path, beginning from the starting node. " +
                     "May be an empty sequence.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("General")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public UABrowsePathElementCollection Elements
        {
            get
            {
                return _elements;
            }
            set
            {
                // No null check here, even though the property declares null an invalid value; a
                // null stored here makes Length and GetHashCode throw.
                _elements = value;
            }
        }

        /// <summary>
        /// Determines whether the current browse path is null (has a null starting node Id).
        /// </summary>
        [Description("Determines whether the current browse path is null (has a null starting node Id).")]
        [Category("Classification")]
        [DefaultValue(DefaultIsNull)]
        public bool IsNull
        {
            get
            {
                // The path is null only when the starting node Id is null; the element count plays
                // no part, so a null path can still have elements.
                return StartingNodeId.IsNull;
            }
        }

        /// <summary>
        /// The starting node Id of the browse path.
        /// </summary>
        [Description("The starting node Id of the browse path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("General")]
        [ValidValues("BriviNex.AlleRoFactory.AddressSpace.UANodeIdInstances, BriviNex.AlleRoFactory, " +
            "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UANodeId))]
        public UANodeId StartingNodeId
        {
            get
            {
                return _startingNodeId;
            }
            set
            {
                // No null check here; a null stored here makes IsNull and GetHashCode throw.
                _startingNodeId = value;
            }
        }

        /// <summary>
        /// The length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.
        /// </summary>
        [Description("The length of the OPC-UA browse path, i.e. the count of the browse path elements it consists of.")]
        [DefaultValue(0)]
        public int Length
        {
            [System.Diagnostics.Contracts.ContractRuntimeIgnored]  // Note: a simple getter - if something bugs, we could at least try throw an exception
            [Pure]
            [System.Diagnostics.Contracts.Pure]
            get
            {
                // Example: for a path with three elements, Length is 3. An empty Elements
                // collection gives 0, which matches the DefaultValue.
                return Elements.Count;
            }
        }
    }
}
