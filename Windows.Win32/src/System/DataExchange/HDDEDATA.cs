using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.System.DataExchange;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
[DebuggerDisplay("{Value}")]
public readonly unsafe struct HDDEDATA : IEquatable<HDDEDATA>
{
    public readonly void* Value;

    public HDDEDATA(void* value) => this.Value = value;

    public HDDEDATA(nint value) : this((void*)value) { }

    public static HDDEDATA Null => default;
    public bool IsNull => (nint)this.Value == 0;

    public static implicit operator void*(HDDEDATA value) => value.Value;

    public static explicit operator HDDEDATA(void* value) => new HDDEDATA(value);

    public static bool operator ==(HDDEDATA left, HDDEDATA right) => left.Value == right.Value;

    public static bool operator !=(HDDEDATA left, HDDEDATA right) => !(left == right);

    public bool Equals(HDDEDATA other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object? obj) => obj is HDDEDATA other && this.Equals(other);

    public override int GetHashCode() => unchecked((int)this.Value);

    public override string ToString() => $"0x{(nuint)this.Value:x}";

    public static implicit operator IntPtr(HDDEDATA value) => new IntPtr(value.Value);

    public static explicit operator HDDEDATA(nint value) => new HDDEDATA((void*)value);

    public static explicit operator HDDEDATA(nuint value) => new HDDEDATA((void*)value);
}
