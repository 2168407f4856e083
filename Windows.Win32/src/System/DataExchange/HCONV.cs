using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.System.DataExchange;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
[DebuggerDisplay("{Value}")]
public readonly unsafe struct HCONV : IEquatable<HCONV>
{
    public readonly void* Value;

    public HCONV(void* value) => this.Value = value;

    public HCONV(nint value) : this((void*)value) { }

    public static HCONV Null => default;
    public bool IsNull => (nint)this.Value == 0;

    public static implicit operator void*(HCONV value) => value.Value;

    public static explicit operator HCONV(void* value) => new HCONV(value);

    public static bool operator ==(HCONV left, HCONV right) => left.Value == right.Value;

    public static bool operator !=(HCONV left, HCONV right) => !(left == right);

    public bool Equals(HCONV other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object? obj) => obj is HCONV other && this.Equals(other);

    public override int GetHashCode() => unchecked((int)this.Value);

    public override string ToString() => $"0x{(nuint)this.Value:x}";

    public static implicit operator IntPtr(HCONV value) => new IntPtr(value.Value);

    public static explicit operator HCONV(nint value) => new HCONV((void*)value);

    public static explicit operator HCONV(nuint value) => new HCONV((void*)value);
}
