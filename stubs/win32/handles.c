/*
 * Stand-in for kernel32's handle and event functions (CloseHandle, CreateEvent,
 * WaitForSingleObject, ResetEvent) on Linux. Handles are small numbers into one table that
 * also holds the stand-in HID device's open handles and SetupDi device info sets.
 */
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "win32.h"

#define HANDLE_BASE 0x100

pthread_mutex_t w32_lock = PTHREAD_MUTEX_INITIALIZER;
pthread_cond_t w32_cond = PTHREAD_COND_INITIALIZER;
static object_t **objects;
static int nobjects;

HANDLE w32_new_handle(int type)
{
    int i;
    for (i = 0; i < nobjects && objects[i]; i++)
        ;
    if (i == nobjects) {
        object_t **grown = realloc(objects, (nobjects * 2 + 16) * sizeof *objects);
        if (!grown)
            return INVALID_HANDLE_VALUE;
        objects = grown;
        memset(objects + nobjects, 0, (nobjects + 16) * sizeof *objects);
        nobjects = nobjects * 2 + 16;
    }
    objects[i] = calloc(1, sizeof(object_t));
    if (!objects[i])
        return INVALID_HANDLE_VALUE;
    objects[i]->type = type;
    return (HANDLE)(intptr_t)(HANDLE_BASE + i * 4);
}

object_t *w32_object(HANDLE h, int type)
{
    intptr_t v = (intptr_t)h - HANDLE_BASE;
    if (v < 0 || v % 4 || v / 4 >= nobjects || !objects[v / 4])
        return NULL;
    return type && objects[v / 4]->type != type ? NULL : objects[v / 4];
}

void w32_each(int type, void (*fn)(object_t *o, const void *arg), const void *arg)
{
    int i;
    for (i = 0; i < nobjects; i++)
        if (objects[i] && objects[i]->type == type)
            fn(objects[i], arg);
}

void w32_set_event(HANDLE h)
{
    object_t *e = w32_object(h, OBJ_EVENT);
    if (e) {
        e->signaled = 1;
        pthread_cond_broadcast(&w32_cond);
    }
}

void w32_deadline(struct timespec *ts, DWORD ms)
{
    clock_gettime(CLOCK_REALTIME, ts);
    ts->tv_sec += ms / 1000;
    ts->tv_nsec += (long)(ms % 1000) * 1000000L;
    if (ts->tv_nsec >= 1000000000L) {
        ts->tv_sec++;
        ts->tv_nsec -= 1000000000L;
    }
}

BOOL CloseHandle(HANDLE h)
{
    object_t *o;
    pthread_mutex_lock(&w32_lock);
    o = w32_object(h, 0);
    if (o) {
        free(o->queue);
        free(o);
        objects[((intptr_t)h - HANDLE_BASE) / 4] = NULL;
        pthread_cond_broadcast(&w32_cond);
    }
    pthread_mutex_unlock(&w32_lock);
    return o != NULL;
}

HANDLE CreateEvent(void *attributes, BOOL manual_reset, BOOL initial_state, const char *name)
{
    HANDLE h;
    pthread_mutex_lock(&w32_lock);
    h = w32_new_handle(OBJ_EVENT);
    if (h != INVALID_HANDLE_VALUE) {
        w32_object(h, OBJ_EVENT)->manual_reset = manual_reset;
        w32_object(h, OBJ_EVENT)->signaled = initial_state;
    }
    pthread_mutex_unlock(&w32_lock);
    return h == INVALID_HANDLE_VALUE ? NULL : h;
}

DWORD WaitForSingleObject(HANDLE h, DWORD ms)
{
    struct timespec deadline;
    object_t *e;
    DWORD result = WAIT_OBJECT_0;
    w32_deadline(&deadline, ms);
    pthread_mutex_lock(&w32_lock);
    while ((e = w32_object(h, OBJ_EVENT)) && !e->signaled) {
        if (ms == INFINITE)
            pthread_cond_wait(&w32_cond, &w32_lock);
        else if (pthread_cond_timedwait(&w32_cond, &w32_lock, &deadline)) {
            result = WAIT_TIMEOUT;
            break;
        }
    }
    if (!e)
        result = WAIT_FAILED;
    else if (result == WAIT_OBJECT_0 && !e->manual_reset)
        e->signaled = 0;
    pthread_mutex_unlock(&w32_lock);
    return result;
}

BOOL ResetEvent(HANDLE h)
{
    object_t *e;
    pthread_mutex_lock(&w32_lock);
    e = w32_object(h, OBJ_EVENT);
    if (e)
        e->signaled = 0;
    pthread_mutex_unlock(&w32_lock);
    return e != NULL;
}
