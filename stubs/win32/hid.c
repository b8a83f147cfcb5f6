/*
 * Stand-in for setupapi's device enumeration, hid.dll and kernel32's CreateFile/ReadFile/
 * WriteFile on Linux, for one HID interface: the stand-in device of device.c. SetupDi lists it
 * under the HID interface class; CreateFile opens it by its path. As with the HID class driver,
 * every report the device sends goes to each handle open for reading, which keeps the newest
 * num_buffers of them (32, or as HidD_SetNumInputBuffers sets) until they are read. A read with
 * nothing to deliver (no report waiting, no input line) waits up to READ_WAIT_MS and then fails,
 * where the real device would keep the call waiting.
 */
#include <stddef.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include "win32.h"

#define READ_WAIT_MS 1000
#define POLL_MS 20
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define DIGCF_DEVICEINTERFACE 0x10u
#define HIDP_STATUS_SUCCESS 0x00110000
#define HIDP_STATUS_INVALID_PREPARSED_DATA 0xC0110001

typedef struct {
    uint32_t Data1;
    uint16_t Data2, Data3;
    uint8_t Data4[8];
} GUID;

typedef struct {
    DWORD cbSize;
    GUID InterfaceClassGuid;
    DWORD Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

typedef struct {
    DWORD cbSize;
    char DevicePath[1];
} SP_DEVICE_INTERFACE_DETAIL_DATA_A;

typedef struct {
    ULONG Size;
    USHORT VendorID, ProductID, VersionNumber;
} HIDD_ATTRIBUTES;

typedef struct {
    USHORT Usage, UsagePage, InputReportByteLength, OutputReportByteLength, FeatureReportByteLength;
    USHORT Reserved[17];
    USHORT NumberLinkCollectionNodes;
    USHORT NumberInputButtonCaps, NumberInputValueCaps, NumberInputDataIndices;
    USHORT NumberOutputButtonCaps, NumberOutputValueCaps, NumberOutputDataIndices;
    USHORT NumberFeatureButtonCaps, NumberFeatureValueCaps, NumberFeatureDataIndices;
} HIDP_CAPS;

static const GUID hid_guid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };

/* The preparsed data handed out is this description of the interface. */
static const HIDP_CAPS caps = {
    DEVICE_USAGE, DEVICE_USAGE_PAGE, REPORT_LEN, REPORT_LEN, 0, { 0 }, 1, 0, 1, 1, 0, 1, 1, 0, 0, 0
};

/* ---- setupapi ---- */

HANDLE SetupDiGetClassDevs(const GUID *guid, const char *enumerator, HWND parent, DWORD flags)
{
    HANDLE h;
    pthread_mutex_lock(&w32_lock);
    h = w32_new_handle(OBJ_DEVINFO);
    if (h != INVALID_HANDLE_VALUE)
        w32_object(h, OBJ_DEVINFO)->count = guid && !memcmp(guid, &hid_guid, sizeof hid_guid) && (flags & DIGCF_DEVICEINTERFACE);
    pthread_mutex_unlock(&w32_lock);
    return h;
}

BOOL SetupDiEnumDeviceInterfaces(HANDLE set, void *device_info, const GUID *guid, DWORD index, SP_DEVICE_INTERFACE_DATA *data)
{
    object_t *o;
    BOOL ok;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(set, OBJ_DEVINFO);
    ok = o && guid && data && index < (DWORD)o->count;
    if (ok) {
        data->InterfaceClassGuid = *guid;
        data->Flags = 1; /* SPINT_ACTIVE */
        data->Reserved = index + 1;
    }
    pthread_mutex_unlock(&w32_lock);
    return ok;
}

BOOL SetupDiGetDeviceInterfaceDetail(HANDLE set, SP_DEVICE_INTERFACE_DATA *data, SP_DEVICE_INTERFACE_DETAIL_DATA_A *detail, DWORD size, DWORD *required, void *device_info)
{
    DWORD need = offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA_A, DevicePath) + sizeof DEVICE_PATH;
    object_t *o;
    BOOL ok;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(set, OBJ_DEVINFO);
    ok = o && data && data->Reserved >= 1 && data->Reserved <= (uintptr_t)o->count;
    pthread_mutex_unlock(&w32_lock);
    if (!ok)
        return FALSE;
    if (required)
        *required = need;
    if (!detail || size < need)
        return FALSE;
    memcpy(detail->DevicePath, DEVICE_PATH, sizeof DEVICE_PATH);
    return TRUE;
}

BOOL SetupDiDestroyDeviceInfoList(HANDLE set)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(set, OBJ_DEVINFO);
    pthread_mutex_unlock(&w32_lock);
    return o && CloseHandle(set);
}

/* ---- kernel32 file functions on the device ---- */

HANDLE CreateFile(const char *name, DWORD access, DWORD share, void *security, DWORD disposition, DWORD flags, HANDLE template_file)
{
    HANDLE h;
    object_t *o;
    if (!name || strcasecmp(name, DEVICE_PATH))
        return INVALID_HANDLE_VALUE;
    pthread_mutex_lock(&w32_lock);
    h = w32_new_handle(OBJ_DEVICE);
    if ((o = w32_object(h, OBJ_DEVICE))) {
        o->access = access;
        o->num_buffers = 32;
    }
    pthread_mutex_unlock(&w32_lock);
    return h;
}

/* Adds a report to a handle's ring; when it is full the oldest report is dropped. */
static void enqueue(object_t *o, const void *report)
{
    if (!(o->access & GENERIC_READ))
        return;
    if (!o->queue && !(o->queue = malloc(o->num_buffers * sizeof o->queue[0])))
        return;
    if (o->queue_len == o->num_buffers) {
        o->head = (o->head + 1) % o->num_buffers;
        o->queue_len--;
    }
    memcpy(o->queue[(o->head + o->queue_len++) % o->num_buffers], report, REPORT_LEN);
}

static int dequeue(object_t *o, unsigned char *report)
{
    if (!o->queue_len)
        return 0;
    memcpy(report, o->queue[o->head], REPORT_LEN);
    o->head = (o->head + 1) % o->num_buffers;
    o->queue_len--;
    return 1;
}

/* The device sends a report: every handle open for reading gets it. */
static void send_report(const unsigned char *report)
{
    w32_each(OBJ_DEVICE, enqueue, report);
    pthread_cond_broadcast(&w32_cond);
}

BOOL WriteFile(HANDLE h, const void *buffer, DWORD length, DWORD *written, OVERLAPPED *overlapped)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(h, OBJ_DEVICE);
    if (o && (o->access & GENERIC_WRITE) && buffer) {
        device_write(buffer, length, send_report);
        if (written)
            *written = length;
        if (overlapped) {
            overlapped->Internal = 0;
            overlapped->InternalHigh = length;
            w32_set_event(overlapped->hEvent);
        }
    } else
        o = NULL;
    pthread_mutex_unlock(&w32_lock);
    return o != NULL;
}

BOOL ReadFile(HANDLE h, void *buffer, DWORD length, DWORD *read, OVERLAPPED *overlapped)
{
    unsigned char report[REPORT_LEN];
    struct timespec deadline, slice;
    object_t *o;
    int got = 0;
    DWORD n = length < REPORT_LEN ? length : REPORT_LEN;
    if (read)
        *read = 0;
    w32_deadline(&deadline, READ_WAIT_MS);
    pthread_mutex_lock(&w32_lock);
    while ((o = w32_object(h, OBJ_DEVICE)) && (o->access & GENERIC_READ) && buffer) {
        if (!o->queue_len && device_next_input(report))
            send_report(report);
        if ((got = dequeue(o, report)))
            break;
        w32_deadline(&slice, POLL_MS);
        if (slice.tv_sec > deadline.tv_sec || (slice.tv_sec == deadline.tv_sec && slice.tv_nsec >= deadline.tv_nsec))
            break;
        pthread_cond_timedwait(&w32_cond, &w32_lock, &slice);
    }
    if (got) {
        memcpy(buffer, report, n);
        if (read)
            *read = n;
        if (overlapped) {
            overlapped->Internal = 0;
            overlapped->InternalHigh = n;
            w32_set_event(overlapped->hEvent);
        }
    }
    pthread_mutex_unlock(&w32_lock);
    return got;
}

/* ---- hid.dll ---- */

static object_t *device(HANDLE h)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(h, OBJ_DEVICE);
    pthread_mutex_unlock(&w32_lock);
    return o;
}

BOOL HidD_GetAttributes(HANDLE h, HIDD_ATTRIBUTES *attributes)
{
    if (!device(h) || !attributes)
        return FALSE;
    attributes->Size = sizeof *attributes;
    attributes->VendorID = DEVICE_VID;
    attributes->ProductID = DEVICE_PID;
    attributes->VersionNumber = DEVICE_VERSION;
    return TRUE;
}

BOOL HidD_GetPreparsedData(HANDLE h, const void **preparsed)
{
    if (!device(h) || !preparsed)
        return FALSE;
    *preparsed = &caps;
    return TRUE;
}

BOOL HidD_FreePreparsedData(void *preparsed)
{
    return TRUE; /* the preparsed data is static */
}

int32_t HidP_GetCaps(const void *preparsed, HIDP_CAPS *capabilities)
{
    if (preparsed != &caps || !capabilities)
        return (int32_t)HIDP_STATUS_INVALID_PREPARSED_DATA;
    *capabilities = caps;
    return HIDP_STATUS_SUCCESS;
}

BOOL HidD_SetNumInputBuffers(HANDLE h, ULONG count)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = count >= 2 && count <= 512 ? w32_object(h, OBJ_DEVICE) : NULL;
    if (o) {
        free(o->queue);
        o->queue = NULL;
        o->head = o->queue_len = 0;
        o->num_buffers = (int)count;
    }
    pthread_mutex_unlock(&w32_lock);
    return o != NULL;
}

BOOL HidD_FlushQueue(HANDLE h)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(h, OBJ_DEVICE);
    if (o)
        o->head = o->queue_len = 0;
    pthread_mutex_unlock(&w32_lock);
    return o != NULL;
}

/* USB strings are UTF-16; length is the buffer size in bytes. */
static BOOL usb_string(HANDLE h, uint16_t *buffer, ULONG length, const char *text)
{
    ULONG i, n = length / 2;
    if (!device(h) || !buffer || !n)
        return FALSE;
    for (i = 0; i + 1 < n && text[i]; i++)
        buffer[i] = (unsigned char)text[i];
    buffer[i] = 0;
    return TRUE;
}

BOOL HidD_GetProductString(HANDLE h, uint16_t *buffer, ULONG length)
{
    return usb_string(h, buffer, length, "HID pen camera stand-in");
}

BOOL HidD_GetManufacturerString(HANDLE h, uint16_t *buffer, ULONG length)
{
    return usb_string(h, buffer, length, "Stand-in");
}

BOOL HidD_GetSerialNumberString(HANDLE h, uint16_t *buffer, ULONG length)
{
    return usb_string(h, buffer, length, "0001");
}
