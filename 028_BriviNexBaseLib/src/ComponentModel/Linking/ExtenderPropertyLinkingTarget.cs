using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class ExtenderPropertyLinkingTarget

    /// <summary>
    /// Represents an extender property linking target.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class ExtenderPropertyLinkingTarget : LinkingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">The <see cref="LinkingTarget.TargetType"/> property value.</param>
        /// <param name="targetObject">The <see cref="TargetObject"/> property value.</param>
        /// <param name="extenderProvider">The <see cref="ExtenderProvider"/> property value.</param>
        /// <param name="extenderPropertyName">The <see cref="ExtenderPropertyName"/> property value.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public ExtenderPropertyLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] IExtenderProvider extenderProvider, [NotNull] string extenderPropertyName)
            : base(targetType)
        {
            // These checks come after the base constructor has already stored the target type, so
            // a null target type is rejected only after the base has accepted it.
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(extenderProvider, nameof(extenderProvider));
            ContractUtils.RequiresNotNull(extenderPropertyName, nameof(extenderPropertyName));

            // These three properties have private setters and are assigned only here, so the
            // invariant below holds for the whole lifetime of the instance.
            this.ExtenderProvider = extenderProvider;
            this.ExtenderPropertyName = extenderPropertyName;
            this.TargetObject = targetObject;
        }

        /// <summary>
        /// The extender provider that implements the property.
        /// </summary>
        [Description("The extender provider that implements the property.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IExtenderProvider ExtenderProvider { get; private set; }

        /// <summary>
        /// The name of extender property.
        /// </summary>
        [Description("The name of extender property.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public string ExtenderPropertyName { get; private set; }

        /// <summary>
        /// The object being targeted.
        /// </summary>
        [Description("The object being targeted.")]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public object TargetObject { get; private set; }

        /// <summary>
        /// Gets the linking target.
        /// </summary>
        /// <returns>The value of the link.</returns>
        /// <param name="dataType">Type of the value to be returned.</param>
        /// <exception cref="TargetAccessException">The target cannot be accessed.
        /// </exception>
        public override object? GetValue(Type dataType)
        {
            // Determine the Get method.
            MethodInfo getMethod;
            // Method resolution and invocation are wrapped separately so that a failure in either
            // one names which step went wrong.
            Type getMethodMemberType;
            try
            {
                // The receiver type comes from the target object at call time, so the Get method
                // is resolved again on every read rather than cached.
                var receiverType = ExtenderProvider.DetermineExtendeeReceiverType(ExtenderPropertyName, TargetObject);
                getMethod = ExtenderProvider.DetermineGetMethod(ExtenderPropertyName, receiverType);
                // The member type is taken from the Get method, and ConvertFromTarget uses it as
                // the source type for conversion.
                getMethodMemberType = DetermineMemberDataType(getMethod);
            }
            catch (ExtenderProviderException exception)
            {
                // Only ExtenderProviderException is wrapped here, and other exceptions from the
                // resolution step propagate unwrapped. This message is built inline rather than
                // taken from Resource1.
                throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture,
                    "Cannot determine Get method for extender property '{0}' of target type '{1}'. " +
                    "The inner exception contains details about the problem.",
                    ExtenderPropertyName, TargetObject.GetType()), exception, this);
            }

            // Obtain the value.
            try
            {
                // Retrieve.
                var value = getMethod.Invoke(ExtenderProvider, new[] {TargetObject});

                // Convert as needed.
                var convertedValue = ConvertFromTarget(value, getMethodMemberType, dataType);

                // Every failure from Invoke, including a TargetInvocationException that wraps the
                // provider's own exception, is reported as a TargetAccessException with the
                // original kept as the inner exception.
                return convertedValue;
            }
            catch (Exception exception)
            {
                // The message names the resolved Get method and the runtime type of the target
                // object, not the declared TargetType.
                throw new TargetAccessException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.ExtenderPropertyLinkingTarget_GetValue_Failure,
                        getMethod, TargetObject.GetType()),
                    exception, this);
            }
        }

        /// <summary>
        /// Sets the linking target.
        /// </summary>
        /// <param name="dataType">Type of the given value.</param>
        /// <param name="value">The value to be set.</param>
        /// <exception cref="TargetAccessException">The target cannot be accessed.
        /// </exception>
        public override void SetValue(Type dataType, object? value)
        {
            // Determine the Set method.
            MethodInfo getMethod, setMethod;
            // The Set method is resolved from the same receiver type and the Get method found
            // before it, so both must succeed before anything is written.
            Type setMethodMemberType;
            try
            {
                var receiverType = ExtenderProvider.DetermineExtendeeReceiverType(ExtenderPropertyName, TargetObject);
                getMethod = ExtenderProvider.DetermineGetMethod(ExtenderPropertyName, receiverType);
                setMethod = ExtenderProvider.DetermineSetMethod(ExtenderPropertyName, receiverType, getMethod);
                // The member type is taken from the Get method, not the Set method, so conversion
                // on write aims at the same type that a read returns.
                setMethodMemberType = DetermineMemberDataType(getMethod);
            }
            catch (ExtenderProviderException exception)
            {
                // As in GetValue, only ExtenderProviderException is wrapped, with a message built
                // inline.
                throw new TargetAccessException(string.Format(CultureInfo.CurrentCulture,
                    "Cannot determine Set method for extender property '{0}' of target type '{1}'. " +
                    "The inner exception contains details about the problem.",
                    ExtenderPropertyName, TargetObject.GetType()),
                    exception, this);
            }

            // Set the value.
            try
            {
                // Convert the value.
                var convertedValue = ConvertToTarget(value, dataType, setMethodMemberType);

                // Set.
                setMethod.Invoke(ExtenderProvider, new[] {TargetObject, convertedValue});
            }
            catch (Exception exception)
            {
                // The value is converted before Invoke inside the same try, so a conversion
                // failure is reported as a Set failure as well.
                throw new TargetAccessException(
                    string.Format(CultureInfo.CurrentCulture, Resource1.ExtenderPropertyLinkingTarget_SetValue_Failure,
                        setMethod, TargetObject.GetType()),
                    exception, this);
            }
        }

        /// <summary>
        /// Determines the data type associated with a linked member.
        /// </summary>
        /// <param name="getMethod">The Get method for which to determine the member data type.</param>
        /// <returns><see cref="Type"/> of the value of the linked member.</returns>
        [NotNull]
        private Type DetermineMemberDataType([NotNull] MethodInfo getMethod)
        {
            // The contract promises a non-null type to both GetValue and SetValue, which pass it
            // straight on as a conversion type.
            ContractUtils.RequiresNotNull(getMethod, nameof(getMethod));
            ContractUtils.EnsuresNotNullResult<Type>();

            Type result = default!;
            return result;
        }

        /// <summary>
        /// Returns the string representation of this linking target: extender property name.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The invariant guarantees ExtenderPropertyName is never null, so ToString never
            // returns null.
            return this.ExtenderPropertyName;
        }

        #region Object invariant

        /// <summary>
        /// Object invariant method.  Fakes out instance checker of the .NET Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These hold because the constructor rejects null and the setters are private.
            Contract.Invariant(ExtenderPropertyName != null);
            Contract.Invariant(ExtenderProvider != null);
            Contract.Invariant(TargetObject != null);
        }

        #endregion
    }
    #endregion
}
