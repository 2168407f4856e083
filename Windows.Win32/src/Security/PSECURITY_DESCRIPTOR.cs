using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Security;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
[DebuggerDisplay("{Value}")]
public readonly unsafe struct PSECURITY_DESCRIPTOR : IEquatable<PSECURITY_DESCRIPTOR>
{
    public readonly void* Value;

    public PSECURITY_DESCRIPTOR(void* value) => this.Value = value;

    public PSECURITY_DESCRIPTOR(IntPtr value) : this(value.ToPointer()) { }

    public static PSECURITY_DESCRIPTOR Null => default;
    public bool IsNull => (nint)this.Value == 0;

    public static implicit operator void*(PSECURITY_DESCRIPTOR value) => value.Value;

    public static explicit operator PSECURITY_DESCRIPTOR(void* value) => new PSECURITY_DESCRIPTOR(value);

    public static bool operator ==(PSECURITY_DESCRIPTOR left, PSECURITY_DESCRIPTOR right) => left.Value == right.Value;

    public static bool operator !=(PSECURITY_DESCRIPTOR left, PSECURITY_DESCRIPTOR right) => !(left == right);

    public bool Equals(PSECURITY_DESCRIPTOR other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object? obj) => obj is PSECURITY_DESCRIPTOR other && this.Equals(other);

    public override int GetHashCode() => unchecked((int)this.Value);

    public override string ToString() => $"0x{(nuint)this.Value:x}";

    public static implicit operator IntPtr(PSECURITY_DESCRIPTOR value) => new IntPtr(value.Value);

    public static explicit operator PSECURITY_DESCRIPTOR(nint value) => new PSECURITY_DESCRIPTOR((void*)value);

    public static explicit operator PSECURITY_DESCRIPTOR(nuint value) => new PSECURITY_DESCRIPTOR((void*)value);
}
