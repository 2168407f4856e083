namespace Windows.Win32;

/// <summary>
/// Provides a representation of a fixed size buffer of some type T.
/// </summary>
/// <typeparam name="T">The type of the inline buffer.</typeparam>
public struct VariableLengthInlineArray<T> 
    where T : unmanaged
{
    /// <summary>
    /// Only the first element is declared; the buffer starts here.
    /// </summary>
    public T e0;
}
