using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Contains information about property for which font style is determined.
    /// </summary>
    [DisplayName("Use Bold Font Event Arguments")]
    [Description("Contains information about property for which font style is determined.")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(true)]
    public class UseBoldFontEventArgs : EventArgs
    {
        #region Private Fields

        [NotNull]
        private readonly PropertyDescriptor _propertyDescriptor;

        /// <summary>
        /// Null is allowed here, unlike the descriptor and the path.
        /// </summary>
        [CanBeNull]
        private readonly object _component;

        [NotNull]
        private readonly IEnumerable<string> _propertyPath;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UseBoldFontEventArgs"/> class.
        /// </summary>
        /// <param name="propertyDescriptor"></param>
        /// <param name="component"></param>
        /// <param name="propertyPath"></param>
        /// <param name="isForPropertyGridFontStyle"></param>
        public UseBoldFontEventArgs(
            [NotNull] PropertyDescriptor propertyDescriptor, [CanBeNull] object component,
            [NotNull] [ItemNotNull] IEnumerable<string> propertyPath,
            bool isForPropertyGridFontStyle)
        {
            // A null descriptor is rejected before anything else is read, so the property can keep
            // its not-null promise.
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
            // This causes only a copy of the eventual set of elements to be taken, not the whole convoluted IEnumerable<T> structure.
            IList<string>? propertyPathList = (propertyPath is null)
                ? null
                : (propertyPath as IList<string> ?? propertyPath.ToList());
            // Checks the materialized list rather than the source sequence, so each element is
            // read only once and a lazy sequence is not evaluated twice. A null path reaches this
            // check as a null list.
            Always.RequiresAllNotNull(propertyPathList, nameof(propertyPath));

            this._propertyDescriptor = propertyDescriptor;
            this._component = component;
            // Stores the list, not the caller's sequence, so later reads of PropertyPath see the
            // same elements that passed the null check.
            this._propertyPath = propertyPathList;

            // Set once here; the property has no setter, so handlers cannot change it.
            this.IsForPropertyGridFontStyle = isForPropertyGridFontStyle;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Contains the Property Descriptor of property for which the font style is determined.
        /// </summary>
        [DisplayName("Property Descriptor")]
        [Description("Contains the Property Descriptor of property for which the font style is determined.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public PropertyDescriptor PropertyDescriptor
        {
            get
            {
                // Never null, because the constructor rejects a null descriptor.
                return this._propertyDescriptor;
            }
        }

        /// <summary>
        /// Contains the component for its property the font style is determined.
        /// </summary>
        [DisplayName("Component")]
        [Description("Contains the component for its property the font style is determined.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Component
        {
            get
            {
                return this._component;
            }
        }

        /// <summary>
        /// Contains the path of property for which the font style is determined.
        /// </summary>
        [DisplayName("Property Path")]
        [Description("Contains the path of property for which the font style is determined.")]
        [NotNull]
        public IEnumerable<string> PropertyPath
        {
            get
            {
                // Returns the stored list itself. A caller that passed an IList keeps a reference
                // to it, so changes the caller makes later show through here.
                return this._propertyPath;
            }
        }

        /// <summary>
        /// Specified whether the event is raised from PropertyGrid when determining the font style.
        /// </summary>
        [DisplayName("Is For Property Grid Font Style")]
        [Description("Specified whether the event is raised from PropertyGrid when determining the font style.")]
        [DefaultValue(false)]
        public bool IsForPropertyGridFontStyle { get; }

        /// <summary>
        /// Determines whether bold font is used or original ShouldSerialize PropertyValue is used.
        /// </summary>
        [DisplayName("Use Bold Font")]
        [Description("Determines whether bold font is used or original ShouldSerialize PropertyValue is used.")]
        [DefaultValue(null)]
        public bool? UseBoldFont { get; set; }

        #endregion
    }
}
