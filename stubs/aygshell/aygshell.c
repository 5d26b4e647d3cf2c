/* Stand-in for the Windows Mobile shell's notifications (aygshell.dll), which only a device has.
 * It prints what a bubble would show, "sends" the shell's messages by calling the sink's WndProc
 * callback (hwndSink, see stubs/Microsoft.WindowsCE.Forms) and plays a user's taps on each bubble
 * once it shows. The taps are read from AYGSHELL_TAPS, separated by spaces or commas:
 *   left, right      a tap on that soft key (WM_COMMAND with the key's wpCmd)
 *   next, prev       a tap on a spinner (SHNN_NAVNEXT, SHNN_NAVPREV)
 *   link=HREF        a tap on a link of the HTML (SHNN_LINKSEL)
 *   dismiss          the bubble is dismissed (SHNN_DISMISS)
 * Output goes to standard output, or is appended to the file AYGSHELL_LOG names. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#define WM_NOTIFY 0x004E
#define WM_COMMAND 0x0111
#define SHNN_LINKSEL (-1000)
#define SHNN_DISMISS (-1001)
#define SHNN_SHOW (-1002)
#define SHNN_NAVPREV (-1003)
#define SHNN_NAVNEXT (-1004)

typedef intptr_t (*WNDPROC)(void *hwnd, int msg, intptr_t wParam, intptr_t lParam);

/* The same layout as the managed declarations; their int fields stay 32 bits, as on the device. */
typedef struct { uint32_t wpCmd, grfFlags; } SOFTKEYCMD;
typedef struct { const char *pszTitle; SOFTKEYCMD skc; } SOFTKEYNOTIFY;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct {
    int32_t cbStruct, dwID, npPriority, csDuration;
    void *hicon;
    int32_t grfFlags;
    GUID clsid;
    WNDPROC hwndSink;
    const char *pszHTML, *pszTitle;
    int32_t lParam;
    SOFTKEYNOTIFY leftSoftKey, rightSoftKey;
    const char *pszTodaySK, *pszTodayExec;
} SHNOTIFICATIONDATA;
typedef struct { void *hwndFrom; int32_t idFrom, code, lParam, dwReturn, union1, union2; } NMSHN;

static FILE *out(void)
{
    const char *log = getenv("AYGSHELL_LOG");
    FILE *f = log && *log ? fopen(log, "a") : NULL;
    return f ? f : stdout;
}

static void done(FILE *f)
{
    if (f == stdout) fflush(f); else fclose(f);
}

static const char *str(const char *s)
{
    return s ? s : "(null)";
}

static void print(FILE *f, const SHNOTIFICATIONDATA *d)
{
    if (d->cbStruct != (int32_t)sizeof *d)
        fprintf(f, "aygshell: cbStruct %d differs from %d\n", d->cbStruct, (int)sizeof *d);
    fprintf(f, "aygshell:   title: %s\n", str(d->pszTitle));
    fprintf(f, "aygshell:   html: %s\n", str(d->pszHTML));
    fprintf(f, "aygshell:   left key: %s (type %u, cmd 0x%04x)\n", str(d->leftSoftKey.pszTitle),
            d->leftSoftKey.skc.grfFlags, d->leftSoftKey.skc.wpCmd);
    fprintf(f, "aygshell:   right key: %s (type %u, cmd 0x%04x)\n", str(d->rightSoftKey.pszTitle),
            d->rightSoftKey.skc.grfFlags, d->rightSoftKey.skc.wpCmd);
    fprintf(f, "aygshell:   flags: 0x%x, priority %d, duration %d s\n", d->grfFlags, d->npPriority,
            d->csDuration);
}

static void notify(const SHNOTIFICATIONDATA *d, int32_t code, int32_t union1)
{
    NMSHN n = { NULL, d->dwID, code, d->lParam, 0, union1, 0 };
    d->hwndSink((void *)d->hwndSink, WM_NOTIFY, 0, (intptr_t)&n);
}

/* The sink reads the href as UTF-16 through the 32-bit union1, so it must lie in the low 2 GB:
 * the room is asked for at low addresses as hints until one is given there, and the caller unmaps
 * it once the sink has returned, so that the next tap finds it free again. */
static uint16_t *low_utf16(const char *s, size_t size)
{
    for (uintptr_t hint = 0x10000000; hint < 0x80000000u; hint += 0x10000000) {
        uint16_t *w = mmap((void *)hint, size, PROT_READ | PROT_WRITE,
                           MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (w == MAP_FAILED) return NULL;
        if ((uintptr_t)w + size <= 0x80000000u) {
            for (size_t i = 0; i < size / 2; i++) w[i] = (unsigned char)s[i];
            return w;
        }
        munmap(w, size);
    }
    return NULL;
}

static void play_taps(const SHNOTIFICATIONDATA *d)
{
    const char *taps = getenv("AYGSHELL_TAPS");
    if (!taps) return;
    char *copy = strdup(taps), *save = NULL;
    for (char *tap = strtok_r(copy, " ,", &save); tap; tap = strtok_r(NULL, " ,", &save)) {
        FILE *f = out();
        fprintf(f, "aygshell: tap #%d %s\n", d->dwID, tap);
        done(f);
        /* A key without a title is not on the display, so it cannot be tapped. */
        if (!strcmp(tap, "left") && d->leftSoftKey.pszTitle)
            d->hwndSink((void *)d->hwndSink, WM_COMMAND, d->leftSoftKey.skc.wpCmd, 0);
        else if (!strcmp(tap, "right") && d->rightSoftKey.pszTitle)
            d->hwndSink((void *)d->hwndSink, WM_COMMAND, d->rightSoftKey.skc.wpCmd, 0);
        else if (!strcmp(tap, "next"))
            notify(d, SHNN_NAVNEXT, 0);
        else if (!strcmp(tap, "prev"))
            notify(d, SHNN_NAVPREV, 0);
        else if (!strcmp(tap, "dismiss"))
            notify(d, SHNN_DISMISS, 0);
        else if (!strncmp(tap, "link=", 5)) {
            size_t size = (strlen(tap + 5) + 1) * 2;
            uint16_t *w = low_utf16(tap + 5, size);
            notify(d, SHNN_LINKSEL, (int32_t)(intptr_t)w);
            if (w) munmap(w, size);
        }
    }
    free(copy);
}

int SHNotificationAdd(SHNOTIFICATIONDATA *d)
{
    FILE *f = out();
    fprintf(f, "aygshell: show #%d\n", d->dwID);
    print(f, d);
    done(f);
    notify(d, SHNN_SHOW, 0);
    play_taps(d);
    return 0;
}

int SHNotificationUpdate(int32_t mask, SHNOTIFICATIONDATA *d)
{
    FILE *f = out();
    fprintf(f, "aygshell: update #%d mask 0x%x\n", d->dwID, mask);
    print(f, d);
    done(f);
    return 0;
}

int SHNotificationRemove(const GUID *clsid, int32_t id)
{
    FILE *f = out();
    fprintf(f, "aygshell: remove #%d\n", id);
    done(f);
    return 0;
}
