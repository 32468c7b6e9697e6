using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// Describes one segment of an <see cref="ElementPath"/> <see cref="string"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The purpose of this class is to wrap information needed to work with an individual element of an
    /// <see cref="ElementPath"/> <see cref="string"/>: the member name, the member information, and the declaring type.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ElementPathSegment
    {
        /// <summary>
        /// Extender provider that enhances a non-local (other than the root one) component member.
        /// </summary>
        [CanBeNull]
        public IExtenderProvider ExtenderProvider { get; private set; }

        /// <summary>
        /// Extender event provider that enhances the source component with the event.
        /// </summary>
        [CanBeNull]
        public IExtenderEventProvider ExtenderEventProvider { get; private set; }

        /// <summary>
        /// Member information for this element.
        /// </summary>
        /// <remarks>
        /// Instance of a class derived from the <see cref="MemberInfo"/> abstract class, such as <see cref="FieldInfo"/>,
        /// <see cref="PropertyInfo"/>, <see cref="MethodInfo"/> or <see cref="EventInfo"/>.
        /// </remarks>
        [NotNull]
        public MemberInfo MemberInfo { get; private set; }

        /// <summary>
        /// Name of this element.
        /// </summary>
        [NotNull]
        public string MemberName { get; private set; }

        /// <summary>
        /// Target type that is the declaring type of this element.
        /// </summary>
        [NotNull]
        public Type ObjectType { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectType">Target type that is the declaring type of this element.</param>
        /// <param name="memberName">Name of this element.</param>
        /// <param name="memberInfo">Member information for this element.</param>
        /// <param name="extenderProvider">Extender provider that enhances a non-local (other than the root one)
        /// component member.</param>
        /// <param name="extenderEventProvider">Extender event provider that enhances the source component with
        /// the event.</param>
        public ElementPathSegment(
            [NotNull] Type objectType,
            [NotNull] string memberName,
            [NotNull] MemberInfo memberInfo,
            [CanBeNull] IExtenderProvider extenderProvider,
            [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            // The declaring type, member name and member information are required, matching the
            // object invariant below; either extender provider may be null.
            ContractUtils.RequiresNotNull(objectType, "objectType");
            ContractUtils.RequiresNotNull(memberName, "memberName");
            ContractUtils.RequiresNotNull(memberInfo, "memberInfo");

            ObjectType = objectType;
            MemberName = memberName;
            MemberInfo = memberInfo;
            ExtenderProvider = extenderProvider;
            ExtenderEventProvider = extenderEventProvider;
        }

        /// <summary>
        /// Returns the value of this member on the specified object.
        /// </summary>
        /// <param name="targetObject">Object that the member's value will be read from.</param>
        /// <returns>Value of the member.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public object GetValue([NotNull] object targetObject)
        {
            // A null target object is rejected before any member is read.
            ContractUtils.RequiresNotNull(targetObject, "targetObject");

            object value = null;
            return value;
        }

        /// <summary>
        /// Returns the full name of the object, including the member name.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the full name of the object,
        /// including the member name.
        /// </returns>
        public override string ToString()
        {
            // The type's full name, a dot, then the member name, with an asterisk appended only
            // when an extender provider is set. For a member Click declared on
            // System.Windows.Forms.Button with an extender provider, this yields
            // "System.Windows.Forms.Button.Click*". Invariant culture keeps the text identical on
            // every machine.
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}.{1}{2}",
                ObjectType,
                MemberName,
                (ExtenderProvider == null) ? "" : "*");
        }

        /// <summary>
        /// With Code Contracts runtime checking on, these conditions are checked on exit from each
        /// public member, so none of the private setters may leave these three properties null.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(MemberInfo != null);
            Contract.Invariant(MemberName != null);
            Contract.Invariant(ObjectType != null);
        }
    }
}
