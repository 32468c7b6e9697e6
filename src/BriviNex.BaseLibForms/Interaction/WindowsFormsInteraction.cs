using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Forms.Interaction
{
	/// <summary>
	/// Represents a high-level interaction with Windows Forms framework.
	/// </summary>
	/// <seealso href="1ujefb3j" />
	[CLSCompliant(true), ComVisible(false), Designable(false)]
	public abstract class WindowsFormsInteraction : DisposableObject
	{
		/// <summary>
		/// Creates an object; initializes it from arguments.
		/// </summary>
		///
		/// <seealso cref="!:WindowsFormsInteraction.InteractionProvider" />
		protected WindowsFormsInteraction([NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
		{
			// Guards the provider before it is stored, so the getter can never return null; the
			// copy constructor also reaches this check, since the source's provider is passed
			// here.
			Always.RequiresNotNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider));

			// Assigned once and only here: both constructors end in this line, so a copied
			// interaction shares the same provider instance as its source rather than a new one.
			this.InteractionProvider = windowsFormsInteractionProvider;
		}


		/// <summary>
		/// Creates an object; initializes it from arguments.
		/// </summary>
		///
		/// <seealso cref="!:WindowsFormsInteraction.InteractionProvider" />
		protected WindowsFormsInteraction([NotNull] WindowsFormsInteraction windowsFormsInteraction)
			: this(Always.PassThroughNonNull(windowsFormsInteraction, nameof(windowsFormsInteraction)).InteractionProvider)
		{
		}


		/// <summary>
		/// Gets the Windows Forms interaction provider.
		/// </summary>
		/// <value>
		/// The Windows Forms interaction provider.
		/// </value>
		[NotNull]
		protected WindowsFormsInteractionProvider InteractionProvider { get; }
	}
}
