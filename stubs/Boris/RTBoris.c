/* Stand-in for the Boris simulation (Boris\RTBoris.exe <name>): opens a top-level window titled
   DrillingDevice that shows the name it was given, and stays until killed. */
#include <X11/Xlib.h>
#include <stdio.h>
#include <string.h>

int main(int argc, char **argv)
{
    char text[256];
    Display *dpy = XOpenDisplay(NULL);
    Window w;
    XEvent event;
    if (!dpy)
        return 1;
    snprintf(text, sizeof text, "Boris stand-in: %s", argc > 1 ? argv[1] : "");
    w = XCreateSimpleWindow(dpy, DefaultRootWindow(dpy), 0, 0, 320, 240, 0, 0, 0xB6D7A8);
    XStoreName(dpy, w, "DrillingDevice");
    XSelectInput(dpy, w, ExposureMask);
    XMapWindow(dpy, w);
    for (;;) {
        XNextEvent(dpy, &event);
        if (event.type == Expose)
            XDrawString(dpy, w, DefaultGC(dpy, DefaultScreen(dpy)), 10, 20, text, strlen(text));
    }
}
