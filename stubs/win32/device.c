/*
 * Stand-in for the pen camera's HID interface (VID 1C4D, PID 0403, interface 1) on Linux.
 * It answers the driver's reports as shared/notes/protocol.md describes: each answer starts
 * with the group byte the driver sent; registers, mask, calibration, region-gain table and
 * flash are kept as written and read back from what was kept; image blocks come from a grey
 * image. Only the firmware version bytes are its own.
 *
 * Environment:
 *   OBDANOR_DEVICE_IMAGE  PGM file (P5 or P2) the camera sees, pixel (x, y) = sensor (x, y);
 *                         outside the picture, or when unset, the camera sees black.
 *   OBDANOR_DEVICE_INPUT  text file of input reports (pen/touch points) the device sends.
 *   OBDANOR_DEVICE_LOG    file to which every report the driver writes is appended.
 *   OBDANOR_DEVICE_STATE  file in which the device keeps what it holds (registers, mask, calibration,
 *                         region gains, flash) from one start of the driver to the next, as the real
 *                         device keeps it while it stays plugged in; unset, it starts blank each time.
 *
 * Input file format: one report per line, as hexadecimal bytes separated by blanks, starting
 * with byte 0 (the report id, 00), e.g. "00 01 00 00 01 00 07 10 27 40 1F" (kind 1, one point).
 * Bytes not given are 0; at most 65 are read. Text from '#' to the end of the line is a comment;
 * blank lines are skipped; a line counts once it ends with a newline. Whenever the driver reads
 * and nothing is waiting for it, the device sends the next line, so lines appended while the
 * driver runs are sent in turn.
 *
 * Log format: one line per report written, its bytes in hexadecimal separated by blanks.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "win32.h"

/* Firmware version shown as A = r[8].r[7].r[6].r[5] = 1.0.0.2 and B = r[10].r[9] = 1.03. */
static const unsigned char firmware[6] = { 2, 0, 0, 1, 3, 1 };

static unsigned char reg04[256][REPORT_LEN - 4]; /* group 04: payload from byte 4, by register */
static unsigned char reg03[16][REPORT_LEN - 3];  /* group 03: payload from byte 3, by command >> 4 */
static unsigned char regFE[256][REPORT_LEN - 4]; /* group FE: payload from byte 4, by sub-command */
static unsigned char gains[8192];                /* group 12: region-gain table */
static unsigned char flash[0x10000];             /* group 02: parameter flash */
static int flash_ready;

static void log_report(const unsigned char *data, DWORD len)
{
    const char *path = getenv("OBDANOR_DEVICE_LOG");
    FILE *f = path && *path ? fopen(path, "a") : NULL;
    DWORD i;
    if (!f)
        return;
    for (i = 0; i < len; i++)
        fprintf(f, i ? " %02X" : "%02X", data[i]);
    fputc('\n', f);
    fclose(f);
}

/* Reads (save = 0) or writes (save = 1) what the device holds from or to OBDANOR_DEVICE_STATE. */
static void keep_state(int save)
{
    const char *path = getenv("OBDANOR_DEVICE_STATE");
    FILE *f = path && *path ? fopen(path, save ? "wb" : "rb") : NULL;
    void *parts[] = { reg04, reg03, regFE, gains, flash, &flash_ready };
    size_t sizes[] = { sizeof reg04, sizeof reg03, sizeof regFE, sizeof gains, sizeof flash, sizeof flash_ready };
    size_t i;
    if (!f)
        return;
    for (i = 0; i < sizeof parts / sizeof parts[0]; i++)
        if (save)
            fwrite(parts[i], sizes[i], 1, f);
        else if (fread(parts[i], sizes[i], 1, f) != 1)
            break;
    fclose(f);
}

/* ---- grey image ---- */

static char *image_path;
static struct stat image_stat;
static int image_w, image_h;
static unsigned char *image;

static int pgm_number(FILE *f)
{
    int c, v = -1;
    while ((c = getc(f)) != EOF && (c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '#'))
        if (c == '#')
            while ((c = getc(f)) != EOF && c != '\n')
                ;
    for (; c >= '0' && c <= '9'; c = getc(f))
        v = (v < 0 ? 0 : v * 10) + c - '0';
    return v; /* the character after the number is consumed */
}

static void load_image(void)
{
    const char *path = getenv("OBDANOR_DEVICE_IMAGE");
    struct stat st;
    FILE *f;
    int w, h, max, i, binary;
    if (!path || !*path || stat(path, &st)) {
        free(image);
        image = NULL;
        return;
    }
    if (image && !strcmp(path, image_path) && st.st_mtime == image_stat.st_mtime && st.st_size == image_stat.st_size)
        return;
    free(image);
    image = NULL;
    free(image_path);
    image_path = strdup(path);
    image_stat = st;
    f = fopen(path, "rb");
    if (!f)
        return;
    binary = getc(f) == 'P' ? getc(f) : 0;
    w = pgm_number(f);
    h = pgm_number(f);
    max = pgm_number(f);
    if ((binary == '5' || binary == '2') && w > 0 && h > 0 && max > 0 && max < 65536 && (image = malloc((size_t)w * h))) {
        for (i = 0; i < w * h; i++) {
            int v = binary == '2' ? pgm_number(f) : max < 256 ? getc(f) : (getc(f) << 8) | getc(f);
            image[i] = v < 0 ? 0 : (unsigned char)((long)(v > max ? max : v) * 255 / max);
        }
        image_w = w;
        image_h = h;
    }
    fclose(f);
}

static unsigned char pixel(int x, int y)
{
    return image && x < image_w && y < image_h ? image[(size_t)y * image_w + x] : 0;
}

/* 04 mode 02 p X(LE) Y(LE): a 64x64 block at (X, Y), every scale-th pixel of the sensor, sent
 * as 69 reports with the sequence number in byte 4: 68 of 60 pixels and a last one of 16. */
static void image_block(const unsigned char *req, int scale, send_fn send)
{
    unsigned char r[REPORT_LEN];
    int x0 = req[5] | req[6] << 8, y0 = req[7] | req[8] << 8, seq, i;
    load_image();
    for (seq = 0; seq < 69; seq++) {
        memset(r, 0, sizeof r);
        memcpy(r + 1, req + 1, 2);
        r[3] = 0x02;
        r[4] = (unsigned char)seq;
        for (i = 0; i < 60 && seq * 60 + i < 64 * 64; i++) {
            int p = seq * 60 + i;
            r[5 + i] = pixel(x0 + p % 64 * scale, y0 + p / 64 * scale);
        }
        send(r);
    }
}

/* ---- reports from the driver ---- */

void device_write(const unsigned char *data, DWORD len, send_fn send)
{
    unsigned char req[REPORT_LEN] = { 0 }, r[REPORT_LEN] = { 0 };
    unsigned char op = 0, sub = 0;
    int addr;
    static int state_read;
    if (!state_read++)
        keep_state(0);
    log_report(data, len);
    memcpy(req, data, len < REPORT_LEN ? len : REPORT_LEN);
    memcpy(r + 1, req + 1, 3);
    op = req[2];
    sub = req[3];
    switch (req[1]) {
    case 0x01: /* touch points for the host: the device passes them on, nothing to answer */
        return;
    case 0x02: /* flash: 01 = write 32 bytes at sub|req[4]<<8 from byte 6, 02 = erase that 4 KB sector */
        if (!flash_ready) {
            memset(flash, 0xFF, sizeof flash);
            flash_ready = 1;
        }
        addr = req[3] | req[4] << 8;
        if (op == 0x01)
            memcpy(flash + (addr > (int)sizeof flash - 32 ? (int)sizeof flash - 32 : addr), req + 6, 32);
        else if (op == 0x02)
            memset(flash + (addr & 0xF000), 0xFF, 0x1000);
        memcpy(r, req, REPORT_LEN);
        break;
    case 0x03: /* sensor: command x1 sets what command x0 reads, from byte 3 */
        if ((op & 0x0F) > 1) {
            memcpy(r, req, REPORT_LEN);
            break;
        }
        if ((op & 0x0F) == 1)
            memcpy(reg03[op >> 4], req + 3, sizeof reg03[0]);
        memcpy(r + 3, reg03[op >> 4], sizeof reg03[0]);
        break;
    case 0x04: /* 00 reg = read, 01 reg = write (from byte 4); reg 02 = image preview */
        if (sub == 0x02 && op == 0x00)
            return; /* preview stopped: nothing to answer */
        if (sub == 0x02 && (op == 0x01 || op == 0x11 || op == 0x31 || op == 0xB1)) {
            image_block(req, op == 0x01 ? 1 : op == 0x11 ? 2 : op == 0x31 ? 4 : 8, send);
            return;
        }
        if (op > 0x01) {
            memcpy(r, req, REPORT_LEN);
            break;
        }
        if (op == 0x01)
            memcpy(reg04[sub], req + 4, sizeof reg04[0]);
        memcpy(r + 4, reg04[sub], sizeof reg04[0]);
        if (sub == 0x00)
            memcpy(r + 5, firmware, sizeof firmware);
        break;
    case 0x12: /* region gain: 00 = read, 01/02 = write (and save) 32 bytes at addrL addrH, data from byte 5 */
        addr = req[3] | req[4] << 8;
        if (addr > (int)sizeof gains - 32)
            addr = (int)sizeof gains - 32;
        if (op > 0x02) {
            memcpy(r, req, REPORT_LEN);
            break;
        }
        if (op != 0x00)
            memcpy(gains + addr, req + 5, 32);
        r[4] = req[4];
        memcpy(r + 5, gains + addr, 32);
        break;
    case 0xFE: /* system: 00 sub = read, 01 sub = write (from byte 4), 01 30 = save, 02 30 = defaults */
        if (op == 0x01 && sub == 0xE0)
            return; /* USB reset: the device leaves the bus without answering */
        if (op == 0x02 && sub == 0x30) {
            memset(reg04, 0, sizeof reg04);
            memset(reg03, 0, sizeof reg03);
            memset(regFE, 0, sizeof regFE);
            memset(gains, 0, sizeof gains);
            break;
        }
        if (op == 0x01 && sub == 0x30)
            break; /* parameters are kept as they are written */
        if (op > 0x01) {
            memcpy(r, req, REPORT_LEN);
            break;
        }
        if (op == 0x01)
            memcpy(regFE[sub], req + 4, sizeof regFE[0]);
        memcpy(r + 4, regFE[sub], sizeof regFE[0]);
        break;
    default:
        memcpy(r, req, REPORT_LEN);
        break;
    }
    keep_state(1);
    r[0] = 0x00;
    send(r);
}

/* ---- reports from the device ---- */

static char *input_path;
static long input_offset;

int device_next_input(unsigned char *report)
{
    const char *path = getenv("OBDANOR_DEVICE_INPUT");
    char *line = NULL, *p, *end;
    size_t cap = 0;
    ssize_t n;
    int count = 0;
    FILE *f;
    if (!path || !*path)
        return 0;
    if (!input_path || strcmp(input_path, path)) {
        free(input_path);
        input_path = strdup(path);
        input_offset = 0;
    }
    f = fopen(path, "r");
    if (!f)
        return 0;
    fseek(f, input_offset, SEEK_SET);
    while (!count && (n = getline(&line, &cap, f)) > 0 && line[n - 1] == '\n') {
        input_offset = ftell(f);
        if ((p = strchr(line, '#')))
            *p = 0;
        memset(report, 0, REPORT_LEN);
        for (p = line; count < REPORT_LEN; p = end) {
            unsigned long v = strtoul(p, &end, 16);
            if (end == p)
                break;
            report[count++] = (unsigned char)v;
        }
    }
    free(line);
    fclose(f);
    return count > 0;
}
