using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.System.Power;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
[DebuggerDisplay("{Value}")]
public readonly struct HPOWERNOTIFY : IEquatable<HPOWERNOTIFY>
{
    public readonly nint Value;

    public HPOWERNOTIFY(nint value) => this.Value = value;

    public static HPOWERNOTIFY Null => default;
    public bool IsNull => this.Value == (nint)0;

    public static implicit operator nint(HPOWERNOTIFY value) => value.Value;

    public static explicit operator HPOWERNOTIFY(nint value) => new HPOWERNOTIFY(value);

    public static bool operator ==(HPOWERNOTIFY left, HPOWERNOTIFY right) => left.Value == right.Value;

    public static bool operator !=(HPOWERNOTIFY left, HPOWERNOTIFY right) => !(left == right);

    public bool Equals(HPOWERNOTIFY other) => this.Value == other.Value;

    public override bool Equals(object? obj) => obj is HPOWERNOTIFY other && this.Equals(other);

    public override int GetHashCode() => this.Value.GetHashCode();

    public override string ToString() => $"0x{this.Value:x}";
}
