namespace BriviNex.BaseLib.Forms.Common
{
    #pragma warning disable 1591

    using System.Globalization;
    using System.Resources;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.BaseLib.Forms.Common.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap alphabetical {
            get {
                object obj = ResourceManager.GetObject("alphabetical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_right_green {
            get {
                object obj = ResourceManager.GetObject("arrow_right_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap categorized {
            get {
                object obj = ResourceManager.GetObject("categorized", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap constructorMemberType {
            get {
                object obj = ResourceManager.GetObject("constructorMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ControlWithUnit_Decimal_places_must_be_greater_or_equal_0_or_equal__1__default__ {
            get {
                return ResourceManager.GetString("ControlWithUnit_Decimal_places_must_be_greater_or_equal_0_or_equal__1__default__", resourceCulture);
            }
        }
        
        internal static string ControlWithUnit_Width_is_out_of_range_ {
            get {
                return ResourceManager.GetString("ControlWithUnit_Width_is_out_of_range_", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Copy16 {
            get {
                object obj = ResourceManager.GetObject("Copy16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap defaultMember {
            get {
                object obj = ResourceManager.GetObject("defaultMember", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DialogControl_CancelButtonText {
            get {
                return ResourceManager.GetString("DialogControl_CancelButtonText", resourceCulture);
            }
        }
        
        internal static string DialogControl_CloseButtonText {
            get {
                return ResourceManager.GetString("DialogControl_CloseButtonText", resourceCulture);
            }
        }
        
        internal static string DialogControl_OkButtonText {
            get {
                return ResourceManager.GetString("DialogControl_OkButtonText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Error {
            get {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ErrorListForm_InspectBox_Caption {
            get {
                return ResourceManager.GetString("ErrorListForm_InspectBox_Caption", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap eventMemberType {
            get {
                object obj = ResourceManager.GetObject("eventMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EventsPropertyGridPanel_EventsPropertyGridMeasureLabel {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_EventsPropertyGridMeasureLabel", resourceCulture);
            }
        }

        internal static string EventsPropertyGridPanel_FillEvents_Cannot_subscribe_events_from_this_instance_Text {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_FillEvents_Cannot_subscribe_events_from_this_instance_" +
                        "Text", resourceCulture);
            }
        }

        internal static string EventsPropertyGridPanel_FillEvents_EventsColumnName {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_FillEvents_EventsColumnName", resourceCulture);
            }
        }
        
        internal static string EventsPropertyGridPanel_FillEvents_NoEvents {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_FillEvents_NoEvents", resourceCulture);
            }
        }
        
        internal static string EventsPropertyGridPanel_FillEvents_Warning_Caption {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_FillEvents_Warning_Caption", resourceCulture);
            }
        }
        
        internal static string EventsPropertyGridPanel_ViewEvent_Caption {
            get {
                return ResourceManager.GetString("EventsPropertyGridPanel_ViewEvent_Caption", resourceCulture);
            }
        }
        
        internal static string ExceptionBox_ExceptionCaption_TextFormat {
            get {
                return ResourceManager.GetString("ExceptionBox_ExceptionCaption_TextFormat", resourceCulture);
            }
        }
        
        internal static string ExceptionBox_ExceptionMeasureLabel {
            get {
                return ResourceManager.GetString("ExceptionBox_ExceptionMeasureLabel", resourceCulture);
            }
        }
        
        internal static string ExceptionBox_ExceptionsCaption {
            get {
                return ResourceManager.GetString("ExceptionBox_ExceptionsCaption", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap exclamation_shield {
            get {
                object obj = ResourceManager.GetObject("exclamation_shield", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap expandableClass {
            get {
                object obj = ResourceManager.GetObject("expandableClass", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap expandableStruct {
            get {
                object obj = ResourceManager.GetObject("expandableStruct", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap extensionMemberType {
            get {
                object obj = ResourceManager.GetObject("extensionMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap fieldMemberType {
            get {
                object obj = ResourceManager.GetObject("fieldMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Help16 {
            get {
                object obj = ResourceManager.GetObject("Help16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon information {
            get {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon key {
            get {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon key__exclamation {
            get {
                object obj = ResourceManager.GetObject("key__exclamation", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon key__pencil {
            get {
                object obj = ResourceManager.GetObject("key__pencil", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string MemberInput_AddItemToGroup_MiscGroupName {
            get {
                return ResourceManager.GetString("MemberInput_AddItemToGroup_MiscGroupName", resourceCulture);
            }
        }
        
        internal static string MemberInput_MakeTextWithoutOverloadsTextFormat {
            get {
                return ResourceManager.GetString("MemberInput_MakeTextWithoutOverloadsTextFormat", resourceCulture);
            }
        }
        
        internal static string MemberInput_MakeTextWithOverloadsTextFormat {
            get {
                return ResourceManager.GetString("MemberInput_MakeTextWithOverloadsTextFormat", resourceCulture);
            }
        }
        
        internal static string MemberInput_NoItemsFilterAppliedText {
            get {
                return ResourceManager.GetString("MemberInput_NoItemsFilterAppliedText", resourceCulture);
            }
        }

        internal static string MemberInput_NoItemsText {
            get {
                return ResourceManager.GetString("MemberInput_NoItemsText", resourceCulture);
            }
        }

        internal static string MessageControl_GetButtonText_Abort {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_Abort", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_Cancel {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_Cancel", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_Ignore {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_Ignore", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_No {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_No", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_OK {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_OK", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_Retry {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_Retry", resourceCulture);
            }
        }
        
        internal static string MessageControl_GetButtonText_Yes {
            get {
                return ResourceManager.GetString("MessageControl_GetButtonText_Yes", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap methodMemberType {
            get {
                object obj = ResourceManager.GetObject("methodMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MethodParameter_MethodParameterDisplayName_TextFormat {
            get {
                return ResourceManager.GetString("MethodParameter_MethodParameterDisplayName_TextFormat", resourceCulture);
            }
        }
        
        internal static string MethodReturnedValueDisplayName_MethodReturnType_TextFormat {
            get {
                return ResourceManager.GetString("MethodReturnedValueDisplayName_MethodReturnType_TextFormat", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap noneMemberType {
            get {
                object obj = ResourceManager.GetObject("noneMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NumericUpDown2_HexadecimalDigitsOutOfRangeTextFormat {
            get {
                return ResourceManager.GetString("NumericUpDown2_HexadecimalDigitsOutOfRangeTextFormat", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_ActiveToString_TextFormat {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_ActiveToString_TextFormat", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_DecimalPlaces_Value_must_be_less_than_or_equal_to_28_ {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_DecimalPlaces_Value_must_be_less_than_or_equal_to_28_", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_InactiveToString_TextFormat {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_InactiveToString_TextFormat", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_Value_is_out_of_decimal_range_TextFormat {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_Value_is_out_of_decimal_range_TextFormat", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_ {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_", resourceCulture);
            }
        }
        
        internal static string NumericUpDownWithUnit_Value_must_be_greater_than_zero_ {
            get {
                return ResourceManager.GetString("NumericUpDownWithUnit_Value_must_be_greater_than_zero_", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap othersMemberType {
            get {
                object obj = ResourceManager.GetObject("othersMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PropertyCustomOrderTab {
            get {
                object obj = ResourceManager.GetObject("PropertyCustomOrderTab", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PropertyCustomOrderTab_TabName {
            get {
                return ResourceManager.GetString("PropertyCustomOrderTab_TabName", resourceCulture);
            }
        }
        
        internal static string PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_Caption {
            get {
                return ResourceManager.GetString("PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_Caption", resourceCulture);
            }
        }

        internal static string PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_TextFormat {
            get {
                return ResourceManager.GetString("PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_TextFormat" +
                        "", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap propertyMemberType {
            get {
                object obj = ResourceManager.GetObject("propertyMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ResizeLeftDown {
            get {
                object obj = ResourceManager.GetObject("ResizeLeftDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ResizeLeftUp {
            get {
                object obj = ResourceManager.GetObject("ResizeLeftUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ShowStandardBox_ApplicationRestart_Caption {
            get {
                return ResourceManager.GetString("ShowStandardBox_ApplicationRestart_Caption", resourceCulture);
            }
        }
        
        internal static string ShowStandardBox_ApplicationRestart_Text {
            get {
                return ResourceManager.GetString("ShowStandardBox_ApplicationRestart_Text", resourceCulture);
            }
        }

        internal static string SimpleNotifierForm_UpdateTimeRemaining_TimeRemainingFormat {
            get {
                return ResourceManager.GetString("SimpleNotifierForm_UpdateTimeRemaining_TimeRemainingFormat", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap staticMemberType {
            get {
                object obj = ResourceManager.GetObject("staticMemberType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string TextBoxWithUnit_ActiveToString_TextFormat {
            get {
                return ResourceManager.GetString("TextBoxWithUnit_ActiveToString_TextFormat", resourceCulture);
            }
        }
        
        internal static string TextBoxWithUnit_InactiveToString_TextFormat {
            get {
                return ResourceManager.GetString("TextBoxWithUnit_InactiveToString_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_Te" +
                        "xtFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextF" +
                        "ormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextForm" +
                        "at", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanPicker_Days_ShortText {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Days_ShortText", resourceCulture);
            }
        }
        
        internal static string TimeSpanPicker_Hours_ShortText {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Hours_ShortText", resourceCulture);
            }
        }
        
        internal static string TimeSpanPicker_MaximumValueMustBeGreaterOrEqualThanMinimumValue_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanPicker_MaximumValueMustBeGreaterOrEqualThanMinimumValue_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanPicker_Milliseconds_ShortText {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Milliseconds_ShortText", resourceCulture);
            }
        }

        internal static string TimeSpanPicker_MinimumValueMustBeGreaterOrEqualThan_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanPicker_MinimumValueMustBeGreaterOrEqualThan_TextFormat", resourceCulture);
            }
        }

        internal static string TimeSpanPicker_MinimumValueMustBeLessOrEqualThanMaximumValue_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanPicker_MinimumValueMustBeLessOrEqualThanMaximumValue_TextFormat", resourceCulture);
            }
        }
        
        internal static string TimeSpanPicker_Minutes_ShortText {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Minutes_ShortText", resourceCulture);
            }
        }

        internal static string TimeSpanPicker_Seconds_ShortText {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Seconds_ShortText", resourceCulture);
            }
        }

        internal static string TimeSpanPicker_TheMillisecondsValueIsHigherThanTheMaximum_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanPicker_TheMillisecondsValueIsHigherThanTheMaximum_TextFormat", resourceCulture);
            }
        }

        internal static string TimeSpanPicker_TheMillisecondsValueIsLowerThanTheMinimum_TextFormat {
            get {
                return ResourceManager.GetString("TimeSpanPicker_TheMillisecondsValueIsLowerThanTheMinimum_TextFormat", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Trash {
            get {
                object obj = ResourceManager.GetObject("Trash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Utilities_PerformedLicensedAction_PerformLicensedAction_Error_Caption {
            get {
                return ResourceManager.GetString("Utilities_PerformedLicensedAction_PerformLicensedAction_Error_Caption", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap VSObject_Class {
            get {
                object obj = ResourceManager.GetObject("VSObject_Class", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VSObject_Namespace {
            get {
                object obj = ResourceManager.GetObject("VSObject_Namespace", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VSObject_Type {
            get {
                object obj = ResourceManager.GetObject("VSObject_Type", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591
