/*
 * Stores 520 UTF-16 chars inline and reads them as a string, either of a given length or up to the
 * first null.
 */
namespace Windows.Win32;

using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public unsafe struct __char_520
{
    private const int SpanLength = 520;

    public _FixedElementField_e__FixedBuffer Value;

    public readonly int Length => SpanLength;

    public readonly string ToString(int length)
    {
        // Accepts 0 through 520; any other length throws before any char is read.
        if (length < 0 || length > SpanLength)
        {
            throw new global::System.ArgumentOutOfRangeException(nameof(length), length, $"Length must be between 0 and the fixed array length, inclusive.");
        }

        fixed (char* p = &Value.FixedElementField)
        {
            return new string(p, 0, length);
        }
    }

    public override readonly unsafe string ToString()
    {
        int length;
        fixed (char* p = &Value.FixedElementField)
        {
            char* pLast = p + this.Length;
            char* pEnd = p;

            // Stops at the first null or after 520 chars, so a null at index 5 gives length 5.
            while (pEnd < pLast && *pEnd != 0)
            {
                pEnd++;
            }

            length = checked((int)(pEnd - p));
        }

        return ToString(length);
    }

    /// <summary>
    /// 1040 bytes is 520 chars of two bytes each, which fixes the buffer's size.
    /// </summary>
    [UnsafeValueType]
    [StructLayout(LayoutKind.Sequential, Size = 1040, CharSet = CharSet.Unicode)]
    public struct _FixedElementField_e__FixedBuffer
    {
        public char FixedElementField;
    }
}
