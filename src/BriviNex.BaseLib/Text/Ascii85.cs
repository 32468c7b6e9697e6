namespace BriviNex.BaseLib.Text;

/// <summary>
/// Encodes binary data as Ascii85 text: each group of 4 bytes becomes 5 characters from <c>'!'</c> to <c>'u'</c>
/// (a group of 4 zero bytes becomes the single character <c>'z'</c>), and a final partial group of n bytes becomes
/// n + 1 characters.
/// </summary>
[ComVisible(false)]
public class Ascii85
{
	/// <summary>
	/// Encodes the bytes as Ascii85 text (without any start and end marks).
	/// </summary>
	/// <param name="bytes">The bytes to encode.</param>
	/// <returns>The encoded text.</returns>
	[NotNull]
	public string Encode([NotNull] byte[] bytes)
	{
		Always.RequiresNotNull(bytes, nameof(bytes));

		var stringBuilder = new StringBuilder((bytes.Length + 3) / 4 * 5);
		var characters = new char[5];
		for (int index = 0; index < bytes.Length; index += 4)
		{
			int count = Math.Min(4, bytes.Length - index);
			// The group is taken as a big-endian number, a partial group padded with zero bytes.
			uint value = 0;
			for (int i = 0; i < 4; i++)
				value = (value << 8) | (i < count ? bytes[index + i] : (uint)0);

			if (value == 0 && count == 4)
			{
				stringBuilder.Append('z');
				continue;
			}

			for (int i = 4; i >= 0; i--)
			{
				characters[i] = (char)('!' + value % 85);
				value /= 85;
			}
			stringBuilder.Append(characters, 0, count + 1);
		}
		return stringBuilder.ToString();
	}
}
