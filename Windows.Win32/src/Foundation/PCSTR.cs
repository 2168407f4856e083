using System.Text;

namespace Windows.Win32.Foundation;

/// <summary>
/// Represents a pointer to a constant, null-terminated string of 8-bit Windows (ANSI) characters.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{DebuggerDisplay}")]
public readonly unsafe struct PCSTR : global::System.IEquatable<global::Windows.Win32.Foundation.PCSTR>
{
    /// <summary>
    /// Represents the native pointer value.
    /// </summary>
    public readonly byte* Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="global::Windows.Win32.Foundation.PCSTR" /> struct.
    /// </summary>
    /// <param name="value">The native pointer value.</param>
    public PCSTR(byte* value) => this.Value = value;

    /// <summary>
    /// Defines an implicit conversion of a <see cref="global::Windows.Win32.Foundation.PCSTR" /> to a native pointer to an 8-bit Windows (ANSI) character.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static implicit operator byte*(global::Windows.Win32.Foundation.PCSTR value) => value.Value;

    /// <summary>
    /// Defines an explicit conversion of a native pointer to an 8-bit Windows (ANSI) character to a <see cref="global::Windows.Win32.Foundation.PCSTR" />.
    /// </summary>
    /// <param name="value">The value to convert.</param>
    /// <returns>The result of the conversion.</returns>
    public static explicit operator global::Windows.Win32.Foundation.PCSTR(byte* value) => new global::Windows.Win32.Foundation.PCSTR(value);

    /// <inheritdoc/>
    public bool Equals(global::Windows.Win32.Foundation.PCSTR other) => this.Value == other.Value;

    /// <inheritdoc/>
    public override bool Equals(object obj) => obj is global::Windows.Win32.Foundation.PCSTR other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => (int)this.Value;

    /// <summary>
    /// Gets the length of this string, in bytes.
    /// </summary>
    public int Length
    {
        get
        {
            byte* value = this.Value;

            if (value == null)
            {
                return 0;
            }

            while (*value != 0)
            {
                value++;
            }

            return checked((int)(value - this.Value));
        }
    }

    /// <inheritdoc/>
    public override string ToString() => this.Value == null ? null : new string((sbyte*)this.Value, 0, this.Length, Encoding.Default);

    private string DebuggerDisplay => ToString();
}
