namespace BriviNex.BaseLib.Presentation
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1() {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.BaseLib.Presentation.Resource1", typeof(Resource1).Assembly);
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

        internal static string ComponentBag_ToStringTextFormat {
            get {
                return ResourceManager.GetString("ComponentBag_ToStringTextFormat", resourceCulture);
            }
        }

        internal static string ExtensionsProvider_RootNotFoundText {
            get {
                return ResourceManager.GetString("ExtensionsProvider_RootNotFoundText", resourceCulture);
            }
        }

        internal static string SetBindingBag_ExtendeeCannotBeNullText {
            get {
                return ResourceManager.GetString("SetBindingBag_ExtendeeCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetBindingBag_PropertyNameCannotBeNullText {
            get {
                return ResourceManager.GetString("SetBindingBag_PropertyNameCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetBindingBag_ProviderCannotBeNullText {
            get {
                return ResourceManager.GetString("SetBindingBag_ProviderCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetBindingBag_ProviderMustBeBindingExtender {
            get {
                return ResourceManager.GetString("SetBindingBag_ProviderMustBeBindingExtender", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_CannotFindMethodTextFormat {
            get {
                return ResourceManager.GetString("SetExtendedProperty_CannotFindMethodTextFormat", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ExtendeeCannotBeNullText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ExtendeeCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ExtendeeMustBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ExtendeeMustBeSetText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ExtendeeMustNotBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ExtendeeMustNotBeSetText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_PropertyNameCannotBeNullText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_PropertyNameCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_PropertyNameMustBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_PropertyNameMustBeSetText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ProviderCannotBeNullText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ProviderCannotBeNullText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ProviderMustBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ProviderMustBeSetText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ProviderMustNotBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ProviderMustNotBeSetText", resourceCulture);
            }
        }

        internal static string SetExtendedProperty_ValueMustBeSetText {
            get {
                return ResourceManager.GetString("SetExtendedProperty_ValueMustBeSetText", resourceCulture);
            }
        }

        internal static string WpfAutoExtensibleComponentReferenceConverter_CannotResolveNameTextFormat {
            get {
                return ResourceManager.GetString("WpfAutoExtensibleComponentReferenceConverter_CannotResolveNameTextFormat", resourceCulture);
            }
        }
    }
}
