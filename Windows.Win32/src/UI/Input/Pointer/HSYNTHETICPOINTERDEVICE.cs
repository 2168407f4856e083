using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.UI.Input.Pointer
{
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
    public readonly unsafe struct HSYNTHETICPOINTERDEVICE : IEquatable<HSYNTHETICPOINTERDEVICE>
    {
        public readonly void* Value;

        public HSYNTHETICPOINTERDEVICE(void* value)
        {
            Value = value;
        }

        public HSYNTHETICPOINTERDEVICE(IntPtr value) : this(value.ToPointer()) { }

        public static HSYNTHETICPOINTERDEVICE Null => default;

        public bool IsNull => (nuint)Value == 0;

        public static implicit operator void*(HSYNTHETICPOINTERDEVICE value) => value.Value;

        public static explicit operator HSYNTHETICPOINTERDEVICE(void* value) => new HSYNTHETICPOINTERDEVICE(value);

        public static bool operator ==(HSYNTHETICPOINTERDEVICE left, HSYNTHETICPOINTERDEVICE right) => left.Value == right.Value;

        public static bool operator !=(HSYNTHETICPOINTERDEVICE left, HSYNTHETICPOINTERDEVICE right) => !(left == right);

        public bool Equals(HSYNTHETICPOINTERDEVICE other) => Value == other.Value;

        public override bool Equals(object? obj) => obj is HSYNTHETICPOINTERDEVICE value && Equals(value);

        public override int GetHashCode() => unchecked((int)Value);

        public override string ToString() => string.Format("0x{0:x}", (nuint)Value);

        public static implicit operator IntPtr(HSYNTHETICPOINTERDEVICE value) => new IntPtr(value.Value);

        public static explicit operator HSYNTHETICPOINTERDEVICE(IntPtr value) => new HSYNTHETICPOINTERDEVICE(value.ToPointer());

        public static explicit operator HSYNTHETICPOINTERDEVICE(UIntPtr value) => new HSYNTHETICPOINTERDEVICE(value.ToPointer());
    }
}
