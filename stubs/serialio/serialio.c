/* Stand-in for serialio, the cabinet's serial port library, and for the ESC/POS receipt printer on port 0: it prints port 0's receipts as text lines into PrinterOutput.txt in the current folder (each paper cut a "---- cut ----" line) and answers the status request FS v (28,118) with its paper state, which the host sets. */
#include <stdio.h>
#include <string.h>

#define API __attribute__((visibility("default")))

#define MAX_PORTS 8
#define PRINTER_PORT 0
#define MAX_ANSWER 64
#define MAX_LINE 512
#define PRINTER_FILE "PrinterOutput.txt"

enum { MODE_MSGWRITE, MODE_MSGREAD, MODE_MSGREADWRITE };
enum { PAPER_OK, PAPER_LOW, PAPER_EMPTY };

typedef struct {
    int open, mode;
    unsigned char answer[MAX_ANSWER]; int nAnswer;   /* bytes waiting for SP_RecvMessage */
} Port;

static int initialised;
static Port ports[MAX_PORTS];
static int paper = PAPER_OK;

/* the printer: ESC/POS parser state and the line being composed */
static unsigned char cmd[3]; static int nCmd;
static char line[MAX_LINE]; static int nLine;
static int fontB, doubleWidth, justify;

static void printerReset(void) { nCmd = 0; nLine = 0; fontB = 0; doubleWidth = 0; justify = 0; }

static void printOut(const char *text)
{
    if (paper == PAPER_EMPTY) return;               /* no paper, nothing comes out */
    FILE *f = fopen(PRINTER_FILE, "a");
    if (f) { fputs(text, f); fputc('\n', f); fclose(f); }
}

/* prints the composed line laid out on the paper width of the current font */
static void printLine(void)
{
    int cols = (fontB ? 64 : 48) / (doubleWidth ? 2 : 1);
    int n = nLine, pad = 0;
    char out[MAX_LINE + 64];
    while (n > 0 && line[n - 1] == ' ') n--;
    if (n > 0 && n < cols) pad = justify == 1 ? (cols - n) / 2 : justify == 2 ? cols - n : 0;
    memset(out, ' ', (size_t)pad);
    memcpy(out + pad, line, (size_t)n);
    out[pad + n] = 0;
    printOut(out);
    nLine = 0;
}

static void answer(Port *p, const unsigned char *b, int n)
{
    for (int i = 0; i < n && p->nAnswer < MAX_ANSWER; i++) p->answer[p->nAnswer++] = b[i];
}

static void printerByte(Port *p, unsigned char c)
{
    if (nCmd > 0) {                                  /* inside a command */
        cmd[nCmd++] = c;
        if (nCmd == 2) {
            if (cmd[0] == 27 && cmd[1] == '@') { printerReset(); return; }
            if (cmd[0] == 28 && cmd[1] == 'v') {     /* status: 0x10 paper out, 0x04 paper low */
                unsigned char st[2] = { (unsigned char)(paper == PAPER_EMPTY ? 0x10 : paper == PAPER_LOW ? 0x04 : 0), 0 };
                answer(p, st, 2); nCmd = 0; return;
            }
            if ((cmd[0] == 27 && (cmd[1] == '!' || cmd[1] == 'a')) || (cmd[0] == 29 && cmd[1] == 'V')) return;
            nCmd = 0; return;                        /* a command the printer passes over */
        }
        nCmd = 0;
        if (cmd[1] == '!') { fontB = c & 1; doubleWidth = (c & 0x20) != 0; }
        else if (cmd[1] == 'a') { if (c <= 2) justify = c; else if (c >= '0' && c <= '2') justify = c - '0'; }
        else if (cmd[1] == 'V') {
            if (nLine > 0) printLine();
            printOut("---- cut ----");
        }
        return;
    }
    if (c == 27 || c == 28 || c == 29) { cmd[0] = c; nCmd = 1; return; }
    if (c == 10) { printLine(); return; }
    if (c < 32 || c > 126) return;                   /* CR and other controls */
    if (nLine < MAX_LINE) line[nLine++] = (char)c;
}

/* ---- the library the game calls ---- */

API void SP_Init(void) { initialised = 1; }

API void SP_Shutdown(void)
{
    for (int i = 0; i < MAX_PORTS; i++) { ports[i].open = 0; ports[i].nAnswer = 0; }
    initialised = 0;
}

API int SP_OpenPort(int port, int mode)
{
    if (!initialised || port < 0 || port >= MAX_PORTS || mode < MODE_MSGWRITE || mode > MODE_MSGREADWRITE) return 0;
    ports[port].open = 1; ports[port].mode = mode; ports[port].nAnswer = 0;
    if (port == PRINTER_PORT) printerReset();
    return 1;
}

API void SP_SendMessage(const unsigned char *buf, int len, int port)
{
    if (!buf || len <= 0 || port < 0 || port >= MAX_PORTS) return;
    Port *p = &ports[port];
    if (!p->open || p->mode == MODE_MSGREAD) return;
    if (port == PRINTER_PORT)
        for (int i = 0; i < len; i++) printerByte(p, buf[i]);
}

/* copies len waiting bytes into buf; 0 when fewer are waiting (then nothing is taken) */
API int SP_RecvMessage(unsigned char *buf, int len, int port)
{
    if (!buf || len <= 0 || port < 0 || port >= MAX_PORTS || !ports[port].open) return 0;
    Port *p = &ports[port];
    if (p->nAnswer < len) return 0;
    memcpy(buf, p->answer, (size_t)len);
    memmove(p->answer, p->answer + len, (size_t)(p->nAnswer - len));
    p->nAnswer -= len;
    return 1;
}

/* ---- the host's hands on the stand-in ---- */

API void SP_HostSetPaper(int state) { if (state >= PAPER_OK && state <= PAPER_EMPTY) paper = state; }

/* forgets waiting answers, paper back to ok, printer to its power-on mode; open ports stay open and PrinterOutput.txt is left as it is */
API void SP_HostReset(void)
{
    for (int i = 0; i < MAX_PORTS; i++) ports[i].nAnswer = 0;
    paper = PAPER_OK;
    printerReset();
}
