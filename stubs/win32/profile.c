/*
 * Stand-in for kernel32's INI functions (GetPrivateProfileString, WritePrivateProfileString)
 * on Linux: they really read and write the named file. Backslashes in the path are taken as
 * '/', as MONO_IOMAP does. Section and key names match without regard to case and surrounding
 * blanks; values lose surrounding blanks and one pair of enclosing quotes when read. New
 * sections and keys are written with CRLF line ends, as Windows does.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "win32.h"

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; c && *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *load(const char *path, long *size)
{
    char *p = unix_path(path), *text = NULL;
    FILE *f = p ? fopen(p, "rb") : NULL;
    *size = 0;
    if (f) {
        fseek(f, 0, SEEK_END);
        *size = ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(*size + 1);
        if (text && fread(text, 1, *size, f) != (size_t)*size)
            *size = 0;
        fclose(f);
    }
    if (!text)
        text = calloc(1, 1);
    else
        text[*size] = 0;
    free(p);
    return text;
}

/* Trims s[0..n) in place and returns its new length and start. */
static const char *trim(const char *s, size_t *n)
{
    while (*n && isspace((unsigned char)*s)) {
        s++;
        (*n)--;
    }
    while (*n && isspace((unsigned char)s[*n - 1]))
        (*n)--;
    return s;
}

static int same(const char *s, size_t n, const char *name)
{
    size_t m = strlen(name);
    name = trim(name, &m);
    return n == m && strncasecmp(s, name, n) == 0;
}

/* Walks the lines of text: for each one gives its start, length (without line end) and end. */
typedef struct {
    const char *line;
    size_t len;
    const char *next;
} line_t;

static int next_line(const char *text, line_t *l)
{
    const char *p = l->next ? l->next : text;
    if (!*p)
        return 0;
    l->line = p;
    l->len = strcspn(p, "\r\n");
    p += l->len;
    if (*p == '\r')
        p++;
    if (*p == '\n')
        p++;
    l->next = p;
    return 1;
}

/* Returns the section name of a "[name]" line, or NULL. */
static const char *section_of(const line_t *l, size_t *n)
{
    size_t len = l->len;
    const char *s = trim(l->line, &len);
    const char *end = len ? memchr(s, ']', len) : NULL;
    if (!len || *s != '[' || !end)
        return NULL;
    *n = end - s - 1;
    return trim(s + 1, n);
}

/* Returns the key of a "key=value" line and its value, or NULL. */
static const char *key_of(const line_t *l, size_t *n, const char **value, size_t *vn)
{
    const char *eq = memchr(l->line, '=', l->len);
    if (!eq)
        return NULL;
    *vn = l->len - (eq + 1 - l->line);
    *value = trim(eq + 1, vn);
    *n = eq - l->line;
    return trim(l->line, n);
}

DWORD GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, DWORD size, const char *path)
{
    long fsize;
    char *text = load(path, &fsize);
    line_t l = { 0 };
    int inside = 0;
    const char *value = def ? def : "";
    size_t n = strlen(value), sn, kn;
    if (def)
        while (n && isspace((unsigned char)value[n - 1]))
            n--;
    while (section && key && next_line(text, &l)) {
        const char *s = section_of(&l, &sn), *k, *v;
        size_t vn;
        if (s)
            inside = same(s, sn, section);
        else if (inside && (k = key_of(&l, &kn, &v, &vn)) && same(k, kn, key)) {
            if (vn >= 2 && (v[0] == '"' || v[0] == '\'') && v[vn - 1] == v[0]) {
                v++;
                vn -= 2;
            }
            value = v;
            n = vn;
            break;
        }
    }
    if (size) {
        if (n > size - 1)
            n = size - 1;
        memcpy(out, value, n);
        out[n] = 0;
    } else
        n = 0;
    free(text);
    return (DWORD)n;
}

static int blank(const line_t *l)
{
    size_t n = l->len;
    trim(l->line, &n);
    return n == 0;
}

/* A NULL value deletes the key; a NULL key deletes the whole section. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    long fsize;
    char *text, *p;
    line_t l = { 0 };
    int inside = 0;
    const char *sec_start = NULL, *sec_end = NULL, *key_start = NULL, *key_end = NULL, *last = NULL;
    size_t sn, kn, vn;
    FILE *f;
    if (!section || !path)
        return FALSE;
    text = load(path, &fsize);
    while (next_line(text, &l)) {
        const char *s = section_of(&l, &sn), *k, *v;
        if (s && inside) {
            sec_end = l.line;
            break;
        }
        if (s && same(s, sn, section)) {
            inside = 1;
            sec_start = l.line;
            last = l.next;
        } else if (inside) {
            if (key && !key_start && (k = key_of(&l, &kn, &v, &vn)) && same(k, kn, key)) {
                key_start = l.line;
                key_end = l.next;
            }
            if (!blank(&l))
                last = l.next;
        }
    }
    if (inside && !sec_end)
        sec_end = text + fsize;
    if ((!key && !sec_start) || (key && !value && !key_start)) {
        free(text);
        return TRUE;
    }
    p = unix_path(path);
    f = p ? fopen(p, "wb") : NULL;
    free(p);
    if (!f) {
        free(text);
        return FALSE;
    }
    if (!key) {
        fwrite(text, 1, sec_start - text, f);
        fputs(sec_end, f);
    } else if (key_start) {
        fwrite(text, 1, key_start - text, f);
        if (value)
            fprintf(f, "%s=%s\r\n", key, value);
        fputs(key_end, f);
    } else if (sec_start) {
        fwrite(text, 1, last - text, f);
        if (last[-1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fputs(last, f);
    } else {
        fputs(text, f);
        if (fsize && text[fsize - 1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    }
    fclose(f);
    free(text);
    return TRUE;
}
