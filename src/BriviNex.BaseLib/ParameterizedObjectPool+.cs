using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Generic.Extensions;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib
{
	#region class ParameterizedObjectPool
	/// <summary>
	/// Pool of objects, created and destroyed based on a selector.
	/// </summary>
	/// <typeparam name="TObject">Type of object.</typeparam>
	/// <typeparam name="TSelector">Type of selector.</typeparam>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public abstract partial class ParameterizedObjectPool<TObject, TSelector>
		where TObject : class
	{
		#region Private types
		[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
		private partial class ObjectEntry
		{
			public ObjectEntry([NotNull] TObject anObject)
			{
				Object = anObject;
			}

			[NotNull]
			public TObject Object { get; private set; }

			public int UsageCount { get; set; }

			#region ContractInvariantMethod
#if CONTRACTS_FULL
			[ContractInvariantMethod]
			protected virtual void ContractInvariant()
			{
				Contract.Invariant(Object != null);
				Contract.Invariant(UsageCount >= 0);
			}
#endif
			#endregion
		}
		#endregion

		#region Private fields
		[NotNull]
		private readonly Dictionary<TSelector, ObjectEntry> _objectEntryDictionary;

		[NotNull]
		private readonly object _serialize;
		#endregion

		#region Protected methods
		[NotNull]
		protected abstract TObject CreateObject([NotNull] TSelector selector);
		#endregion

		#region Lifetime Methods
		/// <summary>
		/// Releases the object.
		/// </summary>
		/// <param name="anObject">
		/// The object.
		/// </param>
		public void ReleaseObject([NotNull] TObject anObject)
		{
#if CONTRACTS_FULL
			Contract.Requires<ArgumentNullException>(anObject != null, "anObject");
#endif
			lock (_serialize)
			{
				var entry = _objectEntryDictionary.First(pair => pair.Value.Object == anObject);
				TSelector selector = entry.Key;
				Contract.Assume(selector != null);
				ObjectEntry objectEntry = entry.Value;
				Contract.Assume(objectEntry != null);
				Contract.Assume(objectEntry.UsageCount >= 1);
				objectEntry.UsageCount--;
				if (objectEntry.UsageCount == 0)
				{
					_objectEntryDictionary.RemoveExisting(selector);
				}
			}
		}

		/// <summary>
		/// Requests the object.
		/// </summary>
		/// <returns>
		/// The object.
		/// </returns>
		/// <param name="selector">
		/// The selector.
		/// </param>
		[NotNull]
		public TObject RequestObject([NotNull] TSelector selector)
		{
#if CONTRACTS_FULL
			Contract.Requires<ArgumentNullException>(selector != null, "selector");
			Contract.Ensures(Contract.Result<TObject>() != null);
#endif
			lock (_serialize)
			{
				if (!_objectEntryDictionary.TryGetValueWithCheck(selector, out ObjectEntry objectEntry))
				{
					Contract.Assume(!_objectEntryDictionary.ContainsKeyWithCheck(selector));

					TObject newInstance = CreateObject(selector);
					Contract.Assume(newInstance != null);
					objectEntry = new ObjectEntry(newInstance);
					Contract.Assert(objectEntry != null);
					_objectEntryDictionary.AddNew(selector, objectEntry);
				}

				Contract.Assume(objectEntry != null);

				objectEntry.UsageCount++;

				TObject result = objectEntry.Object;

				return result;
			}
		}
		#endregion

		#region ContractInvariantMethod
#if CONTRACTS_FULL
		[ContractInvariantMethod]
		protected virtual void ContractInvariant()
		{
			Contract.Invariant(_objectEntryDictionary != null);
			Contract.Invariant(_serialize != null);
		}
#endif
		#endregion
	}
	#endregion
}
