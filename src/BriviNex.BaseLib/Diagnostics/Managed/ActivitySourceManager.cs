using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Manager for activity sources that are part of managed diagnostics.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ActivitySourceManager
{
	/// <summary>
	/// The constructor is private so that Instance is the only object, and the loaded-assembly
	/// handler is registered once for the whole process.
	/// </summary>
	private ActivitySourceManager()
	{
		AppDomainExtension.AddLoadedAssemblyHandler(AppDomain.CurrentDomain, assembly =>
		{
			// The handler takes the same lock as the readers, so a name list is never read while
			// an assembly's attributes are only partly added.
			List<string>? addedActivitySourceNameList = null;
			lock (_serialize)
			{
				// Avoid repeated examination.
				if (!_examinedAssemblyFullNameSet.Add(assembly.FullName))
					return;

				// This lookup also fills the per-assembly cache, which is not locked by itself and
				// depends on the lock taken above.
				ActivitySourceAttribute[] activitySourceAttributes = GetActivitySourceAttributes(assembly);

				// The weak add is meant to keep a name already in the collection from failing the
				// whole range when a second assembly declares it again.
				Array.ForEach(activitySourceAttributes, _activitySourceAttributeKeyedCollection.WeakAdd);

				// Assemblies that are not marked for managed diagnostics, or that declare no
				// sources, raise no event.
				if (activitySourceAttributes.Length > 0)
				{
					// The names are copied into a new list, so a handler never sees the collection
					// while it is being changed under the lock.
					addedActivitySourceNameList = activitySourceAttributes.Select(attribute => attribute.Name).ToList();
				}
			}

			// The event is raised outside the lock, so a handler may request sources freely.
			if (addedActivitySourceNameList is not null)
				OnActivitySourcesAdded(new ValueEventArgs<IReadOnlyList<string>>(addedActivitySourceNameList));
		});
	}

	#region System.Diagnostics Manager Object

	/// <summary>
	/// Gets the single instance of the object.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly ActivitySourceManager Instance = new();

	#endregion

	#region Public event and the processing methods

	/// <summary>
	/// Occurs when new activity sources are added.
	/// </summary>
	/// <remarks>
	/// The event will NOT occur if any new activity sources are added via the <see cref="ProtectedGetActivitySource"/> method
	/// or by any other method that does not belong to the <see cref="ActivitySourceManager"/> class. The only way to affect
	/// the activity source collection of the <see cref="ActivitySourceManager"/> is by loading the appropriate assemblies
	/// into the application domain. When a handler is added, it is immediately notified of the activity sources already present.
	/// </remarks>
	public event ValueEventHandler<IReadOnlyList<string>>? ActivitySourcesAdded
	{
		// The handler is added before the current names are read, so a source reported between
		// those two steps can reach it twice but is never missed. Handlers must therefore accept
		// duplicate names.
		add
		{
			// This read-combine-write is not under a lock, so adding handlers from two threads at
			// once can lose one of them.
			_activitySourcesAddedValueEventHandler = (ValueEventHandler<IReadOnlyList<string>>?)Delegate.Combine(_activitySourcesAddedValueEventHandler, value);

			// If there are any names already present, notify them to the event handler:
			var allActivitySourceNameList = GetAllActivitySourceNameList();
			// No replay is sent when there are no names yet or the value is null. Only the new
			// handler is called, not the ones already subscribed.
			if (allActivitySourceNameList.Count > 0 && value is not null)
				value(this, new ValueEventArgs<IReadOnlyList<string>>(allActivitySourceNameList));
		}
		remove
		{
			_activitySourcesAddedValueEventHandler = (ValueEventHandler<IReadOnlyList<string>>?)Delegate.Remove(_activitySourcesAddedValueEventHandler, value);
		}
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Gets information on the specified activity source.
	/// </summary>
	/// <param name="name">
	/// Name of activity source to obtain.
	/// </param>
	/// <exception cref="ArgumentException">
	/// <para><paramref name="name"/> is an empty string.</para>
	/// </exception>
	[NotNull]
	public ActivitySourceInfo GetActivitySourceInfo([NotNull] string name)
	{
		// Null and empty names are rejected before the lookup, so the undeclared error below only
		// covers names that are well formed.
		Always.RequiresNotNull(name, nameof(name));
		Always.Requires(name.Length != 0, nameof(name));

		ActivitySourceAttribute? activitySourceAttribute = FindActivitySourceAttribute(name);

		if (activitySourceAttribute is null)
			throw new ArgumentException($"Activity source \"{name}\" is not declared.", nameof(name)).SetErrorId("BriviNex.{C54DF45A}");

		// A new info object is built on every call, taken from the first attribute stored under
		// that name.
		return new ActivitySourceInfo
		{
			Name = name,
			ServiceName = activitySourceAttribute.ServiceName,
			ServiceNamespace = activitySourceAttribute.ServiceNamespace,
			TelemetryArea = activitySourceAttribute.TelemetryArea,
		};
	}

	/// <summary>
	/// Gets all activity source names.
	/// </summary>
	/// <remarks>
	/// Notes to Callers:
	/// This method returns <b>all</b> activity sources currently available, not merely those belonging to the calling
	/// assembly or the loading assembly. Hence, do <b>not</b> use this method if you want to know which activity sources
	/// are present in a particular assembly.
	/// </remarks>
	[ItemNotNull]
	[NotNull]
	[ThrowsNothing]
	public IReadOnlyList<string> GetAllActivitySourceNameList()
	{
		lock (_serialize)
		{
			// The list is a copy made under the lock, so callers can enumerate it while more
			// assemblies load.
			return _activitySourceAttributeKeyedCollection.Select(attribute => attribute.Name).ToList();
		}
	}

	/// <summary>
	/// Determines whether specified activity source is declared in known assemblies annotated for managed diagnostics.
	/// </summary>
	/// <param name="name">Activity source name.</param>
	/// <returns>True if the activity source is declared; False otherwise.</returns>
	[ThrowsNothing]
	public bool IsActivitySourceDeclared([NotNull] string name)
	{
		// ReSharper disable once AssignNullToNotNullAttribute
		return FindActivitySourceAttribute(Always.PassThroughNonNull(name, nameof(name))) is not null;
	}

	/// <summary>
	/// Obtains (creates if not yet existing) activity source to be used by the library.
	/// </summary>
	/// <param name="name">Name of the source.</param>
	/// <remarks>
	/// When the activity source is not declared, or the configuration has issues, the method does not throw an exception.
	/// It will use fallback for that: The method will resort to a fallback activity source.
	/// </remarks>
	/// <exception cref="ArgumentException">
	/// <para><paramref name="name"/> is an empty string.</para>
	/// </exception>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="name"/> is null.</para>
	/// </exception>
	[NotNull]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	public ActivitySource ProtectedGetActivitySource([NotNull] string name)
	{
		Always.RequiresNotNull(name, nameof(name));
		Always.Requires(name.Length != 0, nameof(name));

		// Only the configuration, cast and undeclared-source failures fall back. Argument
		// exceptions have already been ruled out by the checks above.
		try
		{
			return GetActivitySource(name);
		}
		catch (ConfigurationErrorsException)
		{
			// The fallback is a single static source, so sources that fall back all share the name
			// "BriviNex.ManagedFallback".
			return ManagedFallbackActivitySource;
		}
		catch (InvalidCastException)
		{
			return ManagedFallbackActivitySource;
		}
		catch (InvalidOperationException)
		{
			return ManagedFallbackActivitySource;
		}
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Creates the specified activity source.
	/// </summary>
	/// <param name="name">
	/// Name of activity source.
	/// </param>
	/// <remarks>
	/// The name follows the fashion similar to camel case, but with a period to separate categories.
	/// </remarks>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="name"/> is null.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// There is no activity source with the specified name declared.
	/// </exception>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(ConfigurationErrorsException))]
	private ActivitySource CreateActivitySource([NotNull] string name)
	{
		// The name must be declared by an assembly marked for managed diagnostics, and the match
		// is case sensitive. An ActivitySource is never created for an unknown name.
		if (FindActivitySourceAttribute(name) is null)
		{
			throw new InvalidOperationException(
					$"Activity source '{name}' is not declared, or the assembly is not annotated for managed diagnostics. Note: Activity source names are case sensitive.")
				.SetErrorId("BriviNex.{D76ECD7E}");
		}

		return new ActivitySource(name);
	}

	/// <summary>
	/// Finds activity source attribute with the specified name.
	/// </summary>
	/// <param name="activitySourceName">
	/// Activity source name.
	/// </param>
	[CanBeNull]
	[ThrowsNothing]
	private ActivitySourceAttribute? FindActivitySourceAttribute([NotNull] string activitySourceName)
	{
		lock (_serialize)
		{
			// Contains followed by the indexer is safe here only because both run under the same
			// lock.
			return _activitySourceAttributeKeyedCollection.Contains(activitySourceName) ?
				_activitySourceAttributeKeyedCollection[activitySourceName] :
				null;
		}
	}

	/// <summary>
	/// Gets the specified activity source.
	/// </summary>
	/// <param name="name">
	/// Name of activity source.
	/// </param>
	/// <remarks>
	/// The name follows the fashion similar to camel case, but with a period to separate categories.
	/// An existing source is simply returned, otherwise it is created with the specified name.
	/// </remarks>
	/// <exception cref="ArgumentException">
	/// <para><paramref name="name"/> is an empty string, or it contains one or more invalid characters.</para>
	/// </exception>
	/// <exception cref="ArgumentNullException">
	/// <para><paramref name="name"/> is null.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// There is no activity source with the specified name declared.
	/// </exception>
	[NotNull]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(ConfigurationErrorsException))]
	private ActivitySource GetActivitySource([NotNull] string name)
	{
		// This lock is separate from _serialize, so a lookup here takes both locks in the order
		// source collection, then _serialize.
		lock (_activitySourceKeyedCollection)
		{
			if (!_activitySourceKeyedCollection.TryGetValue(name, out ActivitySource? source))
			{
				// Creation happens inside the lock, so two threads that ask for the same name get
				// the same ActivitySource instance.
				source = CreateActivitySource(name);
				_activitySourceKeyedCollection.AddNew(source);
			}

			return source;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private ValueEventHandler<IReadOnlyList<string>>? _activitySourcesAddedValueEventHandler;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ItemNotNull]
	[NotNull]
	private readonly SelectorDefinedKeyedCollection<string, ActivitySourceAttribute> _activitySourceAttributeKeyedCollection =
		new(attribute => attribute.Name);

	/// <summary>
	/// The cache is keyed by Assembly, while the examined set is keyed by full name. Both are
	/// guarded by _serialize.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ElementsNotNull]
	private readonly Dictionary<Assembly, ActivitySourceAttribute[]> _activitySourceAttributesByAssemblyDictionary = [];

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ItemNotNull]
	[NotNull]
	private readonly SelectorDefinedKeyedCollection<string, ActivitySource> _activitySourceKeyedCollection =
		new(source => source.Name);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ItemNotNull]
	[NotNull]
	private readonly HashSet<string> _examinedAssemblyFullNameSet = [];

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly object _serialize = new();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly ActivitySource ManagedFallbackActivitySource = new("BriviNex.ManagedFallback");

	/// <summary>
	/// Finds all activity source attributes declared in the assembly.
	/// </summary>
	[NotNull]
	[ItemNotNull]
	[ThrowsNothing]
	private ActivitySourceAttribute[] GetActivitySourceAttributes([NotNull] Assembly assembly)
	{
		// Every assembly gets a cache entry, even when the result is empty, so its attributes are
		// read at most once.
		if (!_activitySourceAttributesByAssemblyDictionary.TryGetValue(assembly, out ActivitySourceAttribute[]? resultElementsOrNull))
		{
			// Sources count only when the assembly carries ManagedDiagnosticsAttribute set to
			// true. Without it, the declared attributes are ignored.
			resultElementsOrNull =
				assembly.SafeGetCustomAttribute<ManagedDiagnosticsAttribute>()?.ManagedDiagnostics == true ?
					ActivitySourceAttribute.SafeGetAll(assembly) :
					[];

			_activitySourceAttributesByAssemblyDictionary.AddNew(assembly, resultElementsOrNull);
		}

		return resultElementsOrNull;
	}

	private void OnActivitySourcesAdded([NotNull] ValueEventArgs<IReadOnlyList<string>> e)
	{
		_activitySourcesAddedValueEventHandler?.Invoke(this, e);
	}

	[UsedImplicitly]
	private static void ClassInvariant()
	{
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion
}
