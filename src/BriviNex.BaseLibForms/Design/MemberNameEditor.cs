/*
 * Offers a resizable drop-down for picking a member name, fed by objects the provider's context
 * exposes under names such as TargetObject and SourceObject. UnsafeEditValue gathers those
 * objects, an optional object type and extender providers, and builds a MemberEditorParameters. It
 * collects candidate members through GetMembers and the IncludeObjectMember filter and passes them
 * to ShowInput. ShowInput shows a MemberInput and returns the chosen member's name or the original
 * value. Without a target object, only events pass the filter. The editor service is kept in a
 * field so the MemberInput command handler can close the drop-down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design;

/// <summary>
/// A UI type editor for a member name.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemberNameEditor : FormsUITypeEditor
{
	[CanBeNull]
	private IWindowsFormsEditorService _editorService;

	[ComVisible(false)]
	protected class MemberEditorParameters
	{
		public bool IsValueTarget { get; private set; }
		public bool IsEventSource { get; private set; }
		public BindingFlags BindingFlags { get; private set; }

		public MemberEditorParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
		{
			IsValueTarget = isValueTarget;
			IsEventSource = isEventSource;
			BindingFlags = bindingFlags;
		}
	}

	public override bool IsDropDownResizable
	{
		get
		{
			return true;
		}
	}

	[CanBeNull]
	protected IWindowsFormsEditorService GetAndRememberEditorService([NotNull] IServiceProvider provider)
	{
		provider.RequiresNotNull(nameof(provider));

		// The remembered service is overwritten even with null, so a provider without the service
		// leaves the command handler nothing to close.
		_editorService = provider.GetService<IWindowsFormsEditorService>();
		return _editorService;
	}

	[CanBeNull]
	protected virtual object ShowInput([NotNull] IWindowsFormsEditorService editorService, [CanBeNull] object value, [NotNull] IEnumerable<MemberInfo> members, [CanBeNull] object targetObject, [CanBeNull] object sourceObject, [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider, [CanBeNull] Type objectType, [NotNull] MemberEditorParameters parameters)
	{
		editorService.RequiresNotNull(nameof(editorService));
		members.RequiresNotNull(nameof(members));
		parameters.RequiresNotNull(nameof(parameters));

		using (var memberSelector = new MemberInput())
		{
			memberSelector.BeginInit();
			memberSelector.CommandButtonsVisible = true;
			memberSelector.Members = members;
			// The type filter depends only on which objects exist, separately from the parameters
			// that decided which members are in the list.
			memberSelector.MemberTypeFilter = GetDefaultMemberTypeFilter(targetObject, sourceObject);
			memberSelector.DefaultMemberName =
				GetDefaultMemberName
				(
					targetObject,
					sourceObject,
					extenderProvider,
					extenderEventProvider,
					objectType,
					parameters.BindingFlags
				);
			// A non-string value leaves nothing preselected.
			memberSelector.SelectedMemberName = value as string;
			memberSelector.EndInit();
			// A command in the control closes the drop-down through the remembered editor service,
			// which ends the blocking DropDownControl call below.
			memberSelector.CommandInvoked += MemberInput_CommandInvoked;
			editorService.DropDownControl(memberSelector);
			// Escape and an empty selection both return the incoming value unchanged; only a
			// selected member replaces it with its name.
			if (memberSelector.EscapePressed)
				return value;

			var member = memberSelector.SelectedMember;
			return member == null ? value : member.Name;
		}
	}

	protected void MemberInput_CommandInvoked([NotNull] object sender, [NotNull] EventArgs e)
	{
		sender.RequiresNotNull(nameof(sender));
		e.RequiresNotNull(nameof(e));

		_editorService?.CloseDropDown();
	}

	protected virtual MemberTypes GetDefaultMemberTypeFilter([CanBeNull] object targetObject, [CanBeNull] object sourceObject)
	{
		// A target object takes precedence: when both objects are present the filter is methods
		// and properties, not events.
		var isValueTarget = targetObject != null;
		var isEventSource = sourceObject != null;
		if (isValueTarget)
			return MemberTypes.Method | MemberTypes.Property;
		if (isEventSource)
			return MemberTypes.Event;
		return MemberTypes.Event | MemberTypes.Method | MemberTypes.Property;
	}

	protected virtual bool IsBrowsable([NotNull] MemberInfo memberInfo)
	{
		memberInfo.RequiresNotNull(nameof(memberInfo));

		// Inherited attributes count too, since the lookup passes true.
		var browsableAttribute = memberInfo.GetCustomAttribute<EditorBrowsableAttribute>(true);
		if (browsableAttribute != null)
		{
			switch (browsableAttribute.State)
			{
				case EditorBrowsableState.Never:
					return false;
				case EditorBrowsableState.Advanced:
					// Critically needed to filter out Component.Loaded an such.
					return false;
			}
		}

		return true;
	}

	protected virtual bool IncludeObjectMember([NotNull] MemberInfo memberInfo, [NotNull] MemberEditorParameters parameters)
	{
		memberInfo.RequiresNotNull(nameof(memberInfo));
		parameters.RequiresNotNull(nameof(parameters));

		if (!IsBrowsable(memberInfo))
			return false;

		// Events pass for target and source edits alike; properties, methods and fields pass only
		// when a value target exists. Constructors, nested types and other kinds are always
		// excluded.
		switch (memberInfo.MemberType)
		{
			case MemberTypes.Property:
			{
				if (!parameters.IsValueTarget)
					return false;

				var propertyInfo = (PropertyInfo)memberInfo;
				if (propertyInfo.IsSpecialName)
					return false;
				// This is a technical optimization: it's easier to extract the ParameterInfo array this way that the ReturnType
				// Note that this would filter out indexed properties - something that we actually do not know how to handle
				var parameterInfos = propertyInfo.GetIndexParameters();
				// Indexed properties are rejected by their parameter count.
				if (parameterInfos.Length != 0)
					return false;
				return true;
			}
			case MemberTypes.Method:
			{
				if (!parameters.IsValueTarget)
					return false;

				var methodInfo = (MethodInfo)memberInfo;
				if (methodInfo.IsSpecialName)
					return false;
				// Accepts parameterless methods with a return value, and any method with exactly
				// one parameter whatever it returns; a parameterless void method is rejected.
				return (methodInfo.ReturnType != typeof(void) && methodInfo.GetParameters().Length == 0) || methodInfo.GetParameters().Length == 1;
			}
			case MemberTypes.Event:
			{
				var eventInfo = (EventInfo)memberInfo;
				if (eventInfo.IsSpecialName)
					return false;

				// It must have GetReturnedType
				var delegateType = eventInfo.GetReturnedType();
				if (delegateType == null)
					return false;

				// The event must be of Type EventHandler<>
				var delegateParameters = delegateType.GetDelegateParameters();
				if (delegateParameters == null)
					return false;
				// Only the parameter count is checked, so any delegate with two parameters
				// qualifies.
				return delegateParameters.Length == 2;
			}
			case MemberTypes.Field:
			{
				if (!parameters.IsValueTarget)
					return false;

				if (((FieldInfo)memberInfo).IsSpecialName)
					return false;
				return true;
			}
			default:
				return false;
		}
	}

	[NotNull]
	protected virtual IEnumerable<MemberInfo> IncludeObjectMembers([NotNull] IEnumerable<MemberInfo> members, [NotNull] MemberEditorParameters parameters)
	{
		members.RequiresNotNull(nameof(members));
		parameters.RequiresNotNull(nameof(parameters));

		var result = new List<MemberInfo>();
		foreach (var member in members)
		{
			if (IncludeObjectMember(member, parameters))
				result.Add(member);
		}

		// Distinct drops members that occur more than once in the input, using MemberInfo
		// equality.
		return result.Distinct();
	}

	[NotNull]
	protected virtual IEnumerable<MemberInfo> GetMembers([CanBeNull] object targetObject, [CanBeNull] object sourceObject, [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider, [CanBeNull] Type objectType, [NotNull] MemberEditorParameters parameters)
	{
		parameters.RequiresNotNull(nameof(parameters));

		var isValueTarget = targetObject != null;
		var isEventSource = sourceObject != null;
		var list = new List<MemberInfo>();
		// Three cases, tried in order. A target with an extender provider lists only that
		// provider's extender properties for the target. A source with an extender event provider
		// lists members of objectType or the source's type. Otherwise members of the chosen type
		// are listed.
		if (isValueTarget && extenderProvider != null)
		{
			// Note that we need not handle situation when extenderEventProvider != null here, since this is handled later:
			// all members are selected, so the provided events are there
			list.AddRange(ProvidedPropertyInfo.MakeProvidedPropertyInfos(extenderProvider, targetObject).Cast<MemberInfo>());
			return IncludeObjectMembers(list, parameters);
		}
		if (isEventSource && extenderEventProvider != null)
		{
			// The extender properties are already included in the member list as the SourceObjectOrList, so we need not add them here.
			return GetMembers(objectType ?? sourceObject.GetType(), parameters);
		}

		// UnsafeEditValue calls this only when at least one object is non-null, so typeToUse ends
		// up set; when both exist and objectType is null, the source's type wins because it is
		// assigned last.
		var typeToUse = objectType;
		if (typeToUse == null)
		{
			if (isValueTarget)
				typeToUse = targetObject.GetType();

			if (isEventSource)
				typeToUse = sourceObject.GetType();
		}

		return GetMembers(typeToUse, parameters);
	}

	[NotNull]
	protected virtual MemberEditorParameters CreateParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingsFlags)
	{
		return new MemberEditorParameters(isValueTarget, isEventSource, bindingsFlags);
	}

	[NotNull]
	protected virtual IEnumerable<MemberInfo> GetMembers([NotNull] Type type, [NotNull] MemberEditorParameters parameters)
	{
		type.RequiresNotNull(nameof(type));
		parameters.RequiresNotNull(nameof(parameters));

		// Only members matching the binding flags are fetched; UnsafeEditValue passes public
		// instance, so static and non-public members never appear.
		return IncludeObjectMembers(type.GetMembers(parameters.BindingFlags), parameters);
	}

	[CanBeNull]
	protected virtual string GetDefaultMemberName([CanBeNull] object targetObject, [CanBeNull] object sourceObject, [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider, [CanBeNull] Type objectType, BindingFlags bindingFlags)
	{
		var isValueTarget = targetObject != null;
		var isEventSource = sourceObject != null;

		// Extender cases have no default member, so the control gets null.
		if (isValueTarget && extenderProvider != null)
			return null;

		if (isEventSource && extenderEventProvider != null)
			return null;

		if (objectType != null)
		{
			// The instance is passed only when its exact runtime type is objectType; an instance
			// of a derived type is dropped and only the type is used.
			if (targetObject != null)
				return ValueTarget.GetDefaultMemberPath(objectType, (targetObject.GetType() == objectType) ? targetObject : null);
			if (sourceObject != null)
				return EventSource.GetDefaultMemberPath(objectType, (sourceObject.GetType() == objectType) ? sourceObject : null);
		}
		// Without objectType, the object's own runtime type and the object itself are used, target
		// before source.
		if (targetObject != null)
			return ValueTarget.GetDefaultMemberPath(targetObject.GetType(), targetObject);
		if (sourceObject != null)
			return EventSource.GetDefaultMemberPath(sourceObject.GetType(), sourceObject);
		return null;
	}

	protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
	{
		// A missing provider yields null, whereas a missing editor service below returns the value
		// unchanged.
		if (provider == null)
			return null;

		var editorService = GetAndRememberEditorService(provider);

		// Without an editor service there is no drop-down to show, so the value is returned
		// unchanged.
		if (editorService == null)
			return value;

		// targetObject - component that is going to receive the Value from the source
		object targetObject = null;
		// Each lookup tries the Object name first and falls back to the Component name only if
		// nothing was found.
		provider.FindPropertyValueInContext("TargetObject", ref targetObject);
		if (targetObject == null)
			provider.FindPropertyValueInContext("TargetComponent", ref targetObject);

		// sourceObject - object that provides events - sources of events that we connect to.
		object sourceObject = null;
		provider.FindPropertyValueInContext("SourceObject", ref sourceObject);
		if (sourceObject == null)
			provider.FindPropertyValueInContext("SourceComponent", ref sourceObject);

		// If neither object was found in the context, it is possible that context is none of the ValueTarget/EventSource - try to pass the job along
		if (targetObject == null && sourceObject == null)
			return base.UnsafeEditValue(context, provider, value);

		Type objectType = null;
		provider.FindPropertyValueInContext("ObjectType", ref objectType);

		IExtenderProvider extenderProvider = null;
		provider.FindPropertyValueInContext("ExtenderProvider", ref extenderProvider);

		IExtenderEventProvider extenderEventProvider = null;
		provider.FindPropertyValueInContext("ExtenderEventProvider", ref extenderEventProvider);

// ReSharper disable BitwiseOperatorOnEnumWithoutFlags
		var parameters = CreateParameters(targetObject != null, sourceObject != null, BindingFlags.Instance | BindingFlags.Public);
// ReSharper restore BitwiseOperatorOnEnumWithoutFlags

		var members = GetMembers(targetObject, sourceObject, extenderProvider, extenderEventProvider, objectType, parameters);

		// ShowInput blocks until the drop-down closes and supplies the final return value.
		return ShowInput(editorService, value, members, targetObject, sourceObject, extenderProvider, extenderEventProvider, objectType, parameters);
	}

	protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.DropDown;
	}
}
