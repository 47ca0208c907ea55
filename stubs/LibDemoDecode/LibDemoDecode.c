/*
 * LibDemoDecode.c -- a plain stand-in for the maker's native LibDemoDecode.dll.
 *
 * Why: the real decoder (Huffman-coded, delta-compressed network messages of four games, and
 * re-encoding for cuts) can't be had. This stand-in exports exactly the functions that
 * DecoderLibWrapper (Jalrivo.Gaming.Decoder/src/LibDemoDecode.cs) declares, with the struct
 * layouts of the managed side, and does the real work on a plain-text stand-in recording format
 * (same file extensions as the real recordings), one record a line:
 *
 *   client <clientNum> <seed>              gamestate: the recording client and the seed
 *   cs <index> <text>                      gamestate config string (only before the first snap)
 *   snap <serverTime>                      a new message/snapshot at this server time (ms)
 *   cmd <number> <text>                    server command in this message
 *   obit <entity> <killer> <victim> <mod>  an obituary event entity in this snapshot
 *   ent <number> <eType>                   an entity in this snapshot
 *   ps <e0> <e1> <e2> <e3>                 the recording client's player-state events
 *
 * A line whose first non-blank character is '#' is a comment; blank lines are skipped. The text
 * of cs and cmd starts after the one space that follows the number. In cmd text "\n" stands for a
 * newline and "\\" for one backslash; any other backslash is kept as it is (info strings such as
 * n\Name\t\1 need no escaping unless a key or value after a backslash starts with 'n').
 * Messages are numbered from 0 in file order.
 *
 * Callbacks are called synchronously on the calling thread and only during an operation; the
 * slots an operation uses are cleared when it returns (the print slot is kept).
 *
 * Build: gcc -shared -fPIC -O2 -o libLibDemoDecode.so stubs/LibDemoDecode/LibDemoDecode.c
 */
#define _POSIX_C_SOURCE 200809L

#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

/* SupportedGame values passed as `game` */
#define GAME_Q3 0
#define GAME_ET 5

/* CutType values in cutInfo_t.type */
#define CUT_START      0
#define CUT_END        1
#define CUT_BOTH       2
#define CUT_NONE       3
#define CUT_SNAPNUMBER 4
#define CUT_SNAPTIME   5
#define CUT_SNAPCOUNT  6

#define MAX_CONFIGSTRINGS 4096
#define MAX_CLIENTS       64

/* ---- structs shared with the managed side (Pack=1; bool = 4-byte BOOL) ---- */
#pragma pack(push, 1)

typedef struct {
    int killer;                 /* @0   */
    int victim;                 /* @4   */
    int mod;                    /* @8   */
    int time;                   /* @12  */
    int fired;                  /* @16  */
    int hit;                    /* @20  */
    int killerXYZ[3];           /* @24  */
    int targetXYZ[3];           /* @36  */
    int damaged[MAX_CLIENTS];   /* @48  */
    int number;                 /* @304 entity number of the obituary event */
    int remove;                 /* @308 */
} obituary_t;                   /* 312 bytes */

typedef struct {
    char str[8192];
} configString_t;

typedef struct {
    char str[1024];             /* @0    */
    int number;                 /* @1024 */
    int remove;                 /* @1028 */
} serverCommand_t;              /* 1032 bytes */

typedef struct {
    char input[512];            /* NUL-terminated base64 text */
    unsigned char output[512];
} etproMsg_t;

typedef struct {                /* Entity, DecoderTypes.cs; only these fields are used here */
    int number;                 /* @0   */
    int eType;                  /* @4   */
    unsigned char other[292];   /* eFlags .. generic1 */
    int remove;                 /* @300 */
} Entity;                       /* 304 bytes */

typedef struct {                /* PlayerState, DecoderTypes.cs; only these fields are used here */
    unsigned char head[84];     /* commandTime .. eventSequence */
    int events[4];              /* @84  */
    unsigned char other[1008];  /* eventParms .. grapplePoint */
    int remove;                 /* @1108 */
} PlayerState;                  /* 1112 bytes */

#pragma pack(pop)

typedef struct {                /* passed by value; natural layout is the managed one */
    int game;
    int startTime;
    int stopTime;
    int type;
    const char *outFilename;
} cutInfo_t;

/* compile-time size checks */
typedef char check_obituary[sizeof(obituary_t) == 312 ? 1 : -1];
typedef char check_command[sizeof(serverCommand_t) == 1032 ? 1 : -1];
typedef char check_etpro[sizeof(etproMsg_t) == 1024 ? 1 : -1];
typedef char check_entity[sizeof(Entity) == 304 ? 1 : -1];
typedef char check_playerstate[sizeof(PlayerState) == 1112 ? 1 : -1];

/* ---- callback slots ---- */
typedef void (*PrintFn)(const char *msg, int isError);
typedef void (*FrameParsedFn)(int gamestateParsed, int snapshotParsed, int clientNum, int msgNum);
typedef void (*IntFn)(int value);
typedef void (*ConfigStringFn)(configString_t *cs, int index);
typedef void (*CommandParsedFn)(const char *cmd, int number);
typedef void (*ObituaryFn)(obituary_t *obit);
typedef void (*EntityFn)(Entity *ent);
typedef void (*PlayerStateFn)(PlayerState *ps);
typedef void (*ServerCommandFn)(serverCommand_t *cmd);
typedef void (*HeaderFn)(const char *cs, int index);

static PrintFn print_cb;
static FrameParsedFn frame_parsed_cb;
static IntFn server_time_cb;
static IntFn finished_cb;
static ConfigStringFn cs_parsed_cb;
static CommandParsedFn cmd_parsed_cb;
static ObituaryFn obit_parsed_cb;
static EntityFn entity_parsed_cb;
static EntityFn write_entity_cb;
static PlayerStateFn write_ps_cb;
static ObituaryFn write_obit_cb;
static ConfigStringFn write_cs_cb;
static ServerCommandFn write_cmd_cb;

static volatile int cancel_requested;
static int huffman_initialized;

void RegisterPrintCallback(PrintFn f) { print_cb = f; }
void RegisterOnFrameParsedCallback(FrameParsedFn f) { frame_parsed_cb = f; }
void RegisterOnServerTimeChangedCallback(IntFn f) { server_time_cb = f; }
void RegisterOnOperationFinishedCallback(IntFn f) { finished_cb = f; }
void RegisterOnConfigStringParsedCallback(ConfigStringFn f) { cs_parsed_cb = f; }
void RegisterOnServerCommandParsedCallback(CommandParsedFn f) { cmd_parsed_cb = f; }
void RegisterOnObituaryParsedCallback(ObituaryFn f) { obit_parsed_cb = f; }
void RegisterOnEntityParsedCallback(EntityFn f) { entity_parsed_cb = f; }
void RegisterOnWriteDeltaEntityCallback(EntityFn f) { write_entity_cb = f; }
void RegisterOnWriteDeltaPlayerStateCallback(PlayerStateFn f) { write_ps_cb = f; }
void RegisterOnWriteObituaryCallback(ObituaryFn f) { write_obit_cb = f; }
void RegisterOnWriteConfigStringCallback(ConfigStringFn f) { write_cs_cb = f; }
void RegisterOnWriteServerCommandCallback(ServerCommandFn f) { write_cmd_cb = f; }

static void say(int isError, const char *fmt, ...)
{
    char buf[1024];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(buf, sizeof buf, fmt, ap);
    va_end(ap);
    if (print_cb)
        print_cb(buf, isError);
    else
        fprintf(stderr, "LibDemoDecode: %s\n", buf);
}

static void copy_text(char *dst, size_t size, const char *src)
{
    strncpy(dst, src, size - 1);
    dst[size - 1] = '\0';
}

static char *duplicate(const char *s)
{
    size_t n = strlen(s) + 1;
    char *d = malloc(n);
    if (d)
        memcpy(d, s, n);
    return d;
}

/* ---- the recording in memory ---- */
enum { REC_CMD, REC_OBIT, REC_ENT, REC_PS };

typedef struct {
    int kind;
    int v[4];       /* cmd: number; obit: entity killer victim mod; ent: number eType; ps: events */
    char *text;     /* cmd text */
} Record;

typedef struct {
    int serverTime;
    int firstRecord;
    int numRecords;
} Message;

typedef struct {
    char *data;                     /* the whole file, cut into lines in place */
    int clientNum;
    int seed;
    char *cs[MAX_CONFIGSTRINGS];    /* gamestate config strings by index; NULL = not set */
    Message *msgs;
    int numMsgs;
    Record *recs;
    int numRecs;
} Recording;

static void free_recording(Recording *r)
{
    if (!r)
        return;
    free(r->data);
    free(r->msgs);
    free(r->recs);
    free(r);
}

static char *read_file(const char *path)
{
    FILE *f;
    char *data = NULL;
    size_t len = 0, cap = 0, got;

    if (!path || !(f = fopen(path, "rb")))
        return NULL;
    do {
        if (cap - len < 4096) {
            char *bigger;
            cap = cap ? cap * 2 : 65536;
            bigger = realloc(data, cap + 1);
            if (!bigger) {
                free(data);
                fclose(f);
                return NULL;
            }
            data = bigger;
        }
        got = fread(data + len, 1, cap - len, f);
        len += got;
    } while (got > 0);
    fclose(f);
    data[len] = '\0';
    return data;
}

/* Reads an integer after optional blanks; advances *p. Returns 1 on success. */
static int read_int(char **p, int *out)
{
    char *end;
    long v;
    while (**p == ' ' || **p == '\t')
        (*p)++;
    v = strtol(*p, &end, 10);
    if (end == *p)
        return 0;
    *out = (int)v;
    *p = end;
    return 1;
}

/* The text after the one space that follows a number. */
static char *rest_of_line(char *p)
{
    return (*p == ' ' || *p == '\t') ? p + 1 : p;
}

/* "\n" -> newline, "\\" -> backslash, in place */
static void unescape(char *s)
{
    char *d = s;
    while (*s) {
        if (s[0] == '\\' && s[1] == 'n') {
            *d++ = '\n';
            s += 2;
        } else if (s[0] == '\\' && s[1] == '\\') {
            *d++ = '\\';
            s += 2;
        } else {
            *d++ = *s++;
        }
    }
    *d = '\0';
}

static Recording *load_recording(const char *path)
{
    Recording *r;
    char *line, *next;
    int lines = 1, lineNo = 0;

    r = calloc(1, sizeof *r);
    if (!r)
        return NULL;
    r->data = read_file(path);
    if (!r->data) {
        say(1, "cannot read recording '%s'", path ? path : "(null)");
        free(r);
        return NULL;
    }
    r->clientNum = -1;
    for (line = r->data; *line; line++)
        if (*line == '\n')
            lines++;
    r->msgs = calloc(lines, sizeof *r->msgs);
    r->recs = calloc(lines, sizeof *r->recs);
    if (!r->msgs || !r->recs) {
        free_recording(r);
        return NULL;
    }

    for (line = r->data; line; line = next) {
        char *p, *word;
        size_t len;
        Record *rec;
        int index, n;

        lineNo++;
        next = strchr(line, '\n');
        if (next)
            *next++ = '\0';
        len = strlen(line);
        if (len > 0 && line[len - 1] == '\r')
            line[len - 1] = '\0';

        p = line;
        while (*p == ' ' || *p == '\t')
            p++;
        if (*p == '\0' || *p == '#')
            continue;
        word = p;
        while (*p && *p != ' ' && *p != '\t')
            p++;
        if (*p)
            *p++ = '\0';

        if (strcmp(word, "client") == 0) {
            read_int(&p, &r->clientNum);
            read_int(&p, &r->seed);
        } else if (strcmp(word, "cs") == 0) {
            if (!read_int(&p, &index) || index < 0 || index >= MAX_CONFIGSTRINGS)
                say(1, "%s:%d: bad cs line", path, lineNo);
            else if (r->numMsgs > 0)
                say(1, "%s:%d: cs after the first snap ignored (use a cs command)", path, lineNo);
            else
                r->cs[index] = rest_of_line(p);
        } else if (strcmp(word, "snap") == 0) {
            Message *m = &r->msgs[r->numMsgs];
            if (!read_int(&p, &m->serverTime)) {
                say(1, "%s:%d: bad snap line", path, lineNo);
                continue;
            }
            m->firstRecord = r->numRecs;
            m->numRecords = 0;
            r->numMsgs++;
        } else if (strcmp(word, "cmd") == 0 || strcmp(word, "obit") == 0 ||
                   strcmp(word, "ent") == 0 || strcmp(word, "ps") == 0) {
            if (r->numMsgs == 0) {
                say(1, "%s:%d: '%s' before the first snap ignored", path, lineNo, word);
                continue;
            }
            rec = &r->recs[r->numRecs];
            memset(rec, 0, sizeof *rec);
            if (word[0] == 'c') {
                rec->kind = REC_CMD;
                if (!read_int(&p, &rec->v[0])) {
                    say(1, "%s:%d: bad cmd line", path, lineNo);
                    continue;
                }
                rec->text = rest_of_line(p);
                unescape(rec->text);
                if (rec->text[0] == '\0') {
                    say(1, "%s:%d: empty command ignored", path, lineNo);
                    continue;
                }
            } else {
                rec->kind = word[0] == 'o' ? REC_OBIT : word[0] == 'e' ? REC_ENT : REC_PS;
                for (n = 0; n < 4 && read_int(&p, &rec->v[n]); n++)
                    ;
                if ((rec->kind == REC_OBIT && n < 4) || (rec->kind == REC_ENT && n < 2) ||
                    (rec->kind == REC_PS && n < 1)) {
                    say(1, "%s:%d: bad %s line", path, lineNo, word);
                    continue;
                }
            }
            r->numRecs++;
            r->msgs[r->numMsgs - 1].numRecords++;
        } else {
            say(1, "%s:%d: unknown record '%s' ignored", path, lineNo, word);
        }
    }
    return r;
}

static int elapsed_ms(const struct timespec *start)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (int)((now.tv_sec - start->tv_sec) * 1000 + (now.tv_nsec - start->tv_nsec) / 1000000);
}

static int duration_of(const Recording *r)
{
    if (r->numMsgs < 2)
        return 0;
    return r->msgs[r->numMsgs - 1].serverTime - r->msgs[0].serverTime;
}

/* ---- exported operations ---- */

void InitHuffmanTable(void)
{
    huffman_initialized = 1;    /* the plain format is not compressed */
}

int IsHuffmanTableInitialized(void)
{
    return huffman_initialized;
}

void CancelCurrentOperation(void)
{
    cancel_requested = 1;
}

int Base64Decode(etproMsg_t *msg)
{
    static const char alphabet[] =
        "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    unsigned int bits = 0;
    int numBits = 0, count = 0, i;

    if (!msg)
        return 0;
    for (i = 0; i < (int)sizeof msg->input && msg->input[i] && msg->input[i] != '='; i++) {
        const char *at = strchr(alphabet, msg->input[i]);
        if (!at)
            break;
        bits = (bits << 6) | (unsigned int)(at - alphabet);
        numBits += 6;
        if (numBits >= 8) {
            numBits -= 8;
            if (count < (int)sizeof msg->output)
                msg->output[count++] = (unsigned char)(bits >> numBits);
            bits &= (1u << numBits) - 1;
        }
    }
    return count;
}

void ParseDemoHeader(const char *path, int *clientNum, int *demoSeed, int game, HeaderFn cb)
{
    Recording *r = load_recording(path);
    int i;

    (void)game;
    if (!r)
        return;
    if (clientNum)
        *clientNum = r->clientNum;
    if (demoSeed)
        *demoSeed = r->seed;
    if (cb)
        for (i = 0; i < MAX_CONFIGSTRINGS; i++)
            if (r->cs[i])
                cb(r->cs[i], i);
    free_recording(r);
}

void AnalyseDemo(const char *path, int *frameCount, int *duration)
{
    Recording *r = load_recording(path);

    if (!r)
        return;
    if (frameCount)
        *frameCount = r->numMsgs;
    if (duration)
        *duration = duration_of(r);
    free_recording(r);
}

void GetExactDemoDuration(const char *path, int *duration, int game)
{
    Recording *r = load_recording(path);

    (void)game;
    if (!r)
        return;
    if (duration)
        *duration = duration_of(r);
    free_recording(r);
}

static void clear_parse_slots(void)
{
    frame_parsed_cb = NULL;
    server_time_cb = NULL;
    finished_cb = NULL;
    cs_parsed_cb = NULL;
    cmd_parsed_cb = NULL;
    obit_parsed_cb = NULL;
    entity_parsed_cb = NULL;
}

static void clear_write_slots(void)
{
    write_entity_cb = NULL;
    write_ps_cb = NULL;
    write_obit_cb = NULL;
    write_cs_cb = NULL;
    write_cmd_cb = NULL;
}

void ParseDemo(const char *path, int game)
{
    struct timespec start;
    Recording *r;
    int withObituaries = (game == GAME_ET || game == GAME_Q3);
    int m, i, total;

    clock_gettime(CLOCK_MONOTONIC, &start);
    cancel_requested = 0;
    r = load_recording(path);
    total = r ? r->numMsgs : 0;
    if (r && total == 0)
        total = 1;      /* a gamestate without snapshots is still one message */

    for (m = 0; r && m < total && !cancel_requested; m++) {
        Message *msg = r->numMsgs ? &r->msgs[m] : NULL;

        if (msg && server_time_cb)
            server_time_cb(msg->serverTime);

        if (m == 0 && cs_parsed_cb) {
            configString_t cs;
            for (i = 0; i < MAX_CONFIGSTRINGS; i++) {
                if (!r->cs[i])
                    continue;
                copy_text(cs.str, sizeof cs.str, r->cs[i]);
                cs_parsed_cb(&cs, i);
            }
        }

        for (i = 0; msg && i < msg->numRecords; i++) {
            Record *rec = &r->recs[msg->firstRecord + i];
            if (rec->kind == REC_CMD && cmd_parsed_cb) {
                cmd_parsed_cb(rec->text, rec->v[0]);
            } else if (rec->kind == REC_OBIT && withObituaries && obit_parsed_cb) {
                obituary_t obit;
                memset(&obit, 0, sizeof obit);
                obit.number = rec->v[0];
                obit.killer = rec->v[1];
                obit.victim = rec->v[2];
                obit.mod = rec->v[3];
                obit.time = msg->serverTime;
                obit_parsed_cb(&obit);
            } else if (rec->kind == REC_ENT && entity_parsed_cb) {
                Entity ent;
                memset(&ent, 0, sizeof ent);
                ent.number = rec->v[0];
                ent.eType = rec->v[1];
                entity_parsed_cb(&ent);
            }
        }

        if (frame_parsed_cb)
            frame_parsed_cb(m == 0, msg != NULL, r->clientNum, m);
    }

    if (finished_cb)
        finished_cb(elapsed_ms(&start));
    free_recording(r);
    clear_parse_slots();
}

static int in_cut(const cutInfo_t *info, int msgNum, int serverTime)
{
    switch (info->type) {
    case CUT_SNAPTIME:
    case CUT_BOTH:
        return serverTime >= info->startTime && serverTime <= info->stopTime;
    case CUT_START:
        return serverTime >= info->startTime;
    case CUT_END:
        return serverTime <= info->stopTime;
    case CUT_SNAPNUMBER:
        return msgNum >= info->startTime && msgNum <= info->stopTime;
    case CUT_SNAPCOUNT:
        return msgNum >= info->startTime && msgNum - info->startTime < info->stopTime;
    default:            /* CUT_NONE: copy all */
        return 1;
    }
}

/* Applies a `cs N "text"` command to the config string table (for messages before the cut). */
static void fold_configstring_command(char **table, const char *cmd)
{
    char *p, *text, *d;
    int index;

    if (strncmp(cmd, "cs ", 3) != 0)
        return;
    p = (char *)cmd + 3;
    if (!read_int(&p, &index) || index < 0 || index >= MAX_CONFIGSTRINGS)
        return;
    text = duplicate(rest_of_line(p));
    if (!text)
        return;
    for (p = d = text; *p; p++)     /* as the managed side reads it: no quotes, no newlines */
        if (*p != '"' && *p != '\n')
            *d++ = *p;
    *d = '\0';
    free(table[index]);
    table[index] = text;
}

static void write_line_text(FILE *out, const char *s)   /* config strings: one line */
{
    for (; *s; s++)
        fputc((*s == '\n' || *s == '\r') ? ' ' : *s, out);
}

static void write_escaped(FILE *out, const char *s)     /* command text: see the header */
{
    for (; *s; s++) {
        if (*s == '\n')
            fputs("\\n", out);
        else if (*s == '\r')
            continue;
        else if (*s == '\\' && (s[1] == 'n' || s[1] == '\\' || s[1] == '\n'))
            fputs("\\\\", out);
        else
            fputc(*s, out);
    }
}

static void write_gamestate(FILE *out, const Recording *r, char **table)
{
    configString_t cs;
    int i;

    fprintf(out, "client %d %d\n", r->clientNum, r->seed);
    for (i = 0; i < MAX_CONFIGSTRINGS; i++) {
        if (!table[i] || table[i][0] == '\0')
            continue;
        copy_text(cs.str, sizeof cs.str, table[i]);
        if (write_cs_cb)
            write_cs_cb(&cs, i);
        fprintf(out, "cs %d ", i);
        write_line_text(out, cs.str);
        fputc('\n', out);
    }
}

static void write_record(FILE *out, const Record *rec)
{
    int k;

    if (rec->kind == REC_CMD) {
        serverCommand_t cmd;
        memset(&cmd, 0, sizeof cmd);
        copy_text(cmd.str, sizeof cmd.str, rec->text);
        cmd.number = rec->v[0];
        if (write_cmd_cb)
            write_cmd_cb(&cmd);
        cmd.str[sizeof cmd.str - 1] = '\0';
        if (cmd.remove || cmd.str[0] == '\0')
            return;
        fprintf(out, "cmd %d ", cmd.number);
        write_escaped(out, cmd.str);
        fputc('\n', out);
    } else if (rec->kind == REC_OBIT) {
        obituary_t obit;
        memset(&obit, 0, sizeof obit);
        obit.number = rec->v[0];
        obit.killer = rec->v[1];
        obit.victim = rec->v[2];
        obit.mod = rec->v[3];
        if (write_obit_cb)
            write_obit_cb(&obit);
        if (!obit.remove)
            fprintf(out, "obit %d %d %d %d\n", obit.number, obit.killer, obit.victim, obit.mod);
    } else if (rec->kind == REC_ENT) {
        Entity ent;
        memset(&ent, 0, sizeof ent);
        ent.number = rec->v[0];
        ent.eType = rec->v[1];
        if (write_entity_cb)
            write_entity_cb(&ent);
        if (!ent.remove)
            fprintf(out, "ent %d %d\n", ent.number, ent.eType);
    } else {
        PlayerState ps;
        memset(&ps, 0, sizeof ps);
        for (k = 0; k < 4; k++)
            ps.events[k] = rec->v[k];
        if (write_ps_cb)
            write_ps_cb(&ps);
        if (!ps.remove)     /* an event the callback zeroed is written as 0 */
            fprintf(out, "ps %d %d %d %d\n", ps.events[0], ps.events[1], ps.events[2], ps.events[3]);
    }
}

void CutDemo(const char *path, int game, cutInfo_t info)
{
    Recording *r;
    FILE *out = NULL;
    char **table = NULL;
    int wroteGamestate = 0, m, i;

    (void)game;
    cancel_requested = 0;
    r = load_recording(path);
    if (!r)
        goto done;
    if (!info.outFilename || !(out = fopen(info.outFilename, "wb"))) {
        say(1, "cannot write cut recording '%s'", info.outFilename ? info.outFilename : "(null)");
        goto done;
    }
    table = calloc(MAX_CONFIGSTRINGS, sizeof *table);
    if (!table)
        goto done;
    for (i = 0; i < MAX_CONFIGSTRINGS; i++)
        if (r->cs[i])
            table[i] = duplicate(r->cs[i]);

    fprintf(out, "# plain-text stand-in recording (cut by the LibDemoDecode stand-in)\n");
    for (m = 0; m < r->numMsgs && !cancel_requested; m++) {
        Message *msg = &r->msgs[m];

        if (!in_cut(&info, m, msg->serverTime)) {
            if (!wroteGamestate)    /* the gamestate at the cut start includes earlier changes */
                for (i = 0; i < msg->numRecords; i++)
                    if (r->recs[msg->firstRecord + i].kind == REC_CMD)
                        fold_configstring_command(table, r->recs[msg->firstRecord + i].text);
            continue;
        }
        if (!wroteGamestate) {
            write_gamestate(out, r, table);
            wroteGamestate = 1;
        }
        fprintf(out, "snap %d\n", msg->serverTime);
        for (i = 0; i < msg->numRecords; i++)
            write_record(out, &r->recs[msg->firstRecord + i]);
    }
    if (!wroteGamestate)
        write_gamestate(out, r, table);

done:
    if (out && fclose(out) != 0)
        say(1, "error writing cut recording '%s'", info.outFilename);
    if (table) {
        for (i = 0; i < MAX_CONFIGSTRINGS; i++)
            free(table[i]);
        free(table);
    }
    free_recording(r);
    clear_write_slots();
}
