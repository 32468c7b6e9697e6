/*
 * Holds one step of a resolved member path: the type the member was found on, the member's name
 * and its reflection data, plus optional extender providers. The constructor checks the three
 * required values, and the private setters are only called there, so the values stay fixed
 * afterwards. ToString renders the step as type and member, marked when an extender provider is
 * present.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Referencing
{
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class ElementPathSegment
    {
        public ElementPathSegment([JetBrains.Annotations.NotNull] Type objectType, [JetBrains.Annotations.NotNull] string memberName,
            [JetBrains.Annotations.NotNull] MemberInfo memberInfo,
            [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            // The three required arguments are checked before any assignment, so a failed check
            // throws before any property is set; the two provider arguments may be null.
            ContractUtils.RequiresNotNull(objectType, nameof(objectType));
            ContractUtils.RequiresNotNull(memberName, nameof(memberName));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));

            this.ObjectType = objectType;
            this.MemberName = memberName;
            this.MemberInfo = memberInfo;
            this.ExtenderProvider = extenderProvider;
            this.ExtenderEventProvider = extenderEventProvider;
        }

        [CanBeNull]
        public IExtenderProvider ExtenderProvider { get; private set; }

        [CanBeNull]
        public IExtenderEventProvider ExtenderEventProvider { get; private set; }

        [JetBrains.Annotations.NotNull]
        public MemberInfo MemberInfo { get; private set; }

        [JetBrains.Annotations.NotNull]
        public string MemberName { get; private set; }

        [JetBrains.Annotations.NotNull]
        public Type ObjectType { get; private set; }

        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public object GetValue([JetBrains.Annotations.NotNull] object targetObject)
        {
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));

            return null;
        }

        public override string ToString()
        {
            // Invariant culture keeps the text the same on every machine. Example: ObjectType
            // System.String, MemberName "Length" and no extender provider give
            // "System.String.Length"; with a provider the same segment gives
            // "System.String.Length*".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}{2}", this.ObjectType, this.MemberName,
                this.ExtenderProvider == null ? "" : "*");
        }

        // ReSharper disable UnusedMember.Local
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These mirror the constructor checks; because only the constructor calls the private
            // setters, the three values cannot become null later.
            System.Diagnostics.Contracts.Contract.Invariant(this.MemberInfo != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.MemberName != null);
            System.Diagnostics.Contracts.Contract.Invariant(this.ObjectType != null);
        }
        // ReSharper restore UnusedMember.Local
    }
}
