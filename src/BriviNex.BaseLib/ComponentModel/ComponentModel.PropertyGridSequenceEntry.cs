using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using System.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Represents an entry representing a sequence element in the property grid.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::System.ComponentModel.Description("An entry representing a sequence element in the property grid.")]
    [global::System.ComponentModel.DisplayName("Property Grid Sequence Entry")]

    public class PropertyGridSequenceEntry : global::BriviNex.BaseLib.ComponentModel.Internal.PropertyGridTreeEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLib.ComponentModel.PropertyGridSequenceEntry"/> class.
        /// </summary>
        public PropertyGridSequenceEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLib.ComponentModel.PropertyGridSequenceEntry" /> class.
        /// </summary>
        public PropertyGridSequenceEntry([global::JetBrains.Annotations.NotNull] PropertyGridSequenceEntry propertyGridSequenceEntry)
        : base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(propertyGridSequenceEntry))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLib.ComponentModel.PropertyGridSequenceEntry" /> class.
        /// </summary>
        public PropertyGridSequenceEntry([global::JetBrains.Annotations.NotNull] PropertyGridTreeEntry propertyGridTreeEntry)
        : base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(propertyGridTreeEntry))
        {
        }

        /// <summary>
        /// Gets or sets the value of <c>BrowsePath</c>.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::BriviNex.BaseLib.Testing.InvalidValue(null, typeof(global::System.ArgumentNullException))]
        [global::BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [global::System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 1,  ShortName = "Browse Path")]
        [global::System.ComponentModel.DisplayName("Browse Path")]
        [global::JetBrains.Annotations.NotNull]
        public new BrowsePath BrowsePath
        {
            get
            {
                return base.BrowsePath;
            }

            set
            {
                // Null is rejected; the base setter is reached only with a non-null path.
                base.BrowsePath = global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <c>Value</c>.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 4, ShortName = "Value")]
        [global::System.ComponentModel.DefaultValue(null)]
        [global::System.ComponentModel.DisplayName("Value")]
        [global::BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [global::JetBrains.Annotations.CanBeNull]
        public new object Value
        {
            get
            {
                // Value may be null; the null-forgiving operator only silences the compiler.
                return base.Value!;
            }

            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // The copy constructor is used, so the clone's depth is whatever the base copy
            // constructor provides.
            return this.DeepClone();
        }

        /// <summary>
        /// Creates a copy of this instance. This is a "deep copy", in a sense that all
        /// collection objects referenced from this object get cloned as well.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private PropertyGridSequenceEntry DeepClone()
        {
            return new PropertyGridSequenceEntry(this);
        }

        /// <summary>
        /// Sets the default value for a property.
        /// </summary>
        private void ResetBrowsePath()
        {
            // Reached by the component model through naming convention to reset the property to an
            // empty path.
            this.BrowsePath = new BrowsePath();
        }

        /// <summary>
        /// Determines whether the property contains a default value.
        /// </summary>
        private bool ShouldSerializeBrowsePath()
        {
            // This returns true when the path is not empty. This follows the usual
            // convention of serializing only non-default values.
            return this.BrowsePath.Length != 0;
        }
    }
}
