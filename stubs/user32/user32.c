/* Stand-in for the Windows window functions (user32.dll) that FormMain imports, over X11.
   Mono's control handles are X11 window ids; a bad window id is ignored, never fatal. */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>

#define WM_ACTIVATE 0x0006
#define WM_SYSCOMMAND 0x0112
#define SC_MAXIMIZE 0xF030

typedef int (*WindowEnumProc)(intptr_t hwnd, intptr_t lparam);

static Display *dpy;
static int failed;
static XErrorHandler previous;

static int on_error(Display *d, XErrorEvent *e) { failed = 1; return 0; }

/* Every call runs between begin() and end(), which keep X errors of its own from ending the
   program and leave the caller's error handler as it was. */
static Display *begin(void)
{
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    if (dpy) {
        XSync(dpy, False);
        failed = 0;
        previous = XSetErrorHandler(on_error);
    }
    return dpy;
}

static int end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(previous);
    return !failed;
}

static Window *children(Window w, unsigned int *count, Window *parent)
{
    Window root, up = 0, *list = NULL;
    *count = 0;
    if (!XQueryTree(dpy, w, &root, &up, &list, count))
        *count = 0;
    if (parent)
        *parent = up;
    return list;
}

int MoveWindow(intptr_t hwnd, int x, int y, int width, int height, int redraw)
{
    if (!begin())
        return 0;
    if (hwnd && width > 0 && height > 0)
        XMoveResizeWindow(dpy, hwnd, x, y, width, height);
    return end() && hwnd;
}

/* WM_ACTIVATE raises the window; WM_SYSCOMMAND with SC_MAXIMIZE makes it fill its parent. */
int SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    if (!begin())
        return 0;
    if (hwnd && msg == WM_ACTIVATE && wparam)
        XRaiseWindow(dpy, hwnd);
    if (hwnd && msg == WM_SYSCOMMAND && wparam == SC_MAXIMIZE) {
        Window parent, root;
        int x, y;
        unsigned int count, width, height, border, depth;
        XFree(children(hwnd, &count, &parent));
        if (parent && XGetGeometry(dpy, parent, &root, &x, &y, &width, &height, &border, &depth))
            XMoveResizeWindow(dpy, hwnd, 0, 0, width, height);
    }
    end();
    return 0;
}

/* Waits up to two seconds for the first child window, since Mono's WaitForInputIdle returns at
   once, then calls func for each child until it returns 0. */
int EnumChildWindows(intptr_t hwnd, WindowEnumProc func, intptr_t lparam)
{
    unsigned int count = 0, i;
    Window *list = NULL;
    int tries;
    if (!begin())
        return 0;
    for (tries = 0; hwnd && tries < 40; tries++) {
        list = children(hwnd, &count, NULL);
        if (count > 0)
            break;
        usleep(50000);
    }
    end();
    for (i = 0; i < count; i++)
        if (!func(list[i], lparam))
            break;
    if (list)
        XFree(list);
    return count > 0;
}

/* A window manager lets go of a top-level window that is reparented away from it and may unmap
   it, so a window that showed is mapped again once the manager has had time to do so. */
intptr_t SetParent(intptr_t child, intptr_t parent)
{
    Window old = 0;
    unsigned int count;
    XWindowAttributes attributes;
    if (!begin())
        return 0;
    if (child && parent && XGetWindowAttributes(dpy, child, &attributes)) {
        XFree(children(child, &count, &old));
        XReparentWindow(dpy, child, parent, 0, 0);
        if (attributes.map_state != IsUnmapped) {
            XSync(dpy, False);
            usleep(200000);
            XMapWindow(dpy, child);
        }
    }
    return end() ? old : 0;
}

static Window find(Window w, const char *title)
{
    char *name = NULL;
    unsigned int count, i;
    Window found = 0, *list;
    if (XFetchName(dpy, w, &name) && name) {
        if (strcmp(name, title) == 0)
            found = w;
        XFree(name);
    }
    list = children(w, &count, NULL);
    for (i = 0; !found && i < count; i++)
        found = find(list[i], title);
    if (list)
        XFree(list);
    return found;
}

/* Searches every window by its exact title; the class name is not looked at. */
intptr_t FindWindow(const char *class_name, const char *title)
{
    Window found;
    if (!title || !begin())
        return 0;
    found = find(DefaultRootWindow(dpy), title);
    end();
    return found;
}
