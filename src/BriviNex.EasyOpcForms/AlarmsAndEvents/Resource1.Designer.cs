namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal partial class Resource1 {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource1() {
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Resource1", typeof(Resource1).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		internal static string AEAreaOrSourceBrowsePresentation_BranchFilterLabel {
			get {
				return ResourceManager.GetString("AEAreaOrSourceBrowsePresentation_BranchFilterLabel", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceBrowsePresentation_LeafFilterLabel {
			get {
				return ResourceManager.GetString("AEAreaOrSourceBrowsePresentation_LeafFilterLabel", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceNodePresentation_GetInfoText_Area {
			get {
				return ResourceManager.GetString("AEAreaOrSourceNodePresentation_GetInfoText_Area", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceNodePresentation_GetInfoText_Root {
			get {
				return ResourceManager.GetString("AEAreaOrSourceNodePresentation_GetInfoText_Root", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceNodePresentation_GetInfoText_Separator {
			get {
				return ResourceManager.GetString("AEAreaOrSourceNodePresentation_GetInfoText_Separator", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceNodePresentation_GetInfoText_Source {
			get {
				return ResourceManager.GetString("AEAreaOrSourceNodePresentation_GetInfoText_Source", resourceCulture);
			}
		}
		internal static string AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode {
			get {
				return ResourceManager.GetString("AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode", resourceCulture);
			}
		}
		internal static string AEAreasAndSourcesNodePresentation_FlagsLabel {
			get {
				return ResourceManager.GetString("AEAreasAndSourcesNodePresentation_FlagsLabel", resourceCulture);
			}
		}
		internal static string AEAreasAndSourcesNodePresentation_QualifiedNameLabel {
			get {
				return ResourceManager.GetString("AEAreasAndSourcesNodePresentation_QualifiedNameLabel", resourceCulture);
			}
		}
		internal static string AEAttributeBrowsePresentation_CategoryDescriptionFormat {
			get {
				return ResourceManager.GetString("AEAttributeBrowsePresentation_CategoryDescriptionFormat", resourceCulture);
			}
		}
		internal static string AEAttributeBrowsePresentation_CategoryIdFormat {
			get {
				return ResourceManager.GetString("AEAttributeBrowsePresentation_CategoryIdFormat", resourceCulture);
			}
		}
		internal static string AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode {
			get {
				return ResourceManager.GetString("AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode", resourceCulture);
			}
		}
		internal static string AECategoryConditionBrowsePresentation_CategoryDescriptionFormat {
			get {
				return ResourceManager.GetString("AECategoryConditionBrowsePresentation_CategoryDescriptionFormat", resourceCulture);
			}
		}
		internal static string AECategoryConditionBrowsePresentation_CategoryIdFormat {
			get {
				return ResourceManager.GetString("AECategoryConditionBrowsePresentation_CategoryIdFormat", resourceCulture);
			}
		}
		internal static string AECategoryNodePresentation_AttributesLabel {
			get {
				return ResourceManager.GetString("AECategoryNodePresentation_AttributesLabel", resourceCulture);
			}
		}
		internal static string AECategoryNodePresentation_ConditionsLabel {
			get {
				return ResourceManager.GetString("AECategoryNodePresentation_ConditionsLabel", resourceCulture);
			}
		}
		internal static string AECategoryNodePresentation_GetDisplayName_CategoryIdFormat {
			get {
				return ResourceManager.GetString("AECategoryNodePresentation_GetDisplayName_CategoryIdFormat", resourceCulture);
			}
		}
		internal static string AECategoryNodePresentation_GetTypeName_AECategoryBrowseNode {
			get {
				return ResourceManager.GetString("AECategoryNodePresentation_GetTypeName_AECategoryBrowseNode", resourceCulture);
			}
		}
		internal static string AEConditionNodePresentation_GetTypeName_AEConditionBrowseNode {
			get {
				return ResourceManager.GetString("AEConditionNodePresentation_GetTypeName_AEConditionBrowseNode", resourceCulture);
			}
		}
		internal static string AESubconditionNodePresentation_GetTypeName_AESubconditionBrowseNode {
			get {
				return ResourceManager.GetString("AESubconditionNodePresentation_GetTypeName_AESubconditionBrowseNode", resourceCulture);
			}
		}
		internal static string CannotObtainEventCategoryDetails {
			get {
				return ResourceManager.GetString("CannotObtainEventCategoryDetails", resourceCulture);
			}
		}
		internal static string ConditionNameColumnTitle {
			get {
				return ResourceManager.GetString("ConditionNameColumnTitle", resourceCulture);
			}
		}
		internal static string DataTypeColumnTitle {
			get {
				return ResourceManager.GetString("DataTypeColumnTitle", resourceCulture);
			}
		}
		internal static string DescriptionColumnTitle {
			get {
				return ResourceManager.GetString("DescriptionColumnTitle", resourceCulture);
			}
		}
		internal static string NameColumnTitle {
			get {
				return ResourceManager.GetString("NameColumnTitle", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_AreaTreeLabel {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_AreaTreeLabel", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_LocationLabel {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_LocationLabel", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_NodeListLabel {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_NodeListLabel", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_RootElementText {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_RootElementText", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_ServerClassLabel {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_ServerClassLabel", resourceCulture);
			}
		}
		internal static string OpcAEAreasAndSourcesDialog_Title {
			get {
				return ResourceManager.GetString("OpcAEAreasAndSourcesDialog_Title", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_AttributeIdLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_AttributeIdLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_AttributeListLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_AttributeListLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_EventCategoryLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_EventCategoryLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_LocationLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_LocationLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_NodeInformationLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_NodeInformationLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_ServerClassLabel {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_ServerClassLabel", resourceCulture);
			}
		}
		internal static string OpcAEAttributesDialog_Title {
			get {
				return ResourceManager.GetString("OpcAEAttributesDialog_Title", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_CategoryIdLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_CategoryIdLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_CategoryListLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_CategoryListLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_EventTypesLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_EventTypesLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_LocationLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_LocationLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_NodeInformationLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_NodeInformationLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_ServerClassLabel {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_ServerClassLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoriesDialog_Title {
			get {
				return ResourceManager.GetString("OpcAECategoriesDialog_Title", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_ConditionListLabel {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_ConditionListLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_EventCategoryLabel {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_EventCategoryLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_LocationLabel {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_LocationLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_NodeInformationLabel {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_NodeInformationLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_ServerClassLabel {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_ServerClassLabel", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_Subconditions {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_Subconditions", resourceCulture);
			}
		}
		internal static string OpcAECategoryConditionDialog_Title {
			get {
				return ResourceManager.GetString("OpcAECategoryConditionDialog_Title", resourceCulture);
			}
		}
	}
}
