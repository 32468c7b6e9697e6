/*
 * Holds a list of property descriptors and presents them, through ICustomTypeDescriptor and
 * ExpandableObjectConverter, as the properties of one object that a property grid can expand.
 * Values are read from each descriptor with Component as the owner, or with this instance when
 * Component is null. The resulting array feeds three optional callbacks: DisplayValueFormatter for
 * ToString, ViewerProvider for ShowViewer and ValueImageProvider for ValueImage. ToString falls
 * back to a comma-joined list of values and then to DisplayValue. The image is produced lazily on
 * first read and cached until a new provider is assigned.
 */
using System;


namespace BriviNex.BaseLib.Forms.Common
{
    #region DynamicProperties

    /// <summary>
    /// ExpandableObjectConverter lets a grid expand this object, and the child rows it lists come
    /// from GetProperties below rather than from the members of this class.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    internal class DynamicProperties : System.ComponentModel.ICustomTypeDescriptor, IPropertyValueImage
    {
        /// <summary>
        /// Cached result of ValueImageProvider; it stays null if no provider was set when the image
        /// was first demanded.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        private System.Drawing.Image _valueImage;
        /// <summary>
        /// Set on the first read of ValueImage so the provider runs at most once; the
        /// ValueImageProvider setter clears it to force a recompute.
        /// </summary>
        private bool _valueImageWasDemanded;
        #region Object Invariant

        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Public Members

        #region Properties

        /// <summary>
        /// Counts the entries in _properties, the same list that GetProperties exposes.
        /// </summary>
        public int Count
        {
            get { return _properties.Count; }
        }

        [JetBrains.Annotations.NotNull]
        public System.ComponentModel.PropertyDescriptor AddProperty([JetBrains.Annotations.NotNull]System.ComponentModel.PropertyDescriptor property)
        {
            // No name check is made, so a second descriptor with the same name is kept, and
            // FindProperty and RemoveProperty then act only on the first one.
            _properties.Add(property);
            return property;
        }

        public void AddProperties([JetBrains.Annotations.NotNull]System.Collections.Generic.IEnumerable<System.ComponentModel.PropertyDescriptor> properties)
        {
            // Appends in enumeration order, which is also the order in which GetPropertyValues
            // returns the values.
            _properties.AddRange(properties);
        }

        /// <summary>
        /// Owner passed to each descriptor's GetValue and returned by GetPropertyOwner; when it is
        /// null, the container itself stands in.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        public object Component { get; set; }

        public void RemoveAllProperties()
        {
            _properties.Clear();
        }

        public bool RemoveProperty([JetBrains.Annotations.NotNull, JetBrains.Annotations.LocalizationRequired(false)]string name)
        {
            System.ComponentModel.PropertyDescriptor property = FindProperty(name);
            // Returns false when no descriptor has that name; only the first match is removed.
            return (property != null) && _properties.Remove(property);
        }

        public void RemoveFirstProperty()
        {
            // Throws ArgumentOutOfRangeException when the list is empty.
            _properties.RemoveAt(0);
        }

        [JetBrains.Annotations.CanBeNull]
        public System.ComponentModel.PropertyDescriptor FindProperty([JetBrains.Annotations.NotNull, JetBrains.Annotations.LocalizationRequired(false)]string name)
        {
            foreach (System.ComponentModel.PropertyDescriptor property in _properties)
            {
                // Ordinal, case-sensitive comparison; the first match in list order wins.
                if (string.Equals(property.Name, name))
                    return property;
            }

            return null;
        }

        [JetBrains.Annotations.CanBeNull]
        public string DisplayValue { get; set; }

        public bool DisplayValueAsPropertyList { get; set; }

        [JetBrains.Annotations.CanBeNull]
        public System.Func<object[], string> DisplayValueFormatter { get; set; }

        [JetBrains.Annotations.MustUseReturnValue]
        public override string ToString()
        {
            // Copied to a local so the null check and the call use the same delegate.
            System.Func<object[], string> formatter = DisplayValueFormatter;
            if (formatter != null)
            {
                object[] values = GetPropertyValues();
                string formatted = formatter(values);
                // A null result from the formatter means fall through to the property-list or
                // DisplayValue fallbacks.
                if (formatted != null)
                    return formatted;

                if (DisplayValueAsPropertyList)
                {
                    string displayValueAsPropertyList = "";
                    foreach (object value in values)
                    {
                        // Null values appear as the text null, so values 1, null and "a" give "1,
                        // null, a".
                        string itemValue = value?.ToString() ?? "null";
                        if (displayValueAsPropertyList.Length == 0)
                            displayValueAsPropertyList = itemValue;
                        else
                            displayValueAsPropertyList = displayValueAsPropertyList + ", " + itemValue;
                    }
                    return displayValueAsPropertyList;
                }
            }
            else
            {
                // Same joining as above, but values are read straight from the descriptors because
                // no array was built for a formatter.
                if (DisplayValueAsPropertyList)
                {
                    string displayValueAsPropertyList = "";
                    foreach (System.ComponentModel.PropertyDescriptor property in _properties)
                    {
                        string itemValue = property.GetValue(Component ?? this)?.ToString() ?? "null";
                        if (displayValueAsPropertyList.Length == 0)
                            displayValueAsPropertyList = itemValue;
                        else
                            displayValueAsPropertyList = displayValueAsPropertyList + ", " + itemValue;
                    }
                    return displayValueAsPropertyList;
                }
            }

            // With no formatter result and list mode off, DisplayValue is used; when that is null,
            // the default object text (the type name) is returned.
            return DisplayValue ?? base.ToString();
        }

        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemCanBeNull]
        public object[] GetPropertyValues()
        {
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            // One entry per descriptor in list order, so callbacks can pick a value by the
            // position at which its descriptor was added.
            foreach (System.ComponentModel.PropertyDescriptor property in _properties)
            {
                values.Add(property.GetValue(Component ?? this));
            }
            return values.ToArray();
        }

        [JetBrains.Annotations.CanBeNull]
        public System.Func<object[], bool> ViewerProvider { get; set; }

        public bool ShowViewer()
        {
            // False when no provider is set, otherwise the provider's own result; values are read
            // fresh on each call.
            return (ViewerProvider != null) && ViewerProvider(GetPropertyValues());
        }

        [JetBrains.Annotations.CanBeNull]
        public System.Func<object[], System.Drawing.Image> ValueImageProvider
        {
            get { return _valueImageProvider; }
            // Assigning a provider, even the same delegate again, makes the next ValueImage read
            // call it again.
            set
            {
                _valueImageProvider = value;
                _valueImageWasDemanded = false;
            }
        }

        #endregion

        #region ICustomTypeDescriptor Members

        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
        public System.ComponentModel.AttributeCollection GetAttributes()
        {
            // Passing true for noCustomTypeDesc makes TypeDescriptor skip this
            // ICustomTypeDescriptor, so these delegating calls do not recurse back into the
            // methods here.
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
        }

        public System.ComponentModel.TypeConverter GetConverter()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        public System.ComponentModel.EventDescriptor GetDefaultEvent()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            // No default property, so a grid has none to select first.
            return null;
        }

        [JetBrains.Annotations.CanBeNull]
        public object GetEditor(System.Type editorBaseType)
        {
            return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
        public System.ComponentModel.EventDescriptorCollection GetEvents()
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
        public System.ComponentModel.EventDescriptorCollection GetEvents([JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]System.Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        [JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]
        public System.ComponentModel.PropertyDescriptorCollection GetProperties()
        {
            // Delegates to the overload below with an empty attribute array.
            return GetProperties(new System.Attribute[] { });
        }

        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
        public System.ComponentModel.PropertyDescriptorCollection GetProperties([JetBrains.Annotations.CanBeNull, JetBrains.Annotations.ItemNotNull]System.Attribute[] attributes)
        {
            // Builds the collection from a fresh array copy of the list, so later Add or Remove
            // calls do not change a collection already handed out.
            return new System.ComponentModel.PropertyDescriptorCollection(_properties.ToArray());
        }

        [JetBrains.Annotations.NotNull]
        public object GetPropertyOwner([JetBrains.Annotations.CanBeNull]System.ComponentModel.PropertyDescriptor pd)
        {
            // Every descriptor is given Component as its owner, or this instance when Component is null.
            return Component ?? this;
        }

        #endregion // ICustomTypeDescriptor Members
        #endregion // Public Members

        #region Private Members

#pragma warning disable CA1805
        /// <summary>
        /// Ordered descriptor store used by every member here; its order drives the display text
        /// and the value arrays passed to the callbacks.
        /// </summary>
        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull]
        private readonly System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor> _properties = new System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();
#pragma warning restore CA1805

        [JetBrains.Annotations.CanBeNull]
        private System.Func<object[], System.Drawing.Image> _valueImageProvider;
        #endregion // Private Members

        public System.Drawing.Image ValueImage
        {
            get
            {
                // Computed once: later changes to property values do not refresh the image until
                // ValueImageProvider is assigned again.
                if (!_valueImageWasDemanded)
                {
                    if (ValueImageProvider != null)
                        _valueImage = ValueImageProvider(GetPropertyValues());
                    _valueImageWasDemanded = true;
                }
                return _valueImage;
            }
        }
    }

    #endregion
}
