/*
 * Wraps a reflected method or constructor so that its arguments and result can be edited as
 * property descriptors and then invoked. The constructor builds one MethodParameter per parameter,
 * dropping the first one for extension methods. Unless the result type is void, it also builds a
 * descriptor for the returned value. Invoke1 packs the current parameter values into an argument
 * array and calls the member. Save copies out-parameter results and the returned value back into
 * the descriptors, and Invoke chains the two.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

using TypeExtensionR = BriviNex.BaseLib.Extensions.Internal.TypeExtensionR;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class MethodBaseWithParameters
    {
        internal MethodBaseWithParameters(
            [NotNull] MethodBase methodBase,
            bool setParametersToDefaultValues,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo,
            bool isExtension
        )
        {
            this.IsExtension = isExtension;
            this.MethodBase = methodBase;
            // Parameters must exist before MakeReturnedValue runs, because that method reads
            // Parameters.Length.
            this.Parameters = this.MakeParameters(setParametersToDefaultValues, typeNameFormatInfo);
            this.MakeReturnedValue(typeNameFormatInfo);
        }

        #region Private methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Public properties

        [NotNull]
        public MethodBase MethodBase { get; }

        [NotNull, ItemNotNull]
        public MethodParameter[] Parameters { get; }

        [CanBeNull]
        public DynamicPropertyDescriptor ReturnedValue { get; private set; }

        public bool IsExtension { get; private set; }

        public bool InvokeIsSupported
        {
            // Reflection cannot call a member that still has unbound generic parameters, so
            // invocation is offered only when none remain.
            get { return !this.MethodBase.ContainsGenericParameters; }
        }

        #endregion

        #region Public methods

        public void Invoke([CanBeNull] object instance)
        {
            this.Save(this.Invoke1(instance));
        }

        [NotNull]
        public MethodParametersAndReturnedValue Invoke1([CanBeNull] object instance)
        {
            // For an extension method with two visible parameters, the array has length 3 and the
            // instance sits at index 0, ahead of the two edited values.
            var extensionParameterCount = this.IsExtension ? 1 : 0;
            var methodParametersAndReturnedValue = new MethodParametersAndReturnedValue(this.Parameters.Length + extensionParameterCount);

            if (extensionParameterCount == 1)
                methodParametersAndReturnedValue.Parameters[0] = instance;
            for (var index = 0; index < this.Parameters.Length; index++)
                methodParametersAndReturnedValue.Parameters[index + extensionParameterCount] = this.Parameters[index].AsPropertyDescriptor.Value;

            // A constructor is called without a target, and the new object becomes the returned
            // value. An extension method is static, so its target is null and the instance travels
            // as the first argument instead.
            methodParametersAndReturnedValue.ReturnedValue = this.MethodBase is ConstructorInfo constructorInfo
                ? constructorInfo.Invoke(methodParametersAndReturnedValue.Parameters)
                : this.MethodBase.Invoke(!this.IsExtension ? instance : null, methodParametersAndReturnedValue.Parameters);
            return methodParametersAndReturnedValue;
        }

        public void Save([NotNull] MethodParametersAndReturnedValue methodParametersAndReturnedValue)
        {
            // This uses the same offset as Invoke1, so for an extension method Parameters[i] reads
            // argument i + 1.
            var extensionParameterCount = this.IsExtension ? 1 : 0;
            for (var index = 0; index < this.Parameters.Length; index++)
            {
                // Reflection writes by-reference results back into the argument array; only
                // parameters flagged IsOut copy them into their descriptors.
                if (this.Parameters[index].IsOut)
                    this.Parameters[index].AsPropertyDescriptor.Value =
                        methodParametersAndReturnedValue.Parameters[index + extensionParameterCount];
            }

            if (this.ReturnedValue != null)
                this.ReturnedValue.Value = methodParametersAndReturnedValue.ReturnedValue;
        }

        #endregion

        #region Private methods

        [NotNull, ItemNotNull]
        private MethodParameter[] MakeParameters(bool setParametersToDefaultValues,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            var result = new List<MethodParameter>();
            // The index counts only visible parameters, so for an extension method the method's
            // second parameter gets index 0.
            var index = 0;
            // If an extension method, we need to skip the first parameter
            var skipParameter = this.IsExtension;
            foreach (var parameterInfo in this.MethodBase.GetParameters())
            {
                if (skipParameter)
                {
                    skipParameter = false;
                    continue;
                }

                result.Add(new MethodParameter(parameterInfo, setParametersToDefaultValues, index++, typeNameFormatInfo));
            }

            return result.ToArray();
        }

        private void MakeReturnedValue([CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            var valueType = this.MethodBase.GetReturnedType();
            if (valueType == null)
            {
                // When no returned type is found and the member is a constructor, the declaring
                // type is used, since invoking a constructor yields an instance of it.
                var constructorInfo = this.MethodBase as ConstructorInfo;
                if (constructorInfo != null)
                    valueType = this.MethodBase.DeclaringType;
            }
            // A void method gets no descriptor and ReturnedValue stays null, which Save checks
            // before writing.
            if ((valueType == null) || (valueType == typeof(void)))
                return;

            var defaultValue = TypeExtensionR.GetDefault(valueType, false);
            // The descriptor receives Parameters.Length as its last argument, one past the highest
            // parameter index.
            this.ReturnedValue = new DynamicPropertyDescriptor(
                new MethodReturnedValueDisplayName(valueType, typeNameFormatInfo),
                valueType,
                true,
                new Attribute[]
                    {
                        new PropertyKindAttribute(GridItemKind.MethodReturnedValue),
                    },
                this.Parameters.Length)
            {
                // Value and DefaultValue both start at the type's default value until Save stores
                // a real result.
                Value = defaultValue,
                DefaultValue = defaultValue,
                TypeNameFormatInfo = typeNameFormatInfo,
            };

        }

        #endregion
    }
}
