/* Stand-in for the Unity simulation player (Unity\SELMO4Automation.exe): opens a window inside
   the window given by -parentHWND and stays until killed. */
#include <X11/Xlib.h>
#include <stdlib.h>
#include <string.h>

int main(int argc, char **argv)
{
    const char *text = "Unity player stand-in";
    Display *dpy = XOpenDisplay(NULL);
    Window parent, w;
    XEvent event;
    int i;
    if (!dpy)
        return 1;
    parent = DefaultRootWindow(dpy);
    for (i = 1; i + 1 < argc; i++)
        if (strcmp(argv[i], "-parentHWND") == 0)
            parent = strtoul(argv[i + 1], NULL, 0);
    w = XCreateSimpleWindow(dpy, parent, 0, 0, 320, 240, 0, 0, 0x9FC5E8);
    XStoreName(dpy, w, "SELMO4Automation");
    XSelectInput(dpy, w, ExposureMask);
    XMapWindow(dpy, w);
    for (;;) {
        XNextEvent(dpy, &event);
        if (event.type == Expose)
            XDrawString(dpy, w, DefaultGC(dpy, DefaultScreen(dpy)), 10, 20, text, strlen(text));
    }
}
