/*
 * Stand-in for user32's window functions on Linux, as if no other window existed: FindWindow
 * finds nothing, messages go nowhere (0), window placement and hot-key registration succeed.
 * GetSystemMetrics gives the X screen size for SM_CXSCREEN/SM_CYSCREEN (1024x768 without X)
 * and 0 otherwise (no digitizer, no touches).
 */
#include <dlfcn.h>
#include "win32.h"

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1

HWND FindWindow(const char *class_name, const char *window_name)
{
    return NULL;
}

intptr_t SendMessage(HWND hwnd, DWORD msg, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

BOOL PostMessage(HWND hwnd, DWORD msg, intptr_t wparam, intptr_t lparam)
{
    return FALSE;
}

BOOL SetForegroundWindow(HWND hwnd)
{
    return TRUE;
}

BOOL ShowWindow(HWND hwnd, int cmd)
{
    return TRUE;
}

BOOL SetWindowPos(HWND hwnd, HWND after, int x, int y, int cx, int cy, DWORD flags)
{
    return TRUE;
}

BOOL RegisterHotKey(HWND hwnd, int id, DWORD modifiers, DWORD vk)
{
    return TRUE;
}

BOOL UnregisterHotKey(HWND hwnd, int id)
{
    return TRUE;
}

/* The screen size is asked of the X server named by DISPLAY, through libX11 if it loads. */
static void screen_size(int *width, int *height)
{
    static int w, h;
    if (!w) {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
        w = 1024;
        h = 768;
        if (x11) {
            void *(*open_display)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
            int (*default_screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
            int (*display_width)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
            int (*display_height)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayHeight");
            int (*close_display)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
            void *display = open_display && default_screen && display_width && display_height && close_display ? open_display(NULL) : NULL;
            if (display) {
                w = display_width(display, default_screen(display));
                h = display_height(display, default_screen(display));
                close_display(display);
            }
            dlclose(x11);
        }
    }
    *width = w;
    *height = h;
}

int GetSystemMetrics(int index)
{
    int width, height;
    if (index != SM_CXSCREEN && index != SM_CYSCREEN)
        return 0;
    screen_size(&width, &height);
    return index == SM_CXSCREEN ? width : height;
}
