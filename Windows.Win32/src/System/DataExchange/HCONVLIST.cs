using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.System.DataExchange;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
[DebuggerDisplay("{Value}")]
public readonly unsafe struct HCONVLIST : IEquatable<HCONVLIST>
{
    public readonly void* Value;

    public HCONVLIST(void* value) => this.Value = value;

    public HCONVLIST(nint value) : this((void*)value) { }

    public static HCONVLIST Null => default;
    public bool IsNull => (nint)this.Value == 0;

    public static implicit operator void*(HCONVLIST value) => value.Value;

    public static explicit operator HCONVLIST(void* value) => new HCONVLIST(value);

    public static bool operator ==(HCONVLIST left, HCONVLIST right) => left.Value == right.Value;

    public static bool operator !=(HCONVLIST left, HCONVLIST right) => !(left == right);

    public bool Equals(HCONVLIST other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object? obj) => obj is HCONVLIST other && this.Equals(other);

    public override int GetHashCode() => unchecked((int)this.Value);

    public override string ToString() => $"0x{(nuint)this.Value:x}";

    public static implicit operator IntPtr(HCONVLIST value) => new IntPtr(value.Value);

    public static explicit operator HCONVLIST(nint value) => new HCONVLIST((void*)value);

    public static explicit operator HCONVLIST(nuint value) => new HCONVLIST((void*)value);
}
