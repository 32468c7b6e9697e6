using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Resources;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.Forms.Browsing.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static String ComputersNodeName {
            get {
                return ResourceManager.GetString("ComputersNodeName", resourceCulture);
            }
        }

        internal static String DescriptionColumnTitle {
            get {
                return ResourceManager.GetString("DescriptionColumnTitle", resourceCulture);
            }
        }

        internal static String OpcBrowseDialog_ElementTypeFallbackDisplayNameFormat {
            get {
                return ResourceManager.GetString("OpcBrowseDialog_ElementTypeFallbackDisplayNameFormat", resourceCulture);
            }
        }

        internal static String OpcBrowseDialog_TitleFormat {
            get {
                return ResourceManager.GetString("OpcBrowseDialog_TitleFormat", resourceCulture);
            }
        }

        internal static String OpcBrowsePresentation_NameCaption {
            get {
                return ResourceManager.GetString("OpcBrowsePresentation_NameCaption", resourceCulture);
            }
        }

        internal static String OpcComputerAndServerDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_NodeInformationLabel", resourceCulture);
            }
        }

        internal static String OpcComputerAndServerDialog_ServerFamiliesLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_ServerFamiliesLabel", resourceCulture);
            }
        }

        internal static String OpcComputerAndServerDialog_ServerListLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_ServerListLabel", resourceCulture);
            }
        }

        internal static String OpcComputerAndServerDialog_Title {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_Title", resourceCulture);
            }
        }

        internal static String OpcComputerBrowseNodeContent_GetRichText_TechnologiesLabel {
            get {
                return ResourceManager.GetString("OpcComputerBrowseNodeContent_GetRichText_TechnologiesLabel", resourceCulture);
            }
        }

        internal static String OpcComputerNodePresentation_GetTypeName_OpcComputer {
            get {
                return ResourceManager.GetString("OpcComputerNodePresentation_GetTypeName_OpcComputer", resourceCulture);
            }
        }

        internal static String OpcServerDialog_LocationLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_LocationLabel", resourceCulture);
            }
        }

        internal static String OpcServerDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_NodeInformationLabel", resourceCulture);
            }
        }

        internal static String OpcServerDialog_ServerFamiliesLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ServerFamiliesLabel", resourceCulture);
            }
        }

        internal static String OpcServerDialog_ServerListLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ServerListLabel", resourceCulture);
            }
        }

        internal static String OpcServerDialog_Title {
            get {
                return ResourceManager.GetString("OpcServerDialog_Title", resourceCulture);
            }
        }

        internal static String ServerNodePresentation_GetTypeName_ServerBrowseNode {
            get {
                return ResourceManager.GetString("ServerNodePresentation_GetTypeName_ServerBrowseNode", resourceCulture);
            }
        }
    }
}
