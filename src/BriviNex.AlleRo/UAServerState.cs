using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAServerState</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UAServerState</b> class represents a current state of the Server.</para>
	/// </remarks>
	[ComVisible(false)]
	public enum UAServerState
	{
		/// <summary>
		/// Server state "Running".
		/// </summary>
		Running = 0,

		/// <summary>
		/// Server state "Failed".
		/// </summary>
		Failed = 1,

		/// <summary>
		/// Server state "No Configuration".
		/// </summary>
		NoConfiguration = 2,

		/// <summary>
		/// Server state "Suspended".
		/// </summary>
		Suspended = 3,

		/// <summary>
		/// Server state "Shutdown".
		/// </summary>
		Shutdown = 4,

		/// <summary>
		/// Server state "Test".
		/// </summary>
		Test = 5,

		/// <summary>
		/// Server state "CommunicationFault".
		/// </summary>
		CommunicationFault = 6,

		/// <summary>
		/// Server state "Unknown".
		/// </summary>
		Unknown = 7,
	}
}
