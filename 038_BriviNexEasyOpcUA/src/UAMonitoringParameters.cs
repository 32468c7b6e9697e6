/*
 * Declares the filter properties of the monitoring parameters, all backed by the single field
 * _filter, so at most one of a data change filter or an event filter is held at a time.
 * DataChangeFilter and EventFilter read that field through an "as" cast. Their setters move the
 * PropertyChanged handler from the old filter to the new one once _constructed is set, which only
 * OnDeserializedMethod does, and then raise PropertyChanged with their own name. Filter exposes
 * the raw field, which GetObjectData serializes, and writes it without any events.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA
{
#pragma warning restore 1591

/// <exclude />
[BriviNex.BaseLib.Annotations.Designable]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.ComTypes._UAMonitoringParameters))]
[ComVisible(true)]
[Serializable]
[KnownType(typeof(UADataChangeFilter))]
[KnownType(typeof(UAEventFilter))]
[System.Xml.Serialization.XmlInclude(typeof(UADataChangeFilter))]
[System.Xml.Serialization.XmlInclude(typeof(UAEventFilter))]
[ClassInterface(ClassInterfaceType.None)]
[Instances("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(UAMonitoringParameters))]
[Guid("1517B3D6-C70D-462A-9C36-5A3C32C32A85")]
[System.ComponentModel.Description("Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed partial class UAMonitoringParameters: Parameters, _UAMonitoringParameters, INotifyPropertyChanged, IStringListSerializable
{
    [DefaultValue((object)null)]
    [System.ComponentModel.Description("Optional data change filter. Defines the conditions under which a data change notification should be reported.")]
    [System.ComponentModel.DisplayName("Data Change Filter")]
    [Editor("BriviNex.EasyOpc.UA.Design.UADataChangeFilterCreateOrRemoveEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue((string)null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UADataChangeFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(UADataChangeFilter))]
    [XmlIgnore]
    public UADataChangeFilter DataChangeFilter
    {
        // Returns null both when _filter is empty and when it holds an event filter.
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _filter as UADataChangeFilter; }
        set
        {
            // Example: with an event filter held, previousFilter is null. Setting null then
            // returns at the next line and the event filter stays. Setting a non-null filter
            // overwrites _filter and drops the event filter.
            UADataChangeFilter previousFilter = DataChangeFilter;
            if (value == previousFilter) return;
            // DataChangeFilter still reads the old value here, so this detaches the handler from
            // the filter being replaced.
            if (_constructed && DataChangeFilter != null)
                DataChangeFilter.PropertyChanged -= DataChangeFilterOnPropertyChanged;
            _filter = value;
            // Reads the property again after the assignment, so the handler is attached to the new
            // value, and only when that value is non-null.
            if (_constructed && DataChangeFilter != null)
                DataChangeFilter.PropertyChanged += DataChangeFilterOnPropertyChanged;
            // Raises PropertyChanged with "DataChangeFilter". The early return above skips this
            // when the value did not change.
            DataChangeFilterChanged(previousFilter);
        }
    }

    [DefaultValue((object)null)]
    [System.ComponentModel.Description("Optional event filter. Defines the conditions under which an event notification should be reported.")]
    [System.ComponentModel.DisplayName("Event Filter")]
    [Editor("BriviNex.EasyOpc.UA.Design.UAEventFilterCreateOrRemoveEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue((string)null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAEventFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(UAEventFilter))]
    [XmlIgnore]
    public UAEventFilter EventFilter
    {
        // Returns null both when _filter is empty and when it holds a data change filter.
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _filter as UAEventFilter; }
        set
        {
            UAEventFilter previousFilter = EventFilter;
            // This works like the data change setter: setting null while a data change filter is
            // held leaves that filter in place.
            if (value == previousFilter) return;
            // Still the old event filter here; after the assignment below, the same check attaches
            // the handler to the new one.
            if (_constructed && EventFilter != null)
                EventFilter.PropertyChanged -= EventFilterOnPropertyChanged;
            _filter = value;
            if (_constructed && EventFilter != null)
                EventFilter.PropertyChanged += EventFilterOnPropertyChanged;
            // Raises PropertyChanged with "EventFilter".
            EventFilterChanged(previousFilter);
        }
    }

    [CanBeNull]
    [DefaultValue((string)null)]
    [System.ComponentModel.Description("A filter used by the Server to determine if the MonitoredItem should generate a Notification.")]
    [System.ComponentModel.DisplayName("Filter")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItem")]
    public object Filter
    {
        // Returns whichever filter is held, untyped. WriteStringList throws when this is non-null,
        // because the string list form carries only the sampling interval.
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _filter; }
        // Writes the field directly, without the equality check, handler moves or PropertyChanged
        // of the typed setters. An object of any other type makes both typed getters return null.
        set { _filter = value; }
    }
} //class

#pragma warning disable 1591
} //namespace
#pragma warning restore 1591
