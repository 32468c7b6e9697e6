using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A PropertyGrid "Tab", representing the "Extra" properties (implemented as properties or fields).
    /// </summary>
    /// <remarks>
    /// Typically, only one tab is needed in a PropertyGrid at any one time, although technically it is possible to have many.
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class PropertyCustomOrderTab : PropertyTab
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PropertyCustomOrderTab()
            : base()
        {
            // Ascending custom order is the default, so a tab created by the grid from its type
            // sorts without further setup. The comparer overload can replace it, or set null to
            // keep the order the descriptors arrive in.
            this.Comparer = new PropertyDescriptorCustomOrderComparer();
        }

        /// <summary>
        /// Removes all tabs from a <see cref="PropertyGrid"/> and replaces it with a new instance
        /// of this type.
        /// </summary>
        [NotNull]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab(
            [NotNull] PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            // Without the toolbar the user cannot pick a sort mode. NoSort makes the grid show
            // properties in the order this tab returns them instead of alphabetically or by
            // category.
            if (removeToolbar)
            {
                propertyGrid.PropertySort = PropertySort.NoSort;
                propertyGrid.ToolbarVisible = false;
            }

            if (removePreviousTabs)
            { // Create a copy so that we did not modify the collection being enumerated.
                List<Type> tabTypes = new List<Type>();
                foreach (var item in propertyGrid.PropertyTabs)
                {
                    // Types are collected because the grid removes tabs by type, not by instance.
                    tabTypes.Add(item.GetType());
                }
                foreach (Type item in tabTypes)
                {
                    propertyGrid.PropertyTabs.RemoveTabType(item);
                }
            }

            // The grid builds the tab itself from the type, so the instance has to be looked up
            // afterwards to set its options. If the grid already holds a tab of this type, the
            // first one found is the one configured.
            propertyGrid.PropertyTabs.AddTabType(typeof(PropertyCustomOrderTab));
            var propertyCustomOrderTab = propertyGrid.PropertyTabs.OfType<PropertyCustomOrderTab>().FirstOrDefault();
            propertyCustomOrderTab.PropertyIsReadOnly = isReadOnly;
            propertyCustomOrderTab.ExceptionHResultAsHex = exceptionHResultAsHex;
            return propertyCustomOrderTab;
        }

        /// <summary>
        /// Removes all tabs from a <see cref="PropertyGrid"/> and replaces it with a new instance
        /// of this type.
        /// </summary>
        [NotNull]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab(
            [NotNull] PropertyGrid propertyGrid, bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
        {
            return AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs, removeToolbar, false);
        }

        /// <summary>
        /// Removes all tabs from a <see cref="PropertyGrid"/> and replaces it with a new instance
        /// of this type.
        /// </summary>
        [NotNull]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab(
            [NotNull] PropertyGrid propertyGrid, [CanBeNull] IComparer<PropertyDescriptor> comparer, bool propertyIsReadOnly,
            bool removePreviousTab, bool removeToolbar)
        {

            var instance = AddPropertyCustomOrderTab(propertyGrid, propertyIsReadOnly, removePreviousTab, removeToolbar);
            // This runs after the default comparer is set in the constructor, so it replaces it,
            // and null leaves the properties unsorted.
            instance.Comparer = comparer;
            return instance;
        }

        /// <summary>
        /// Occurs when the property font style is determined.
        /// </summary>
        /// <remarks>
        /// Click on the imaginary plus (+) sign next to the event name to see a list of event sender and event argument types.
        /// Or, type the event name followed by a period - and wait for the IntelliSense to show you the list.
        /// You will find a good description of the event pattern on MSDN, search for "events design guidelines".
        /// </remarks>
        [Browsable(true)]
        [Description("Occurs when the property font style is determined.")]
        [DisplayName("Use Bold Font")]
        [field: NonSerialized]
        public event EventHandler<UseBoldFontEventArgs> UseBoldFont;

        /// <summary>
        /// Null keeps the order the properties were obtained in.
        /// </summary>
        [CanBeNull]
        public IComparer<PropertyDescriptor> Comparer { get; set; }

        public bool PropertyIsReadOnly { get; set; }

        public bool ExceptionHResultAsHex { get; set; }

        #region Overrides

        /// <summary>This member overrides <see cref="PropertyTab.GetProperties(ITypeDescriptorContext, Object, Attribute[])"/>.</summary>
        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(
            [CanBeNull] ITypeDescriptorContext context, Object component, [CanBeNull, ItemNotNull] Attribute[] attributes)
        {
            // A null filter becomes Browsable(true), which hides non-browsable members. The
            // one-argument overload passes an empty array instead, which is not replaced here.
            if (attributes == null)
            {
                attributes = new Attribute[] { BrowsableAttribute.Yes };
            }

              // SPECIAL CASE - apparently TypeDescriptor.GetProperties(object) is slightly different from calling
              // the converter anyway!
            PropertyDescriptorCollection properties;
            if (context == null)
            {
                properties = TypeDescriptor.GetProperties(component, attributes);
            }
            else
            {
                // For a nested value the parent property's converter decides the children. For a
                // top-level value the component's own converter does. If neither supplies
                // properties, TypeDescriptor is used.
                TypeConverter converter = context.PropertyDescriptor == null ?
                    TypeDescriptor.GetConverter(component) : context.PropertyDescriptor.Converter;
                if ((converter == null) || (!converter.GetPropertiesSupported(context)))
                {
                    properties = TypeDescriptor.GetProperties(component, attributes);
                }
                else
                {
                    properties = converter.GetProperties(context, component, attributes);
                }
            }

            if (properties == null)
                return null;

            List<PropertyDescriptor> result = properties.Cast<PropertyDescriptor>().ToList();

            bool componentIsException = component is Exception;

            for (int index = 0; index < result.Count; index++)
            {
                // Every descriptor is wrapped, even when not read-only, so bold-font hooking and
                // hex display apply uniformly. Hex applies only to a property named HResult (any
                // case) on an Exception.
                var descriptor = new ReadOnlyPropertyDescriptor(result[index], component, (context != null ? context.PropertyDescriptor : null),
                    PropertyIsReadOnly, ExceptionHResultAsHex && componentIsException && String.Equals(result[index].Name, "HResult", StringComparison.CurrentCultureIgnoreCase));

                // A descriptor is hooked only if the tab has a subscriber when properties are
                // fetched. A subscriber added later takes effect only on the next fetch.
                if (UseBoldFont != null)
                {
                    descriptor.UseBoldFont += this.PropertyDescriptor_UseBoldFont;
                }

                result[index] = descriptor;
            }

            if (Comparer != null)
            {
                // List.Sort is not stable, so descriptors that compare equal may change places
                // between refreshes.
                result.Sort(Comparer);
            }

            return new PropertyDescriptorCollection(result.ToArray());
        }

        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(
            Object component, [CanBeNull, ItemNotNull] Attribute[] attributes)
        {
            return GetProperties(null, component, attributes);
        }

        [ItemNotNull]
        public override PropertyDescriptorCollection GetProperties(Object component)
        {
            return GetProperties(component, new Attribute[] { });
        }

        public override string TabName
        {
            get { return Resource1.PropertyCustomOrderTab_TabName; }
        }

        [NotNull]
        public override Bitmap Bitmap
        {
            get { return Resource1.PropertyCustomOrderTab; }
        }

        #endregion

        #region Other private/internal members

        private void PropertyDescriptor_UseBoldFont([NotNull] object sender, [NotNull] UseBoldFontEventArgs e)
        {
            // Raised with the tab as sender, not the individual descriptor.
            UseBoldFont?.Invoke(this, e);
        }

        #endregion

    }
}
