/* Stand-in for veltavoio, the cabinet's IO board library: a simulated board in memory (switches, coins, meters, ticket spitters, card dispenser, outputs, spinners) that moves only on VIO_Advance time; no hardware, no threads, no wall clock; IO_InitGameLog opens GameLog.txt, which nothing writes; no comm links; IO_IsSecure always refuses. */
#include <stdio.h>
#include <string.h>

#define API __attribute__((visibility("default")))

#ifndef VIO_BOARDS
#define VIO_BOARDS 1            /* the cabinet has one board: board 0 */
#endif
#define MAX_MECHS 8
#define MAX_METERS 8
#define MAX_SPITTERS 8
#define MAX_GROUPS 8
#define MAX_SPINNERS 16         /* the game reads spinners 8 and 9 */
#define DEFAULT_SPIN_DELAY 20   /* ms per spinner window until IO_SpinnerUpdateDelay */
#define TICKET_MS 100           /* one ticket per spitter every 100 ms */
#define COIN_PULSE_MS 50        /* a dropped coin shows on its input this long */
#define METER_MS 30             /* coin meter pulse on/off time */

#define IN_CARD_READY  (1u << 19)
#define IN_CARD_EMPTY  (1u << 20)
#define IN_CARD_JAMMED (1u << 21)
#define OUT_CARD_VEND  4
#define OUT_CARD_RESET 5

typedef struct { int defined, input, meter; unsigned cents, cash, newCoins; } Mech;
typedef struct {
    int defined, output;
    unsigned duration, delay, centsPerCoin, clicksPerCoin, cents;
    unsigned pending, timer; int phase;   /* phase 0 idle, 1 on, 2 gap */
} Meter;
typedef struct { int defined, input, invert, echo, empty, on; unsigned output, paid, timer; } Spitter;
typedef struct { int defined; unsigned start, count, remaining; } Group;

typedef struct {
    unsigned switches, pulseBits, outputs, driven;
    unsigned pulse[32];
    Mech mech[MAX_MECHS];
    Meter coinMeter[MAX_METERS], ticketMeter[MAX_METERS];
    Spitter spit[MAX_SPITTERS];
    Group group[MAX_GROUPS];
    unsigned spinDelay, spinElapsed;
    int spinPending[MAX_SPINNERS], spinAccum[MAX_SPINNERS], spinCur[MAX_SPINNERS];
} Board;

/* All zero is the power-on state. */
static Board B[VIO_BOARDS];
static int connected;
static int cardState;                 /* 0 ready, 1 empty, 2 jammed */
static unsigned cardsDispensed, cardResets;
static FILE *gameLog;

static Board *bd(unsigned b) { return b < VIO_BOARDS ? &B[b] : NULL; }

/* ---------- host calls ---------- */

API void VIO_Reset(void)
{
    if (gameLog) fclose(gameLog);
    gameLog = NULL;
    memset(B, 0, sizeof B);
    connected = 0; cardState = 0; cardsDispensed = cardResets = 0;
}

static void meterClicks(Meter *m, unsigned n) { if (m->defined) m->pending += n; }

static void coinIn(Board *p, unsigned input)
{
    for (int i = 0; i < MAX_MECHS; i++) {
        Mech *c = &p->mech[i];
        if (!c->defined || c->input != (int)input) continue;
        c->newCoins++;
        c->cash += c->cents;
        if (c->meter >= 0 && c->meter < MAX_METERS && p->coinMeter[c->meter].defined) {
            Meter *m = &p->coinMeter[c->meter];
            if (m->centsPerCoin) {
                m->cents += c->cents;
                meterClicks(m, (m->cents / m->centsPerCoin) * m->clicksPerCoin);
                m->cents %= m->centsPerCoin;
            } else meterClicks(m, m->clicksPerCoin);
        }
    }
}

API void VIO_SetSwitch(unsigned board, unsigned bit, int down)
{
    Board *p = bd(board);
    if (!p || bit > 31) return;
    unsigned m = 1u << bit;
    if (down && !(p->switches & m)) { p->switches |= m; coinIn(p, bit); }
    else if (!down) p->switches &= ~m;
}

API void VIO_DropCoin(unsigned board, unsigned ioInput)
{
    Board *p = bd(board);
    if (!p || ioInput > 31) return;
    coinIn(p, ioInput);
    p->pulse[ioInput] = COIN_PULSE_MS;
    p->pulseBits |= 1u << ioInput;
}

API void VIO_MoveSpinner(unsigned board, unsigned spinner, int delta)
{
    Board *p = bd(board);
    if (p && spinner < MAX_SPINNERS) p->spinPending[spinner] += delta;
}

API unsigned VIO_TicketsPaid(unsigned board, unsigned spitter)
{ Board *p = bd(board); return p && spitter < MAX_SPITTERS ? p->spit[spitter].paid : 0; }

API void VIO_SetSpitterEmpty(unsigned board, unsigned spitter, int empty)
{ Board *p = bd(board); if (p && spitter < MAX_SPITTERS) p->spit[spitter].empty = empty != 0; }

API void VIO_SetCardDispenser(int state) { if (state >= 0 && state <= 2) cardState = state; }
API unsigned VIO_CardsDispensed(void) { return cardsDispensed; }
API unsigned VIO_CardResets(void) { return cardResets; }

/* ---------- board time ---------- */

static int spitterWork(Board *p, int s, Group **from)
{
    *from = NULL;
    for (int g = 0; g < MAX_GROUPS; g++) {
        Group *gr = &p->group[g];
        if (gr->defined && gr->remaining && (unsigned)s >= gr->start && (unsigned)s < gr->start + gr->count) {
            *from = gr; return 1;
        }
    }
    return 0;
}

static void meterStep(Meter *m, unsigned *driven)
{
    if (!m->defined) return;
    if (m->phase == 0 && m->pending) {
        m->pending--; m->phase = 1; m->timer = m->duration ? m->duration : 1;
    }
    if (m->phase == 0) return;
    if (m->phase == 1 && m->output >= 0 && m->output < 32) *driven |= 1u << m->output;
    if (--m->timer == 0) {
        if (m->phase == 1 && m->delay) { m->phase = 2; m->timer = m->delay; }
        else m->phase = 0;
    }
}

static void boardStep(Board *p, unsigned i, unsigned ms, const int *total)
{
    unsigned driven = 0;

    /* trackball: this advance's movement is spread evenly over its ms */
    for (int s = 0; s < MAX_SPINNERS; s++)
        if (total[s])
            p->spinAccum[s] += (int)((long long)total[s] * i / ms - (long long)total[s] * (i - 1) / ms);
    if (++p->spinElapsed >= (p->spinDelay ? p->spinDelay : DEFAULT_SPIN_DELAY)) {
        for (int s = 0; s < MAX_SPINNERS; s++) {
            p->spinCur[s] = p->spinAccum[s];
            p->spinAccum[s] = 0;
        }
        p->spinElapsed = 0;
    }

    for (int b = 0; b < 32; b++)
        if (p->pulse[b] && --p->pulse[b] == 0) p->pulseBits &= ~(1u << b);

    for (int s = 0; s < MAX_SPITTERS; s++) {
        Spitter *sp = &p->spit[s];
        Group *gr;
        if (!sp->defined || sp->empty || !spitterWork(p, s, &gr)) { sp->on = 0; sp->timer = 0; continue; }
        sp->on = 1;
        if (++sp->timer >= TICKET_MS) {
            sp->timer = 0;
            gr->remaining--;
            sp->paid++;
            if (sp->echo >= 0 && sp->echo < MAX_METERS) meterClicks(&p->ticketMeter[sp->echo], 1);
            sp->on = spitterWork(p, s, &gr);
        }
        if (sp->on && sp->output < 32) driven |= 1u << sp->output;
    }

    for (int m = 0; m < MAX_METERS; m++) {
        meterStep(&p->coinMeter[m], &driven);
        meterStep(&p->ticketMeter[m], &driven);
    }
    p->driven = driven;
}

API void VIO_Advance(unsigned ms)
{
    if (!ms) return;
    for (unsigned b = 0; b < VIO_BOARDS; b++) {
        Board *p = &B[b];
        int total[MAX_SPINNERS];
        memcpy(total, p->spinPending, sizeof total);
        memset(p->spinPending, 0, sizeof p->spinPending);
        for (unsigned i = 1; i <= ms; i++) boardStep(p, i, ms, total);
    }
}

/* ---------- connection and identity ---------- */

API void IO_StartThreads(int isPrimary) { (void)isPrimary; connected = 1; }

API void IO_EndThread(void)
{
    connected = 0;
    for (int b = 0; b < VIO_BOARDS; b++) B[b].outputs = 0;
}

API int IO_IsConnected(unsigned board) { return connected && board < VIO_BOARDS; }
API int IO_GetSerialNumber(unsigned board) { return IO_IsConnected(board) ? 20170401 + (int)board : 0; }

static void putStr(char *buf, const char *s) { if (buf) { strncpy(buf, s, 7); buf[7] = 0; } }
API void IO_GetVersion(unsigned board, char *v) { putStr(v, board < VIO_BOARDS ? "STUB1.0" : ""); }
API void IO_GetHWVersion(unsigned board, char *v) { putStr(v, board < VIO_BOARDS ? "SIMHW1" : ""); }

API int IO_IsSecure(const unsigned char *source, unsigned *flags)
{
    (void)source;
    if (flags) *flags = 0;
    return 0;
}

/* ---------- inputs ---------- */

API unsigned IO_GetInputState(unsigned board)
{
    Board *p = bd(board);
    if (!p) return 0;
    unsigned s = p->switches | p->pulseBits;
    if (board == 0)
        s |= cardState == 0 ? IN_CARD_READY : cardState == 1 ? IN_CARD_EMPTY : IN_CARD_JAMMED;
    return s;
}

/* ---------- coins ---------- */

API void IO_DefineCoinMech(unsigned board, unsigned idx, unsigned ioInput, unsigned centsPerCoin,
                           unsigned cashAvailable, int meter)
{
    Board *p = bd(board);
    if (!p || idx >= MAX_MECHS) return;
    Mech *c = &p->mech[idx];
    if (!c->defined) { c->cash = cashAvailable; c->newCoins = 0; }  /* a redefinition keeps what was counted */
    c->defined = 1; c->input = (int)ioInput; c->cents = centsPerCoin; c->meter = meter;
}

API void IO_DefineCoinMeter(unsigned board, unsigned idx, unsigned centsPerCoin, int meterChannel,
                            unsigned meterClicksPerCoin)
{
    Board *p = bd(board);
    if (!p || idx >= MAX_METERS) return;
    Meter *m = &p->coinMeter[idx];
    m->defined = 1; m->output = meterChannel; m->centsPerCoin = centsPerCoin;
    m->clicksPerCoin = meterClicksPerCoin; m->duration = METER_MS; m->delay = METER_MS;
}

API unsigned IO_NewCoinCount(unsigned board, int idx)
{
    Board *p = bd(board);
    unsigned n = 0;
    if (!p || idx >= MAX_MECHS) return 0;
    for (int i = 0; i < MAX_MECHS; i++)
        if (idx < 0 || i == idx) { n += p->mech[i].newCoins; p->mech[i].newCoins = 0; }
    return n;
}

API void IO_ClickCoinMeter(unsigned board, int idx, int count)
{
    Board *p = bd(board);
    if (p && idx >= 0 && idx < MAX_METERS && count > 0) meterClicks(&p->coinMeter[idx], (unsigned)count);
}

API unsigned IO_CashAvailableRange(unsigned board, unsigned start, unsigned count)
{
    Board *p = bd(board);
    unsigned sum = 0;
    for (unsigned i = start; p && i < MAX_MECHS && i - start < count; i++) sum += p->mech[i].cash;
    return sum;
}

API int IO_UseCashRange(unsigned board, unsigned amount, unsigned start, unsigned count)
{
    Board *p = bd(board);
    if (!p || IO_CashAvailableRange(board, start, count) < amount) return 0;
    for (unsigned i = start; amount && i < MAX_MECHS && i - start < count; i++) {
        unsigned take = p->mech[i].cash < amount ? p->mech[i].cash : amount;
        p->mech[i].cash -= take; amount -= take;
    }
    return 1;
}

API unsigned IO_CashAvailable(unsigned board, int idx)
{
    if (idx < 0) return IO_CashAvailableRange(board, 0, MAX_MECHS);
    return IO_CashAvailableRange(board, (unsigned)idx, 1);
}

API int IO_UseCash(unsigned board, unsigned count, int idx)
{
    if (idx < 0) return IO_UseCashRange(board, count, 0, MAX_MECHS);
    if (idx >= MAX_MECHS) return count == 0;
    return IO_UseCashRange(board, count, (unsigned)idx, 1);
}

/* ---------- tickets ---------- */

API void IO_DefineTicketMeter(unsigned board, unsigned meterIndex, int output, unsigned duration, unsigned delay)
{
    Board *p = bd(board);
    if (!p || meterIndex >= MAX_METERS) return;
    Meter *m = &p->ticketMeter[meterIndex];
    m->defined = 1; m->output = output; m->duration = duration; m->delay = delay;
}

API void IO_ClickTicketMeter(unsigned board, int idx, int count)
{
    Board *p = bd(board);
    if (p && idx >= 0 && idx < MAX_METERS && count > 0) meterClicks(&p->ticketMeter[idx], (unsigned)count);
}

API void IO_DefineTicketSpitter(unsigned board, unsigned spitter, int input, unsigned output,
                                int invertInputSwitch, int echoIndex)
{
    Board *p = bd(board);
    if (!p || spitter >= MAX_SPITTERS) return;
    Spitter *s = &p->spit[spitter];
    s->defined = 1; s->input = input; s->output = output; s->invert = invertInputSwitch != 0; s->echo = echoIndex;
}

API void IO_DefineTicketGroup(unsigned board, unsigned group, unsigned spitterStart, unsigned spitterCount)
{
    Board *p = bd(board);
    if (!p || group >= MAX_GROUPS) return;
    p->group[group].defined = 1; p->group[group].start = spitterStart; p->group[group].count = spitterCount;
}

API int IO_AddTickets(unsigned board, unsigned group, unsigned count)
{
    Board *p = bd(board);
    if (!p || group >= MAX_GROUPS) return 0;
    Group *g = &p->group[group];
    g->remaining = g->remaining + count < g->remaining ? 0xFFFFFFFFu : g->remaining + count;
    return 1;
}

API void IO_ClearTickets(unsigned board, unsigned group)
{ Board *p = bd(board); if (p && group < MAX_GROUPS) p->group[group].remaining = 0; }

API unsigned IO_TicketsRemaining(unsigned board, unsigned group)
{ Board *p = bd(board); return p && group < MAX_GROUPS ? p->group[group].remaining : 0; }

/* ---------- spinners ---------- */

API void IO_SpinnerUpdateDelay(unsigned board, unsigned updateDelay)
{ Board *p = bd(board); if (p) p->spinDelay = updateDelay ? updateDelay : 1; }

API int IO_SpinnerGetCurrentValue(unsigned board, unsigned spinner)
{ Board *p = bd(board); return p && spinner < MAX_SPINNERS ? p->spinCur[spinner] : 0; }

/* ---------- outputs ---------- */

static void setOutputs(Board *p, unsigned board, unsigned v)
{
    unsigned rise = v & ~p->outputs;
    if (board == 0 && (rise & (1u << OUT_CARD_VEND)) && cardState == 0) cardsDispensed++;
    if (board == 0 && (rise & (1u << OUT_CARD_RESET))) cardResets++;
    p->outputs = v;
}

API void IO_Output(unsigned board, unsigned output, int state)
{
    Board *p = bd(board);
    if (!p || output > 31) return;
    setOutputs(p, board, state ? p->outputs | (1u << output) : p->outputs & ~(1u << output));
}

API void IO_WriteOutputs(unsigned board, unsigned outputs) { Board *p = bd(board); if (p) setOutputs(p, board, outputs); }
API unsigned IO_GetOutputs(unsigned board) { Board *p = bd(board); return p ? p->outputs | p->driven : 0; }

/* ---------- comm links: none is opened ---------- */

API void IO_EndCommThreads(void) { }

/* ---------- game log ---------- */

API void IO_InitGameLog(int isPrimary) { (void)isPrimary; if (!gameLog) gameLog = fopen("GameLog.txt", "a"); }
