/*
 * Wraps one native window: the constructor registers a window class whose procedure passes every
 * message to the default handler, then creates the window and keeps its handle until Dispose
 * destroys it.
 */
namespace NativeWindowInterop;

using System;
using System.Drawing;
using System.Runtime.InteropServices;

internal class OverlayWindow : IDisposable {
    private bool disposed;
    private IntPtr handle;

    /// <summary>
    /// Held in a static field so the delegate stays reachable while native code may call the
    /// function pointer taken from it; one instance serves every window.
    /// </summary>
    private static WindowProcDelegate windowProc;

    public void Dispose() {
        Dispose(true);

        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing) {
        // The flag and the zeroed handle make repeat calls do nothing.
        if (!this.disposed) {
            if (handle != IntPtr.Zero) {
                NativeMethods.DestroyWindow(this.handle);
                this.handle = IntPtr.Zero;
            }

            this.disposed = true;
        }
    }

    public OverlayWindow(string className, string title, IntPtr parent, uint style, uint exStyle, Point location, Size size) {
        NativeMethods.WindowClass windowClass = new NativeMethods.WindowClass {
            lpszClassName = className,
            lpfnWndProc = Marshal.GetFunctionPointerForDelegate(windowProc)
        };
        var atom = NativeMethods.RegisterClass(ref windowClass);
        var lastError = Marshal.GetLastWin32Error();

        // A zero atom with error 1410 is let through, so a window reusing an already registered
        // class name still gets created.
        if (atom == 0 && lastError != 1410)
            throw new Exception(StringResources.ResourceStrings.GetString(22510));
        // A failed creation leaves the handle zero without throwing, so callers check Handle().
        handle = NativeMethods.CreateWindowEx(exStyle, className, title, style, location.X, location.Y, size.Width, size.Height, parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
    }

    public IntPtr Handle() {
        return handle;
    }

    private static IntPtr WindowProc(IntPtr hWnd, uint message, IntPtr wParam, IntPtr lParam) {
        return NativeMethods.DefWindowProc(hWnd, message, wParam, lParam);
    }

    public WindowProcDelegate GetWindowProc() {
        return windowProc;
    }

    static OverlayWindow() {
        windowProc = new WindowProcDelegate(WindowProc);
    }
}
