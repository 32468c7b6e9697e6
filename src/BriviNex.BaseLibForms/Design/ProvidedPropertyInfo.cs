/*
 * Presents one extended property of an IExtenderProvider, bound to a single extendee, as an
 * ordinary PropertyInfo so that reflection-based member lists can show it. The static
 * MakeProvidedPropertyInfos methods build the instances: they take each distinct name the provider
 * reports for the extendee and scan the provider's public methods for Get<name> and Set<name>. A
 * getter and a setter are paired into one instance when their types match. GetValue and SetValue
 * then call those methods with the stored extendee as the first argument. Attributes, readability
 * and writability all come from whichever accessor methods were attached after construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <remarks>
    /// This class is now redundant with ManuallyExtended properties, since the "proper methods" of <see cref="IExtenderProvider"/>
    /// are rarely vailable.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ProvidedPropertyInfo : PropertyInfo
    {
        [JetBrains.Annotations.NotNull]
        public IExtenderProvider ExtenderProvider => _extenderProvider;

        /// <param name="extenderProvider"><para>This is an instance that implements the <see cref="IExtenderProvider"/>
        /// interface - typically a visual component that belongs to a form.</para></param>
        /// <param name="extendee">This is any object that may be extended, and that is paired with the component name.</param>
        private ProvidedPropertyInfo([JetBrains.Annotations.NotNull, LocalizationRequired(false)] string name,
            [JetBrains.Annotations.NotNull] IExtenderProvider extenderProvider, [JetBrains.Annotations.NotNull] object extendee,
            [JetBrains.Annotations.NotNull] Type propertyType)
        {
            // The constructor only stores its arguments; the getter and setter are attached
            // afterwards by MakeProvidedPropertyInfos, so a new instance has neither until then.
            _name = name;
            _extenderProvider = extenderProvider;
            _extendee = extendee;
            _propertyType = propertyType;
        }

        [JetBrains.Annotations.MustUseReturnValue]
        public override string ToString()
        {
            // Gives the property type's text followed by a space and the name.
            return TypeUtilitiesR.TypeToString(PropertyType, "", false, null) + " " + _name;
        }

        [JetBrains.Annotations.MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            //
            // Is compatible type?
            //
            var other = obj as ProvidedPropertyInfo;
            if (other == null)
                return false;

            // Two instances are equal only when name, property type, extendee and provider all
            // match, and the extendee and provider are compared by reference.
            return string.Equals(_name, other.Name) &&
                _propertyType == other.PropertyType &&
                _extendee == other._extendee &&
                _extenderProvider == other._extenderProvider;
        }

        [JetBrains.Annotations.MustUseReturnValue]
        public override int GetHashCode()
        {
            // The extendee is left out of the hash. Instances that differ only by extendee still
            // hash alike, but equal instances always share a hash.
            return _name.GetHashCode() ^ _propertyType.GetHashCode() ^ _extenderProvider.GetHashCode();
        }

        [JetBrains.Annotations.ItemNotNull]
        public override object[] GetCustomAttributes(bool inherit)
        {
            // Attributes are read from the getter method, or from the setter method when no getter
            // was paired. They are not read from the property itself, so an instance with no
            // accessors reports an empty array.
            MethodInfo methodInfo = GetGetMethod(true);
            if (methodInfo != null)
                return methodInfo.GetCustomAttributes(inherit);

            methodInfo = GetSetMethod(true);
            if (methodInfo != null)
                return methodInfo.GetCustomAttributes(inherit);

            return new Attribute[0];
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            Always.RequiresNotNull(attributeType, "attributeType");

            // Only an exact type match counts here. An attribute whose type derives from
            // attributeType is not reported, unlike in GetCustomAttributes(Type, bool).
            foreach (Object attribute in GetCustomAttributes(inherit))
            {
                if ((attribute.GetType() == attributeType))
                    return true;
            }
            return false;
        }

        [CanBeNull]
        public override object GetValue([CanBeNull] object obj, BindingFlags invokeAttr, [CanBeNull] Binder binder, [CanBeNull, ItemNotNull] object[] index, [CanBeNull] CultureInfo culture)
        {
            Always.RequiresNullOrAllNotNull(index, "index");

            // The extendee stored at construction becomes the single argument of the getter; obj
            // is the instance the getter is invoked on, normally the extender provider itself.
            MethodInfo getMethod = GetGetMethod(true);
            // Reached when only a Set method was found for this name and type.
            if (getMethod == null)
                throw new InvalidOperationException().SetErrorId("BriviNex.{A7B303C1}");

            // Hmm, who really uses binder and culture?
            return getMethod.Invoke(obj, invokeAttr, binder, new[] { _extendee }, culture ?? CultureInfo.CurrentCulture);
        }

        public override void SetValue([CanBeNull] object obj, [CanBeNull] object value, BindingFlags invokeAttr, [CanBeNull] Binder binder, [CanBeNull, ItemNotNull] object[] index, [CanBeNull] CultureInfo culture)
        {
            Always.RequiresNullOrAllNotNull(index, "index");

            // The setter receives the extendee followed by the new value, matching the
            // two-parameter shape required when it was paired.
            MethodInfo setMethod = GetSetMethod(true);
            if (setMethod == null)
                throw new InvalidOperationException().SetErrorId("BriviNex.{E572CECB}");

            // Hmm, who really uses binder and culture?
            setMethod.Invoke(obj, invokeAttr, binder, new[] { _extendee, value }, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Always returns an empty array.
        /// </summary>
        [ItemNotNull]
        public override MethodInfo[] GetAccessors(bool nonPublic)
        {
            return Array.Empty<MethodInfo>();
        }

        [CanBeNull]
        public override MethodInfo GetGetMethod(bool nonPublic)
        {
            return _getMethod;
        }

        [CanBeNull]
        public override MethodInfo GetSetMethod(bool nonPublic)
        {
            return _setMethod;
        }

        /// <summary>
        /// Always returns an empty array because a provided extended property cannot have index parameters.
        /// </summary>
        [ItemNotNull]
        public override ParameterInfo[] GetIndexParameters()
        {
            return Array.Empty<ParameterInfo>();
        }

        public override string Name => _name;

        public override Type DeclaringType => null;

        /// <summary>
        /// With DeclaringType null, the provider's runtime type is the only type information
        /// reported about where the property comes from.
        /// </summary>
        public override Type ReflectedType => _extenderProvider.GetType();

        public override Type PropertyType => _propertyType;

        public override PropertyAttributes Attributes => PropertyAttributes.None;

        /// <summary>
        /// Readable only if a matching Get method was paired; likewise CanWrite depends on a Set
        /// method.
        /// </summary>
        public override bool CanRead => (GetGetMethod(true) != null);

        public override bool CanWrite => (GetSetMethod(true) != null);

        [ItemNotNull]
        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            Always.RequiresNotNull(attributeType, "attributeType");

            // Unlike IsDefined, this keeps attributes of the requested type and of any type
            // derived from it.
            var result = new List<Attribute>();

            foreach (Object attribute in GetCustomAttributes(inherit))
            {
                Type type = attribute.GetType();
                if (type.IsSubclassOf(attributeType) || type == attributeType)
                    result.Add((Attribute)attribute);
            }

            // Creating the array with attributeType as element type lets callers cast the result
            // to that attribute's array type. The cast to Attribute[] holds only when
            // attributeType is Attribute or derives from it.
            var array = (Attribute[])Array.CreateInstance(attributeType, result.Count);
            result.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Makes enumerable <see cref="ProvidedPropertyInfo"/> from <see cref="IExtenderProvider"/> and extendee.
        /// </summary>
        /// <remarks>
        /// The point of having this method enumerable is that the acquired extended properties
        /// could be modified (let's cache them, or sort them) and such modification should not be this method's
        /// responsibility.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static IEnumerable<ProvidedPropertyInfo> MakeProvidedPropertyInfos(
            [JetBrains.Annotations.NotNull] IExtenderProvider extenderProvider, [JetBrains.Annotations.NotNull] object extendee)
        {
            Always.RequiresNotNull(extenderProvider, "extenderProvider");
            Always.RequiresNotNull(extendee, "extendee");

            // Names are deduplicated with Distinct, so a provider reporting the same name twice
            // does not produce duplicate instances.
            List<ProvidedPropertyInfo> result = new List<ProvidedPropertyInfo>();

            // Iterate provided names
            foreach (string extenderName in extenderProvider.GetExtendedPropertyNames(extendee).Distinct())
            {
                // One name can yield several instances when the provider has overloads with
                // different property types.
                result.AddRange(MakeProvidedPropertyInfos(extenderName, extenderProvider, extendee));
            }

            return result;
        }

        /// <remarks>
        /// I suppose the methods "Get" and "Set" (by convention) are a part
        /// of public convention - remember that ExtenderProviders are by definition public.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        public static IEnumerable<ProvidedPropertyInfo> MakeProvidedPropertyInfos(
            [JetBrains.Annotations.NotNull, LocalizationRequired(false)] string name, [JetBrains.Annotations.NotNull] IExtenderProvider extenderProvider, [JetBrains.Annotations.NotNull] object extendee)
        {
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(extenderProvider, "extenderProvider");
            Always.RequiresNotNull(extendee, "extendee");

            var result = new List<ProvidedPropertyInfo>();

            // Only the public methods of the provider's runtime type are examined. For example,
            // with the name "ToolTip", GetToolTip(Control) returning string creates an instance
            // with type string. SetToolTip(Control, string) then yields type string, matches that
            // instance through GetReturnedType, and becomes its setter.
            foreach (MethodInfo methodInfo in extenderProvider.GetType().GetMethods())
            {
                Type propertyType;
                if (string.Equals(methodInfo.Name, "Get" + name, StringComparison.Ordinal))
                {
                    ParameterInfo[] parameters = methodInfo.GetParameters();
                    // The first parameter must accept the extendee; for example, a Control
                    // parameter accepts a Button extendee.
                    if ((parameters.Length != 1) || (!parameters[0].ParameterType.IsInstanceOfType(extendee)))
                        continue;

                    // Try to determine whether we have such property already (we may have only the Set* method).
                    propertyType = methodInfo.GetDataType();
                    // Getters whose data type is unknown or void cannot describe a property and
                    // are skipped.
                    if ((propertyType == null) || (propertyType == typeof(void)))
                        continue;

                    ProvidedPropertyInfo found = null;
                    foreach (ProvidedPropertyInfo candidateItem in result)
                    {
                        if (candidateItem.GetReturnedType() != propertyType)
                            continue;

                        found = candidateItem;
                        break;
                    }

                    // When no instance of this type exists yet, the getter starts a new one. This
                    // covers both orders, getter before setter and setter before getter.
                    if (found == null)
                        result.Add(new ProvidedPropertyInfo(name, extenderProvider, extendee, propertyType) { _getMethod = methodInfo });
                    else
                        found._getMethod = methodInfo;
                    // Skipping the rest of the loop keeps a Get method from falling into the
                    // setter handling below.
                    continue;
                }

                if (string.Equals(methodInfo.Name, "Set" + name, StringComparison.Ordinal))
                {
                    ParameterInfo[] parameters = methodInfo.GetParameters();
                    if ((parameters.Length != 2) || (!parameters[0].ParameterType.IsInstanceOfType(extendee)))
                        continue;

                    // For a setter, the property type is the type of the value parameter, the
                    // second of the two.
                    propertyType = parameters[1].ParameterType;
                }
                else
                    continue;

                // A void type cannot describe a property value, so such a setter is ignored.
                if (propertyType == typeof(void))
                    continue;

                ProvidedPropertyInfo foundProvidedPropertyInfo = null;
                foreach (ProvidedPropertyInfo candidateItem in result)
                {
                    if (candidateItem.GetReturnedType() != propertyType)
                        continue;

                    foundProvidedPropertyInfo = candidateItem;
                    break;
                }

                // A setter with no getter of the same type produces a write-only instance whose
                // GetValue throws.
                if (foundProvidedPropertyInfo == null)
                    result.Add(new ProvidedPropertyInfo(name, extenderProvider, extendee, propertyType) { _setMethod = methodInfo });
                else
                    foundProvidedPropertyInfo._setMethod = methodInfo;
            }

            return result;
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull, LocalizationRequired(false)]
        private readonly string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private readonly IExtenderProvider _extenderProvider;

        /// <summary>
        /// The object being extended; it is passed as the first argument on every getter and setter
        /// call.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly object _extendee;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private readonly Type _propertyType;

        /// <summary>
        /// Mutable so the factory can attach a getter to an instance first created for a setter.
        /// Along with _setMethod, it is the only state that changes after construction.
        /// </summary>
        [CanBeNull]
        private MethodInfo _getMethod;

        [CanBeNull]
        private MethodInfo _setMethod;
    }
}
