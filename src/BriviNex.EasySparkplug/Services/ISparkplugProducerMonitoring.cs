/*
 * Exposes a Sparkplug producer's lifecycle as three payload-free events that monitoring code can
 * subscribe to, alongside the start state inherited from IReadOnlyStartable.
 */
namespace BriviNex.EasySparkplug.Services
{
	[global::System.ComponentModel.DescriptionAttribute("Allows monitoring of a Sparkplug producer (edge node or device).")]
	[BriviNex.BaseLib.Annotations.ExceptionContractAnnotationAttribute(true)]
	public interface ISparkplugProducerMonitoring : BriviNex.BaseLib.ComponentModel.IReadOnlyStartable
	{
		/// <summary>
		/// Each event uses the non-generic EventHandler, so handlers get only the sender and
		/// EventArgs; any producer details must be read from the sender.
		/// </summary>
		[global::System.ComponentModel.DescriptionAttribute("Raised when the producer is undergoing a birth sequence.")]
		[global::System.ComponentModel.DisplayNameAttribute("Birth")]
		event global::System.EventHandler Birth;

		[global::System.ComponentModel.DescriptionAttribute("Raised when the producer is undergoing a death sequence.")]
		[global::System.ComponentModel.DisplayNameAttribute("Death")]
		event global::System.EventHandler Death;

		[global::System.ComponentModel.DescriptionAttribute("Raised when the producer is undergoing a rebirth sequence.")]
		[global::System.ComponentModel.DisplayNameAttribute("Rebirth")]
		event global::System.EventHandler Rebirth;
	}
}
