/*
 * Carries a native pointer as its own readonly value type, so calls that take this handle reject
 * other pointer-sized values unless they are cast explicitly. Conversions out to void* and nint
 * are implicit because they lose nothing, while conversions in from void*, nint and nuint must be
 * written out. Copies share the same pointer, and no member closes it.
 */
namespace Windows.Win32.System.StationsAndDesktops;

/// <summary>
/// A handle to a desktop.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HDESK : global::System.IEquatable<global::Windows.Win32.System.StationsAndDesktops.HDESK>
{
    public readonly unsafe void* Value;

    public unsafe HDESK(void* value) => Value = value;

    /// <summary>
    /// Reinterprets the integer as a pointer bit for bit, so new HDESK(0) equals Null.
    /// </summary>
    public unsafe HDESK(nint value)
        : this((void*)value)
    {
    }

    public static HDESK Null => default;

    public unsafe bool IsNull => Value == default;

    public static unsafe implicit operator void*(global::Windows.Win32.System.StationsAndDesktops.HDESK value) => value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HDESK(void* value) => new global::Windows.Win32.System.StationsAndDesktops.HDESK(value);

    /// <summary>
    /// Compares the two pointers as native integers; two instances are equal exactly when their
    /// pointer bits match.
    /// </summary>
    public static unsafe bool operator ==(global::Windows.Win32.System.StationsAndDesktops.HDESK left, global::Windows.Win32.System.StationsAndDesktops.HDESK right) => (nint)left.Value == (nint)right.Value;

    public static bool operator !=(global::Windows.Win32.System.StationsAndDesktops.HDESK left, global::Windows.Win32.System.StationsAndDesktops.HDESK right) => !(left == right);

    public unsafe bool Equals(global::Windows.Win32.System.StationsAndDesktops.HDESK other) => (nint)this.Value == (nint)other.Value;

    public override bool Equals(object obj) => obj is global::Windows.Win32.System.StationsAndDesktops.HDESK other && Equals(other);

    /// <summary>
    /// In a 64-bit process the high half is dropped, so different pointers can share a hash code.
    /// </summary>
    public override unsafe int GetHashCode() => unchecked((int)this.Value);

    public override unsafe string ToString() => string.Format("0x{0:x}", (nuint)this.Value);

    public static unsafe implicit operator nint(global::Windows.Win32.System.StationsAndDesktops.HDESK value) => (nint)value.Value;

    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HDESK(nint value) => new global::Windows.Win32.System.StationsAndDesktops.HDESK((void*)value);

    public static unsafe explicit operator global::Windows.Win32.System.StationsAndDesktops.HDESK(nuint value) => new global::Windows.Win32.System.StationsAndDesktops.HDESK((void*)value);
}
