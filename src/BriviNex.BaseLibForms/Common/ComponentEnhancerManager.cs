using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
	#region Assumptions

		//-:cnd:noEmit
		#if DEBUG
		//+:cnd:noEmit
		#pragma warning disable IDE0079
		#pragma warning disable IDE0022, IDE0051, IDE0052 // private method is unused
		//-:cnd:noEmit
		#endif
		//+:cnd:noEmit

	#endregion

	#region Tools

		//-:cnd:noEmit
		#if DEBUG
		//+:cnd:noEmit

		[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantIfElseBlock")]

		//-:cnd:noEmit
		#endif
		//+:cnd:noEmit

	#endregion

	internal class ComponentEnhancerManager<TComponent, TEnhancer>
		where TComponent : class, IComponent
		where TEnhancer : IDisposable
	{
		#region Private Fields

			[NotNull]
			private readonly Func<TComponent, TEnhancer> _createEnhancer;

			[NotNull]
			[ElementsNotNull]
			private readonly Dictionary<TComponent, TEnhancer> _enhancers = new Dictionary<TComponent, TEnhancer>(ReferenceEqualityComparer<TComponent>.Default);

		#endregion

		#region Object Invariant

			//-:cnd:noEmit
			#if DEBUG
			//+:cnd:noEmit

			[UsedImplicitly]
			private void ObjectInvariant()
			{
				// None at this moment.
			}

			//-:cnd:noEmit
			#endif
			//+:cnd:noEmit

		#endregion

		public ComponentEnhancerManager([NotNull] Func<TComponent, TEnhancer> createEnhancer)
		{
			_createEnhancer = createEnhancer;
		}

		#region Methods

			[CanBeNull]
			public TEnhancer FindEnhancer([NotNull] TComponent component)
			{
				return _enhancers.TryGetValue(component, out TEnhancer enhancer) ? enhancer : default;
			}

			[NotNull]
			public TEnhancer GetEnhancer([NotNull] TComponent component)
			{
				var enhancer = FindEnhancer(component);
				if (enhancer != null)
					return enhancer;
				enhancer = _createEnhancer(component);
				_enhancers.Add(component, enhancer);
				component.Disposed += Component_Disposed;
				return enhancer;
			}

			private void Component_Disposed([NotNull] object sender, [NotNull] EventArgs e)
			{
				var component = sender as TComponent;
				if (component == null)
					return;
				var enhancer = FindEnhancer(component);
				if (enhancer == null)
					return;
				_enhancers.Remove(component);
				enhancer.Dispose();
			}

		#endregion
	}
}
