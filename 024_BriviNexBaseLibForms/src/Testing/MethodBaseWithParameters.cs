using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Testing
{
    #region Class MethodBaseWithParameters

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class MethodBaseWithParameters
    {
        /// <summary>
        /// Asserts the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            Contract.Invariant(_methodBase != null);
            Contract.Invariant(_methodParameters != null);
        }

        [NotNull]
        private MethodBase _methodBase;
        /// <summary>
        /// Determines the MethodBase object.
        /// </summary>
        [NotNull]
        public MethodBase MethodBase
        {
            get
            {
                Contract.Ensures(_methodBase != null);
                return _methodBase;
            }
            private set
            {
                Contract.Requires(value != null);
                _methodBase = value;
            }
        }


        [NotNull]
        private MethodParameter[] _methodParameters;
        /// <summary>
        /// An array of MethodParameter objects, each representing a method parameter.
        /// </summary>
        [NotNull]
        public MethodParameter[] Parameters
        {
            get
            {
                Contract.Ensures(_methodParameters != null);
                return _methodParameters;
            }
            private set
            {
                Contract.Requires(value != null);
                _methodParameters = value;
            }
        }


        [CanBeNull]
        private DynamicPropertyDescriptor _returnedValue;
        /// <summary>
        /// PropertyDescriptor object that represents the method's returned value (if the method returns a value).
        /// </summary>
        [CanBeNull]
        public DynamicPropertyDescriptor ReturnedValue
        {
            get
            {
                return _returnedValue;
            }
            private set
            {
                _returnedValue = value;
            }
        }


        private bool _isExtension;
        /// <summary>
        /// Gets a value indicating whether this member is an extension member.
        /// </summary>
        /// <value><c>true</c> if this member is an extension member; otherwise, <c>false</c>.</value>
        public bool IsExtension
        {
            get { return _isExtension; }
            private set { _isExtension = value; }
        }

        /// <summary>
        /// Gets a value indicating whether invocation of the underlying method/constructor is supported (it can be executed).
        /// </summary>
        /// <value>
        /// <c>true</c> if invocation is supported; otherwise, <c>false</c>.
        /// </value>
        public bool InvokeIsSupported
        {
            get
            {
                // Reflection cannot invoke a method or constructor that still has open generic
                // parameters, so such members are reported as not invocable.
                return !MethodBase.ContainsGenericParameters;
            }
        }

        /// <summary>
        /// Invokes the underlying method/constructor, using the properties in the PropertyGrid to supply parameters.
        /// Also assigns back the values received in out parameters, and saves the returned value in
        /// ReturnedValue.
        /// </summary>
        /// <param name="instance">
        /// Instance on which the member will be invoked. For extension method, this corresponds
        /// to the extended object, i.e. the first parameter.
        /// </param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void Invoke([CanBeNull] object instance)
        {
            Save(Invoke1(instance));
        }

        /// <summary>
        /// Invokes the underlying method/constructor, using the properties in the PropertyGrid to supply parameters.
        /// Returns those values.
        /// </summary>
        /// <param name="instance">
        /// Instance on which the member will be invoked. For extension method, this corresponds
        /// to the extended object, i.e. the first parameter.
        /// </param>
        [NotNull]
        public MethodParametersAndReturnedValue Invoke1([CanBeNull] object instance)
        {
            Contract.Ensures(Contract.Result<MethodParametersAndReturnedValue>() != null);

            // For an extension method the extended object is the first real argument, but
            // Parameters omits it. Every grid value therefore shifts by one. Example: an extension
            // with 3 declared parameters has Parameters.Length 2 and an argument array of 3, with
            // the instance at 0 and the grid values at 1 and 2.
            int instanceIncrement = IsExtension ? 1 : 0;
            var methodParametersAndReturnedValue = new MethodParametersAndReturnedValue(Parameters.Length + instanceIncrement);
            if (instanceIncrement == 1)
                methodParametersAndReturnedValue.Parameters[0] = instance;

            for (int index = 0; index < Parameters.Length; index++)
            {
                Contract.Assert(Parameters[index] != null);
                methodParametersAndReturnedValue.Parameters[index + instanceIncrement] = Parameters[index].AsPropertyDescriptor.Value;
            }

            // A constructor is invoked without a target. An extension method is static and gets
            // null as target, because its instance is already inside the argument array.
            var constructorInfo = MethodBase as ConstructorInfo;
            // Reflection writes ref and out results back into this same argument array, which Save
            // later reads.
            methodParametersAndReturnedValue.ReturnedValue =
                constructorInfo != null
                    ? constructorInfo.Invoke(methodParametersAndReturnedValue.Parameters)
                    : MethodBase.Invoke(IsExtension ? null : instance, methodParametersAndReturnedValue.Parameters);

            return methodParametersAndReturnedValue;
        }

        /// <summary>
        /// Saves the values in the <see cref="MethodParametersAndReturnedValue"/> object received
        /// into the out parameters of this method, and into ReturnedValue.
        /// </summary>
        /// <param name="methodParametersAndReturnedValue"><see cref="MethodParametersAndReturnedValue"/> object to save.</param>
        public void Save([NotNull] MethodParametersAndReturnedValue methodParametersAndReturnedValue)
        {
            Contract.Requires<ArgumentNullException>(methodParametersAndReturnedValue != null, "methodParametersAndReturnedValue");

            // Save must use the same offset as Invoke1, or out values would be taken from the
            // wrong slots.
            int instanceIncrement = IsExtension ? 1 : 0;
            for (int index = 0; index < Parameters.Length; index++)
            {
                Contract.Assert(Parameters[index] != null);
                // Only out parameters are overwritten, so values the user typed for pure input
                // parameters stay as entered.
                if (Parameters[index].IsOut)
                    Parameters[index].AsPropertyDescriptor.Value = methodParametersAndReturnedValue.Parameters[index + instanceIncrement];
            }
            // ReturnedValue is null for void members, and in that case the returned value is
            // dropped.
            if (ReturnedValue != null)
                ReturnedValue.Value = methodParametersAndReturnedValue.ReturnedValue;
        }

        [NotNull]
        private MethodParameter[] MakeParameters(bool setParametersToDefaultValues, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            Contract.Ensures(Contract.Result<MethodParameter[]>() != null);

            var returnValue = new ArrayList();
            int index = 0;
            // The first ParameterInfo of an extension method is the extended object, so it is
            // skipped and does not appear in the grid.
            bool skipObjectParameter = IsExtension; // extended object (first parameter) will not be listed as a parameter.
            foreach (ParameterInfo parameterInfo in MethodBase.GetParameters())
            {
                Contract.Assume(parameterInfo != null);
                if (skipObjectParameter)
                {
                    skipObjectParameter = false;
                    continue;
                }
                // The index counts only listed parameters, so it still starts at 0 after the
                // skipped extended object.
                returnValue.Add(new MethodParameter(parameterInfo, setParametersToDefaultValues, index++, typeNameFormatInfo));
            }
            var actualMethodParameters = returnValue.ToArray();
            // The ArrayList holds only MethodParameter items, so the cast cannot fail.
            return actualMethodParameters.Cast<MethodParameter>().ToArray();
        }

        private void MakeReturnedValue([CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            // Parameters must be built before this runs, because Parameters.Length below sets the
            // position of the returned-value entry after the parameter entries.
            Type returnedType = MethodBase.GetReturnedType();
            // A constructor has no return type, so the created object's declaring type is shown
            // instead.
            if (returnedType == null && MethodBase.MemberType == MemberTypes.Constructor)
                returnedType = MethodBase.DeclaringType; // Constructor "return" value in another way.
            // Void members get no returned-value entry, which leaves ReturnedValue null.
            if (returnedType != null && returnedType != typeof(void))
            {
                // The same initial value is used as both the current value and the default, so a
                // fresh entry shows as unchanged.
                object initialValue = returnedType.GetDefault(false);
                ReturnedValue = new DynamicPropertyDescriptor(
                    new MethodReturnedValueDisplayName(returnedType, typeNameFormatInfo),
                    returnedType,
                    true,
                    new Attribute[]
                    {
                        new PropertyKindAttribute(GridItemKind.MethodReturnedValue)
                    },
                    Parameters.Length
                    )
                {
                    Value = initialValue,
                    DefaultValue = initialValue,
                    TypeNameFormatInfo = typeNameFormatInfo,
                };
            }
        }
    }

    #endregion
}
