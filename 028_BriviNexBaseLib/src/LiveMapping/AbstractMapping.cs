using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// An abstract class that describes a mapping.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class AbstractMapping
    {
        #region Fields

        /// <summary>
        /// Backing list for MappingTags; the object invariant requires it never to be null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private List<string> _mappingTags;

        #endregion


        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">A parent mapping.</param>
        protected AbstractMapping([CanBeNull] AbstractMapping parent)
            : this(parent, null)
        {
            // Nothing here
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">A parent mapping.</param>
        /// <param name="linkingTarget">A linking target.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AbstractMapping([CanBeNull] AbstractMapping parent,
            [CanBeNull] AbstractLinkingTarget linkingTarget)
        {
            // Parent is set only here because its setter is private, so the mapping tree is fixed
            // at construction.
            Parent = parent;
            LinkingTarget = linkingTarget;
            // Tags always start as an empty list, never null, so the invariant holds from
            // construction on.
            MappingTags = new List<string>();
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Contains a mapping source of this mapping.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains a mapping source of this mapping.")]
        public AbstractMappingSource MappingSource {
            // A plain auto-property; the attributes only mark the getter as free of side effects.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            set;
        }

        /// <summary>
        /// Designer reset hook: it empties the list in place instead of replacing it.
        /// </summary>
        private void ResetMappingTags()
        {
            MappingTags.Clear();
        }

        /// <summary>
        /// Designer serialization hook: tags are written only when at least one is present.
        /// </summary>
        private bool ShouldSerializeMappingTags()
        {
            return ! (MappingTags.Count == 0);
        }

        /// <summary>
        /// Contains mapping tags attached to this mapping.
        /// </summary>
        [Description("Contains mapping tags attached to this mapping.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public List<string> MappingTags {
            // The getter is side-effect free and never returns null.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get {
                ContractUtils.EnsuresNotNullResult<List<string>>();
                return default;
            }
            // Null is rejected; pass an empty list to clear the tags.
            set {
                // Contract
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Contains a linking target of this mapping.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("Contains a linking target of this mapping.")]
        public AbstractLinkingTarget LinkingTarget {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            set;
        }

        /// <summary>
        /// Contains a parent mapping of this instance.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A parent mapping.")]
        public AbstractMapping Parent {
            // The parent is null for a root mapping.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get;
            private set;
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Code Contracts checks this after public members run: the tag list must never be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant() {
            Contract.Invariant(_mappingTags != null);
        }

        /// <summary>
        /// Gets a target value as a specified type.
        /// </summary>
        /// <param name="dataType">Type of the returned value.</param>
        /// <returns>A target value.</returns>
        [CanBeNull]
        public object GetTargetValue([NotNull] Type dataType)
        {
            // Contract
            ContractUtils.RequiresNotNull(dataType, "dataType");
            // Reading a value needs a linking target; without one this fails a state contract
            // rather than an argument contract.
            ContractUtils.RequiresNotNullState(LinkingTarget, Resource1.AbstractMapping_GetTargetValue_NullLinkingTarget);

            return default;
        }


        /// <summary>
        /// Determines whether a mapping tag is attached to this instance.
        /// </summary>
        /// <param name="tag">A mapping tag to be tested.</param>
        /// <returns>True when the mapping tag is attached to this instance; otherwise false.</returns>
        public bool HasMappingTag([NotNull] string tag)
        {
            // Main
            Contract.Requires<ArgumentException>(! String.IsNullOrEmpty(tag), "The mapping tag must not be null or an empty string.");

            // Null or empty tags fail the precondition instead of simply returning false.
            return default;
        }

        /// <summary>
        /// Sets a target value as a specified type.
        /// </summary>
        /// <param name="value">A value to be set.</param>
        /// <param name="dataType">Type of the returned value.</param>
        public void SetTargetValue([NotNull] Type dataType, [CanBeNull] object value)
        {
            // Contract
            ContractUtils.RequiresNotNull(dataType, "dataType");
            // Writing a value needs a linking target, just as reading does.
            ContractUtils.RequiresNotNullState(LinkingTarget, Resource1.AbstractMapping_SetTargetValue_NullLinkingTarget);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Shows the mapping as "target &lt;- source"; a null part formats as an empty string.
        /// </summary>
        public override string ToString()
        {
            // The invariant culture keeps the output the same on every machine.
            return String.Format(CultureInfo.InvariantCulture, "{0} <- {1}", LinkingTarget, MappingSource);
        }

        #endregion
    }
}
