/*
 * Stand-in for the Windows API on Linux: the types, handle table and device interface shared
 * by the files of libwin32stub.so (user32.c, profile.c, handles.c, hid.c, device.c).
 * Mono maps user32/kernel32/hid/setupapi to this library through dllmap entries.
 */
#ifndef WIN32STUB_H
#define WIN32STUB_H

#include <stdint.h>
#include <pthread.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint32_t ULONG;
typedef uint16_t USHORT;
typedef void *HANDLE;
typedef void *HWND;

#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)
#define INFINITE 0xFFFFFFFFu
#define WAIT_OBJECT_0 0u
#define WAIT_TIMEOUT 0x102u
#define WAIT_FAILED 0xFFFFFFFFu
#define FILE_FLAG_OVERLAPPED 0x40000000u

typedef struct {
    uintptr_t Internal;
    uintptr_t InternalHigh;
    DWORD Offset;
    DWORD OffsetHigh;
    HANDLE hEvent;
} OVERLAPPED;

/* One report as the host sees it: byte 0 is the report id, 64 data bytes follow. */
#define REPORT_LEN 65

enum { OBJ_EVENT = 1, OBJ_DEVICE, OBJ_DEVINFO };

typedef struct {
    int type;
    int manual_reset, signaled;          /* event */
    int access;                          /* device handle: GENERIC_READ/WRITE it was opened with */
    unsigned char (*queue)[REPORT_LEN];  /* device handle: ring of num_buffers reports to be read */
    int num_buffers, head, queue_len;
    int count;                           /* device info set: interfaces it lists */
} object_t;

/* Shared between the files, not exported from the library. */
#define INTERNAL __attribute__((visibility("hidden")))

/* handles.c: every call runs under w32_lock; w32_cond is broadcast on any change. */
INTERNAL extern pthread_mutex_t w32_lock;
INTERNAL extern pthread_cond_t w32_cond;
INTERNAL HANDLE w32_new_handle(int type);
INTERNAL object_t *w32_object(HANDLE h, int type);
INTERNAL void w32_set_event(HANDLE h);
INTERNAL void w32_deadline(struct timespec *ts, DWORD ms);
INTERNAL void w32_each(int type, void (*fn)(object_t *o, const void *arg), const void *arg);
BOOL CloseHandle(HANDLE h);

/* device.c: the stand-in device (caller holds w32_lock). */
#define DEVICE_VID 0x1C4D
#define DEVICE_PID 0x0403
#define DEVICE_VERSION 0x0100
#define DEVICE_USAGE_PAGE 0xFF00
#define DEVICE_USAGE 0x01
#define DEVICE_PATH "\\\\?\\hid#vid_1c4d&pid_0403&mi_01#7&1e2c3d4f&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}"
typedef void (*send_fn)(const unsigned char *report);
INTERNAL void device_write(const unsigned char *data, DWORD len, send_fn send);
INTERNAL int device_next_input(unsigned char *report);

#endif
