using System;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	/// <content>
	/// The private part of EasyUASubscribeDataSetArguments class.
	/// </content>
	public partial class EasyUASubscribeDataSetArguments
	{
		#region Private methods

		/// <summary>
		/// A deep copy of this instance.
		/// </summary>
		[NotNull]
		private EasyUASubscribeDataSetArguments DeepClone()
		{
            // The copy shares the callback delegate with the source and copies the rest through
            // the base copy constructor.
            return new EasyUASubscribeDataSetArguments(this);
        }

		/// <summary>
		/// Checks whether the passed object is semantically equal to this instance.
		/// </summary>
        private bool Equals([NotNull] EasyUASubscribeDataSetArguments other)
		{
			// The delegates are compared with static Equals, so two null callbacks are equal. Two
			// delegates are equal when they have the same target and method.
			return base.Equals(other)
				&& Equals(Callback, other.Callback);
        }
		#endregion
	}
}
