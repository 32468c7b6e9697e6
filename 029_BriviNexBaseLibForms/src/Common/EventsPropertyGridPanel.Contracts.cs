/*
 * Holds the selected type and instance together in one TypeInstance (_selectedTypeInstance) and
 * reports changes through SelectedTypeInstanceChanged, with true for a type change and false for
 * an instance change. ThisType replaces the whole pair whenever the type differs. ThisInstance
 * first routes a new runtime type through the ThisType setter and then stores the instance, so
 * assigning an object of a new type raises a type change followed by an instance change.
 */
#pragma warning disable 1634, 1591

using System;
using System.ComponentModel;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    public partial class EventsPropertyGridPanel
    {
        /// <summary>
        /// Hidden from the designer and never serialized; reads null when nothing is selected.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Type ThisType
        {
            get
            {
                if (_selectedTypeInstance != null)
                    return _selectedTypeInstance.BaseInstanceType;
                return null;
            }
            set
            {
                // Clearing raises a change only if something was selected, so repeated null
                // assignments do nothing.
                if (value == null)
                {
                    if (_selectedTypeInstance != null)
                    {
                        _selectedTypeInstance = null;
                        SelectedTypeInstanceChanged(true);
                    }
                }
                else if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != value)
                {
                    _selectedTypeInstance = new TypeInstance(value, null);
                    SelectedTypeInstanceChanged(true);
                }
            }
        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Object ThisInstance
        {
            get
            {
                if (_selectedTypeInstance != null)
                    return _selectedTypeInstance.Instance;
                return null;
            }
            set
            {
                if (value == null)
                {
                    // Clearing the instance keeps the selected type and reports an instance change
                    // only if an instance was stored.
                    if (_selectedTypeInstance != null && _selectedTypeInstance.Instance != null)
                    {
                        _selectedTypeInstance.Instance = null;
                        SelectedTypeInstanceChanged(false);
                    }
                }
                else
                {
                    // The comparison is exact, so assigning a Button while the selected type is
                    // Control switches the type to Button.
                    Type instanceType = value.GetType();
                    if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != instanceType)
                        ThisType = instanceType;
                    // An instance change is raised on every non-null assignment of the selected
                    // type, even when the same object is assigned again.
                    if (_selectedTypeInstance != null && _selectedTypeInstance.BaseInstanceType == instanceType)
                    {
                        _selectedTypeInstance.Instance = value;
                        SelectedTypeInstanceChanged(false);
                    }
                }
            }
        }
    }
}
