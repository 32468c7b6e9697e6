using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Abstract
{
	/// <summary>
	/// Wraps a value that is never null. Two wrappers of the same type are equal when their wrapped values are equal.
	/// </summary>
	/// <typeparam name="T">The type of the wrapped value.</typeparam>
	[CLSCompliant(true), ComVisible(false)]
	public class WrapperNonNull<T> : ICloneable
	{
		/// <summary>
		/// Initializes a new instance that wraps the given value.
		/// </summary>
		/// <param name="wrapped">The value to wrap.</param>
		public WrapperNonNull([NotNull] T wrapped)
		{
			Always.RequiresNotNull(wrapped, nameof(wrapped));
			Wrapped = wrapped;
		}

		/// <summary>
		/// A copy constructor; the copy wraps the same value.
		/// </summary>
		/// <param name="wrapper">The wrapper to copy.</param>
		public WrapperNonNull([NotNull] WrapperNonNull<T> wrapper)
			: this(Always.PassThroughNonNull(wrapper, nameof(wrapper)).Wrapped)
		{
		}

		/// <summary>
		/// Gets the wrapped value.
		/// </summary>
		[NotNull]
		public T Wrapped { get; }

		/// <summary>
		/// Creates a copy of this wrapper.
		/// </summary>
		public virtual object Clone() => new WrapperNonNull<T>(this);

		public override bool Equals(object obj)
		{
			if (obj is null || obj.GetType() != GetType())
			{
				return false;
			}
			return Equals(Wrapped, ((WrapperNonNull<T>)obj).Wrapped);
		}

		public override int GetHashCode() => Wrapped.GetHashCode();

		public override string ToString() => Wrapped.ToString();
	}
}
