using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Instance extension methods for the <see cref="System.Type"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class TypeExtension
    {
        /// <summary>
        /// Default lookup for the overloads without explicit flags. It covers public instance and
        /// static members only, so non-public members are never matched unless flags are passed.
        /// </summary>
        const BindingFlags DefaultLookup = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

        /// <summary>
        /// Gets the "distance" of this type from a particular base type as a number of levels.
        /// </summary>
        /// <remarks>
        /// <para>If the specified type is directly this type or this type inherits from it,
        /// then the resulting distance is 0.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static int DistanceFromBase([NotNull] this Type type, [NotNull] Type baseType)
        {
            // Both arguments are validated before any reflection work, so a null fails here with
            // the parameter name rather than deeper inside a lookup.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseType, nameof(baseType));

            #region Auto-generated code placeholder - DistanceFromBase().

            return default(int);
            #endregion
        }

        //---------------------------------------------------------------------------------------
        // Event methods.

        /// <summary>
        /// Fires event of a specified name on a specified object using <see cref="DefaultLookup"/> binding flags and
        /// specified arguments.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static void FireEvent([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj, [NotNull] EventArgs eventArgs)
        {
            // The target object is not checked, because it may be null when the event is static.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));


            #region Auto-generated code placeholder - FireEvent().

            #endregion
        }

        /// <summary>
        /// Fires event of a specified name on a specified object using specified binding flags and
        /// specified arguments.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static void FireEvent([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj, [NotNull] EventArgs eventArgs,
            BindingFlags bindingFlags)
        {
            // The target object may be null for a static event. The binding flags decide whether
            // an instance or static event is matched.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));


            #region Auto-generated code placeholder - FireEvent().

            #endregion
        }

        //---------------------------------------------------------------------------------------

        /// <summary>
        /// Gets <see cref="MemberInfo"/> objects for all properties and fields that are considered value data store
        /// of this type.
        /// </summary>
        [NotNull]
        public static MemberInfo[] GetDataMembers([NotNull] this Type type)
        {
            // The result is promised to be non-null. Callers can rely on an array, possibly empty,
            // rather than null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<MemberInfo[]>();


            #region Auto-generated code placeholder - GetDataMembers().

            return default(MemberInfo[]);
            #endregion
        }

        /// <summary>
        /// Searches type for value data store public and non-public properties and fields,
        /// using the specified binding flags.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static MemberInfo[] GetDataMembers([NotNull] this Type type, BindingFlags bindingAttr)
        {
            // Unlike the overload without flags, this result is annotated as possibly null.
            // Callers must check it.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));

            #region Auto-generated code placeholder - GetDataMembers().

            return default(MemberInfo[]);
            #endregion
        }

        /// <summary>
        /// Gets equality operator for this type according to the CLI specification.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static MethodInfo GetEqualityOperator([NotNull] this Type type)
        {
            // Only the type is required. A type without an equality operator yields null rather
            // than an exception.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));


            #region Auto-generated code placeholder - GetEqualityOperator().

            return default(MethodInfo);
            #endregion
        }

        /// <summary>
        /// Creates delegate object corresponding to invocation list of a particular event represented by the specified object.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Name of the event.</param>
        /// <param name="obj">Object representing the type. Can be null if the event is static.</param>
        /// <returns>Delegate object. Can be null when nothing has subscribed to the event.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static Delegate GetEventDelegate([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj)
        {
            // The object is not validated, since a static event needs no instance.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetEventDelegate().

            return default(Delegate);
            #endregion
        }

        /// <summary>
        /// Creates delegate object corresponding to invocation list of a particular event represented by the specified object,
        /// using binding flags.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Name of the event.</param>
        /// <param name="obj">Object representing the type. Can be null if the event is static.</param>
        /// <param name="bindingFlags"><see cref="BindingFlags"/> enumeration value.</param>
        /// <returns>Delegate object. Can be null when nothing has subscribed to the event.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static Delegate GetEventDelegate([NotNull] this Type type, [NotNull] string name, [CanBeNull] object obj, BindingFlags bindingFlags)
        {
            // The object may be null for a static event. The binding flags must include Static or
            // Instance to match the event's kind.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetEventDelegate().

            return default(Delegate);
            #endregion
        }

        /// <summary>
        /// Gets value of a field, given its name.
        /// </summary>
        /// <param name="obj">Any object the field belongs to.</param>
        /// <param name="name">Case-sensitive field name.</param>
        /// <returns>Field value, if successful; otherwise, an exception is thrown.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static object GetFieldValue([NotNull] this object obj, [NotNull] string name)
        {
            // Here the receiver is the instance itself, not a Type, so the field is looked up on
            // the object's runtime type.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, nameof(obj));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetFieldValue().

            return default(object);
            #endregion
        }

        /// <summary>
        /// Gets inequality operator for this type according to the CLI specification.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static MethodInfo GetInequalityOperator([NotNull] this Type type)
        {
            // Mirrors the equality lookup. A missing operator yields null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));


            #region Auto-generated code placeholder - GetInequalityOperator().

            return default(MethodInfo);
            #endregion
        }

        /// <summary>
        /// Gets all types this type is inherited of directly or indirectly.
        /// </summary>
        /// <remarks>
        /// <para>The returned sequence is ordered; it starts with this type, then continues with type it inherits
        /// directly, then possibly with a "grand base" class and so on until it ends with <see cref="Object"/> type.</para>
        /// </remarks>
        [NotNull]
        public static IEnumerable<Type> GetInheritanceChain([NotNull] this Type type)
        {
            // This method is an iterator, so these checks run only when enumeration starts, not
            // when the method is called. A null type is reported on the first MoveNext.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            // The sequence itself is never null. The do-while below also guarantees it holds at
            // least the starting type.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();

            // A do-while is used so the starting type is always yielded first, even when it has no
            // base type.
            do
            {
                // For example, string yields string and then object, because the walk stops when
                // the base lookup returns null.
                yield return type;
                // The parameter is reused as the cursor. The loop ends once there is no further
                // base, which for an interface or object is right after the first item.
                type = TypeUtilities.GetBaseType(type);
            }
            while (type != null);
        }

        /// <summary>
        /// Searches the specified type for the flattened lowest implementation of the member with the specified name,
        /// using the specified <see cref="MemberTypes"/>, binding flags, and case-sensitive search. 
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Name of the member. This string must contain the case-sensitive name of the member to get. For constructors,
        /// either the name specified by <see cref="ConstructorInfo.ConstructorName"/> or <see cref="ConstructorInfo.TypeConstructorName"/> can be used. 
        /// If the empty string ("") is specified, all members of the specified <paramref name="memberTypes"/> are returned in the
        /// <see cref="MemberInfo"/> array; this is a convenient way to discover all the members of a type.
        /// </param>
        /// <param name="memberTypes">Combination of the <see cref="MemberTypes"/> values to reduce the search:
        /// use <see cref="BaseLib.MemberTypes.All"/> to search all member types, or specify one or more of the others for better performance.
        /// </param>
        /// <param name="bindingFlags">Combination of one or more <see cref="BindingFlags"/> that specify how the search is conducted.</param>
        /// <returns>
        /// If successful, <see cref="MemberInfo"/> object representing the member with the specified name; otherwise, null.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static MemberInfo GetLowestSingleMember([NotNull] this Type type, [NotNull] string name,
            System.Reflection.MemberTypes memberTypes, BindingFlags bindingFlags)
        {
            // The name must not be null. An empty name is allowed and has its own meaning, as
            // described above.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetLowestSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Searches the specified type for the flattened lowest implementation of the member with the specified name,
        /// using the specified <see cref="MemberTypes"/>, binding flags, and case-sensitive search that satisfies the specified predicate. 
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Case-sensitive name of the member. This string must contain the case-sensitive name of the member to get. For constructors,
        /// either the name specified by <see cref="ConstructorInfo.ConstructorName"/> or <see cref="ConstructorInfo.TypeConstructorName"/> can be used. 
        /// If the empty string ("") is specified, all members of the specified <paramref name="memberTypes"/> are returned in the
        /// <see cref="MemberInfo"/> array; this is a convenient way to discover all the members of a type.
        /// </param>
        /// <param name="memberTypes">Combination of the <see cref="MemberTypes"/> values to reduce the search:
        /// use <see cref="BaseLib.MemberTypes.All"/> to search all member types, and then use the <paramref name="predicate"/> to filter
        /// the results; or specify one or more of the others for better performance.
        /// </param>
        /// <param name="bindingFlags">Combination of one or more <see cref="BindingFlags"/> that specify how the search is conducted.</param>
        /// <param name="predicate">Predicate that filters found members.</param>
        /// <returns>
        /// If successful, <see cref="MemberInfo"/> object representing the member with the specified name; otherwise, null.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static MemberInfo GetLowestSingleMember([NotNull] this Type type, [NotNull] string name,
            System.Reflection.MemberTypes memberTypes, BindingFlags bindingFlags,
            [NotNull] Func<MemberInfo, bool> predicate)
        {
            // The predicate is checked as well as the type and name, because it is applied to
            // every candidate member.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));

            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(predicate, nameof(predicate));


            #region Auto-generated code placeholder - GetLowestSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Gets the single completely default member of this type as determined by the <see cref="DefaultMemberAttribute"/>.
        /// </summary>
        /// <returns>
        /// <see cref="MemberInfo"/> object at success, or <c>null</c> at failure.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static MemberInfo GetSingleDefaultMember([NotNull] this Type type)
        {
            // Only the type is required. A type without a usable default member yields null rather
            // than throwing.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));

            #region Auto-generated code placeholder - GetSingleDefaultMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Gets the single completely default member of this type as determined by the <see cref="DefaultMemberAttribute"/>,
        /// restricted to the specified member types.
        /// </summary>
        /// <returns>
        /// <see cref="MemberInfo"/> object at success, or <c>null</c> at failure.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static MemberInfo GetSingleDefaultMember([NotNull] this Type type,
            System.Reflection.MemberTypes memberTypes)
        {
            // The member type filter is not validated. It narrows which default members qualify.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));


            #region Auto-generated code placeholder - GetSingleDefaultMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Searches the specified type for a public member with the specified case-sensitive name
        /// (except for constructors, whose name needs not be case-sensitive).
        /// <br/>If exactly one member with the specified name is found, the method returns the corresponding
        /// <see cref="MemberInfo"/> object.
        /// <br/>If more members are found with the same name or if no member is found with the specified name,
        /// the method throws an exception.
        /// <br/>If member is not found, the method throws exception as well.
        ///
        /// <para>To avoid the exceptions and receive <c>null</c> instead, use <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags)"/>,
        /// <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags,Func{MemberInfo,bool})"/>,
        /// <see cref="GetSingleDefaultMember(Type)"/> or
        /// <see cref="GetSingleDefaultMember(Type,System.Reflection.MemberTypes)"/>.</para>
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Case-sensitive name of the member to search for.</param>
        /// <returns>
        /// <see cref="MemberInfo"/> object at success, or <c>null</c> at failure.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
        public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name)
        {
            // These checks throw ArgumentNullException, as declared in the Throws attributes.
            // Lookup failures are a separate InvalidOperationException case.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Searches the specified type for a member with the specified case-sensitive name, using either the specified binding flags,
        /// or the <see cref="BindingFlags.Public"/>, <see cref="BindingFlags.Instance"/>
        /// and <see cref="BindingFlags.Static"/> when no explicit binding flags are given. 
        /// <br/>If exactly one member with the specified name is found, the method returns the corresponding
        /// <see cref="MemberInfo"/> object.
        /// <br/>If more members are found with the same name or if no member is found with the specified name,
        /// the method throws an exception.
        ///
        /// <para>To avoid the exceptions and receive <c>null</c> instead, use <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags)"/>,
        /// <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags,Func{MemberInfo,bool})"/>,
        /// <see cref="GetSingleDefaultMember(Type)"/> or
        /// <see cref="GetSingleDefaultMember(Type,System.Reflection.MemberTypes)"/>.</para>
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Case-sensitive name of the member to search for.</param>
        /// <param name="bindingFlags"><see cref="BindingFlags"/> enumeration value.</param>
        /// <returns>
        /// If successful, <see cref="MemberInfo"/> object representing the member with the specified name; otherwise, an exception.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
        public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name, BindingFlags bindingFlags)
        {
            // With explicit flags, non-public or instance-only lookups become possible. Null
            // arguments still fail before the search.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Searches the specified type for a member with the specified case-sensitive name of the given <see cref="MemberTypes"/>,
        /// using the specified binding flags, and case-sensitive search.
        /// <br/>If exactly one member with the specified name is found, the method returns the corresponding
        /// <see cref="MemberInfo"/> object.
        /// <br/>If more members are found with the same name or if no member is found with the specified name,
        /// the method throws an exception.
        ///
        /// <para>To avoid the exceptions and receive <c>null</c> instead, use <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags)"/>,
        /// <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags,Func{MemberInfo,bool})"/>,
        /// <see cref="GetSingleDefaultMember(Type)"/> or
        /// <see cref="GetSingleDefaultMember(Type,System.Reflection.MemberTypes)"/>.</para>
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Case-sensitive name of the member to search for.</param>
        /// <param name="memberTypes"><see cref="MemberTypes"/> enumeration value.</param>
        /// <param name="bindingFlags"><see cref="BindingFlags"/> enumeration value.</param>
        /// <returns>
        /// If successful, <see cref="MemberInfo"/> object representing the member with the specified name and <see cref="MemberTypes"/>; otherwise, an exception.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name,
            System.Reflection.MemberTypes memberTypes, BindingFlags bindingFlags)
        {
            // Both the member type and the binding flags narrow the search. Only type and name are
            // required to be non-null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Searches the specified type for a member with the specified case-sensitive name of the given <see cref="MemberTypes"/>,
        /// using the specified binding flags, and case-sensitive search that satisfies the specified predicate.
        /// <br/>If exactly one member with the specified name is found, the method returns the corresponding
        /// <see cref="MemberInfo"/> object.
        /// <br/>If more members are found with the same name or if no member is found with the specified name,
        /// the method throws an exception.
        ///
        /// <para>To avoid the exceptions and receive <c>null</c> instead, use <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags)"/>,
        /// <see cref="GetLowestSingleMember(Type,string,System.Reflection.MemberTypes,BindingFlags,Func{MemberInfo,bool})"/>,
        /// <see cref="GetSingleDefaultMember(Type)"/> or
        /// <see cref="GetSingleDefaultMember(Type,System.Reflection.MemberTypes)"/>.</para>
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="name">Case-sensitive name of the member to search for.</param>
        /// <param name="memberTypes"><see cref="MemberTypes"/> enumeration value.</param>
        /// <param name="bindingFlags"><see cref="BindingFlags"/> enumeration value.</param>
        /// <param name="predicate">Predicate that filters found members.</param>
        /// <returns>
        /// <see cref="MemberInfo"/> object at success, or <c>null</c> at failure.
        /// </returns>
        /// <exception cref="InvalidOperationException">No member with the specified name and (optionally) member types has been found.</exception>
        /// <exception cref="InvalidOperationException">More that one member with the specified name and (optionally) member types has been found.</exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public static MemberInfo GetSingleMember([NotNull] this Type type, [NotNull] string name,
            System.Reflection.MemberTypes memberTypes, BindingFlags bindingFlags,
            [NotNull] Func<MemberInfo, bool> predicate)
        {
            // The predicate is required here because it filters the candidates before the
            // single-match rule is applied.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(predicate, nameof(predicate));


            #region Auto-generated code placeholder - GetSingleMember().

            return default(MemberInfo);
            #endregion
        }

        /// <summary>
        /// Gets value of the static field represented by this type, given its name.
        /// </summary>
        /// <param name="type">Type representing the type in question.</param>
        /// <param name="name">Case-sensitive field name.</param>
        /// <returns>Field value, if successful; otherwise, an exception is thrown.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetStaticFieldValue([NotNull] this Type type, [NotNull] string name)
        {
            // The type stands in for the instance, so no object is needed for a static field.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetStaticFieldValue().

            return default(object);
            #endregion
        }

        /// <summary>
        /// Gets value of the static property or a field, that is represented by this type, given its name.
        /// </summary>
        /// <param name="type">Type representing the type in question.</param>
        /// <param name="name">Case-sensitive property or field name.</param>
        /// <returns>Property or field value, if successful; otherwise, an exception is thrown.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetStaticPropertyOrFieldValue([NotNull] this Type type, [NotNull] string name)
        {
            // This covers both a property and a field of the given name. The name is
            // case-sensitive.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetStaticPropertyOrFieldValue().

            return default(object);
            #endregion
        }

        /// <summary>
        /// Gets a value that indicates whether this class contains a default constructor, using the
        /// <see cref="BindingFlags"/> flags <see cref="BindingFlags.Public"/>,
        /// <see cref="BindingFlags.Instance"/> and <see cref="BindingFlags.NonPublic"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool HasDefaultConstructor([NotNull] this Type type)
        {
            // Only the type is needed. The lookup described above includes non-public
            // constructors.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));


            #region Auto-generated code placeholder - HasDefaultConstructor().

            return default(bool);
            #endregion
        }

        /// <summary>
        /// Gets value of the static property of a particular name using default lookup flags.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static object GetStaticPropertyValue([NotNull] this Type type, [NotNull] string name)
        {
            // Uses the default lookup flags, so a non-public static property is outside this
            // lookup.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - GetStaticPropertyValue().

            return default(object);
            #endregion
        }

        /// <summary>
        /// Determines whether this type represents a class that implements (or inherits) a particular interface type.
        /// </summary>
        /// <param name="type">Type object being tested.</param>
        /// <param name="interfaceType">Type object of the interface being tested for.</param>
        /// <returns><c>true</c> if the interface is implemented (or inherited) by this type; <c>false</c> if it is not.</returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool ImplementsOrInherits([NotNull] this Type type, [NotNull] System.Type interfaceType)
        {
            // Both types are required. The second is expected to be an interface type.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(interfaceType, nameof(interfaceType));


            #region Auto-generated code placeholder - ImplementsOrInherits().

            return default(bool);
            #endregion
        }

        /// <summary>
        /// Determines whether this type and the specified type have an inheritance relationship,
        /// meaning that they are the same class or one is a subclass of the other.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="c">Type to compare with the current type.</param>
        /// <returns><c>true</c> if the types have an inheritance relationship; <c>false</c> if not.</returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public static bool IsSameOrSubclassOf([NotNull] this Type type, [NotNull] Type c)
        {
            // Equality counts as a relationship, so passing the same type twice is expected to be
            // true.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(c, nameof(c));


            #region Auto-generated code placeholder - IsSameOrSubclassOf().

            return default(bool);
            #endregion
        }

        /// <summary>
        /// Sets value of the static property of a particular name using default lookup flags.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void SetStaticPropertyValue([NotNull] this Type type, [NotNull] string name, [CanBeNull] object value)
        {
            // The value itself may be null, for example to clear a reference-typed static
            // property.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - SetStaticPropertyValue().

            #endregion
        }

        /// <summary>
        /// Gets value of a field, given its name.
        /// </summary>
        /// <param name="obj">Any object the field belongs to.</param>
        /// <param name="name">Case-sensitive field name.</param>
        /// <param name="value">If successful, contains field value; <c>null</c> if failed.</param>
        /// <returns><c>true</c> If the field was found; <c>false</c> if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static bool TryGetFieldValue([NotNull] this object obj, [NotNull] string name,
            [CanBeNull] out object value)
        {
            // The out value is reset to null on the failure path, so callers can read it after a
            // false return.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, nameof(obj));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - TryGetFieldValue().

            value = null;
            return default(bool);
            #endregion
        }

        /// <summary>
        /// Gets value of a property (or a field), given its name.
        /// </summary>
        /// <param name="obj">Any object the property belongs to.</param>
        /// <param name="name">Case-sensitive property (or field) name.</param>
        /// <param name="value">If successful, contains property value; <c>null</c> if failed.</param>
        /// <returns><c>true</c> If the property was found; <c>false</c> if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static bool TryGetPropertyValue([NotNull] this object obj, [NotNull] string name,
            [CanBeNull] out object value)
        {
            // As with the field variant, the out value is null whenever the method returns false.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, nameof(obj));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - TryGetPropertyValue().

            value = null;
            return default(bool);
            #endregion
        }

        /// <summary>
        /// Gets a value of a target of implicit conversion from the specified <paramref name="fromType"/>
        /// to this type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool TryImplicitConversion([NotNull] this Type toType, [NotNull] Type fromType, [CanBeNull] object value, [CanBeNull] out object result)
        {
            // The value may be null, so the source type is passed separately rather than taken
            // from the value.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(toType, nameof(toType));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(fromType, nameof(fromType));

            #region Auto-generated code placeholder - TryImplicitConversion().

            // The result is null whenever no conversion is reported.
            result = null;
            return default(bool);
            #endregion
        }

        /// <summary>
        /// Sets value of a property (or a field), given its name.
        /// </summary>
        /// <param name="obj">Any object the property belongs to.</param>
        /// <param name="name">Case-sensitive property (or field) name.</param>
        /// <param name="value">New value to set.</param>
        /// <returns><c>true</c> If the property was found; <c>false</c> if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public static bool TrySetPropertyValue([NotNull] this object obj, [NotNull] string name,
            [CanBeNull] object value)
        {
            // The value may be null. Only the receiver and the name are required.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(obj, nameof(obj));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - TrySetPropertyValue().

            return default(bool);
            #endregion
        }

        /// <summary>
        /// Sets value of the static property of a particular name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool TrySetStaticPropertyValue([NotNull] this Type type, [NotNull] string name, [CanBeNull] object value)
        {
            // This is the non-throwing counterpart of SetStaticPropertyValue. It reports success
            // through the return value.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, nameof(name));


            #region Auto-generated code placeholder - TrySetStaticPropertyValue().

            return default(bool);
            #endregion
        }
    }
}
