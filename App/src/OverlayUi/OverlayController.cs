/*
 * Keeps one overlay window aligned over a host window's client area. Create measures the host's
 * client rectangle, converts its origin to screen coordinates, optionally squares the size to the
 * height, then creates, styles and shows the overlay. Reposition repeats the same measurement and
 * moves the overlay, and SetText changes its caption. SetText and Reposition do nothing until
 * Create has made a window, and Destroy releases the native window.
 */
namespace OverlayUi;

using System;
using System.Drawing;
using System.Windows.Interop;
using NativeWindowInterop;
using QuateLin.Common.WinApi;

internal class OverlayController {
    private IntPtr hostHandle;
    private OverlayWindow overlayWindow;
    private readonly string className;
    private bool visible;
    private IntPtr parentWindow;
    private bool keepAspect;
    protected WindowInteropHelper interopHelper;
    private bool isActive;
    private string title;

    public bool GetVisible() {
        return visible;
    }

    public void SetVisible(bool value) {
        visible = value;
    }

    public IntPtr GetParentWindow() {
        return parentWindow;
    }

    private void SetParentWindow(IntPtr value) {
        parentWindow = value;
    }

    public bool GetKeepAspect() {
        return keepAspect;
    }

    public void SetKeepAspect(bool value) {
        keepAspect = value;
    }

    public bool GetIsActive() {
        return isActive;
    }

    public void SetIsActive(bool value) {
        isActive = value;
    }

    public string Title {
        get { return title; }
        private set { this.title = value; }
    }

    public WindowProcDelegate GetWindowProc() {
        return overlayWindow.GetWindowProc();
    }

    public OverlayController(string className) {
        this.className = className;

        hostHandle = IntPtr.Zero;

        SetParentWindow(IntPtr.Zero);

        SetVisible(false);

        SetIsActive(false);
    }

    public void Create(IntPtr host, string windowTitle) {
        // Only the first call creates a window; later calls, even with another host, return at
        // once.
        if (overlayWindow != null) return;

        hostHandle = host;

        RECT rect = new RECT();
        WinApi.GetClientRect(hostHandle, ref rect);

        Point location = new Point(rect.Left, rect.Top);
        // The client origin is converted to screen coordinates because the popup overlay is placed
        // on the screen, not inside the host.
        WinApi.ClientToScreen(hostHandle, ref location);

        var width = (rect.Right - rect.Left);
        var height = (rect.Bottom - rect.Top);
        // With keep aspect on, the overlay is square: an 800×600 client area gives a 600×600
        // overlay at the same top-left corner.
        if (GetKeepAspect()) {
            width = height;
        }

        Size size = new Size(width, height);
        uint style = 0x84000000; // popup + clipsiblings
        uint exStyle = 0x08080004; // noactivate + layered + noparentnotify
        overlayWindow = new OverlayWindow(className, windowTitle, hostHandle, style, exStyle, location, size);

        // Styling, showing, the active flag and the title are applied only when the native window
        // was actually created.
        if (overlayWindow.Handle() != IntPtr.Zero) {
            WinApi.SetLayeredWindowAttributes(overlayWindow.Handle(), 0, 0, 0x2);
            WinApi.ShowWindow(overlayWindow.Handle(), ShowWindowCommands.Show);

            SetIsActive(true);
            Title = windowTitle;
        }

        // Records the overlay's own handle, not the host's, and this is zero if creation failed.
        SetParentWindow(overlayWindow.Handle());
    }

    public void SetText(string text) {
        if (overlayWindow == null) return;
        WinApi.SetWindowText(overlayWindow.Handle(), text);
        Title = text;
    }

    public void Reposition() {
        // Returns early if there is no host, no overlay yet, or the native window was never
        // created.
        if (hostHandle == IntPtr.Zero || overlayWindow == null || overlayWindow.Handle() == IntPtr.Zero)
            return;

        RECT rect = new RECT();
        WinApi.GetClientRect(hostHandle, ref rect);

        Point location = new Point(rect.Left, rect.Top);
        WinApi.ClientToScreen(hostHandle, ref location);

        Size size = new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);

        // Same sizing rule as Create; MoveWindow is told not to repaint.
        var width = GetKeepAspect() ? size.Height : size.Width;
        WinApi.MoveWindow(overlayWindow.Handle(), location.X, location.Y, width, size.Height, false);
    }

    public void Destroy() {
        overlayWindow?.Dispose();
    }
}
