/*
 * Stand-in for user32's window functions on Linux, as if no other program's window existed:
 * FindWindow finds only a window of the X display with that title (the program's own, under
 * Xvfb), messages go nowhere (0), window placement and hot-key registration succeed.
 * OBDANOR_WINDOW_LOG names a file to which each SendMessage to a window FindWindow found is
 * appended, one line each: the message and wParam in hexadecimal, then for WM_COPYDATA the
 * bytes it carries as text.
 * GetSystemMetrics gives the X screen size for SM_CXSCREEN/SM_CYSCREEN (1024x768 without X)
 * and 0 otherwise (no digitizer, no touches).
 */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>
#include <string.h>
#include "win32.h"

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1
#define WM_COPYDATA 0x4A

/* libX11 entry points, loaded once; NULL without X */
static void *x11_display;
static int (*x11_query_tree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
static int (*x11_fetch_name)(void *, unsigned long, char **);
static int (*x11_free)(void *);
static unsigned long (*x11_root)(void *);

static void *x11(void)
{
    static int tried;
    if (!tried) {
        void *lib = dlopen("libX11.so.6", RTLD_LAZY);
        void *(*open_display)(const char *) = lib ? (void *(*)(const char *))dlsym(lib, "XOpenDisplay") : NULL;
        tried = 1;
        x11_query_tree = lib ? dlsym(lib, "XQueryTree") : NULL;
        x11_fetch_name = lib ? dlsym(lib, "XFetchName") : NULL;
        x11_free = lib ? dlsym(lib, "XFree") : NULL;
        x11_root = lib ? dlsym(lib, "XDefaultRootWindow") : NULL;
        if (open_display && x11_query_tree && x11_fetch_name && x11_free && x11_root)
            x11_display = open_display(NULL);
    }
    return x11_display;
}

/* depth-first search of the window tree for the title */
static unsigned long find_titled(void *display, unsigned long window, const char *title)
{
    unsigned long root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    char *name = NULL;
    if (x11_fetch_name(display, window, &name) && name) {
        found = strcmp(name, title) == 0 ? window : 0;
        x11_free(name);
        if (found)
            return found;
    }
    if (!x11_query_tree(display, window, &root, &parent, &children, &count))
        return 0;
    for (i = 0; i < count && !found; i++)
        found = find_titled(display, children[i], title);
    if (children)
        x11_free(children);
    return found;
}

HWND FindWindow(const char *class_name, const char *window_name)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    unsigned long found = 0;
    pthread_mutex_lock(&lock);
    if (window_name && x11())
        found = find_titled(x11_display, x11_root(x11_display), window_name);
    pthread_mutex_unlock(&lock);
    return (HWND)(uintptr_t)found;
}

typedef struct {
    uintptr_t dwData;
    DWORD cbData;
    const char *lpData;
} COPYDATASTRUCT;

intptr_t SendMessage(HWND hwnd, DWORD msg, intptr_t wparam, intptr_t lparam)
{
    const char *path = getenv("OBDANOR_WINDOW_LOG");
    const COPYDATASTRUCT *data = (const COPYDATASTRUCT *)lparam;
    FILE *f = hwnd && path && *path ? fopen(path, "a") : NULL;
    if (f) {
        fprintf(f, "%X %lX", (unsigned)msg, (unsigned long)wparam);
        if (msg == WM_COPYDATA && data && data->lpData)
            fprintf(f, " %.*s", (int)data->cbData, data->lpData);
        fputc('\n', f);
        fclose(f);
    }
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
