/*
 * Reserves 16 floats inline; Length reports that count.
 */
namespace Windows.Win32;

using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

public struct __float_16
{
    private const int SpanLength = 16;

    public _FixedElementField_e__FixedBuffer Value;

    public readonly int Length => SpanLength;

    /// <summary>
    /// 64 bytes is 16 floats of four bytes each, set by the Size attribute rather than the single
    /// field.
    /// </summary>
    [UnsafeValueType]
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public struct _FixedElementField_e__FixedBuffer
    {
        public float FixedElementField;
    }
}
