using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Provides access to settings for <see cref = "IEasyUAServer"/> objects.
	/// </summary>
	[JetBrains.Annotations.PublicAPI]
	[System.Runtime.InteropServices.ComVisible(false)]
	[BaseLib.Annotations.ExceptionContractAnnotation(true)]
	[System.ComponentModel.Description("Provides access to settings for IEasyUAServer objects.")]
	public interface IEasyUAServerSettings
	{
		/// <summary>
		/// Contains parameters that influence the behavior of just this instance of the component.
		/// </summary>
		[System.ComponentModel.Description("Contains parameters that influence the behavior of just this instance of the component.")]
		[BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[JetBrains.Annotations.NotNull]
		EasyUAServerInstanceParameters InstanceParameters
		{
			// Reading the parameters never throws, so callers can query them at any time without
			// guarding the call.
			[BaseLib.Annotations.ThrowsNothing]
			get;
			// Assigning null is rejected with ArgumentNullException, which keeps the getter's
			// non-null contract true.
			[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
			// ReSharper disable once UnusedMemberInSuper.Global
			set;
		}
	}
}
