/*
 * Reports the public instance fields and the readable, non-indexed public instance properties of
 * any object, as parallel sequences of member names, data types or current values. All three
 * public methods start from GetMemberInfoList. It reflects over the object's runtime type once,
 * filters the members with ShouldShowMember and caches the result in a dictionary under a lock, so
 * later calls for the same type reuse the list. Because the names, types and values of a type all
 * come from that one cached list, they line up position by position. The private constructor
 * leaves Provider as the only instance, and it holds the cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.LinqPad
{
    internal class CustomMember
    {
        private CustomMember()
        {
        }

        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly CustomMember Provider = new CustomMember();

        [NotNull]
        public IEnumerable<string> GetNames([NotNull] object instance)
        {
            #region Contract
            ContractUtils.RequiresNotNull(instance, nameof(instance));
            ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();
            #endregion // Contract

            // Select is lazy, so each name is read while the caller enumerates the result, not
            // when GetNames returns.
            return GetMemberInfoList(instance).Select(GetMemberName);
        }

        [NotNull]
        public IEnumerable<Type> GetTypes([NotNull] object instance)
        {
            #region Contract
            ContractUtils.RequiresNotNull(instance, nameof(instance));
            ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
            #endregion // Contract

            return GetMemberInfoList(instance).Select(info => info.GetDataType());
        }

        [NotNull]
        public IEnumerable<object> GetValues([NotNull] object instance)
        {
            #region Contract
            ContractUtils.RequiresNotNull(instance, nameof(instance));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
            #endregion // Contract

            // Values are read only when the sequence is enumerated, so they show the instance's
            // state at that moment, not at the time of the call.
            return GetMemberInfoList(instance).Select(info => info.GetValue(instance, null));
        }

        [NotNull]
        private IList<MemberInfo> GetMemberInfoList([NotNull] object instance)
        {
            #region Contract
            ContractUtils.RequiresNotNull(instance, nameof(instance));
            ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();
            #endregion // Contract

            // The cache key is the runtime type, so an instance of a derived class gets its own
            // entry with its own members.
            var type = instance.GetType();
            // Dictionary is not safe for concurrent writes; the lock keeps the lookup and the add
            // together, so two threads cannot both add the same type, which would make Add throw.
            lock (_synchronize)
            {
                IList<MemberInfo> memberInfoList;
                if (!_memberInfoDictionary.TryGetValue(type, out memberInfoList))
                {
                    // ToList runs the reflection and filter once, so the cached entry is a fixed
                    // list and not a lazy query that would reflect again on every use.
                    memberInfoList = ObtainMemberInfos(type).ToList();
                    _memberInfoDictionary.Add(type, memberInfoList);
                }
                return memberInfoList;
            }
        }

        [NotNull]
        private string GetMemberName([NotNull] MemberInfo memberInfo)
        {
            #region Contract
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
            ContractUtils.EnsuresNotNullResult<string>();
            #endregion // Contract

            return memberInfo.Name;
        }

        [NotNull]
        private IEnumerable<MemberInfo> ObtainMemberInfos([NotNull] Type type)
        {
            #region Contract
            ContractUtils.RequiresNotNull(type, nameof(type));
            ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();
            #endregion // Contract

            return type.GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(ShouldShowMember);
        }

        private bool ShouldShowMember([NotNull] MemberInfo memberInfo)
        {
            #region Contract
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
            #endregion // Contract

            var propertyInfo = memberInfo as PropertyInfo;
            if (propertyInfo != null)
                return propertyInfo.CanRead && propertyInfo.GetIndexParameters().Length == 0;
            // Any member that is not a property is kept only if it is a field, so methods, events,
            // constructors and nested types are dropped.
            return memberInfo is FieldInfo;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_memberInfoDictionary != null);
            Contract.Invariant(_synchronize != null);
        }

        [NotNull]
        private readonly Dictionary<Type, IList<MemberInfo>> _memberInfoDictionary = new Dictionary<Type, IList<MemberInfo>>();

        [NotNull]
        private readonly object _synchronize = new object();
    }
}
