using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// An implementation of the <b>PropertyTab</b> class for the PropertyGrid that allows a custom sorting
    /// of property descriptors / properties.
    /// It can optionally apply <see cref="ReadOnlyPropertyDescriptor"/>.
    /// </summary>
    /// <remarks>
    /// <para>PropertyGrid's only way of sorting the properties is through the <b>PropertyGrid.PropertySort</b> enumeration; it supports either
    /// alphabetical sort or sort in the order of the properties in the code using the Browsable attribute.
    /// PropertyGrid does have <b>PropertySortChoiceEnumConverter</b> in it, which could be potentially used for one of the two sorts:
    /// categorical or alphabetical (not necessarily in that order).</para>
    /// <para>Note that this design-time only class uses .NET Framework-specific API.</para>
    /// </remarks>
    [ComVisible(false)]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PropertyCustomOrderTab : PropertyTab
    {
        // ----------------------------------------------------------------------------------------------------
        //                                                  CONSTRUCTION
        // ----------------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the PropertyCustomOrderTab class.
        /// </summary>
        public PropertyCustomOrderTab()
        {
            // The grid creates this tab through the parameterless constructor, so the default
            // comparer is set here. The overload taking a comparer replaces it afterwards.
            Comparer = new PropertyDescriptorCustomOrderComparer();
        }

        // ----------------------------------------------------------------------------------------------------
        //                                           STATIC METHODS
        // ----------------------------------------------------------------------------------------------------

        /// <summary>
        /// Adds this tab type to the <b>PropertyTabs</b> attribute of the <b>PropertyGrid</b> specified.
        /// May remove other tabs, if <paramref name="removePreviousTabs"/> is <b>true</b>.
        /// </summary>
        /// <param name="propertyGrid">
        /// <b>PropertyGrid</b> to work with.
        /// </param>
        /// <param name="isReadOnly">
        /// Tells whether the instance should be read-only.
        /// </param>
        /// <param name="removePreviousTabs">
        /// If set to <b>true</b>, all previous tabs will be removed.
        /// </param>
        /// <param name="removeToolbar">
        /// If set to <b>true</b>, the toolbar is removed from the property grid.
        /// This also changes the default alphabetical sorting to no sorting, as the last two are directly related.
        /// Some may say that this is a feature, because the toolbar is not doing anything useful in this case.
        /// </param>
        /// <param name="exceptionHResultAsHex">
        /// If set to <b>true</b>, <see cref="Exception"/>'s <b>HResult</b> property will be shown as hexadecimal.
        /// </param>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid,
            bool isReadOnly, bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, nameof(propertyGrid));

            if (removeToolbar)
            {
                // Switch to no sort, as this is the only way to get it off.
                // (This is usable only with a class that is "well-defined", supplying proper attributes; otherwise,
                // you may get getter/setter methods displayed on your properties.
                propertyGrid.PropertySort = PropertySort.NoSort;
                propertyGrid.ToolbarVisible = false;
            }

            if (removePreviousTabs)
            {
                // This code avoids "Collection was modified" exception.
                var itemTypes = new List<Type>();
                // Types are collected first and removed in a second pass, because removing while
                // enumerating PropertyTabs would change the collection under the enumerator.
                // Removal is by type, so every tab of a listed type goes.
                foreach (var item in propertyGrid.PropertyTabs)
                {
                    itemTypes.Add(item.GetType());
                }
                foreach (var itemType in itemTypes)
                {
                    propertyGrid.PropertyTabs.RemoveTabType(itemType);
                }
            }

            // The tab type is added only after the removal loop. If it were added first, the loop
            // would remove this tab type too whenever previous tabs are removed.
            propertyGrid.PropertyTabs.AddTabType(typeof(PropertyCustomOrderTab));
            {
                // AddTabType is given a type, so the grid creates the tab itself. This looks up
                // the first tab of this type in the grid's tabs, and the flags below are set on
                // that instance, not on a new one.
                var tab = propertyGrid.PropertyTabs.OfType<PropertyCustomOrderTab>().FirstOrDefault();
                // These flags are read again on every GetProperties call, so setting them after
                // the tab exists still affects the next listing.
                tab.PropertyIsReadOnly = isReadOnly;
                tab.ExceptionHResultAsHex = exceptionHResultAsHex;
                return tab;
            }
        }

        /// <summary>
        /// Adds this tab type to the <b>PropertyTabs</b> attribute of the <b>PropertyGrid</b> specified.
        /// May remove other tabs, if <paramref name="removePreviousTabs"/> is <b>true</b>.
        /// </summary>
        /// <param name="propertyGrid">
        /// <b>PropertyGrid</b> to work with.
        /// </param>
        /// <param name="isReadOnly">
        /// Tells whether the instance should be read-only.
        /// </param>
        /// <param name="removePreviousTabs">
        /// If set to <b>true</b>, all previous tabs will be removed.
        /// </param>
        /// <param name="removeToolbar">
        /// If set to <b>true</b>, the toolbar is removed from the property grid.
        /// This also changes the default alphabetical sorting to no sorting, as the last two are directly related.
        /// Some may say that this is a feature, because the toolbar is not doing anything useful in this case.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid,
            bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, nameof(propertyGrid));

            // HResult is shown in its usual form unless the five-argument overload is used.
            return AddPropertyCustomOrderTab(propertyGrid, isReadOnly, removePreviousTabs, removeToolbar, false);
        }

        /// <summary>
        /// Adds this tab type to the <b>PropertyTabs</b> attribute of the <b>PropertyGrid</b> specified.
        /// May remove other tabs, if <paramref name="removePreviousTab"/> is <b>true</b>.
        /// </summary>
        /// <param name="propertyGrid">
        /// <b>PropertyGrid</b> to work with.
        /// </param>
        /// <param name="comparer">
        /// <b>IComparer</b> implementing the desired sorting order.
        /// If set to <b>null</b>, no sorting will be performed.
        /// </param>
        /// <param name="propertyIsReadOnly">
        /// Tells whether the instance should be read-only.
        /// </param>
        /// <param name="removePreviousTab">
        /// If set to <b>true</b>, all previous tabs will be removed.
        /// </param>
        /// <param name="removeToolbar">
        /// If set to <b>true</b>, the toolbar is removed from the property grid.
        /// This also changes the default alphabetical sorting to no sorting, as the last two are directly related.
        /// Some may say that this is a feature, because the toolbar is not doing anything useful in this case.
        /// </param>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid,
            [CanBeNull] IComparer<PropertyDescriptor> comparer, bool propertyIsReadOnly,
            bool removePreviousTab, bool removeToolbar)
        {
            Contract.Requires<ArgumentNullException>(propertyGrid != null, nameof(propertyGrid));

            // This overload does not pass the HResult flag, so ExceptionHResultAsHex stays false.
            PropertyCustomOrderTab tab = AddPropertyCustomOrderTab(propertyGrid, propertyIsReadOnly,
                removePreviousTab, removeToolbar);
            // This replaces the default comparer set in the constructor. Null is allowed and turns
            // sorting off in GetProperties.
            tab.Comparer = comparer;
            return tab;
        }

        // ==========================================================================
        // PROPERTIES
        // ==========================================================================


        /// <summary>
        /// Gets or sets the comparer implementing the desired sorting order.
        /// If set to <b>null</b>, no sorting will be performed.
        /// </summary>
        [CanBeNull]
        public IComparer<PropertyDescriptor> Comparer { get; set; }

        /// <summary>
        /// Gets or sets whether the instance should be read-only.
        /// </summary>
        public bool PropertyIsReadOnly { get; set; }

        /// <summary>
        /// If set to <b>true</b>, <see cref="Exception"/>'s <b>HResult</b> property will be shown as hexadecimal.
        /// </summary>
        public bool ExceptionHResultAsHex { get; set; }

        // ----------------------------------------------------------------------------------------------------
        //                                          PUBLIC METHODS
        // ----------------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets the collection of filtered properties in this property grid. This method overrides <see cref="PropertyTab.GetProperties(ITypeDescriptorContext, Object, Attribute[])"/>.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, Object component, [CanBeNull] Attribute[] attributes)
        {
            // A null filter means only browsable properties are listed.
            if (attributes == null)
            {
                attributes = new Attribute[] { BrowsableAttribute.Yes };
            }

            // Code copied from original PropertyTab class (and modified)
            // Retrieve properties
            PropertyDescriptorCollection props;
            // Without a context there is no property descriptor to consult, so the component's
            // properties are read directly.
            if (context == null)
            {
                props = TypeDescriptor.GetProperties(component, attributes);
            }
            else
            {
                // A property that is being expanded supplies its own converter, which then decides
                // the sub-properties. Only the root object uses the converter of the component's
                // type.
                TypeConverter t = context.PropertyDescriptor == null
                    ? TypeDescriptor.GetConverter(component)
                    : context.PropertyDescriptor.Converter;
                // If there is no converter, or it does not support properties for this context,
                // the code falls back to the plain TypeDescriptor lookup.
                if ((t != null) && t.GetPropertiesSupported(context))
                {
                    props = t.GetProperties(context, component, attributes);
                }
                else
                {
                    props = TypeDescriptor.GetProperties(component, attributes);
                }
            }
            // A null from the converter is passed through as null rather than becoming an empty
            // collection.
            if (props == null)
            {
                return null;
            }

            // Custom code
            List<PropertyDescriptor> propertyDescriptors = props.Cast<PropertyDescriptor>().ToList();

            // This is evaluated once, because the component is the same for every descriptor.
            bool componentIsException = component is Exception;
            for (int i = 0; i < propertyDescriptors.Count; i++)
            {
                // Every descriptor is wrapped, even when PropertyIsReadOnly is false. The hex flag
                // is true only for a property named HResult, compared case-insensitively, on an
                // Exception component. For example, with ExceptionHResultAsHex true and an
                // ArgumentException component, "HResult" gets true and "Message" gets false.
                propertyDescriptors[i] = new ReadOnlyPropertyDescriptor(propertyDescriptors[i], component,
                    PropertyIsReadOnly, ExceptionHResultAsHex && componentIsException &&
                                        String.Equals(propertyDescriptors[i].Name, "HResult", StringComparison.CurrentCultureIgnoreCase));
            }

            // Custom sorting
            if (Comparer != null)
            {
                // List.Sort is not stable, so descriptors the comparer treats as equal may come
                // out in any order.
                propertyDescriptors.Sort(Comparer);
            }

            // Custom code again (the rest of the original GetProperties was making the collection read-only,
            // which we do not want)
            return new PropertyDescriptorCollection(propertyDescriptors.ToArray());
        }

        /// <summary>
        /// Gets the collection of filtered properties in this property grid. Invoked if <see cref="PropertyTab.GetProperties(ITypeDescriptorContext, Object, Attribute[])"/> is not overridden. This method overrides <see cref="PropertyTab.GetProperties(Object, Attribute[])"/>.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public override PropertyDescriptorCollection GetProperties(Object component, [CanBeNull] Attribute[] attributes)
        {
            // This routes to the context overload with a null context, so the component's own type
            // converter is never consulted on this path.
            return GetProperties(null, component, attributes);
        }

        /// <summary>
        /// Gets the collection of filtered properties in this property grid. Should be invoked if <see cref="PropertyTab.GetProperties(Object, Attribute[])"/> is not overridden.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override PropertyDescriptorCollection GetProperties(Object component)
        {
            // An empty array, unlike null, is not replaced by BrowsableAttribute.Yes in the
            // context overload. So on this path no attribute filter is applied.
            return GetProperties(component, new Attribute[] { });
        }

        /// <summary>
        /// Gets the name of this tab.
        /// </summary>
        public override string TabName
        {
            get { return Resource1.PropertyCustomOrderTab_TabName; }
        }

        /// <summary>
        /// Gets the image associated with this tab.
        /// </summary>
        [NotNull]
        public override Bitmap Bitmap
        {
            get { return Resource1.PropertyCustomOrderTab; }
        }
    }
}
