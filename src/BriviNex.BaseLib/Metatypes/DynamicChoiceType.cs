using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Metatypes
{
	/// <summary>
	/// A choice type whose choices, each identified by a GUID, are added at run time. Each choice carries attributes
	/// (such as <see cref="DisplayNameAttribute"/> and <see cref="DescriptionAttribute"/>) that describe it.
	/// Enumerating the type gives the choices in the order they were added.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	public class DynamicChoiceType : IEnumerable<Guid>
	{
		[NotNull]
		private readonly List<KeyValuePair<Guid, AttributeCollection>> _choices = new();

		/// <summary>
		/// Initializes a new instance with no choices.
		/// </summary>
		public DynamicChoiceType()
		{
		}

		/// <summary>
		/// Initializes a new instance with the choices of another one.
		/// </summary>
		/// <param name="choiceType">The choice type to copy.</param>
		public DynamicChoiceType([NotNull] DynamicChoiceType choiceType)
		{
			Always.RequiresNotNull(choiceType, nameof(choiceType));
			lock (choiceType._choices)
			{
				_choices.AddRange(choiceType._choices);
			}
		}

		/// <summary>
		/// Gets the number of choices.
		/// </summary>
		public int Count
		{
			get
			{
				lock (_choices)
				{
					return _choices.Count;
				}
			}
		}

		/// <summary>
		/// Gets the attributes of the given choice; an empty collection for a choice the type does not have.
		/// </summary>
		/// <param name="choice">The choice.</param>
		[NotNull]
		public AttributeCollection GetChoiceAttributeCollection(Guid choice)
		{
			lock (_choices)
			{
				foreach (KeyValuePair<Guid, AttributeCollection> pair in _choices)
				{
					if (pair.Key == choice)
					{
						return pair.Value;
					}
				}
			}
			return AttributeCollection.Empty;
		}

		/// <summary>
		/// Adds a choice with its attributes, unless the type already has that choice.
		/// </summary>
		/// <param name="choice">The choice to add.</param>
		/// <param name="attributes">The attributes describing the choice.</param>
		/// <returns>True if the choice was added; false if it was there already.</returns>
		public bool WeakAdd(Guid choice, [NotNull, ItemNotNull] params Attribute[] attributes)
		{
			Always.RequiresNotNull(attributes, nameof(attributes));
			lock (_choices)
			{
				if (_choices.Any(pair => pair.Key == choice))
				{
					return false;
				}
				_choices.Add(new KeyValuePair<Guid, AttributeCollection>(choice, new AttributeCollection(attributes)));
				return true;
			}
		}

		/// <summary>
		/// Returns an enumerator over the choices, in the order they were added.
		/// </summary>
		public IEnumerator<Guid> GetEnumerator()
		{
			lock (_choices)
			{
				return _choices.Select(pair => pair.Key).ToList().GetEnumerator();
			}
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
