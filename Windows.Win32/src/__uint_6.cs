/*
 * Holds six uint values inline within the struct as a fixed buffer.
 */
namespace Windows.Win32;

public unsafe struct __uint_6
{
	private const int SpanLength = 6;

	public fixed uint Value[SpanLength];

	/// <summary>
	/// Always reports six, the buffer's capacity, whatever the elements hold.
	/// </summary>
	public readonly int Length => SpanLength;
}
