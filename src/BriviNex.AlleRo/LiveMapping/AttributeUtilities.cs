using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Attribute indicating that a class or its member may refer to an OPC UA node.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UANodeAttribute : Attribute
    {
        /// <summary>
        /// String containing a node browse path; or null if non applicable.
        /// </summary>
        [CanBeNull]
        public string BrowsePath { get; set; }

        /// <summary>
        /// True if the value is deferred (not directly loaded by the <see cref="UATypeMappingProvider"/>);
        /// otherwise, false.
        /// </summary>
        public bool Deferred { get; set; }

        /// <summary>
        /// A string containing the OPC UA node ID expression; or null if non applicable.
        /// </summary>
        [CanBeNull]
        public string NodeId { get; set; }
    }

    /// <summary>
    /// Attribute specifying an OPC UA node ID template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [ComVisible(false)]
    public sealed class UANodeIdTemplateAttribute : Attribute
    {
        /// <summary>
        /// Constructor, using a specified parameters.
        /// </summary>
        /// <param name="nodeIdTemplateString">The template string.</param>
        public UANodeIdTemplateAttribute([CanBeNull] string nodeIdTemplateString)
        {
            // The template string is stored exactly as given, and null is accepted; nothing is
            // parsed or checked at construction.
            NodeIdTemplateString = nodeIdTemplateString;
        }

        /// <summary>
        /// Returns the template string; or null if non applicable.
        /// </summary>
        [CanBeNull]
        public string NodeIdTemplateString { get; }
    }

    /// <summary>
    /// Attribute informing that on-demand binding should subscribe an OPC UA monitored item for cached reading,
    /// on first need for the value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UASubscriptionAttribute : Attribute
    {
        // (Must be the same as in UASubscriptionParameters)
        /// <summary>
        /// Value of the subscription priority representing the "Not Used" state.
        /// </summary>
        public const byte DefaultPriority = 255;

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Default subscription publishing interval.
        /// </summary>
        public const int DefaultPublishingInterval = 1000;

        ///<summary>
        /// Constructor, initializing the default settings.
        ///</summary>
        public UASubscriptionAttribute()
        {
            // Priority 255 is the value that stands for "not set"; the constant must equal the one
            // in UASubscriptionParameters, or an unset priority here would be read there as a real
            // one.
            Priority = DefaultPriority;
            // The default publishing interval is 1000 ms, so monitored items publish once a second
            // unless the attribute sets another value.
            PublishingInterval = DefaultPublishingInterval;
        }

        /// <summary>
        /// Gets or sets the subscription priority. <see cref="DefaultPriority"/> specifies “not set.”
        /// </summary>
        public byte Priority { get; set; }

        // ReSharper disable once CommentTypo
        /// <summary>
        /// Gets or sets the intended publishing interval of the underlying OPC UA subscription, in milliseconds.
        /// </summary>
        [UnitOfMeasure("ms")]
        public int PublishingInterval { get; set; }

        #region Object Invariant

        /// <exclude/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }

    /// <summary>
    /// Attribute indicating that a class may refer to an OPC UA node to which values are bound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    [ComVisible(false)]
    [MeansImplicitUse]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UATypeAttribute : Attribute
    {
    }
}
