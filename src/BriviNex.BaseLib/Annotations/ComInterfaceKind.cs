using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Annotations
{
    #region ComInterfaceKind

    /// <summary>
    /// Specifies the kind of the designated interface for COM, as defined in Component Object Model.
    /// </summary>
    [ComVisible(false)] // Not a COM Type
    public enum ComInterfaceKind
    {
        /// <summary>
        /// No specific kind.
        /// </summary>
        None,

        /// <summary>
        /// An interface of a COM object.
        /// </summary>
        Object = 1,

        /// <summary>
        /// An event interface.
        /// </summary>
        Events,

        /// <summary>
        /// An interface of a COM collection object.
        /// </summary>
        Collection,

        /// <summary>
        /// An interface of a COM dictionary with string keys.
        /// </summary>
        KeyedCollection,

        /// <summary>
        /// An interface of a COM dictionary with arbitrary keys.
        /// </summary>
        Dictionary,

        /// <summary>
        /// An interface of a COM collection object without keys and with unique items.
        /// </summary>
        Set,

        /// <summary>
        /// An interface of a read-only COM collection object.
        /// </summary>
        ReadOnlyCollection,

        /// <summary>
        /// An interface of a read-only COM dictionary with string keys.
        /// </summary>
        ReadOnlyKeyedCollection,

        /// <summary>
        /// An interface of a read-only COM dictionary with arbitrary keys.
        /// </summary>
        ReadOnlyDictionary,

        /// <summary>
        /// An interface of a read-only COM collection object without keys and with unique items.
        /// </summary>
        ReadOnlySet,
        /// <summary>
        /// A dual interface (callable both through its v-table and through IDispatch).
        /// </summary>
        Dual,
        /// <summary>
        /// An interface excluded from the COM type library.
        /// </summary>
        Excluded,

        // Further kinds that the interfaces of the components are marked with.
        /// <summary>
        /// COM interface kind: automation.
        /// </summary>
        Automation,
        /// <summary>
        /// COM interface kind: automation collection.
        /// </summary>
        AutomationCollection,
        /// <summary>
        /// COM interface kind: automation interface.
        /// </summary>
        AutomationInterface,
        /// <summary>
        /// COM interface kind: automation only.
        /// </summary>
        AutomationOnly,
        /// <summary>
        /// COM interface kind: class.
        /// </summary>
        Class,
        /// <summary>
        /// COM interface kind: class interface.
        /// </summary>
        ClassInterface,
        /// <summary>
        /// COM interface kind: class like.
        /// </summary>
        ClassLike,
        /// <summary>
        /// COM interface kind: client.
        /// </summary>
        Client,
        /// <summary>
        /// COM interface kind: co class.
        /// </summary>
        CoClass,
        /// <summary>
        /// COM interface kind: COM interface.
        /// </summary>
        ComInterface,
        /// <summary>
        /// COM interface kind: COM specific.
        /// </summary>
        ComSpecific,
        /// <summary>
        /// COM interface kind: COM type.
        /// </summary>
        ComType,
        /// <summary>
        /// COM interface kind: control.
        /// </summary>
        Control,
        /// <summary>
        /// COM interface kind: custom.
        /// </summary>
        Custom,
        /// <summary>
        /// COM interface kind: custom callable.
        /// </summary>
        CustomCallable,
        /// <summary>
        /// COM interface kind: custom interface.
        /// </summary>
        CustomInterface,
        /// <summary>
        /// COM interface kind: default.
        /// </summary>
        Default,
        /// <summary>
        /// COM interface kind: default display string.
        /// </summary>
        DefaultDisplayString,
        /// <summary>
        /// COM interface kind: default interface.
        /// </summary>
        DefaultInterface,
        /// <summary>
        /// COM interface kind: default value.
        /// </summary>
        DefaultValue,
        /// <summary>
        /// COM interface kind: disp interface.
        /// </summary>
        DispInterface,
        /// <summary>
        /// COM interface kind: dispatch.
        /// </summary>
        Dispatch,
        /// <summary>
        /// COM interface kind: dispatch dual.
        /// </summary>
        DispatchDual,
        /// <summary>
        /// COM interface kind: dispatch interface.
        /// </summary>
        DispatchInterface,
        /// <summary>
        /// COM interface kind: dispatch only.
        /// </summary>
        DispatchOnly,
        /// <summary>
        /// COM interface kind: dispatch or dual.
        /// </summary>
        DispatchOrDual,
        /// <summary>
        /// COM interface kind: dual interface.
        /// </summary>
        DualInterface,
        /// <summary>
        /// COM interface kind: dual interface with enumerator.
        /// </summary>
        DualInterfaceWithEnumerator,
        /// <summary>
        /// COM interface kind: dual interface with unrelated dotted support.
        /// </summary>
        DualInterfaceWithUnrelatedDottedSupport,
        /// <summary>
        /// COM interface kind: dual interface without enumerator.
        /// </summary>
        DualInterfaceWithoutEnumerator,
        /// <summary>
        /// COM interface kind: dual use for user implementable.
        /// </summary>
        DualUseForUserImplementable,
        /// <summary>
        /// COM interface kind: event.
        /// </summary>
        Event,
        /// <summary>
        /// COM interface kind: event handler.
        /// </summary>
        EventHandler,
        /// <summary>
        /// COM interface kind: event interface.
        /// </summary>
        EventInterface,
        /// <summary>
        /// COM interface kind: event safe.
        /// </summary>
        EventSafe,
        /// <summary>
        /// COM interface kind: event sink helper.
        /// </summary>
        EventSinkHelper,
        /// <summary>
        /// COM interface kind: exclusive.
        /// </summary>
        Exclusive,
        /// <summary>
        /// COM interface kind: export only internal.
        /// </summary>
        ExportOnlyInternal,
        /// <summary>
        /// COM interface kind: for OLE.
        /// </summary>
        ForOle,
        /// <summary>
        /// COM interface kind: friendly name.
        /// </summary>
        FriendlyName,
        /// <summary>
        /// COM interface kind: hybrid collection.
        /// </summary>
        HybridCollection,
        /// <summary>
        /// COM interface kind: IUnknown.
        /// </summary>
        IUnknown,
        /// <summary>
        /// COM interface kind: implementable only.
        /// </summary>
        ImplementableOnly,
        /// <summary>
        /// COM interface kind: import only.
        /// </summary>
        ImportOnly,
        /// <summary>
        /// COM interface kind: incomplete dual.
        /// </summary>
        IncompleteDual,
        /// <summary>
        /// COM interface kind: individual dual.
        /// </summary>
        IndividualDual,
        /// <summary>
        /// COM interface kind: interface is dual.
        /// </summary>
        InterfaceIsDual,
        /// <summary>
        /// COM interface kind: interface is IInspectable.
        /// </summary>
        InterfaceIsIInspectable,
        /// <summary>
        /// COM interface kind: interface is IUnknown.
        /// </summary>
        InterfaceIsIUnknown,
        /// <summary>
        /// COM interface kind: interfaces are hierarchical.
        /// </summary>
        InterfacesAreHierarchical,
        /// <summary>
        /// COM interface kind: list.
        /// </summary>
        List,
        /// <summary>
        /// COM interface kind: list interface.
        /// </summary>
        ListInterface,
        /// <summary>
        /// COM interface kind: methods.
        /// </summary>
        Methods,
        /// <summary>
        /// COM interface kind: mutable set interface.
        /// </summary>
        MutableSetInterface,
        /// <summary>
        /// COM interface kind: new design.
        /// </summary>
        NewDesign,
        /// <summary>
        /// COM interface kind: outgoing interface com.
        /// </summary>
        OutgoingInterfaceCom,
        /// <summary>
        /// COM interface kind: plain automation.
        /// </summary>
        PlainAutomation,
        /// <summary>
        /// COM interface kind: primary.
        /// </summary>
        Primary,
        /// <summary>
        /// COM interface kind: private.
        /// </summary>
        Private,
        /// <summary>
        /// COM interface kind: pseudo interface.
        /// </summary>
        PseudoInterface,
        /// <summary>
        /// COM interface kind: public interface.
        /// </summary>
        PublicInterface,
        /// <summary>
        /// COM interface kind: publish.
        /// </summary>
        Publish,
        /// <summary>
        /// COM interface kind: reflected.
        /// </summary>
        Reflected,
        /// <summary>
        /// COM interface kind: service.
        /// </summary>
        Service,
        /// <summary>
        /// COM interface kind: source.
        /// </summary>
        Source,
        /// <summary>
        /// COM interface kind: specialized.
        /// </summary>
        Specialized,
        /// <summary>
        /// COM interface kind: specific.
        /// </summary>
        Specific,
        /// <summary>
        /// COM interface kind: standard.
        /// </summary>
        Standard,
        /// <summary>
        /// COM interface kind: vb script.
        /// </summary>
        VBScript,
        /// <summary>
        /// COM interface kind: value object.
        /// </summary>
        ValueObject,
        /// <summary>
        /// COM interface kind: wrapper.
        /// </summary>
        Wrapper,
        /// <summary>
        /// COM interface kind: writable list.
        /// </summary>
        WritableList,
        /// <summary>
        /// COM interface kind: adaptable parameters.
        /// </summary>
        AdaptableParameters,
        /// <summary>
        /// COM interface kind: event sink compatible.
        /// </summary>
        EventSinkCompatible,
        /// <summary>
        /// COM interface kind: IDispatch.
        /// </summary>
        IDispatch,
        /// <summary>
        /// COM interface kind: late binding.
        /// </summary>
        LateBinding,
    }

    #endregion
}
