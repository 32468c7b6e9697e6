using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Allows to initialize image list so that it contains images for all member types.
    /// </summary>
    /// <remarks>
    /// <para>One of the constants provides a string to be used as the image key of the image for a property.</para>
    /// <note>Using image lists with zero-based indexes (i.e. without using the image list keys) is no longer supported!</note>
    /// </remarks>
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    internal class MemberTypeImages
    {
        /// <summary>
        /// Name of the VS namespace image.
        /// </summary>
        [LocalizationRequired(false)]
        public const string NamespaceImageName = "NamespaceImage";
        /// <summary>
        /// Name of the VS type image.
        /// </summary>
        [LocalizationRequired(false)]
        public const string TypeImageName = "TypeImage";
        /// <summary>
        /// Name of the VS class image.
        /// </summary>
        [LocalizationRequired(false)]
        public const string ClassImageName = "ClassImage";
        /// <summary>
        /// Name of the VS None member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string NoneMemberType = "None";
        /// <summary>
        /// Name of the VS Others member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string OtherMemberType = "Others";
        /// <summary>
        /// Name of the Static overlay image.
        /// </summary>
        [LocalizationRequired(false)]
        public const string StaticImageName= "Static";
        /// <summary>
        /// Name of the Extension overlay image.
        /// </summary>
        [LocalizationRequired(false)]
        public const string ExtensionImageName = "Extension";
        /// <summary>
        /// Name of the VS property member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string PropertyImageName = "Property";
        /// <summary>
        /// Name of the VS event member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string EventImageName = "Event";
        /// <summary>
        /// Name of the VS method member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string MethodImageName = "Method";
        /// <summary>
        /// Name of the VS field member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string FieldImageName = "Field";
        /// <summary>
        /// Name of the VS constructor member type icon.
        /// </summary>
        [LocalizationRequired(false)]
        public const string ConstructorImageName = "Constructor";

        /// <summary>
        /// Initializes the imagelist with all VS member type images.
        /// </summary>
        /// <param name="smallImageList">Image list to be initialized.</param>
        public static void InitializeImageList(
            [NotNull] ImageList smallImageList)
        {
            // Clearing first means the list ends with exactly these images, whatever it held
            // before.
            smallImageList.Images.Clear();
            // The base images must exist before the loops below, which look them up by key to
            // merge them.
            smallImageList.Images.Add(NoneMemberType, Resource1.noneMemberType);
            smallImageList.Images.Add(PropertyImageName, Resource1.propertyMemberType);
            smallImageList.Images.Add(EventImageName, Resource1.eventMemberType);
            smallImageList.Images.Add(MethodImageName, Resource1.methodMemberType);
            smallImageList.Images.Add(FieldImageName, Resource1.fieldMemberType);
            smallImageList.Images.Add(ConstructorImageName, Resource1.constructorMemberType);
            smallImageList.Images.Add(OtherMemberType, Resource1.othersMemberType);
            smallImageList.Images.Add(TypeImageName, Resource1.VSObject_Type);
            smallImageList.Images.Add(ClassImageName, Resource1.VSObject_Class);
            smallImageList.Images.Add(NamespaceImageName, Resource1.VSObject_Namespace);
            smallImageList.Images.Add(StaticImageName, Resource1.staticMemberType);
            smallImageList.Images.Add(ExtensionImageName, Resource1.extensionMemberType);

            // Add derived image lists
            string[] memberTypes = {ConstructorImageName, MethodImageName, FieldImageName, PropertyImageName, EventImageName, OtherMemberType};

            // Each merged key is overlay name plus member name, e.g. "Static" + "Method" =
            // "StaticMethod", the same key GetImageKey builds.
            foreach (var memberType in memberTypes)
            {
                smallImageList.Images.Add(StaticImageName + memberType,
                    BrowseIcon.CreateMergedImage(
                        smallImageList.Images[memberType],
                        smallImageList.Images[StaticImageName],
                        Color.FromArgb(0, 0, 0, 0)));
            }

            // Same as above with the extension overlay, e.g. "ExtensionProperty".
            foreach (var memberType in memberTypes)
            {
                smallImageList.Images.Add(ExtensionImageName + memberType,
                    BrowseIcon.CreateMergedImage(
                        smallImageList.Images[memberType],
                        smallImageList.Images[ExtensionImageName],
                        Color.FromArgb(0, 0, 0, 0)));
            }
        }

        /// <summary>
        /// Returns image key of the member type suitable for the specified member info.
        /// </summary>
        /// <param name="memberInfo">Member info.</param>
        /// <param name="isExtension">Whether the image key should represent an extension method.</param>
        /// <returns>Image key.</returns>
        [LocalizationRequired(false)]
        [CanBeNull]
        public static string GetImageKey([NotNull] MemberInfo memberInfo, bool isExtension)
        {
            MemberTypes memberType = memberInfo.MemberType;
            // Extension takes precedence over static. A plain instance member gets an empty
            // prefix, e.g. just "Property".
            string imagePrefix = isExtension ? ExtensionImageName : MemberInfoExtensionR.GetIsStaticMember(memberInfo) ? StaticImageName : "";

            // Checks run in this order and the first match wins. Anything unmatched, such as a
            // nested type, falls through to "Others".
            if ((memberType & MemberTypes.Property) == MemberTypes.Property)
            {
                return imagePrefix + PropertyImageName;
            }

            if ((memberType & MemberTypes.Event) == MemberTypes.Event)
            {
                return imagePrefix + EventImageName;
            }

            if ((memberType & MemberTypes.Constructor) == MemberTypes.Constructor)
            {
                // MemberTypes.Constructor converts to the text "Constructor", equal to
                // ConstructorImageName, so "StaticConstructor" matches a merged key.
                return imagePrefix + MemberTypes.Constructor;
            }

            if ((memberType & MemberTypes.Method) == MemberTypes.Method)
            {
                return imagePrefix + MethodImageName;
            }

            if ((memberType & MemberTypes.Field) == MemberTypes.Field)
            {
                return imagePrefix + FieldImageName;
            }

            return imagePrefix + OtherMemberType;
        }

        /// <summary>
        /// Returns image key of the type type suitable for the specified type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="smallImageList">Image list to use.</param>
        /// <returns>Image key.</returns>
        [NotNull]
        public static string GetImageKey([NotNull] Type type, [NotNull] ImageList smallImageList)
        {
            // Try to find the exact image first
            var typeImageKey = $"{TypeImageName}_{type.Namespace}.{type.Name}";
            // One key per namespace and type name, e.g. "TypeImage_System.String". Once added,
            // later calls find it here.
            if (smallImageList.Images.ContainsKey(typeImageKey))
            {
                return typeImageKey;
            }

            // If not found, try to obtain it
            var typeImage = MemberInfoExtensionR.GetImageOf(type);
            // A found image is cached under the key. A type with no image is not cached and is
            // looked up again on each call before falling back to the class or type image.
            if (typeImage != null)
            {
                smallImageList.Images.Add(typeImageKey, typeImage);
                return typeImageKey;
            }

            // Fall back to the generic class or type image
            return type.IsClass ? ClassImageName : TypeImageName;
        }
    }
}
