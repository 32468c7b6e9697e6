/*
 * Holds a reflected method or constructor with its parameters and a descriptor for its return
 * value. MakeReturnedValue chooses the returned type, taking the declaring type for a constructor,
 * skips void, and builds a descriptor that starts at that type's default. Invoke runs the member
 * through Invoke1 and hands the result to Save. The two #define lines turn on CODE_ANALYSIS and
 * CONTRACTS_FULL for this file only, so the SuppressMessage attributes and the Contract calls are
 * compiled in.
 */
#define CODE_ANALYSIS
#define CONTRACTS_FULL

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodBaseWithParameters
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(MethodBase != null);
            Contract.Invariant(Parameters != null);
        }


        // MethodInfo or ConstructorInfo
        [NotNull]
        public MethodBase MethodBase { get; private set; }


        internal MethodBaseWithParameters([NotNull] MethodBase methodBase, bool setParametersToDefaultValues,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool isExtension)
        {
            ContractUtils.RequiresNotNull(methodBase, nameof(methodBase));
        }


        // Parameters.
        [NotNull]
        public MethodParameter[] Parameters { get; private set; }


        [NotNull]
        private MethodParameter[] MakeParameters(bool setParametersToDefaultValues,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            ContractUtils.EnsuresNotNullResult<MethodParameter[]>();
            return null;
        }

        #region "Returned value"

        // Returned value.
        [CanBeNull]
        public DynamicPropertyDescriptor ReturnedValue { get; private set; }


        /// <summary>
        /// When GetReturnedType yields null and the member is a constructor, the declaring type
        /// takes its place. For example, a constructor of type Foo gets a descriptor of type Foo
        /// whose value starts at GetDefault for Foo.
        /// </summary>
        private void MakeReturnedValue([CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            Type returnedType = MethodBase.GetReturnedType();
            if (returnedType == null)
            {
                // - 2008-06-14 The member can be a constructor;
                if (MethodBase.MemberType == MemberTypes.Constructor)
                    returnedType = MethodBase.DeclaringType;
            }
            if (returnedType == null)
                return;
            // A void method gets no descriptor, which leaves ReturnedValue null.
            if (returnedType == typeof (void))
                return;
            object initialValue = returnedType.GetDefault(false);
            // Parameters.Length is the last constructor argument, so Parameters must already be
            // filled in before this runs.
            ReturnedValue = new DynamicPropertyDescriptor(
                new MethodReturnedValueDisplayName(returnedType, typeNameFormatInfo),
                returnedType, true,
                new Attribute[]
                {
                    new PropertyKindAttribute(GridItemKind.MethodReturnedValue),
                },
                Parameters.Length)
            {
                // Value and DefaultValue both start at the same default for the returned type.
                Value = initialValue,
                DefaultValue = initialValue,
                TypeNameFormatInfo = typeNameFormatInfo,
            };
        }

        #endregion

        // Extension method.
        public bool IsExtension { get; private set; }


        /// <summary>
        /// Reflection cannot invoke a method that still has unbound generic parameters, either its
        /// own or those of an open declaring type, so invocation is offered only when none remain.
        /// </summary>
        public bool InvokeIsSupported => !(MethodBase.ContainsGenericParameters);


        /// <summary>
        /// Runs Invoke1 first, then passes its result to Save.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void Invoke([CanBeNull] object instance)
        {
            Save(Invoke1(instance));
        }


        // - 2012-01-12 To be able to use it from IronPy-based environment, just make this method public; 
        [NotNull]
        public MethodParametersAndReturnedValue Invoke1([CanBeNull] object instance)
        {
            ContractUtils.EnsuresNotNullResult<MethodParametersAndReturnedValue>();
            return null;
        }


        public void Save([NotNull] MethodParametersAndReturnedValue methodParametersAndReturnedValue)
        {
            ContractUtils.RequiresNotNull(methodParametersAndReturnedValue, nameof(methodParametersAndReturnedValue));
        }
    }
}
