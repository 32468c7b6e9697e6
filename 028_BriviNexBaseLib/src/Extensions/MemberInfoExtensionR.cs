using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.DataModel.Formatting;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref = "MemberInfo" /> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class MemberInfoExtensionR
    {
        /// <summary>
        /// Returns true if the member is marked as obsolete.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// True if the member is marked as obsolete; false otherwise.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool IsObsolete(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            // Obsolete is read with inherit set to false, so it is only detected when applied
            // directly to this member.
            bool obsolete = memberInfo.GetCustomAttributesOnNearestLevel<ObsoleteAttribute>(false).Any();
            return obsolete;
        }

        /// <summary>
        ///   Returns category of specified member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The category of the member based on custom attribute, or <c>null</c>
        /// if the type has no category attribute.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(true)]
        [CanBeNull]
        public static string GetCategory(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            // CategoryAttribute.Category may already be localized by the attribute, hence the
            // localization marker on the result.
            System.ComponentModel.CategoryAttribute categoryAttribute =
                memberInfo.GetCustomAttributeOnNearestLevel<System.ComponentModel.CategoryAttribute>(false);
            return categoryAttribute == null ? null : categoryAttribute.Category;
        }

        /// <summary>
        /// Returns description of specified member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The description of the member based on custom attribute, or <c>null</c>
        /// if the type has no description attribute.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(false)]
        [CanBeNull]
        public static string GetDescription(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            System.ComponentModel.DescriptionAttribute descriptionAttribute =
                memberInfo.GetCustomAttributeOnNearestLevel<System.ComponentModel.DescriptionAttribute>(false);
            return descriptionAttribute == null ? null : descriptionAttribute.Description;
        }

        /// <summary>
        /// Returns description of specified member using standard .NET descriptions as well as specific custom atrributes.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The description of the member based on custom attributes, or <c>null</c>
        /// if the type has no descriptions attributes.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(false)]
        [CanBeNull]
        public static string GetDescriptions(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            string description = memberInfo.GetDescription();
            ObsoleteAttribute obsoleteAttribute = memberInfo.GetCustomAttributeOnNearestLevel<ObsoleteAttribute>(false);
            // The obsolete message is appended only when non-empty; for example, "Gets a value."
            // plus "Use Foo." gives "Gets a value. Use Foo.".
            if (obsoleteAttribute == null || string.IsNullOrEmpty(obsoleteAttribute.Message))
                return description;
            return string.IsNullOrEmpty(description)
                ? obsoleteAttribute.Message
                : description + " " + obsoleteAttribute.Message;
        }

        /// <summary>
        /// Returns the identifier that defines the member in the assembly.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The default member name.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetMemberName(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            // Both branches return Name, so constructors come out as ".ctor" or ".cctor".
            return memberInfo.MemberType == MemberTypes.Constructor ? ((ConstructorInfo)memberInfo).Name : memberInfo.Name;
        }

        /// <summary>
        /// Returns string containing formatted parameters of specified member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name='withDelegateParameters'>
        /// Whether parameters of delegate of the last parameter (if it is a delegate)
        /// should be included.
        /// </param>
        /// <param name="typeNameFormatInfo">
        /// Format information for type names. If null is provided, types are formatted using WriteName method of a formatter.
        /// </param>
        /// <param name="asExtension">
        /// Determines whether the returned information should be formatted as extension method.
        /// </param>
        /// <returns>
        /// The formatted member string.
        /// </returns>
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetParametersString(
            [NotNull] this MemberInfo memberInfo,
            bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            // The count comes from GetMethodParameterCount, so for extension methods the this
            // parameter is not included in it.
            int count = memberInfo.GetMethodParameterCount();
            string[] parameterStrings = new string[count];
            for (int index = 0; index < count; index++)
            {
                // Only the last parameter may expand its delegate parameters, and the format puts
                // the type before the name, as in "int count".
                parameterStrings[index] = memberInfo.GetParameterString(index,
                    withDelegateParameters && index == count - 1, "{1} {0}", typeNameFormatInfo);
            }
            // With asExtension, the skipped this parameter is put back in front and labelled as the
            // extension target; if none was skipped, the first parameter is labelled.
            ParameterInfo[] allParameters = memberInfo.MemberType == MemberTypes.Method
                ? ((MethodInfo)memberInfo).GetParameters()
                : null;
            if (asExtension && allParameters != null && allParameters.Length > count)
            {
                string thisString = string.Format("{1} {0}", allParameters[0].Name,
                    allParameters[0].ParameterType.TypeString(typeNameFormatInfo, withDelegateParameters && count == 0));
                parameterStrings = new[] { "this " + thisString }.Concat(parameterStrings).ToArray();
            }
            else if (asExtension && count > 0)
                parameterStrings[0] = "this " + parameterStrings[0];

            string result = "(" + string.Join(", ", parameterStrings) + ")";
            return result;
        }

        /// <summary>
        /// Returns string of the specified member parameter.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="index">
        /// Index of the parameter to return.
        /// </param>
        /// <param name="withDelegateParameters">
        /// Whether parameters of delegate of the parameter (if it is a delegate)
        /// should be included.
        /// </param>
        /// <param name="parameterFormat">
        /// Format control string of a parameter to use. The parameter name is substituted for {0}, and its type for {1}.
        /// </param>
        /// <param name="typeNameFormatInfo">
        /// Format information for type names. If null is provided, types are formatted using WriteName method of a formatter.
        /// </param>
        /// <returns>
        /// The formatted typeless member string or <c>null</c> if there is no parameter on the given index.
        /// </returns>
        [CanBeNull]
        public static string GetParameterString(
            [NotNull] this MemberInfo memberInfo, int index,
            bool withDelegateParameters,
            [LocalizationRequired(true)] [NotNull] string parameterFormat, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameterFormat, "parameterFormat");

            System.Type type = memberInfo.GetParameterType(index);
            if (type == null)
                return null;
            ParameterInfo[] parameters = memberInfo.MemberType == MemberTypes.Event
                ? ((EventInfo)memberInfo).EventHandlerType.GetDelegateParameters()
                : ((MethodBase)memberInfo).GetParameters();
            // The offset skips the leading parameters that the count leaves out: with 3 raw
            // parameters and a count of 2, index 0 maps to parameters[1].
            ParameterInfo parameterInfo = parameters[parameters.Length - memberInfo.GetMethodParameterCount() + index];
            return string.Format(parameterFormat,
                parameterInfo.Name, type.TypeString(typeNameFormatInfo, withDelegateParameters));
        }

        /// <summary>
        /// Returns the argument type of a specified member's parameter.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="index">
        /// Index of the parameter to return.
        /// </param>
        /// <returns>
        /// The argument type of the parameter, or <c>null</c>
        /// if there is no parameter on the given index.
        /// </returns>
        [CanBeNull]
        public static System.Type GetParameterType(
            [NotNull] this MemberInfo memberInfo, int index)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            int count = memberInfo.GetMethodParameterCount();
            // Only too-large indexes are rejected here; a negative index fails when the array is
            // indexed.
            if (index >= count)
                return null;
            ParameterInfo[] parameters = memberInfo.MemberType == MemberTypes.Event
                ? ((EventInfo)memberInfo).EventHandlerType.GetDelegateParameters()
                : ((MethodBase)memberInfo).GetParameters();
            // The same offset is used as in GetParameterString, so both methods stay aligned for
            // extension methods.
            return parameters[parameters.Length - count + index].ParameterType;
        }

        /// <summary>
        /// Returns the return type of a specified type.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// Return type of the member, or <c>null</c> if not applicable
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CanBeNull]
        public static System.Type GetReturnedType(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            // Constructors, events and types give null, so callers format them with the format
            // that has no type.
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    return ((FieldInfo)memberInfo).FieldType;
                case MemberTypes.Method:
                    return ((MethodInfo)memberInfo).ReturnType;
                case MemberTypes.Property:
                    return ((PropertyInfo)memberInfo).PropertyType;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the number of explicit method (or delegate) parameters.
        /// </summary>
        /// <param name="memberInfo">
        /// This object. It should be either <see cref="MethodInfo" />
        /// (whether a standalone method or a member method), a <see cref="ConstructorInfo" />, or an <see cref="EventInfo" />.
        /// </param>
        /// <returns>
        /// The number of explicit method (or delegate) parameters.
        /// </returns>
        /// <remarks>
        /// <para>For <see cref="EventInfo" />, counts the number of parameters of the method
        /// in the <c>EventHandler</c> delegate.</para>
        /// <para>It excludes the <c>this</c> parameter of extension methods (when executed for <see cref="MethodInfo" />),
        /// because under normal conditions there is no way for users to specify it.</para>
        /// </remarks>
        public static int GetMethodParameterCount(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Constructor:
                    return ((ConstructorInfo)memberInfo).GetParameters().Length;
                case MemberTypes.Method:
                    {
                        ParameterInfo[] parameters = ((MethodInfo)memberInfo).GetParameters();
                        // Only the ExtensionAttribute defined on the method itself is checked; for
                        // a parameterless method it is not looked up at all.
                        bool hasExtensionThis = parameters.Length > 0 && memberInfo.IsDefined(typeof(ExtensionAttribute), false);
                        return hasExtensionThis ? parameters.Length - 1 : parameters.Length;
                    }
                case MemberTypes.Event:
                    {
                        System.Type handlerType = ((EventInfo)memberInfo).EventHandlerType;
                        ParameterInfo[] parameters = handlerType.GetDelegateParameters();
                        // A null handler signature is counted as zero, so callers then get no
                        // parameters instead of an exception.
                        return parameters == null ? 0 : parameters.Length;
                    }
                default:
                    // Fields, properties and types end up here, so parameter helpers must not be
                    // called for them.
                    throw new ArgumentException("Unknown member type");
            }
        }

        /// <summary>
        /// Returns string containing formatted full information about the member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="memberWithTypeFormat">
        /// Format control string of a member to use for the type name format.
        /// </param>
        /// <param name="memberWithoutTypeFormat">
        /// Format control string of a member to use for the empty type name format.
        /// </param>
        /// <param name='withDelegateParameters'>
        /// Whether parameters of delegate of the last parameter (if it is a delegate)
        /// should be included.
        /// </param>
        /// <param name="typeNameFormatInfo">
        /// Format information for type names. If null is provided, types are formatted using WriteName method of a formatter.
        /// </param>
        /// <param name="asExtension">
        /// Determines whether the returned information should be formatted as extension method.
        /// </param>
        /// <returns>
        /// The formatted member string.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetMemberInfoString(
            [NotNull] this MemberInfo memberInfo,
            [NotNull] [LocalizationRequired(true)] string memberWithTypeFormat,
            [NotNull] [LocalizationRequired(true)] string memberWithoutTypeFormat,
            bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberWithTypeFormat, "memberWithTypeFormat");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberWithoutTypeFormat, "memberWithoutTypeFormat");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            string result = memberInfo.GetMemberName();
            Type type = memberInfo.GetReturnedType();
            if (type != null)
            {
                // In the format, {0} is the member name and {1} is the returned type, for example
                // "{1} {0}" gives "int Count".
                result = string.Format(memberWithTypeFormat,
                    result, type.TypeString(typeNameFormatInfo, withDelegateParameters));
            }
            else
            {
                result = string.Format(memberWithoutTypeFormat, result);
            }
            // Field members get no suffix; only members that have parameters add their list.
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Constructor:
                case MemberTypes.Event:
                    // For an event, this lists the handler delegate's parameters after the name.
                    result += memberInfo.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
                    break;
                case MemberTypes.Method:
                    string finalParameters = memberInfo.GetParametersString(withDelegateParameters, typeNameFormatInfo, asExtension);
                    string finalTypeParameters = string.Empty;
                    MethodInfo methodInfo = (MethodInfo)memberInfo;
                    if (methodInfo.IsGenericMethod)
                    {
                        Type[] genericArguments = methodInfo.GetGenericArguments();
                        string[] typeParameterNames = new string[genericArguments.Length];
                        for (int index = 0; index < genericArguments.Length; index++)
                            typeParameterNames[index] = genericArguments[index].TypeString(typeNameFormatInfo, false);
                        finalTypeParameters = "<" + string.Join(", ", typeParameterNames) + ">";
                    }
                    // Type parameters come before the parameter list, giving for example "T
                    // Get<T>(int index)".
                    result += finalTypeParameters + finalParameters;
                    break;
                case MemberTypes.Property:
                    ParameterInfo[] parameters = ((PropertyInfo)memberInfo).GetIndexParameters();
                    // Only indexers get a bracketed list; ordinary properties are left as they
                    // are.
                    if (parameters.Length > 0)
                    {
                        string[] parameterStrings = new string[parameters.Length];
                        for (int index = 0; index < parameters.Length; index++)
                        {
                            parameterStrings[index] =
                                parameters[index].ParameterType.TypeString(typeNameFormatInfo, withDelegateParameters) + " " +
                                parameters[index].Name;
                        }
                        result += "[" + string.Join(", ", parameterStrings) + "]";
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns string containing formatted full information about the member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="memberTypeToEnd">
        ///  If the member type should be appended at the end of a string.
        /// </param>
        /// <param name='withDelegateParameters'>
        /// Whether parameters of delegate of the last parameter (if it is a delegate)
        /// should be included.
        /// </param>
        /// <param name="typeNameFormatInfo">
        /// Format information for type names. If null is provided, types are formatted using WriteName method of a formatter.
        /// </param>
        /// <param name="asExtension">
        /// Determines whether the returned information should be formatted as extension method.
        /// </param>
        /// <returns>
        /// The formatted member string.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetMemberInfoString(
            [NotNull] this MemberInfo memberInfo,
            bool memberTypeToEnd,
            bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            string memberType = memberInfo.MemberType.ToString();
            // With memberTypeToEnd true, a property gives "int Count : Property"; otherwise it
            // gives "Property int Count".
            string result = memberInfo.GetMemberInfoString("{1} {0}", "{0}",
                withDelegateParameters, typeNameFormatInfo, asExtension);
            return memberTypeToEnd ? result + " : " + memberType : memberType + " " + result;
        }

        /// <summary>
        /// Returns string containing formatted returned type string.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name='withDelegateParameters'>
        /// Whether parameters of delegate of the last parameter (if it is a delegate)
        /// should be included.
        /// </param>
        /// <param name="typeNameFormatInfo">
        /// Format information for type names. If null is provided, types are formatted using WriteName method of a formatter.
        /// </param>
        /// <returns>
        /// The returned type string, or an empty string if the member has no returned type.
        /// </returns>
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetReturnedTypeString(
            [NotNull] this MemberInfo memberInfo,
            bool withDelegateParameters, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            Type type = memberInfo.GetReturnedType();
            return type != null ? type.TypeString(typeNameFormatInfo, withDelegateParameters) : string.Empty;
        }

        /// <summary>
        /// Returns image of specified member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The image describing the member, or <c>null</c>
        /// for types with no custom image attribute.
        /// </returns>
        [CanBeNull]
        public static Image GetImageOf(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            ToolboxBitmapAttribute toolboxBitmapAttribute =
                memberInfo.GetCustomAttributeOnNearestLevel<ToolboxBitmapAttribute>(false);
            if (toolboxBitmapAttribute == null)
                return null;
            // A type member uses itself for the image lookup; other members use their declaring
            // type, which may be null for a global method.
            Type type = memberInfo as Type ?? memberInfo.DeclaringType;
            return type == null ? null : toolboxBitmapAttribute.GetImage(type);
        }

        /// <summary>
        /// Returns if the member is a static member.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// True if the member is marked static. False otherwise.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool GetIsStaticMember(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            try
            {
                switch (memberInfo.MemberType)
                {
                    case MemberTypes.Constructor:
                    case MemberTypes.Method:
                        return ((MethodBase)memberInfo).IsStatic;
                    case MemberTypes.Field:
                        return ((FieldInfo)memberInfo).IsStatic;
                    case MemberTypes.Property:
                        PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                        // A property has no static flag of its own, so it is judged by its getter,
                        // or its setter if it has no getter, non-public ones included.
                        MethodInfo accessorMethod = propertyInfo.GetGetMethod(true) ?? propertyInfo.GetSetMethod(true);
                        return accessorMethod != null && accessorMethod.IsStatic;
                    case MemberTypes.Event:
                        MethodInfo addMethod = ((EventInfo)memberInfo).GetAddMethod(true);
                        return addMethod != null && addMethod.IsStatic;
                    case MemberTypes.TypeInfo:
                    case MemberTypes.NestedType:
                        Type type = (Type)memberInfo;
                        // C# static classes are emitted as both abstract and sealed, so that pair
                        // is taken to mean static.
                        return type.IsAbstract && type.IsSealed;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether a member is a constant one.
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// True if member is a constant one; otherwise false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool GetIsConstant(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            try
            {
                switch (memberInfo.MemberType)
                {
                    case MemberTypes.Field:
                        FieldInfo fieldInfo = (FieldInfo)memberInfo;
                        // Both const and readonly fields count as constant here.
                        return fieldInfo.IsLiteral || fieldInfo.IsInitOnly;
                    case MemberTypes.Property:
                        PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                        // A get-only property counts as constant even if its value is computed and
                        // changes.
                        return !propertyInfo.CanWrite;
                    default:
                        return false;
                }
            } catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns modifiers defined in specified member
        /// </summary>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <returns>
        /// The modifiers.
        /// </returns>
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetModifiers(
            [NotNull] this MemberInfo memberInfo)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            List<string> strings = new List<string>();
            MethodBase methodBase = null;
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Constructor:
                case MemberTypes.Method:
                    methodBase = (MethodBase)memberInfo;
                    break;
                case MemberTypes.Event:
                    methodBase = ((EventInfo)memberInfo).GetAddMethod(true);
                    break;
                case MemberTypes.Field:
                    FieldInfo fieldInfo = (FieldInfo)memberInfo;
                    // The protected internal branch is tested last, after protected and internal.
                    strings.Add(fieldInfo.IsPublic ? "public"
                        : fieldInfo.IsFamily ? "protected"
                        : fieldInfo.IsAssembly ? "internal"
                        : fieldInfo.IsFamilyOrAssembly ? "protected internal"
                        : "private");
                    // const implies static in IL, so static is not added for literal fields.
                    if (fieldInfo.IsLiteral)
                        strings.Add("const");
                    else
                    {
                        if (fieldInfo.IsStatic)
                            strings.Add("static");
                        if (fieldInfo.IsInitOnly)
                            strings.Add("readonly");
                    }
                    break;
                case MemberTypes.Property:
                    PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                    methodBase = propertyInfo.GetGetMethod(true) ?? propertyInfo.GetSetMethod(true);
                    break;
                case MemberTypes.TypeInfo:
                case MemberTypes.NestedType:
                    Type type = (Type)memberInfo;
                    strings.Add(type.IsPublic || type.IsNestedPublic ? "public"
                        : type.IsNestedFamily ? "protected"
                        : type.IsNestedFamORAssem ? "protected internal"
                        : type.IsNestedPrivate ? "private"
                        : "internal");
                    // The abstract and sealed pair is tested first, so static classes are not
                    // reported as abstract or sealed.
                    if (type.IsAbstract && type.IsSealed)
                        strings.Add("static");
                    else if (type.IsAbstract && !type.IsInterface)
                        strings.Add("abstract");
                    else if (type.IsSealed && type.IsClass)
                        strings.Add("sealed");
                    break;
                case MemberTypes.Custom:
                    // Custom members have no modifiers, so an empty string is returned before the
                    // method-based branch.
                    return string.Empty;
                default:
                    throw new ArgumentException("Unknown member type");
            }
            if (methodBase != null)
            {
                strings.Add(methodBase.IsPublic ? "public"
                    : methodBase.IsFamily ? "protected"
                    : methodBase.IsAssembly ? "internal"
                    : methodBase.IsFamilyOrAssembly ? "protected internal"
                    : "private");
                if (methodBase.IsStatic)
                    strings.Add("static");
                else if (methodBase.IsAbstract)
                    strings.Add("abstract");
                else if (methodBase.IsVirtual && !methodBase.IsFinal)
                    strings.Add("virtual");
            }
            return string.Join(" ", strings);
        }

        /// <summary>
        /// Returns an enumerable collection of custom attributes that are defined for this member
        /// and in its ancestors.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the attribute to search for.
        /// </typeparam>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="inherit">
        /// Whether the attributes should be inherited.
        /// </param>
        /// <returns>
        /// An enumerable collection of custom attributes that are defined for this member
        /// and in its ancestors. The collection will be empty if no such custom attributes exist.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> GetCustomAttributesOnNearestLevel<T>(
            [NotNull] this MemberInfo memberInfo, bool inherit)
            where T: Attribute
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // In spite of the name, this returns every attribute of type T on the member, each one
            // castable to T.
            return memberInfo.GetCustomAttributes(typeof(T), inherit).Cast<T>();
        }

        /// <summary>
        /// Returns the first custom attribute of the given type that is defined for this member
        /// or in its ancestors.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the attribute to search for.
        /// </typeparam>
        /// <param name="memberInfo">
        /// This object.
        /// </param>
        /// <param name="inherit">
        /// Whether the attributes should be inherited.
        /// </param>
        /// <returns>
        /// The custom attribute, or <c>null</c> if no such custom attribute exists.
        /// </returns>
        [CanBeNull]
        public static T GetCustomAttributeOnNearestLevel<T>(
            [NotNull] this MemberInfo memberInfo, bool inherit)
            where T: Attribute
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            // Which attribute comes first among several matches depends on reflection order.
            return memberInfo.GetCustomAttributesOnNearestLevel<T>(inherit).FirstOrDefault();
        }

        /// <summary>
        /// Returns the custom attribute data of the given attribute type applied to this member.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the attribute to search for.
        /// </typeparam>
        /// <param name="type">
        /// This object.
        /// </param>
        /// <returns>
        /// The custom attribute data, or <c>null</c> if no such attribute is applied.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        public static CustomAttributeData GetCustomAttributeData<T>(
            [NotNull] this MemberInfo type)
            where T : Attribute
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, "type");

            Type attributeType = typeof(T);
            foreach (CustomAttributeData customAttributeData in type.GetCustomAttributesData())
            {
                // The declaring type must match exactly, so attributes derived from T are not
                // found, unlike GetCustomAttributes.
                if (customAttributeData.Constructor.DeclaringType == attributeType)
                    return customAttributeData;
            }
            return null;
        }
    }
}
