using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[DebuggerNonUserCode]
	public class Resource1
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resource1()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager temp = new ResourceManager("BriviNex.EasyOpc.UA.Navigation.Parsing.Resource1",
						typeof(Resource1).GetTypeInfo().Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly
		/// typed resource class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		public static string BasicUARelativeBrowsePathParser_ParseName_NamespaceIndexFormat
		{
			get { return ResourceManager.GetString("BasicUARelativeBrowsePathParser_ParseName_NamespaceIndexFormat", resourceCulture); }
		}

		public static string BasicUARelativeBrowsePathParser_ParseName_NamespaceIndexOverflow
		{
			get { return ResourceManager.GetString("BasicUARelativeBrowsePathParser_ParseName_NamespaceIndexOverflow", resourceCulture); }
		}

		public static string BasicUARelativeBrowsePathParser_ParseName_NameUnexpectedCharacter_Format
		{
			get { return ResourceManager.GetString("BasicUARelativeBrowsePathParser_ParseName_NameUnexpectedCharacter_Format", resourceCulture); }
		}

		public static string BasicUARelativeBrowsePathParser_ParseName_NoReferenceTypeName
		{
			get { return ResourceManager.GetString("BasicUARelativeBrowsePathParser_ParseName_NoReferenceTypeName", resourceCulture); }
		}

		public static string BasicUARelativeBrowsePathParser_ParseName_ReferenceTypeNameFraming
		{
			get { return ResourceManager.GetString("BasicUARelativeBrowsePathParser_ParseName_ReferenceTypeNameFraming", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_ArgumentEndCharacterExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_ArgumentEndCharacterExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_BrowseNameExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_BrowseNameExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_EmptyRelativePath
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_EmptyRelativePath", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_IncompleteCharacterEscape
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_IncompleteCharacterEscape", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_InvalidNamespaceIndex
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_InvalidNamespaceIndex", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_InvalidReferenceTypeCharacter
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_InvalidReferenceTypeCharacter", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_NameExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_NameExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_NamespaceDelimiterExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_NamespaceDelimiterExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_NoDefaultNamespace
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_NoDefaultNamespace", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_NotRelative
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_NotRelative", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_ReferenceOrModifierExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_ReferenceOrModifierExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_ReferenceTypeEndCharacterExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_ReferenceTypeEndCharacterExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_RelativeWithNoBase
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_RelativeWithNoBase", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_StandardOrExtendedReferenceExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_StandardOrExtendedReferenceExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_StandardOrExtendedTargetExpected
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_StandardOrExtendedTargetExpected", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_UnknownReferenceNamespaceIndex
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_UnknownReferenceNamespaceIndex", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_UnknownReferenceTypeName
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_UnknownReferenceTypeName", resourceCulture); }
		}

		public static string UABrowsePathFormatErrorMessage_UnknownTargetNamespaceIndex
		{
			get { return ResourceManager.GetString("UABrowsePathFormatErrorMessage_UnknownTargetNamespaceIndex", resourceCulture); }
		}
	}
}
