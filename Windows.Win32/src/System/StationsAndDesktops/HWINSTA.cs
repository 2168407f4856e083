/*
 * Gives a native pointer a type of its own so it is passed only where this kind of handle is
 * expected, with a zero pointer standing for none. The struct is readonly and holds just that
 * pointer, so copies are cheap and identical; ==, Equals and GetHashCode agree on the pointer
 * value, which keeps instances usable as dictionary keys.
 */
namespace Windows.Win32.System.StationsAndDesktops;

/// <summary>
/// A Handle to a Window Station
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HWINSTA : global::System.IEquatable<global::Windows.Win32.System.StationsAndDesktops.HWINSTA>
{
    public readonly unsafe void* Value;

    public unsafe HWINSTA(void* value) => Value = value;

    public unsafe HWINSTA(nint value)
        : this((void*)value)
    {
    }

    public static HWINSTA Null => default;

    /// <summary>
    /// True only when the pointer is zero, as for HWINSTA.Null or a default instance.
    /// </summary>
    public unsafe bool IsNull => Value == default;

    public static unsafe implicit operator void*(global::Windows.Win32.System.StationsAndDesktops.HWINSTA value) => value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HWINSTA(void* value) => new global::Windows.Win32.System.StationsAndDesktops.HWINSTA(value);

    public static unsafe bool operator ==(global::Windows.Win32.System.StationsAndDesktops.HWINSTA left, global::Windows.Win32.System.StationsAndDesktops.HWINSTA right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(global::Windows.Win32.System.StationsAndDesktops.HWINSTA left, global::Windows.Win32.System.StationsAndDesktops.HWINSTA right) => !(left == right);

    public unsafe bool Equals(global::Windows.Win32.System.StationsAndDesktops.HWINSTA other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is global::Windows.Win32.System.StationsAndDesktops.HWINSTA other && Equals(other);

    public override unsafe int GetHashCode() => unchecked((int)this.Value);

    /// <summary>
    /// Prints the pointer as hexadecimal with a 0x prefix, so a pointer of 4096 prints as 0x1000.
    /// </summary>
    public override unsafe string ToString() => string.Format("0x{0:x}", (nuint)this.Value);

    public static unsafe implicit operator nint(global::Windows.Win32.System.StationsAndDesktops.HWINSTA value) => (nint)value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HWINSTA(nint value) => new global::Windows.Win32.System.StationsAndDesktops.HWINSTA((void*)value);

    /// <summary>
    /// Reinterprets the unsigned integer's bits as the pointer; converting back through nint gives
    /// the same bits, shown as a negative number when the top bit is set.
    /// </summary>
    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HWINSTA(nuint value) => new global::Windows.Win32.System.StationsAndDesktops.HWINSTA((void*)value);
}
