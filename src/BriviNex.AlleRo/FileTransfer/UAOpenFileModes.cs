using System;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
/// <summary>
/// Specifies how to open a file using <see cref="IEasyUAFileTransfer.OpenFile" />.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[Flags]
public enum UAOpenFileModes
{
	/// <summary>
	/// Open the file in read mode.
	/// </summary>
	Read = 0x01,
	/// <summary>
	/// Open the file in write mode.
	/// </summary>
	Write = 0x02,
	/// <summary>
	/// Erase the file if it already exist.
	/// </summary>
	EraseExisting = 0x04,
	/// <summary>
	/// Set the initial write position to the end of the file. Only applies if bitmask has the Write flag set.
	/// </summary>
	Append = 0x08,
	/// <summary>
	/// Not used (value 0xF0).
	/// </summary>
	Reserved = 0xF0,
}
}
