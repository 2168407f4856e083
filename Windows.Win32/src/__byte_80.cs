/*
 * Reserves 80 bytes inline; Length reports that count.
 */
namespace Windows.Win32;

using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

public struct __byte_80
{
    private const int SpanLength = 80;

    public _FixedElementField_e__FixedBuffer Value;

    public readonly int Length => SpanLength;

    /// <summary>
    /// The Size attribute, not the single byte field, makes the buffer 80 bytes long.
    /// </summary>
    [UnsafeValueType]
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    public unsafe struct _FixedElementField_e__FixedBuffer
    {
        public byte FixedElementField;
    }
}
