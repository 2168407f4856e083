/*
 * Wraps four kinds of native handles as typed structs over one raw pointer, and declares two
 * sequential structs whose fields include those handles. Each handle struct stores a single void*
 * and compares, hashes and prints by that address. Conversions out to void* and nint are implicit,
 * while conversions in from pointers are explicit, so a raw pointer must be cast to become a
 * handle of a given kind. MENUBARINFO packs two flags and a signed 30-bit value into one int, and
 * WINDOWPLACEMENT exposes one of its fields through a property.
 */
namespace Windows.Win32.UI.WindowsAndMessaging;

#pragma warning disable SA1649 // File name should match first type name

/// <summary>
/// A readonly struct with one pointer field, so it is pointer-sized; default(HDWP) holds a null
/// pointer, which Null returns and IsNull detects.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HDWP : global::System.IEquatable<HDWP>
{
    public readonly unsafe void* Value;
    public unsafe HDWP(void* value) => this.Value = value;
    /// <summary>
    /// Goes through IntPtr to reach void*, so an nint of 0 builds the same value as Null.
    /// </summary>
    public unsafe HDWP(nint value) : this((void*)(global::System.IntPtr)value)
    {
    }
    public unsafe static HDWP Null => default(HDWP);
    public unsafe bool IsNull => (nuint)(nint)this.Value == 0;
    /// <summary>
    /// Implicit outward and explicit inward, so a void*, IntPtr or UIntPtr needs a cast before it
    /// can pass as this handle type, while a handle passes freely where a pointer or nint is
    /// expected.
    /// </summary>
    public static unsafe implicit operator void*(HDWP value) => value.Value;
    public static unsafe explicit operator HDWP(void* value) => new HDWP(value);
    public static unsafe bool operator ==(HDWP left, HDWP right) => (nint)left.Value == (nint)right.Value;
    public static bool operator !=(HDWP left, HDWP right) => !(left == right);
    public unsafe bool Equals(HDWP other) => (nint)this.Value == (nint)other.Value;
    /// <summary>
    /// Returns false for null or for a boxed value of any other type, including another handle
    /// struct holding the same address.
    /// </summary>
    public override bool Equals(object obj) => obj is HDWP && this.Equals((HDWP)obj);
    /// <summary>
    /// Casts the pointer to int, so on a 64-bit process only its low 32 bits feed the hash; equal
    /// handles still hash equally.
    /// </summary>
    public override unsafe int GetHashCode() => (int)this.Value;
    /// <summary>
    /// Prints the address in lowercase hex with a 0x prefix, e.g. an address of 255 gives "0xff"
    /// and Null gives "0x0".
    /// </summary>
    public override unsafe string ToString() => $"0x{(nuint)this.Value:x}";
    public static unsafe implicit operator nint(HDWP value) => new global::System.IntPtr(value.Value);
    public static unsafe explicit operator HDWP(global::System.IntPtr value) => new HDWP(value.ToPointer());
    public static unsafe explicit operator HDWP(global::System.UIntPtr value) => new HDWP(value.ToPointer());
}
/// <summary>
/// Same members as HDWP; because each handle is its own struct, an HHOOK cannot be compared with or
/// assigned to another handle type without passing through void* or nint.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HHOOK : global::System.IEquatable<HHOOK>
{
    public readonly unsafe void* Value;
    public unsafe HHOOK(void* value) => this.Value = value;
    public unsafe HHOOK(nint value) : this((void*)(global::System.IntPtr)value)
    {
    }
    public unsafe static HHOOK Null => default(HHOOK);
    public unsafe bool IsNull => (nuint)(nint)this.Value == 0;
    public static unsafe implicit operator void*(HHOOK value) => value.Value;
    public static unsafe explicit operator HHOOK(void* value) => new HHOOK(value);
    public static unsafe bool operator ==(HHOOK left, HHOOK right) => (nint)left.Value == (nint)right.Value;
    public static bool operator !=(HHOOK left, HHOOK right) => !(left == right);
    public unsafe bool Equals(HHOOK other) => (nint)this.Value == (nint)other.Value;
    public override bool Equals(object obj) => obj is HHOOK && this.Equals((HHOOK)obj);
    public override unsafe int GetHashCode() => (int)this.Value;
    public override unsafe string ToString() => $"0x{(nuint)this.Value:x}";
    public static unsafe implicit operator nint(HHOOK value) => new global::System.IntPtr(value.Value);
    public static unsafe explicit operator HHOOK(global::System.IntPtr value) => new HHOOK(value.ToPointer());
    public static unsafe explicit operator HHOOK(global::System.UIntPtr value) => new HHOOK(value.ToPointer());
}
/// <summary>
/// Repeats the HDWP pattern: equality and hashing use the stored address only.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HICON : global::System.IEquatable<HICON>
{
    public readonly unsafe void* Value;
    public unsafe HICON(void* value) => this.Value = value;
    public unsafe HICON(nint value) : this((void*)(global::System.IntPtr)value)
    {
    }
    public unsafe static HICON Null => default(HICON);
    public unsafe bool IsNull => (nuint)(nint)this.Value == 0;
    public static unsafe implicit operator void*(HICON value) => value.Value;
    public static unsafe explicit operator HICON(void* value) => new HICON(value);
    public static unsafe bool operator ==(HICON left, HICON right) => (nint)left.Value == (nint)right.Value;
    public static bool operator !=(HICON left, HICON right) => !(left == right);
    public unsafe bool Equals(HICON other) => (nint)this.Value == (nint)other.Value;
    public override bool Equals(object obj) => obj is HICON && this.Equals((HICON)obj);
    public override unsafe int GetHashCode() => (int)this.Value;
    public override unsafe string ToString() => $"0x{(nuint)this.Value:x}";
    public static unsafe implicit operator nint(HICON value) => new global::System.IntPtr(value.Value);
    public static unsafe explicit operator HICON(global::System.IntPtr value) => new HICON(value.ToPointer());
    public static unsafe explicit operator HICON(global::System.UIntPtr value) => new HICON(value.ToPointer());
}
/// <summary>
/// Repeats the HDWP pattern; it is also the type of MENUBARINFO.hMenu below.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{Value}")]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public readonly struct HMENU : global::System.IEquatable<HMENU>
{
    public readonly unsafe void* Value;
    public unsafe HMENU(void* value) => this.Value = value;
    public unsafe HMENU(nint value) : this((void*)(global::System.IntPtr)value)
    {
    }
    public unsafe static HMENU Null => default(HMENU);
    public unsafe bool IsNull => (nuint)(nint)this.Value == 0;
    public static unsafe implicit operator void*(HMENU value) => value.Value;
    public static unsafe explicit operator HMENU(void* value) => new HMENU(value);
    public static unsafe bool operator ==(HMENU left, HMENU right) => (nint)left.Value == (nint)right.Value;
    public static bool operator !=(HMENU left, HMENU right) => !(left == right);
    public unsafe bool Equals(HMENU other) => (nint)this.Value == (nint)other.Value;
    public override bool Equals(object obj) => obj is HMENU && this.Equals((HMENU)obj);
    public override unsafe int GetHashCode() => (int)this.Value;
    public override unsafe string ToString() => $"0x{(nuint)this.Value:x}";
    public static unsafe implicit operator nint(HMENU value) => new global::System.IntPtr(value.Value);
    public static unsafe explicit operator HMENU(global::System.IntPtr value) => new HMENU(value.ToPointer());
    public static unsafe explicit operator HMENU(global::System.UIntPtr value) => new HMENU(value.ToPointer());
}
/// <summary>
/// Field order fixes the memory layout, since a C# struct is laid out sequentially by default; the
/// packed int at the end is meant to be read and written through the three properties below.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public struct MENUBARINFO
{
    public uint cbSize;
    public Windows.Win32.Foundation.RECT rcBar;
    public HMENU hMenu;
    public Windows.Win32.Foundation.HWND hwndMenu;
    /// <summary>
    /// Bit 0 holds fBarFocused, bit 1 holds fFocused, and bits 2 to 31 hold fUnused.
    /// </summary>
    public int _bitfield;
    public bool fBarFocused
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        readonly get => (this._bitfield & 0x1) != 0;
        // Sets or clears only bit 0, leaving the other 31 bits as they were; the fFocused setter
        // does the same for bit 1.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        set => this._bitfield = value ? this._bitfield | 0x1 : this._bitfield & ~0x1;
    }
    public bool fFocused
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        readonly get => (this._bitfield & 0x2) != 0;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        set => this._bitfield = value ? this._bitfield | 0x2 : this._bitfield & ~0x2;
    }
    public int fUnused
    {
        // The right shift on int is arithmetic and sign-extends, so the 30-bit field reads back as
        // a signed value: with _bitfield equal to -1, fUnused is -1.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        readonly get => this._bitfield >> 2;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        set
        {
            // The range -536870912 to 536870911 is exactly what a signed 30-bit field holds; the
            // check runs only in debug builds, and in release builds a value outside it loses its
            // top two bits.
            global::System.Diagnostics.Debug.Assert(value >= -536870912 && value <= 536870911);
            // Keeps the two flag bits and writes value into the upper 30; for example, with both
            // flags set and value 5, _bitfield becomes 3 | 20 = 23, and reading gives 23 >> 2 = 5.
            this._bitfield = (this._bitfield & 0x00000003) | ((value & 0x3FFFFFFF) << 2);
        }
    }
}
/// <summary>
/// Fields are laid out in declaration order; showCmd is a property over the private _showCmd, so it
/// adds no storage and the layout matches that of a public field.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.217+533aa1bddf.RR")]
public struct WINDOWPLACEMENT
{
    public uint length;
    public WINDOWPLACEMENT_FLAGS flags;
    private SHOW_WINDOW_CMD _showCmd;
    public global::System.Drawing.Point ptMinPosition;
    public global::System.Drawing.Point ptMaxPosition;
    public Windows.Win32.Foundation.RECT rcNormalPosition;
    /// <summary>
    /// Plain get and set with no checks, so any SHOW_WINDOW_CMD value, including one outside its
    /// named members, can be stored.
    /// </summary>
    public SHOW_WINDOW_CMD showCmd { get => this._showCmd; set => this._showCmd = value; }
}
