/*
 * Declares the shared enumerations, delegates, interfaces and one interop struct used by the
 * library's command routing, common Windows Forms controls, connectivity and design code. None of
 * these types has executable logic; they fix integer values and contracts between components.
 * Several enums are bit flags whose combined members are ORed from single bits, while others are
 * plain sequential lists where exactly one value applies. Among the interfaces, content types
 * expose ContentOptions, a notifier returns a handle from Show that Wait and Cancel take later,
 * and data providers receive a factory so data is fetched only when the callee calls it.
 */
namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// Values run 0 to 3 and are not flags, so one insertion kind is chosen per operation; a
    /// default-initialized value reads as Previous.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum NodeTreeInsertOperation : int
    {
        Previous = 0, 
        Next = 1, 
        Child = 2, 
        Tree = 3
    }

    /// <summary>
    /// Contravariant in T, so a formatter written for a base type can be used where one for a
    /// derived type is expected; the argument and the returned text are both annotated as never
    /// null, so an implementation must return a string, possibly empty, for every argument.
    /// </summary>
    [JetBrains.Annotations.NotNullAttribute()]
    delegate string ToStringRecursiveAction<in T>([JetBrains.Annotations.NotNullAttribute()] T obj);
}

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Events
{
    /// <summary>
    /// The three overloads differ only in arity (no, two or three parameters), which C# allows
    /// because generic arity is part of a delegate's identity; every type parameter is
    /// contravariant and every argument may be null.
    /// </summary>
    delegate void ZetaAction();

    delegate void ZetaAction<in T1, in T2>([JetBrains.Annotations.CanBeNullAttribute()] T1 arg1, [JetBrains.Annotations.CanBeNullAttribute()] T2 arg2);

    delegate void ZetaAction<in T1, in T2, in T3>([JetBrains.Annotations.CanBeNullAttribute()] T1 arg1, [JetBrains.Annotations.CanBeNullAttribute()] T2 arg2, [JetBrains.Annotations.CanBeNullAttribute()] T3 arg3);
}

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Eight positions, numbered row by row: three along the top, one on each side and three along
    /// the bottom, with no centre value.
    /// </summary>
    enum BalloonAlignment : int
    {
        TopLeft = 0, 
        TopMiddle = 1, 
        TopRight = 2, 
        LeftMiddle = 3, 
        RightMiddle = 4, 
        BottomLeft = 5, 
        BottomMiddle = 6, 
        BottomRight = 7
    }

    /// <summary>
    /// None is 0, so an uninitialized field shows no icon.
    /// </summary>
    enum BalloonIcon : int
    {
        None = 0, 
        Info = 1, 
        Warning = 2, 
        Error = 3
    }

    enum BalloonPosition : int
    {
        Absolute = 0, 
        Track = 1
    }

    /// <summary>
    /// Handlers take no parameters, so they receive neither a sender nor event arguments.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void BalloonWindowClosedEventHandler();

    /// <summary>
    /// Internal flags type whose first six bits are abilities of a content window and whose last
    /// two are behaviour bits; values combine with bitwise OR.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.FlagsAttribute()]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Content Options")]
    enum ContentOptions : int
    {
        None = 0, 
        Pinable = 1, 
        Closable = 2, 
        Movable = 4, 
        Resizable = 8, 
        Unpinable = 16, 
        Focusable = 32, 
        /// <summary>
        /// All is 1|2|4|8|16|32 = 63 and covers only the six abilities; the two deactivation bits
        /// below (64 and 128) lie outside it, so assigning All does not turn them on and masking
        /// with All clears them.
        /// </summary>
        All = ((Pinable | Closable | Movable | Resizable) | Unpinable | Focusable),
	/// <summary>
	/// Continues the power-of-two sequence, written in hex, so these bits combine with the
	/// abilities in one value, e.g. Closable | DeactivationCloseIfTopmost = 2 + 128 = 130.
	/// </summary>
	DeactivationCloseIfActivated = 0x40,
	DeactivationCloseIfTopmost = 0x80,
}

    [global::BriviNex.BaseLib.Annotations.DesignableAttribute(true)]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Control Icon")]
    public enum ControlIcon : int
    {
        /// <summary>
        /// Custom is 0, so an unset ControlIcon field reads as Custom, not Help.
        /// </summary>
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Custom")]
        [global::System.ComponentModel.Description("Custom or ErrorProvider icon.")]
        Custom = 0, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Help")]
        [global::System.ComponentModel.Description("Help icon.")]
        Help = 1
    }

    /// <summary>
    /// Sequential values, not flags; a grid item has exactly one kind. Each owner kind is directly
    /// followed by its property or sub-property kinds, e.g. Method 9, MethodParameter 10,
    /// MethodParameterSubProperty 11.
    /// </summary>
    enum GridItemKind : int
    {
        None = 0, 
        Root = 1, 
        Category = 2, 
        Static = 3, 
        StaticProperty = 4, 
        StaticPropertySubProperty = 5, 
        This = 6, 
        ThisProperty = 7, 
        ThisPropertySubProperty = 8, 
        Method = 9, 
        MethodParameter = 10, 
        MethodParameterSubProperty = 11, 
        MethodReturnedValue = 12, 
        MethodReturnedValueSubProperty = 13, 
        Event = 14, 
        EventParameter = 15, 
        EventParameterSubProperty = 16, 
        SavedInstance = 17, 
        SavedInstanceSubProperty = 18, 
        UnknownProperty = 19, 
        NoProperty = 20
    }

    /// <summary>
    /// Four mutually exclusive modes numbered 0 to 3, not flags; the DisplayName2Attribute text on
    /// each member and on the type supplies the names shown at design time.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Hexadecimal Prefix Type")]
    public enum HexadecimalPrefixType : int
    {
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("None")]
        None = 0, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Fixed")]
        Fixed = 1, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Required")]
        Required = 2, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Optional")]
        Optional = 3
    }

    /// <summary>
    /// ContentOptions is read-only here; IClosableContent and IPinableContent both inherit it, so
    /// every closable or pinable content must also report its options.
    /// </summary>
    interface IAdjustableContent
    {
        ContentOptions ContentOptions
        {
            get;
        }
    }

    interface IBasePropertyType
    {
        /// <summary>
        /// The type may be null, so callers must handle the case where there is none.
        /// </summary>
        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Type BasePropertyType
        {
            get;
        }
    }

    interface IClosableContent : BriviNex.BaseLib.Forms.Common.IAdjustableContent
    {
        event System.EventHandler CloseClicked;
    }

    /// <summary>
    /// Pairs a parent control with a RectangleCollection for the area; both members are annotated
    /// as never null.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IControlArea
    {
        [JetBrains.Annotations.NotNullAttribute()]
        System.Windows.Forms.Control Parent
        {
            get;
        }

        [JetBrains.Annotations.NotNullAttribute()]
        BriviNex.BaseLib.Forms.Common.RectangleCollection Area
        {
            get;
        }
    }

    /// <summary>
    /// ShowData receives a Func rather than the data itself, so the value is produced only when the
    /// implementation invokes dataProvider; HideData takes the same kind of control area, so a show
    /// and its hide are matched by area.
    /// </summary>
    interface IControlDataPresentationProvider<in TData>
    {
        void ShowData([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IControlArea controlArea, [JetBrains.Annotations.NotNullAttribute()] System.Func<TData> dataProvider);

        void HideData([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IControlArea controlArea);
    }

    /// <summary>
    /// AcceptEnabled and CancelEnabled each have their own change event typed as
    /// PropertyChangedEventHandler, while PressAccept is a separate plain EventHandler event.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IDialogHosted
    {
        bool AcceptEnabled
        {
            get;
        }

        bool CancelEnabled
        {
            get;
        }

        event System.ComponentModel.PropertyChangedEventHandler AcceptEnabledChanged;

        event System.ComponentModel.PropertyChangedEventHandler CancelEnabledChanged;

        event System.EventHandler PressAccept;
    }

    /// <summary>
    /// Both conversions report failure by returning an Exception, which may be null, instead of
    /// throwing; the converted result comes back through the out parameter, which may also be null,
    /// as may the culture.
    /// </summary>
    interface IFormatValueConverter
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Exception TryConvertToText([JetBrains.Annotations.CanBeNullAttribute()] object value, [JetBrains.Annotations.CanBeNullAttribute()] System.Globalization.CultureInfo culture, [JetBrains.Annotations.CanBeNullAttribute()] out string text);

        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Exception TryConvertFromText([JetBrains.Annotations.CanBeNullAttribute()] string text, [JetBrains.Annotations.CanBeNullAttribute()] System.Globalization.CultureInfo culture, [JetBrains.Annotations.CanBeNullAttribute()] out object value);
    }

    /// <summary>
    /// Every query takes a MemberInfoPath; GetMembers is annotated to return a sequence that is
    /// never null.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IMemberInfoProvider
    {
        [JetBrains.Annotations.NotNullAttribute()]
        System.Collections.Generic.IEnumerable<System.Reflection.MemberInfo> GetMembers([JetBrains.Annotations.NotNullAttribute()] MemberInfoPath memberInfoPath);

        bool IsIntermediate([JetBrains.Annotations.NotNullAttribute()] MemberInfoPath memberInfoPath);

        bool IsFinal([JetBrains.Annotations.NotNullAttribute()] MemberInfoPath memberInfoPath);
    }

    /// <summary>
    /// BorderColor is both readable and writable, unlike most properties in these interfaces.
    /// </summary>
    interface INodeProperties
    {
        System.Drawing.Color BorderColor
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Show must be called before Wait or Cancel, because the non-null object it returns is the
    /// handle both of them take.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface INotifier
    {
        System.Drawing.Size ControlAreaSize
        {
            get;
        }

        /// <summary>
        /// Takes the handle from Show and the DialogResult to record for the cancel, and reports
        /// the outcome as a bool.
        /// </summary>
        bool Cancel([JetBrains.Annotations.NotNullAttribute()] object handle, System.Windows.Forms.DialogResult cancelResult);

        /// <summary>
        /// The control is built lazily through createControlFunc; retrieveResultsAction later
        /// receives that control with a DialogResult, and defaultResult, millisecondsTimeout, the
        /// description text and the icon are given up front.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute()]
        object Show([JetBrains.Annotations.NotNullAttribute()] System.Func<System.Windows.Forms.Control> createControlFunc, [JetBrains.Annotations.NotNullAttribute()] System.Action<System.Windows.Forms.Control, System.Windows.Forms.DialogResult> retrieveResultsAction, System.Windows.Forms.DialogResult defaultResult, int millisecondsTimeout, [JetBrains.Annotations.NotNullAttribute()] string description, System.Windows.Forms.MessageBoxIcon messageBoxIcon);

        /// <summary>
        /// Takes the handle returned by Show and yields a DialogResult.
        /// </summary>
        System.Windows.Forms.DialogResult Wait([JetBrains.Annotations.NotNullAttribute()] object handle);

        /// <summary>
        /// Accepted, Timeout and Canceled all carry NotifierEventArgs, so one handler method can
        /// subscribe to all three.
        /// </summary>
        event System.EventHandler<BriviNex.BaseLib.Forms.Common.NotifierEventArgs> Accepted;

        event System.EventHandler<BriviNex.BaseLib.Forms.Common.NotifierEventArgs> Timeout;

        event System.EventHandler<BriviNex.BaseLib.Forms.Common.NotifierEventArgs> Canceled;
    }

    /// <summary>
    /// Pinned is read-write and PinnedChanged reports changes; ContentOptions is inherited from
    /// IAdjustableContent.
    /// </summary>
    interface IPinableContent : BriviNex.BaseLib.Forms.Common.IAdjustableContent
    {
        bool Pinned
        {
            get;
            set;
        }

        event System.EventHandler PinnedChanged;
    }

    /// <summary>
    /// Unlike IControlDataPresentationProvider, the data passed to SetPopup and the dataProvider
    /// passed to ShowPopup are annotated as possibly null, so implementations must accept a
    /// ShowPopup call without a provider.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IPopupProvider<in TData>
    {
        void SetPopup([JetBrains.Annotations.NotNullAttribute()] System.Windows.Forms.Control control, [JetBrains.Annotations.CanBeNullAttribute()] TData data);

        void ShowPopup([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IControlArea controlArea, [JetBrains.Annotations.CanBeNullAttribute()] System.Func<TData> dataProvider);

        void HidePopup([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IControlArea controlArea);
    }

    /// <summary>
    /// DisplayName is annotated as never null and as not needing localization.
    /// </summary>
    interface IPropertyDisplayName
    {
        [JetBrains.Annotations.LocalizationRequiredAttribute(false)]
        [JetBrains.Annotations.NotNullAttribute()]
        string DisplayName
        {
            get;
        }
    }

    interface IPropertyValueImage
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Drawing.Image ValueImage
        {
            get;
        }
    }

    /// <summary>
    /// Count and Current are both settable; SetTextAndDoCommand pairs search text with a
    /// SearchEngineCommand, SetResult passes in a SearchEngineResult, and SearchBoxCommandEvent
    /// reports commands through SearchBoxCommandEventArgs.
    /// </summary>
    interface ISearchBoxControl
    {
        int Count
        {
            get;
            set;
        }

        int Current
        {
            get;
            set;
        }

        void SetTextAndDoCommand([JetBrains.Annotations.CanBeNullAttribute()] string text, BriviNex.BaseLib.Forms.Common.SearchEngineCommand command);

        void SetResult(BriviNex.BaseLib.Forms.Common.SearchEngineResult result);

        event System.EventHandler<BriviNex.BaseLib.Forms.Common.SearchBoxCommandEventArgs> SearchBoxCommandEvent;
    }

    /// <summary>
    /// Registration and unregistration take the same non-null provider, so an unregister call names
    /// the instance that was registered.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IToolStripItemContainer
    {
        void RegisterToolStripItemProvider([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IToolStripItemProvider toolStripItemProvider);

        void UnregisterToolStripItemProvider([JetBrains.Annotations.NotNullAttribute()] BriviNex.BaseLib.Forms.Common.IToolStripItemProvider toolStripItemProvider);
    }

    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IToolStripItemProvider
    {
        [JetBrains.Annotations.NotNullAttribute()]
        System.Collections.Generic.IEnumerable<System.Windows.Forms.ToolStripItem> GetToolStripItems([JetBrains.Annotations.NotNullAttribute()] System.ComponentModel.ITypeDescriptorContext context);

        /// <summary>
        /// DefaultValueAttribute here is metadata for designers and serializers only; it does not
        /// make implementations return 0 or false.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        [global::System.ComponentModel.DescriptionAttribute("Determines item order in tool strip item container.")]
        int Order
        {
            get;
        }

        [global::System.ComponentModel.DefaultValueAttribute(false)]
        [global::System.ComponentModel.DescriptionAttribute("Indicates whether tool strip items are separated and e.g. separators are displayed befo" +
            "re and after them.")]
        bool Separate
        {
            get;
        }
    }

    /// <summary>
    /// SetValue reports through both its bool result and an out exception, and takes the sender of
    /// the change, which may be null.
    /// </summary>
    interface IValidatedValue
    {
        [JetBrains.Annotations.CanBeNullAttribute()]
        object GetValue();

        bool SetValue([JetBrains.Annotations.CanBeNullAttribute()] object sender, [JetBrains.Annotations.CanBeNullAttribute()] object value, [JetBrains.Annotations.CanBeNullAttribute()] out System.Exception exception);
    }

    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::System.FlagsAttribute()]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Member Input Member Returned Types")]
    public enum MemberInputMemberReturnedTypes : int
    {
        None = 0, 
        Class = 1, 
        Struct = 2, 
        Other = 4, 
        /// <summary>
        /// All is 1|2|4 = 7, every defined bit, so masking with All keeps any valid combination
        /// unchanged.
        /// </summary>
        All = ((Class | Struct) | Other)
    }

    /// <summary>
    /// Sequential states 0 to 5, not flags; None is the default.
    /// </summary>
    enum ResultNotificationState : int
    {
        None = 0, 
        Waiting = 1, 
        Accepted = 2, 
        TimeoutExpired = 3, 
        Cancelled = 4,
	Done = 5,
}

    /// <summary>
    /// Not flags; each value names a single command, with None as 0.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum RichTextBoxCommand : int
    {
        None = 0, 
        Copy = 1, 
        ToolTip = 2, 
        ToolTipEnd = 3
    }

    /// <summary>
    /// Not flags; a search box is in exactly one of these states at a time.
    /// </summary>
    enum SearchBoxState : int
    {
        None = 0, 
        Found = 1, 
        NotFound = 2, 
        Searching = 3, 
        Entering = 4
    }

    /// <summary>
    /// Not flags; each value is one command, numbered 0 to 9, with None as 0.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum SearchEngineCommand : int
    {
        None = 0, 
        Clear = 1, 
        Stop = 2, 
        SearchAndSelectNext = 3, 
        SearchAndSelectPrevious = 4, 
        SearchAllAndSelectNext = 5, 
        SearchAllAndSelectPrevious = 6, 
        SearchAll = 7,
	SearchAllAndSelectFirst = 8,
	SearchAllAndSelectLast = 9,
}

    /// <summary>
    /// Not flags; values 0 to 6 report one outcome per command.
    /// </summary>
    enum SearchEngineResult : int
    {
        None = 0, 
        NotImplemented = 1, 
        Searching = 2, 
        NotFound = 3, 
        Found = 4, 
        NoNext = 5, 
        NoPrevious = 6
    }

    /// <summary>
    /// Not marked as flags, yet each member has the same power-of-two value as the matching
    /// SearchFilterTypes member, so a single choice can be cast to SearchFilterTypes and tested
    /// against a mask, e.g. Contains (4) &amp; All (63) = 4.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Search Filter Type")]
    public enum SearchFilterType : int
    {
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("None")]
        None = 0, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Starts With")]
        StartsWith = 1, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Ends With")]
        EndsWith = 2, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Contains")]
        Contains = 4, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Does Not Contain")]
        DoesNotContain = 8, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Precise Text")]
        PreciseText = 16, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Regular Expression")]
        RegularExpression = 32
    }

    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Search Filter Types")]
    [global::System.FlagsAttribute()]
    public enum SearchFilterTypes : int
    {
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("None")]
        None = 0, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Starts With")]
        StartsWith = 1, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Ends With")]
        EndsWith = 2, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Contains")]
        Contains = 4, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Does Not Contain")]
        DoesNotContain = 8, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Precise Text")]
        PreciseText = 16, 
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Regular Expression")]
        RegularExpression = 32, 
        /// <summary>
        /// All ORs the six filter bits: 1 + 2 + 4 + 8 + 16 + 32 = 63.
        /// </summary>
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("All")]
        All = (((Contains | DoesNotContain | EndsWith | PreciseText | RegularExpression) 
                    | StartsWith)), 
        /// <summary>
        /// Default has the same value, 63, as All; with two names for one value, Enum.ToString may
        /// return either name, so parsing "Default" and printing it back can yield "All".
        /// </summary>
        [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Default")]
        Default = (((Contains | DoesNotContain | EndsWith | PreciseText | RegularExpression) 
                    | StartsWith))
    }

    /// <summary>
    /// Mirrors the Win32 tooltip TOOLINFO record for interop; a C# struct has sequential layout by
    /// default, so the order and types of these fields set the native memory layout and must stay
    /// as they are.
    /// </summary>
    struct TOOLINFO
    {
        public int cbSize;

        public int uFlags;

        public System.IntPtr hwnd;

        public System.IntPtr uId;

        public BriviNex.BaseLib.Forms.Common.NativeMethods.RECT rect;

        public System.IntPtr hinst;

        /// <summary>
        /// Marshaled as LPTStr, a pointer to a string in the platform's character width; it may be
        /// null.
        /// </summary>
        [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.LPTStr)]
        [JetBrains.Annotations.CanBeNullAttribute()]
        public string lpszText;

        public uint lParam;
    }

    [global::BriviNex.BaseLib.Annotations.DesignableAttribute()]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("ToolTip Option")]
    public enum ToolTipOption : int
    {
        /// <summary>
        /// Values are distinct powers of two from 1 to 64, so they can be ORed together, but the
        /// enum has no FlagsAttribute, so a combination such as ToolTip | IconToolTip prints as 9
        /// instead of a list of names.
        /// </summary>
        None = 0, 
        ToolTip = 1, 
        EnhancedToolTip = 2, 
        EnhancedToolTipWithEnhancedToolTip = 4, 
        IconToolTip = 8, 
        // The options that the OPC UA PubSub editors set on their member attribute based tooltips; each shows the
        // members' descriptions as tooltips.
        Readonly = 16, 
        MemberAttributeBased = 32, 
        TreatAsMultilineExplanation = 64
    }
}

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    /// <summary>
    /// Three column kinds numbered 0 to 2; Point is the default for an unset value.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::System.ComponentModel.DescriptionAttribute("The kind of point data column.")]
    public enum PointDataColumnKind : int
    {
        Point = 0, 
        SubscribeParameters = 1, 
        Arguments = 2
    }
}

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Enables designers with a composition model to add their own designers.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IDesignerComposition
    {
        /// <summary>
        /// Returns the default designer type for a given component.
        /// </summary>
        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Type GetDefaultDesignerType([JetBrains.Annotations.NotNullAttribute()] System.ComponentModel.IComponent component, [JetBrains.Annotations.NotNullAttribute()] System.Type designerBaseType);

        /// <summary>
        /// Returns a list of possible designer types for a given component.
        /// </summary>
        [JetBrains.Annotations.ItemNotNullAttribute()]
        [JetBrains.Annotations.NotNullAttribute()]
        System.Collections.Generic.IReadOnlyList<System.Type> GetDesignerTypes([JetBrains.Annotations.NotNullAttribute()] System.ComponentModel.IComponent component, [JetBrains.Annotations.NotNullAttribute()] System.Type designerBaseType);
    }

    /// <summary>
    /// Defines the interface for objects that provide an item presentation -- i.e. images or icons.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface IItemPresentation
    {
        /// <summary>
        /// Gets the image for the specified item.
        /// </summary>
        [JetBrains.Annotations.CanBeNullAttribute()]
        System.Drawing.Bitmap GetImage([JetBrains.Annotations.CanBeNullAttribute()] object item);
    }
}
