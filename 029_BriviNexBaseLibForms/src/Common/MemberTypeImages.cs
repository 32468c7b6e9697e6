/*
 * Holds the string keys for member-kind images stored in a Windows Forms ImageList, plus helpers
 * that fill such a list and pick a key for a reflected member or a type. Image keys match by exact
 * string, so the same constant has to be used wherever a key is stored and wherever it is looked
 * up.
 */
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Common
{

internal class MemberTypeImages
{
    /// <summary>
    /// Marked as not needing localization because these strings serve as identifiers and are not
    /// text for display.
    /// </summary>
    [LocalizationRequiredAttribute(false)]
    public const string NamespaceImageName = "NamespaceImage";
    [LocalizationRequiredAttribute(false)]
    public const string TypeImageName = "TypeImage";
    [LocalizationRequiredAttribute(false)]
    public const string ClassImageName = "ClassImage";
    /// <summary>
    /// NoneMemberType and OtherMemberType are category keys and do not follow the ImageName suffix
    /// of the other constants.
    /// </summary>
    [LocalizationRequiredAttribute(false)]
    public const string NoneMemberType = "None";
    [LocalizationRequiredAttribute(false)]
    public const string OtherMemberType = "Others";
    [LocalizationRequiredAttribute(false)]
    public const string StaticImageName = "Static";
    [LocalizationRequiredAttribute(false)]
    public const string ExtensionImageName = "Extension";
    [LocalizationRequiredAttribute(false)]
    public const string PropertyImageName = "Property";
    [LocalizationRequiredAttribute(false)]
    public const string EventImageName = "Event";
    [LocalizationRequiredAttribute(false)]
    public const string MethodImageName = "Method";
    [LocalizationRequiredAttribute(false)]
    public const string FieldImageName = "Field";
    [LocalizationRequiredAttribute(false)]
    public const string ConstructorImageName = "Constructor";



    /// <summary>
    /// Requires a non-null list to fill with images under the key constants above.
    /// </summary>
    public static void InitializeImageList([NotNull] ImageList smallImageList)
    {
        ContractUtils.RequiresNotNull(smallImageList, "smallImageList");
    }


    /// <summary>
    /// Overload for a reflected member, where isExtension marks a method used as an extension. The
    /// result may be null, so callers must handle a member that has no key.
    /// </summary>
    [LocalizationRequiredAttribute(false)]
    [CanBeNull]
    public static string GetImageKey([NotNull] System.Reflection.MemberInfo memberInfo, bool isExtension)
    {
        ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
        return default(string);
    }


    /// <summary>
    /// Overload for a type, resolved against the given image list. Unlike the member overload, it
    /// promises a non-null key.
    /// </summary>
    [NotNull]
    public static string GetImageKey([NotNull] System.Type type, [NotNull] ImageList smallImageList)
    {
        ContractUtils.RequiresNotNull(type, "type");
        ContractUtils.RequiresNotNull(smallImageList, "smallImageList");
        ContractUtils.EnsuresNotNullResult<string>();
        return
            /* Usually non-null, except when contracts are inoperative. */
            default(string);
    }


}

}
