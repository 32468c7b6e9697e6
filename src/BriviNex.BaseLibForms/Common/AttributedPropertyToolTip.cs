using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A component that serves as a tooltip provider (on-form help `caption`) for controls that have their
    /// `Tag` property initialized to the name of a public accessible .NET property.
    /// </summary>
    /// <remarks>
    /// <include file='IncludedDocumentation.xml' path='description/class[@name="AttributedPropertyToolTip"]/*' />
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Testable component")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class AttributedPropertyToolTip : Component
    {
        /// <summary>
        /// Only the name is stored, and TargetType resolves it again on every read. An empty name
        /// means there is no target type. The TargetTypeName setter keeps null out.
        /// </summary>
        [NotNull]
        private string _targetTypeName = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributedPropertyToolTip"/> class.
        /// </summary>
        /// <remarks>
        /// <include file='IncludedDocumentation.xml' path='description/member[@name="M:AttributedPropertyToolTip.#ctor"]/*' />
        /// </remarks>
        public AttributedPropertyToolTip()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributedPropertyToolTip"/> class.
        /// </summary>
        /// <param name="container">The container in which to place the new instance.</param>
        public AttributedPropertyToolTip([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            // The container takes ownership of the component and disposes it when the container
            // itself is disposed.
            container.Add(this);
        }

        /// <summary>
        /// Type to derive description text about the property from.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public Type? TargetType
        {
            get
            {
                // An empty name returns null at once, without any type lookup. A non-empty name is
                // resolved again on every read.
                if (!string.IsNullOrEmpty(_targetTypeName))
                    return TypeUtilities.SafeGetType(_targetTypeName);
                else
                    return null;
            }

            // Assigning null stores an empty name, so TargetType then reads back null. Going
            // through TargetTypeName keeps the change handling in one place.
            set => TargetTypeName = (value?.AssemblyQualifiedName) ?? "";
        }

        /// <summary>
        /// Fully qualified name (assembly comma type name) of the type to derive
        /// description text about the property from.
        /// </summary>
        /// <include file='IncludedDocumentation.xml' path='description/member[@name="P:AttributedPropertyToolTip.TargetTypeName"]/*' />
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string TargetTypeName
        {
            get => _targetTypeName;

            set
            {
                // Only null is rejected. An empty string is allowed and clears the target type.
                Always.RequiresNotNull(value, nameof(value));

                string oldValue = _targetTypeName;
                _targetTypeName = value;
                // The field is updated before the handler runs. The handler therefore sees the new
                // name in the field and the previous name as its argument.
                OnTargetTypeNameChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets description of the public accessible .NET property. In case of error, the description
        /// contains error message text.
        /// </summary>
        [NotNull]
        protected virtual string GetPropertyDescription([NotNull] string propertyName)
        {
            Always.RequiresNotNull(propertyName, nameof(propertyName));

            // TargetType is read once here because each read resolves the type name again.
            Type? targetType = TargetType;
            if (targetType == null)
                return "";

            // A lookup failure becomes caption text prefixed with "*** " instead of an exception.
            // A bad Tag therefore shows up in the tooltip itself.
            Exception? exception = targetType.TryGetRequiredProperty(propertyName, out var propertyInfo);
            if (exception != null)
                return "*** " + exception.GetBaseMessage();

            // The ! relies on TryGetRequiredProperty setting the property whenever it returns no
            // exception.
            var descriptionAttribute = propertyInfo!.SelectSingleCustomAttribute<DescriptionAttribute>();
            var description = descriptionAttribute?.Description;
            return description ?? "";
        }

        /// <summary>
        /// Gets a public accessible .NET property name from the given control.
        /// </summary>
        [CanBeNull]
        protected virtual string? GetPropertyName([NotNull] Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            // A Tag that is null or is not a string gives null, and the caption is then empty.
            return control.Tag as string;
        }

        /// <summary>
        /// Gets description of the public accessible .NET property text of the given control. Used
        /// to assign the control a `ToolTip on tool tip` (help form, caption).
        /// </summary>
        [NotNull]
        protected virtual string GetTooltipCaption([NotNull] Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            string? propertyName = GetPropertyName(control);
            if (propertyName != null)
                return GetPropertyDescription(propertyName);

            return "";
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnTargetTypeNameChanged([NotNull] string oldValue)
        {
        }
    }
}
