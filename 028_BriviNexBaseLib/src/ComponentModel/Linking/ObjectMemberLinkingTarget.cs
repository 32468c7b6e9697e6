using System;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    /// <summary>
    /// Represents a target within an object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [CLSCompliant(true), System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed class ObjectMemberLinkingTarget : LinkingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">A type of the target object.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="memberInfo">The <see cref="MemberInfo"/> object specifying the member.</param>
        /// <exception cref="System.ArgumentNullException">The <seealso paramref="targetType" />,
        /// <paramref name="targetObject"/> or <paramref name="memberInfo"/> is <see langword="null" />.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public ObjectMemberLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo)
            : base(targetType)
        {
            // Each argument is checked in order, so when several are null the first null one is
            // the one reported.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetType, "targetType");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetObject, "targetObject");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberInfo, "memberInfo");
            TargetObject = targetObject;
            MemberInfo = memberInfo;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">A type of the target object.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="memberName">A name of a member in the target <paramref name="targetObject"/>.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="targetType"/>,
        /// <paramref name="targetObject"/> or <paramref name="memberName"/> is <see langword="null" />.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public ObjectMemberLinkingTarget([NotNull] Type targetType, [NotNull] object targetObject,
            [NotNull] string memberName)
            : base(targetType)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetType, "targetType");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(targetObject, "targetObject");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(memberName, "memberName");
            TargetObject = targetObject;
            MemberInfo = targetType.GetMember(memberName)[0];
        }

        /// <summary>
        /// The member being targeted.
        /// </summary>
        [NotNull]
        [Description("The member being targeted.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberInfo MemberInfo { get; private set; }

        /// <summary>
        /// The object being targeted.
        /// </summary>
        [NotNull]
        [Description("The object being targeted.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public object TargetObject { get; private set; }

        /// <summary>
        /// Gets a value using the value of the target.
        /// </summary>
        /// <param name="dataType">Type of data to return.</param>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public override object GetValue([NotNull] Type dataType)
        {
            // Determine the data type of the member
            Type sourceObjectType = DetermineMemberDataType(false);

            // The try covers only the read and the conversion, so a failure to work out the member
            // type escapes unwrapped.
            try
            {
                // Get the member value
                object value = MemberInfo.GetValue(TargetObject, null);

                // Convert the data, if needed
                return ConvertFromTarget(value, sourceObjectType, dataType);
            }
            catch (Exception exception)
            {
                // Any failure in reading or converting is rethrown as a TargetAccessException that
                // carries the member, the runtime type of the target object and this target, with
                // the first error kept as the inner exception.
                throw new TargetAccessException(
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.ObjectMemberLinkingTarget_GetValue_Failure,
                        MemberInfo, TargetObject.GetType()), exception,
                        this);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            // The text shows only the member name, with neither the target object nor its type, so
            // two targets on different objects print alike.
            return MemberInfo.Name;
        }

        /// <summary>
        /// Determines the data type of the member.
        /// </summary>
        /// <param name="input">If <see langword="true" />, the data type is determined for input;
        /// otherwise for output.</param>
        [NotNull]
        private Type DetermineMemberDataType(bool input)
        {
            // Callers may rely on a non-null result, which GetValue passes straight to the
            // conversion as the source type.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Type>();

            // The input flag does not enter into the result, so input and output both get the same
            // member data type.
            return MemberInfo.GetMemberDataType();
        }

        // Invariant Assertions ---------------------------------------------------------------------

        /// <summary>
        /// Object invariant assertions.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants require both properties to be non-null once construction is done.
            System.Diagnostics.Contracts.Contract.Invariant(MemberInfo != null);
            System.Diagnostics.Contracts.Contract.Invariant(TargetObject != null);
        }
    }
}
