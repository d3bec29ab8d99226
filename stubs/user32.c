/*
 * Stand-in for Windows' user32.dll on X11, so that the program's mouse actions
 * run on a Linux X server. It exports only the functions WindowsHelper imports:
 * windows through Xlib, pointer moves and button presses through XTest, and the
 * last input's time through the MIT-SCREEN-SAVER extension.
 * Build: cc -shared -fPIC -o stubs/libuser32.so stubs/user32.c -lX11 -lXtst -lXss
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/XTest.h>
#include <X11/extensions/scrnsaver.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define MOUSEEVENTF_LEFTDOWN 0x0002
#define MOUSEEVENTF_LEFTUP 0x0004

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { uint32_t cbSize; uint32_t dwTime; } LASTINPUTINFO;

static Display *display(void)
{
    static Display *dpy;
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    return dpy;
}

static Window find_by_name(Display *dpy, Window w, const char *title)
{
    char *name = NULL;
    if (XFetchName(dpy, w, &name) && name) {
        int same = strcmp(name, title) == 0;
        XFree(name);
        if (same)
            return w;
    }
    Window root, parent, *children = NULL, found = 0;
    unsigned int n = 0;
    if (!XQueryTree(dpy, w, &root, &parent, &children, &n))
        return 0;
    for (unsigned int i = 0; i < n && !found; i++)
        found = find_by_name(dpy, children[i], title);
    if (children)
        XFree(children);
    return found;
}

/* Class names are not used on X11; the window is found by its WM_NAME. */
void *FindWindow(const char *class_name, const char *window_name)
{
    Display *dpy = display();
    (void)class_name;
    if (!dpy || !window_name)
        return NULL;
    return (void *)(uintptr_t)find_by_name(dpy, DefaultRootWindow(dpy), window_name);
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    Display *dpy = display();
    XWindowAttributes attrs;
    Window child;
    int x, y;
    if (!dpy || !XGetWindowAttributes(dpy, (Window)(uintptr_t)hwnd, &attrs))
        return 0;
    XTranslateCoordinates(dpy, (Window)(uintptr_t)hwnd, DefaultRootWindow(dpy), 0, 0, &x, &y, &child);
    rect->left = x;
    rect->top = y;
    rect->right = x + attrs.width;
    rect->bottom = y + attrs.height;
    return 1;
}

int SetCursorPos(int x, int y)
{
    Display *dpy = display();
    if (!dpy)
        return 0;
    XTestFakeMotionEvent(dpy, -1, x, y, CurrentTime);
    XSync(dpy, False);
    return 1;
}

void mouse_event(uint32_t flags, int dx, int dy, uint32_t data, uintptr_t extra_info)
{
    Display *dpy = display();
    (void)dx; (void)dy; (void)data; (void)extra_info;
    if (!dpy)
        return;
    if (flags & MOUSEEVENTF_LEFTDOWN)
        XTestFakeButtonEvent(dpy, 1, True, CurrentTime);
    if (flags & MOUSEEVENTF_LEFTUP)
        XTestFakeButtonEvent(dpy, 1, False, CurrentTime);
    XSync(dpy, False);
}

/* dwTime is now minus the idle time, in milliseconds of CLOCK_MONOTONIC (Environment.TickCount's clock). */
int GetLastInputInfo(LASTINPUTINFO *info)
{
    Display *dpy = display();
    XScreenSaverInfo *ss;
    struct timespec now;
    if (!dpy || !(ss = XScreenSaverAllocInfo()))
        return 0;
    XScreenSaverQueryInfo(dpy, DefaultRootWindow(dpy), ss);
    clock_gettime(CLOCK_MONOTONIC, &now);
    info->dwTime = (uint32_t)((uint64_t)now.tv_sec * 1000 + now.tv_nsec / 1000000 - ss->idle);
    XFree(ss);
    return 1;
}
