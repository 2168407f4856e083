/*
 * COM interface that gives a WinRT object the window handle to use as its owner.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlavex.AppBase.Microsoft
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    [Guid("3E68D4BD-7135-4D10-8018-9FB6D9F33FA1")]
    public interface IInitializeWithWindow { void Initialize(IntPtr hwnd); }
}
