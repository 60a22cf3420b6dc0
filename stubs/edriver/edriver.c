/*
 * Stand-in for the USB adapter (EUI), its vendor driver libraries and the optical module on it.
 * The real libraries (edriverdll, edriver_msa_dll, edriver_mem_dll, edriver_security_dll,
 * edriver_module_setup_dll, edriver_fw_dll, eui) talk to a module over I2C or MDIO through a USB
 * adapter; none of that can be had here. This one library is placed under each of their names
 * (symlinks, so they share one state) and holds the module's memory in a text file instead.
 *
 * Files, looked up beside the library (config files also in the current directory):
 *  - edriver_config.ini: line 0 product, 1 module, 2 board, 3 host, 6 protocol ("KEY = value").
 *    The host must be EUI (the USB adapter); any other host has no adapter here.
 *  - edriver_user.ini: "SIMULATION= ENABLE" serves the module from the simulation memory files
 *    named by ../Data/<product>/Simulation_Backup/simulation_mem.ini (MEMORY_MAP_NAME lines, the
 *    first "= N" line gives how many), which the Simulation Configuration panel copies beside the
 *    exe; otherwise the module's memory is module_memory.txt. Writes go back to the file served.
 *  - eui_adapters.ini: the adapters plugged in, one "address:name:vid:pid:bcd:sn" line each
 *    (';' starts a comment); absent means one adapter. Their index (from 0) is what the
 *    *_usb_select_en calls take.
 *
 * Memory text format (module_memory.txt, EEPROM dumps, simulation memory files):
 *    A0 0080: 11 CC 0C ...      device (hex), address (hex), then up to 16 bytes (hex)
 * ';' or '#' lines are comments. Addresses are as the callers pass them: a page of I2C memory is
 * page * 0x100 + offset (0x0380 is page 03h byte 80h). Reading or writing 80h-FFh of a device
 * goes to the page selected by its byte 7Fh, as a module does. Bytes never written read 00.
 * With PROTOCOL = MDIO each address is one 16-bit register (CFP), as the module has them: memory
 * lines hold registers (4 hex digits each), there are no pages, the bytes a call reads or writes
 * (memory and bit fields, DOM, module info, checksum, PRBS) are 2 per register from the address
 * on, high byte first, and a control bit (0-F) is a bit of its register.
 *
 * Text the callers pass: addresses, registers and bits are hex ("0x22" or "22"), byte counts
 * decimal; lists are comma separated. The callers pass text arrays without a terminating NUL, so
 * text ends at the first byte that is not printable ASCII, the last field of a list is taken as
 * far as its kind allows (one bit digit, a known format word), and a file name is the longest
 * existing file its text starts with.
 *
 * MSA formats (16-bit values, high byte first, as SFF-8472/SFF-8636 diagnostics):
 *    MSA_TEMP  signed, 1/256 degC     MSA_VCC  100 uV -> V      MSA_BIAS  2 uA -> mA
 *    MSA_POWER 0.1 uW -> mW           MSA_DBM  0.1 uW -> dBm    MSA_DEC   unsigned decimal
 *    MSA_HEX   hex digits             MSA_ASCII characters
 * Every call returns 1 on success, else 0 with a NUL-terminated text in its error buffer; the
 * calls whose callers take a negative result as failure (memory read and write, firmware config
 * and update) return -1 instead of 0.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <libgen.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERR_MAX 128
#define TEXT_MAX 4096
#define MAX_FILES 16

/* ---------- errors, text and files ---------- */

static int fail(char *err, const char *fmt, ...)
{
    if (err) {
        va_list ap;
        va_start(ap, fmt);
        vsnprintf(err, ERR_MAX, fmt, ap);
        va_end(ap);
    }
    return 0;
}

/* Copies the printable ASCII a caller passed (it carries no NUL) into out. */
static void take_text(const unsigned char *in, char *out, int max)
{
    int i = 0;
    while (in && i < max - 1 && in[i] >= 0x20 && in[i] < 0x7F) {
        out[i] = (char)in[i];
        i++;
    }
    out[i] = 0;
}

static void trim(char *s)
{
    char *p = s;
    while (isspace((unsigned char)*p)) p++;
    memmove(s, p, strlen(p) + 1);
    for (int n = (int)strlen(s); n > 0 && isspace((unsigned char)s[n - 1]); n--) s[n - 1] = 0;
}

static const char *lib_dir(void)
{
    static char dir[TEXT_MAX];
    if (!dir[0]) {
        Dl_info info;
        char path[TEXT_MAX];
        if (dladdr((void *)lib_dir, &info) && info.dli_fname && strchr(info.dli_fname, '/')) {
            snprintf(path, sizeof path, "%s", info.dli_fname);
            snprintf(dir, sizeof dir, "%s", dirname(path));
        } else {
            snprintf(dir, sizeof dir, ".");
        }
    }
    return dir;
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

static int is_file(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

/* Finds a settings file beside the library, else in the current directory. */
static int find_file(const char *name, char *out, int max)
{
    snprintf(out, max, "%s/%s", lib_dir(), name);
    if (is_file(out)) return 1;
    snprintf(out, max, "%s", name);
    return is_file(out);
}

/* The file a caller named: the longest existing file its text starts with ('\' read as '/'). */
static void caller_path(const unsigned char *in, char *out, int max)
{
    char text[TEXT_MAX];
    take_text(in, text, sizeof text);
    for (char *p = text; *p; p++)
        if (*p == '\\') *p = '/';
    for (int n = (int)strlen(text); n > 0; n--) {
        snprintf(out, max, "%.*s", n, text);
        if (is_file(out)) return;
    }
    snprintf(out, max, "%s", text);
}

static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *s = malloc(n + 1);
    s[fread(s, 1, n, f)] = 0;
    fclose(f);
    return s;
}

/* ---------- settings ---------- */

typedef struct {
    char product[64], module[64], board[64], host[64], protocol[64];
} Config;

/* "KEY = value" of line 'index' of a settings text. */
static void line_value(const char *text, int index, char *out, int max)
{
    const char *p = text;
    out[0] = 0;
    for (int i = 0; i < index && p; i++) {
        p = strchr(p, '\n');
        if (p) p++;
    }
    if (!p) return;
    const char *end = strchr(p, '\n');
    int n = end ? (int)(end - p) : (int)strlen(p);
    const char *eq = memchr(p, '=', n);
    if (!eq) return;
    snprintf(out, max, "%.*s", (int)(p + n - eq - 1), eq + 1);
    trim(out);
}

static int read_config(Config *c, char *err)
{
    char path[TEXT_MAX];
    if (!find_file("edriver_config.ini", path, sizeof path))
        return fail(err, "edriver_config.ini not found");
    char *text = read_all(path);
    if (!text) return fail(err, "edriver_config.ini can not be read");
    line_value(text, 0, c->product, sizeof c->product);
    line_value(text, 1, c->module, sizeof c->module);
    line_value(text, 2, c->board, sizeof c->board);
    line_value(text, 3, c->host, sizeof c->host);
    line_value(text, 6, c->protocol, sizeof c->protocol);
    free(text);
    if (!c->product[0] || !c->module[0] || !c->host[0] || !c->protocol[0])
        return fail(err, "edriver_config.ini lacks PRODUCT, MODULE, HOST or PROTOCOL");
    return 1;
}

/* SIMULATION= ENABLE in edriver_user.ini (the last SIMULATION line decides). */
static int simulation(void)
{
    char path[TEXT_MAX];
    int on = 0;
    if (!find_file("edriver_user.ini", path, sizeof path)) return 0;
    char *text = read_all(path);
    for (char *line = strtok(text, "\r\n"); line; line = strtok(NULL, "\r\n")) {
        char *eq = strchr(line, '=');
        if (strstr(line, "SIMULATION") && eq) {
            char value[64];
            snprintf(value, sizeof value, "%s", eq + 1);
            char *hash = strchr(value, '#');
            if (hash) *hash = 0;
            trim(value);
            on = strcmp(value, "ENABLE") == 0;
        }
    }
    free(text);
    return on;
}

/* ---------- adapters ---------- */

typedef struct {
    char address[16], name[32], vid[16], pid[16], bcd[16], sn[32];
} Adapter;

static Adapter adapters[32];
static int selected = -1;

static int read_adapters(void)
{
    char path[TEXT_MAX];
    int n = 0;
    snprintf(path, sizeof path, "%s/eui_adapters.ini", lib_dir());
    char *text = read_all(path);
    if (!text) {
        Adapter one = { "1", "EUI-USB", "0000", "0001", "0100", "EUI000001" };
        adapters[0] = one;
        return 1;
    }
    for (char *line = strtok(text, "\r\n"); line && n < 32; line = strtok(NULL, "\r\n")) {
        char *semi = strchr(line, ';');
        if (semi) *semi = 0;
        trim(line);
        Adapter a;
        if (sscanf(line, "%15[^:]:%31[^:]:%15[^:]:%15[^:]:%15[^:]:%31s",
                   a.address, a.name, a.vid, a.pid, a.bcd, a.sn) == 6)
            adapters[n++] = a;
    }
    free(text);
    return n;
}

/* The module is reached through the selected adapter on host EUI, or simulated. */
static int link_ok(Config *c, char *err)
{
    if (!read_config(c, err)) return 0;
    if (simulation()) return 1;
    if (strcasecmp(c->host, "EUI") != 0)
        return fail(err, "Host %s: no such adapter is connected", c->host);
    int n = read_adapters();
    if (n == 0) return fail(err, "No EUI adapter found");
    if (selected >= n) return fail(err, "USB device %d is not connected", selected);
    if (selected < 0) selected = 0;
    return 1;
}

/* ---------- module memory ---------- */

typedef struct {
    int dev, addr, file;
    unsigned short b[16];
} Line;

static Line *mem;
static int nmem, capmem;
static char files[MAX_FILES][TEXT_MAX];
static int fds[MAX_FILES], nfiles, changed, mdio;
static pthread_mutex_t busy = PTHREAD_MUTEX_INITIALIZER;

static Line *mem_line(int dev, int base, int create, int file)
{
    int lo = 0, hi = nmem;
    while (lo < hi) {
        int mid = (lo + hi) / 2;
        if (mem[mid].dev < dev || (mem[mid].dev == dev && mem[mid].addr < base)) lo = mid + 1;
        else hi = mid;
    }
    if (lo < nmem && mem[lo].dev == dev && mem[lo].addr == base) return &mem[lo];
    if (!create) return NULL;
    if (nmem == capmem) {
        capmem = capmem ? 2 * capmem : 256;
        mem = realloc(mem, capmem * sizeof(Line));
    }
    memmove(&mem[lo + 1], &mem[lo], (nmem - lo) * sizeof(Line));
    nmem++;
    memset(&mem[lo], 0, sizeof(Line));
    mem[lo].dev = dev;
    mem[lo].addr = base;
    mem[lo].file = file;
    return &mem[lo];
}

static int peek(int dev, int addr)
{
    Line *l = mem_line(dev, addr & ~15, 0, 0);
    return l ? l->b[addr & 15] : 0;
}

static void poke(int dev, int addr, int value, int file)
{
    mem_line(dev, addr & ~15, 1, file)->b[addr & 15] = (unsigned short)(value & (mdio ? 0xFFFF : 0xFF));
}

/* Upper memory (80h-FFh) is the page that byte 7Fh selects (I2C). */
static int paged(int dev, int addr)
{
    if (!mdio && addr >= 0x80 && addr <= 0xFF) return peek(dev, 0x7F) * 0x100 + addr;
    return addr;
}

static int rd(int dev, int addr) { return peek(dev, paged(dev, addr)); }

static void wr(int dev, int addr, int value)
{
    poke(dev, paged(dev, addr), value, 0);
    changed = 1;
}

/* Byte i of the memory from addr on: under MDIO byte i is of register addr + i / 2, high byte first. */
static int rd_byte(int dev, int addr, int i)
{
    return mdio ? rd(dev, addr + i / 2) >> (i % 2 ? 0 : 8) & 0xFF : rd(dev, addr + i);
}

static void wr_byte(int dev, int addr, int i, int value)
{
    int a = mdio ? addr + i / 2 : addr + i, shift = mdio && i % 2 == 0 ? 8 : 0;
    wr(dev, a, mdio ? (rd(dev, a) & ~(0xFF << shift)) | (value & 0xFF) << shift : value);
}

/* Parses memory text; each byte (MDIO: register) goes to put(). Returns 0 with err on a bad line. */
typedef void (*PutByte)(int dev, int addr, int value, void *ctx);

static int parse_memory(const char *text, const char *name, PutByte put, void *ctx, char *err)
{
    int number = 0;
    const char *p = text;
    while (*p) {
        const char *end = strchr(p, '\n');
        int n = end ? (int)(end - p) : (int)strlen(p);
        char line[512];
        snprintf(line, sizeof line, "%.*s", n < 511 ? n : 511, p);
        p += n + (end ? 1 : 0);
        number++;
        trim(line);
        if (!line[0] || line[0] == ';' || line[0] == '#') continue;
        int dev, addr, used;
        if (sscanf(line, "%x %x:%n", &dev, &addr, &used) != 2)
            return fail(err, "%s line %d: not 'device address: bytes'", name, number);
        for (char *q = line + used; *q;) {
            char *next;
            long v = strtol(q, &next, 16);
            if (next == q) {
                if (isspace((unsigned char)*q)) { q++; continue; }
                return fail(err, "%s line %d: bad byte", name, number);
            }
            put(dev, addr++, (int)(v & 0xFFFF), ctx);
            q = next;
        }
    }
    return 1;
}

static void put_state(int dev, int addr, int value, void *ctx)
{
    poke(dev, addr, value, *(int *)ctx);
}

static void unload(void)
{
    for (int i = 0; i < nfiles; i++) close(fds[i]);
    nfiles = nmem = changed = 0;
}

static int save(int result);

/* Opens and locks the files that hold the module (the simulation memory files or
   module_memory.txt) and reads them. */
static int load(char *err)
{
    Config c;
    pthread_mutex_lock(&busy);
    unload();
    if (!link_ok(&c, err)) return save(0);
    mdio = strcasecmp(c.protocol, "MDIO") == 0;
    if (simulation()) {
        char path[TEXT_MAX], product[64];
        snprintf(product, sizeof product, "%s", c.product);
        char *cut = strchr(product, '_');
        if (cut) *cut = 0;
        snprintf(path, sizeof path, "%s/../Data/%s/Simulation_Backup/simulation_mem.ini", lib_dir(), product);
        char *text = read_all(path);
        if (!text) return save(fail(err, "Simulation: Data/%s/Simulation_Backup/simulation_mem.ini not found", product));
        int count = -1;
        for (char *line = strtok(text, "\r\n"); line; line = strtok(NULL, "\r\n")) {
            char *hash = strchr(line, '#'), *eq = strchr(line, '=');
            if (hash) *hash = 0;
            if (!eq) continue;
            if (count < 0) count = atoi(eq + 1);
            else if (strstr(line, "MEMORY_MAP_NAME") && nfiles < count && nfiles < MAX_FILES) {
                char name[TEXT_MAX];
                snprintf(name, sizeof name, "%s", eq + 1);
                trim(name);
                snprintf(files[nfiles++], TEXT_MAX, "%s/%s", lib_dir(), name);
            }
        }
        free(text);
        if (nfiles == 0) return save(fail(err, "Simulation: simulation_mem.ini names no memory file"));
    } else {
        snprintf(files[0], TEXT_MAX, "%s/module_memory.txt", lib_dir());
        nfiles = 1;
    }
    int opened = nfiles;
    nfiles = 0;
    for (int i = 0; i < opened; i++) {
        fds[i] = open(files[i], O_RDWR);
        if (fds[i] < 0) return save(fail(err, "No module: %s not found", base_name(files[i])));
        nfiles++;
        flock(fds[i], LOCK_EX);
        char *text = read_all(files[i]);
        int ok = parse_memory(text ? text : "", base_name(files[i]), put_state, &i, err);
        free(text);
        if (!ok) return save(0);
    }
    return 1;
}

static void write_lines(FILE *f, int dev, int from, int count)
{
    for (int a = from; a < from + count; a += 16) {
        fprintf(f, "%02X %04X:", dev, a);
        for (int i = a; i < from + count && i < a + 16; i++) fprintf(f, " %0*X", mdio ? 4 : 2, rd(dev, i));
        fprintf(f, "\n");
    }
}

/* Writes the memory back to its files (when a call changed it) and releases them. */
static int save(int result)
{
    for (int i = 0; changed && i < nfiles; i++) {
        FILE *f = fdopen(dup(fds[i]), "w");
        ftruncate(fds[i], 0);
        fprintf(f, "; Module memory: device address: bytes (hex)\n");
        for (int k = 0; k < nmem; k++) {
            if (mem[k].file != i) continue;
            fprintf(f, "%02X %04X:", mem[k].dev, mem[k].addr);
            for (int j = 0; j < 16; j++) fprintf(f, " %0*X", mdio ? 4 : 2, mem[k].b[j]);
            fprintf(f, "\n");
        }
        fclose(f);
    }
    unload();
    pthread_mutex_unlock(&busy);
    return result;
}

/* ---------- bit fields ---------- */

/* A field of 'n' bytes at addr, high byte first, is bits msb..msb-count+1 of that number; the
   value travels right-aligned in as many bytes as 'count' bits take (all n for a whole field). */
static int field_size(int n, int *msb, int *count)
{
    if (*count <= 0 || *count >= 8 * n || *msb >= 8 * n) {
        *msb = 8 * n - 1;
        *count = 8 * n;
        return n;
    }
    if (*count > *msb + 1) *count = *msb + 1;
    return (*count + 7) / 8;
}

static void read_field(int dev, int addr, int n, int msb, int count, unsigned char *out)
{
    int k = field_size(n, &msb, &count);
    memset(out, 0, k);
    if (count == 8 * n) {
        for (int i = 0; i < n; i++) out[i] = (unsigned char)rd_byte(dev, addr, i);
        return;
    }
    for (int i = 0; i < count; i++) {
        int p = msb - count + 1 + i;
        if (rd_byte(dev, addr, n - 1 - p / 8) >> (p % 8) & 1) out[k - 1 - i / 8] |= 1 << (i % 8);
    }
}

static void write_field(int dev, int addr, int n, int msb, int count, const unsigned char *in)
{
    int k = field_size(n, &msb, &count);
    if (count == 8 * n) {
        for (int i = 0; i < n; i++) wr_byte(dev, addr, i, in[i]);
        return;
    }
    for (int i = 0; i < count; i++) {
        int p = msb - count + 1 + i, a = n - 1 - p / 8;
        int bit = in[k - 1 - i / 8] >> (i % 8) & 1;
        wr_byte(dev, addr, a, (rd_byte(dev, addr, a) & ~(1 << (p % 8))) | bit << (p % 8));
    }
}

static int field_value(int dev, int addr, int msb, int count)
{
    unsigned char b[4];
    int n = mdio ? 2 * (msb / 16 + 1) : msb / 8 + 1, v = 0;
    if (n > 4) n = 4;
    int k = field_size(n, &msb, &count);
    read_field(dev, addr, n, msb, count, b);
    for (int i = 0; i < k; i++) v = v << 8 | b[i];
    return v;
}

static void set_field_value(int dev, int addr, int msb, int count, int value)
{
    unsigned char b[4];
    int n = mdio ? 2 * (msb / 16 + 1) : msb / 8 + 1;
    if (n > 4) n = 4;
    int k = field_size(n, &msb, &count);
    for (int i = 0; i < k; i++) b[k - 1 - i] = (unsigned char)(value >> (8 * i));
    write_field(dev, addr, n, msb, count, b);
}

/* ---------- MSA formats ---------- */

enum { F_TEMP, F_VCC, F_BIAS, F_POWER, F_DBM, F_DEC, F_HEX, F_ASCII, F_COUNT };
static const char *format_names[F_COUNT] = {
    "MSA_TEMP", "MSA_VCC", "MSA_BIAS", "MSA_POWER", "MSA_DBM", "MSA_DEC", "MSA_HEX", "MSA_ASCII"
};

static int format_find(const char *word, char *err)
{
    char text[64];
    snprintf(text, sizeof text, "%s", word);
    trim(text);
    for (int f = 0; f < F_COUNT; f++)
        if (strncmp(text, format_names[f], strlen(format_names[f])) == 0) return f;
    fail(err, "Unknown MSA format '%.40s'", text);
    return -1;
}

/* The text of n bytes (high byte first) in format f. */
static void format_text(int f, const unsigned char *b, int n, char *out, int max)
{
    unsigned v = 0;
    for (int i = 0; i < n && i < 4; i++) v = v << 8 | b[i];
    switch (f) {
    case F_TEMP: snprintf(out, max, "%.3f", (short)(v & 0xFFFF) / 256.0); break;
    case F_VCC: snprintf(out, max, "%.4f", (v & 0xFFFF) * 0.0001); break;
    case F_BIAS: snprintf(out, max, "%.3f", (v & 0xFFFF) * 0.002); break;
    case F_POWER: snprintf(out, max, "%.4f", (v & 0xFFFF) * 0.0001); break;
    case F_DBM: snprintf(out, max, "%.2f", 10 * log10(((v & 0xFFFF) ? (v & 0xFFFF) : 1) * 0.0001)); break;
    case F_DEC: snprintf(out, max, "%u", v); break;
    case F_HEX:
        out[0] = 0;
        for (int i = 0; i < n && 2 * i + 2 < max; i++) sprintf(out + 2 * i, "%02X", b[i]);
        break;
    default:
        snprintf(out, max, "%.*s", n, (const char *)b);
        for (int i = 0; out[i]; i++)
            if (out[i] < 0x20 || out[i] > 0x7E) out[i] = ' ';
        trim(out);
    }
}

/* The two bytes (high first) that text stands for in format f. */
static int format_bytes(int f, const char *text, unsigned char out[2], char *err)
{
    char *end;
    double x = strtod(text, &end), raw;
    if (f == F_ASCII) {
        out[0] = text[0] ? text[0] : ' ';
        out[1] = text[0] && text[1] ? text[1] : ' ';
        return 1;
    }
    if (f == F_HEX || f == F_DEC) x = strtol(text, &end, f == F_HEX ? 16 : 10);
    if (end == text) return fail(err, "'%.40s' is not a %s value", text, format_names[f]);
    switch (f) {
    case F_TEMP: raw = x * 256; break;
    case F_VCC: case F_POWER: raw = x / 0.0001; break;
    case F_BIAS: raw = x / 0.002; break;
    case F_DBM: raw = pow(10, x / 10) / 0.0001; break;
    default: raw = x;
    }
    raw = floor(raw + 0.5);
    if ((f == F_TEMP && (raw < -32768 || raw > 32767)) || (f != F_TEMP && (raw < 0 || raw > 65535)))
        return fail(err, "%.40s is out of range for %s", text, format_names[f]);
    int v = (int)raw & 0xFFFF;
    out[0] = (unsigned char)(v >> 8);
    out[1] = (unsigned char)v;
    return 1;
}

/* Splits a caller's comma list into 'want' fields (the last one runs to the end of its text). */
static int split(const unsigned char *ini, int want, char fields[][64])
{
    static char text[TEXT_MAX];
    take_text(ini, text, sizeof text);
    char *p = text;
    int n = 0;
    while (n < want && p) {
        char *comma = n < want - 1 ? strchr(p, ',') : NULL;
        if (comma) *comma = 0;
        snprintf(fields[n], 64, "%s", p);
        trim(fields[n++]);
        p = comma ? comma + 1 : NULL;
    }
    return n;
}

static int hex(const char *s) { return (int)strtol(s, NULL, 16); }

/* A bit number: one digit, with or without 0x. */
static int bit(const char *s)
{
    if (s[0] == '0' && (s[1] == 'x' || s[1] == 'X')) s += 2;
    return isxdigit((unsigned char)s[0]) ? hex((char[]){ s[0], 0 }) : 0;
}

/* Appends text to a reply of at most max bytes (one kept for the NUL when there is room). */
static void reply(char *out, int max, const char *text)
{
    int used = (int)strlen(out), n = (int)strlen(text);
    if (used + n > max - 1) n = max - 1 - used;
    if (n > 0) {
        memcpy(out + used, text, n);
        out[used + n] = 0;
    }
}

/* ---------- configuration, versions, adapters ---------- */

static int config(unsigned char *pro, char *err)
{
    Config c;
    if (!link_ok(&c, err)) return 0;
    if (strcasecmp(c.protocol, "I2C") != 0 && strcasecmp(c.protocol, "MDIO") != 0)
        return fail(err, "Protocol %s is not supported", c.protocol);
    if (pro) snprintf((char *)pro, 50, "%s", c.product);
    return 1;
}

int dll_edriver_config(unsigned char *pro, char *err) { return config(pro, err); }
int dll_edriver_msa_config(unsigned char *pro, char *err) { return config(pro, err); }
int dll_edriver_mem_config(unsigned char *pro, char *err) { return config(pro, err); }
int dll_edriver_security_config(unsigned char *pro, char *err) { return config(pro, err); }
int dll_edriver_module_setup_config(unsigned char *pro, char *err) { return config(pro, err); }
int dll_edriver_fw_config(unsigned char *pro, char *err) { return config(pro, err) ? 1 : -1; }
int dll_eui_config(char *err) { return config(NULL, err); }

int dll_edriver_version(char *buf) { snprintf(buf, 30, "eDriver_1.0_stand-in"); return 1; }
int dll_edriver_fw_version(char *buf) { snprintf(buf, 64, "eDriver_fw_1.0_stand-in"); return 1; }

/* The selected adapter's name, bcd release and serial number (the caller drops spaces). */
int dll_edriver_conn_version(char *data, char *err)
{
    Config c;
    if (!link_ok(&c, err)) return 0;
    if (simulation()) snprintf(data, 50, "Simulation_%s", c.module);
    else {
        Adapter *a = &adapters[selected];
        snprintf(data, 50, "%s_v%s_%s", a->name, a->bcd, a->sn);
    }
    return 1;
}

static int usb_ini(unsigned char *num, char *err)
{
    num[0] = (unsigned char)read_adapters();
    return 1;
}

int dll_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }
int dll_edriver_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }
int dll_edriver_mem_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }
int dll_edriver_msa_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }
int dll_edriver_security_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }
int dll_edriver_module_setup_eui_usb_ini(unsigned char *num, char *err) { return usb_ini(num, err); }

/* "index:address:name:vid:pid:bcd:sn" per adapter, comma separated, 100 bytes each. */
int dll_eui_usb_devices(char *info, char *err)
{
    int n = read_adapters();
    if (n == 0) return fail(err, "No EUI adapter found");
    info[0] = 0;
    for (int i = 0; i < n; i++) {
        char record[100];
        Adapter *a = &adapters[i];
        snprintf(record, sizeof record, "%s%d:%s:%s:%s:%s:%s:%s", i ? "," : "", i, a->address, a->name,
                 a->vid, a->pid, a->bcd, a->sn);
        reply(info, 100 * n, record);
    }
    return 1;
}

static int usb_find(int index, char *err)
{
    if (index < 0 || index >= read_adapters()) return fail(err, "USB device %d is not connected", index);
    return 1;
}

static int usb_select(int index, char *err)
{
    if (!usb_find(index, err)) return 0;
    selected = index;
    return 1;
}

int dll_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_edriver_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_edriver_mem_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_edriver_msa_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_edriver_security_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_edriver_module_setup_eui_usb_select_en(int index, char *err) { return usb_select(index, err); }
int dll_eui_usb_verify(int index, char *err) { return usb_find(index, err); }
int dll_eui_usb_reset(int index, char *err) { return usb_find(index, err); }

/* The vendor password is never accepted: no key for it exists here. */
int dll_edriver_finisar_password_en(int dev, int frame, char *err)
{
    return fail(err, "Password not accepted: no vendor key is available");
}

/* ---------- memory ---------- */

int dll_edriver_mem_read(int dev, int frame, int addr, int length, int format, int msb, int count,
                         int delay, unsigned char *data, char *err)
{
    int n = length * format;
    if (n <= 0 || n > 0x10000) return fail(err, "Read of %d x %d bytes is not possible", length, format) - 1;
    if (!load(err)) return -1;
    read_field(dev, addr, n, msb, count, data);
    return save(1);
}

int dll_edriver_mem_write(int dev, int frame, int addr, int length, int format, int msb, int count,
                          int delay, const unsigned char *data, char *err)
{
    int n = length * format;
    if (n <= 0 || n > 0x10000) return fail(err, "Write of %d x %d bytes is not possible", length, format) - 1;
    if (!load(err)) return -1;
    write_field(dev, addr, n, msb, count, data);
    return save(1);
}

/* Table records: 4 bytes start address, 1 byte length (0 = 256), 1 byte data format. */
static int table_size(const unsigned char *t) { return (t[4] ? t[4] : 256) * (t[5] ? t[5] : 1); }
static int table_start(const unsigned char *t) { return t[0] << 24 | t[1] << 16 | t[2] << 8 | t[3]; }

int dll_edriver_mem_copy_to_file(int dev, int frame, int delay, int tables, const unsigned char *ini,
                                 const unsigned char *file_name, char *err)
{
    char path[TEXT_MAX];
    caller_path(file_name, path, sizeof path);
    if (!load(err)) return 0;
    FILE *f = fopen(path, "w");
    if (!f) return save(fail(err, "Can not write %.90s", path));
    fprintf(f, "; EEPROM of device %02X: %d table(s); lines are device address: bytes (hex)\n", dev, tables);
    for (int i = 0; i < tables; i++) {
        const unsigned char *t = ini + 6 * i;
        fprintf(f, "; table %d: %04X, %d bytes\n", i + 1, table_start(t), table_size(t));
        write_lines(f, dev, table_start(t), table_size(t));
    }
    fclose(f);
    return save(1);
}

typedef struct {
    int dev, tables, loaded;
    const unsigned char *ini;
} Loading;

static void put_eeprom(int dev, int addr, int value, void *ctx)
{
    Loading *l = ctx;
    for (int i = 0; dev == l->dev && i < l->tables; i++) {
        const unsigned char *t = l->ini + 6 * i;
        if (addr >= table_start(t) && addr < table_start(t) + table_size(t)) {
            wr(dev, addr, value);
            l->loaded++;
            return;
        }
    }
}

int dll_edriver_load_eeprom_from_file(int dev, int frame, int delay, int tables, const unsigned char *ini,
                                      const unsigned char *file_name, char *err)
{
    char path[TEXT_MAX];
    caller_path(file_name, path, sizeof path);
    char *text = read_all(path);
    if (!text) return fail(err, "Can not read %.90s", path);
    if (!load(err)) {
        free(text);
        return 0;
    }
    Loading l = { dev, tables, 0, ini };
    int ok = parse_memory(text, base_name(path), put_eeprom, &l, err);
    free(text);
    if (ok && l.loaded == 0) ok = fail(err, "%.60s holds no byte of these tables of device %02X", base_name(path), dev);
    return save(ok);
}

/* ---------- MSA: DOM, module info, controls, checksum, formats ---------- */

/* Thresholds: per group four addresses and a format; reply "t1,t2,t3,t4,FORMAT,". */
int dll_edriver_dom_msa(int dev, int frame, int num, const unsigned char *ini, char *data, char *err)
{
    static char fields[256][64];
    if (num <= 0 || num > 50) return fail(err, "DOM threshold count %d", num);
    split(ini, 5 * num, fields);
    if (!load(err)) return 0;
    data[0] = 0;
    for (int g = 0; g < num; g++) {
        int f = format_find(fields[5 * g + 4], err);
        if (f < 0) return save(0);
        for (int i = 0; i < 4; i++) {
            unsigned char b[2];
            char text[32];
            int a = hex(fields[5 * g + i]);
            b[0] = (unsigned char)rd_byte(dev, a, 0);
            b[1] = (unsigned char)rd_byte(dev, a, 1);
            format_text(f, b, 2, text, sizeof text);
            strcat(text, ",");
            reply(data, 250, text);
        }
        reply(data, 250, format_names[f]);
        reply(data, 250, ",");
    }
    return save(1);
}

/* Values: per pair an address and a format; reply "value,FORMAT," (40 bytes a pair). */
int dll_edriver_dom_value(int dev, int frame, int num, const unsigned char *ini, char *data, char *err)
{
    static char fields[256][64];
    if (num <= 0 || num > 128) return fail(err, "DOM value count %d", num);
    split(ini, 2 * num, fields);
    if (!load(err)) return 0;
    data[0] = 0;
    for (int i = 0; i < num; i++) {
        int f = format_find(fields[2 * i + 1], err);
        if (f < 0) return save(0);
        unsigned char b[2];
        char text[64];
        int a = hex(fields[2 * i]);
        b[0] = (unsigned char)rd_byte(dev, a, 0);
        b[1] = (unsigned char)rd_byte(dev, a, 1);
        format_text(f, b, 2, text, 32);
        strcat(text, ",");
        strcat(text, format_names[f]);
        strcat(text, ",");
        reply(data, 40 * num, text);
    }
    return save(1);
}

/* Per product an address, a byte count (decimal) and a format; reply "v1,v2,..." (10 bytes each). */
int dll_edriver_msa_module_info(int dev, int frame, int num, const unsigned char *ini, char *data, char *err)
{
    static char fields[192][64];
    if (num <= 0 || num > 64) return fail(err, "Module info count %d", num);
    split(ini, 3 * num, fields);
    if (!load(err)) return 0;
    data[0] = 0;
    for (int i = 0; i < num; i++) {
        int f = format_find(fields[3 * i + 2], err), a = hex(fields[3 * i]), n = atoi(fields[3 * i + 1]);
        if (f < 0) return save(0);
        unsigned char b[64];
        char text[140];
        if (n <= 0 || n > 64) n = 2;
        for (int k = 0; k < n; k++) b[k] = (unsigned char)rd_byte(dev, a, k);
        format_text(f, b, n, text + 1, 10);
        text[0] = ',';
        reply(data, 10 * num, i ? text : text + 1);
    }
    return save(1);
}

/* Pairs "register,bit"; reply one digit per pair, comma separated. */
int dll_edriver_msa_get_control_alrm(int dev, int frame, int num, const unsigned char *ini, char *data, char *err)
{
    static char fields[256][64];
    if (num <= 0 || num > 128) return fail(err, "Control count %d", num);
    split(ini, 2 * num, fields);
    if (!load(err)) return 0;
    data[0] = 0;
    for (int i = 0; i < num; i++) {
        char text[3] = { ',', (char)('0' + (rd(dev, hex(fields[2 * i])) >> bit(fields[2 * i + 1]) & 1)), 0 };
        reply(data, 2 * num, i ? text : text + 1);
    }
    return save(1);
}

int dll_edriver_msa_set_control_alrm(int dev, int frame, int num, int value, const unsigned char *ini, char *err)
{
    static char fields[256][64];
    if (num <= 0 || num > 128) return fail(err, "Control count %d", num);
    split(ini, 2 * num, fields);
    if (!load(err)) return 0;
    for (int i = 0; i < num; i++) {
        int a = hex(fields[2 * i]), b = bit(fields[2 * i + 1]);
        wr(dev, a, value ? rd(dev, a) | 1 << b : rd(dev, a) & ~(1 << b));
    }
    return save(1);
}

/* Sum of the bytes from..to, in 'format' bytes (high first). */
int dll_edriver_msa_checksum_cali(int dev, int frame, int from, int to, int format, unsigned char *data, char *err)
{
    if (to < from || to - from > 0x10000) return fail(err, "Checksum range %X-%X", from, to);
    if (!load(err)) return 0;
    unsigned sum = 0;
    for (int i = 0; i < (to - from + 1) * (mdio ? 2 : 1); i++) sum += rd_byte(dev, from, i);
    int k = format < 1 ? 1 : format > 4 ? 4 : format;
    for (int i = 0; i < k; i++) data[k - 1 - i] = (unsigned char)(sum >> (8 * i));
    return save(1);
}

int dll_edriver_msa_format(const unsigned char *format, const unsigned char *hexdata, char *msadata, char *err)
{
    char word[64];
    take_text(format, word, sizeof word);
    int f = format_find(word, err);
    if (f < 0) return 0;
    format_text(f, hexdata, 2, msadata, 20);
    return 1;
}

int dll_edriver_msa_convert(const unsigned char *format, const unsigned char *msadata, unsigned char *hexdata, char *err)
{
    char word[64], text[64];
    take_text(format, word, sizeof word);
    take_text(msadata, text, sizeof text);
    int f = format_find(word, err);
    return f >= 0 && format_bytes(f, text, hexdata, err);
}

/* ---------- PRBS: pattern and enable are register bits, counters are 4-byte registers ---------- */

static int prbs_lanes, prbs_errors[16], prbs_bits;

int dll_edriver_prbs_ini(int lanes, const unsigned char *ini, char *err)
{
    if (lanes <= 0 || lanes > 16) return fail(err, "PRBS lane count %d", lanes);
    for (int i = 0; i < lanes; i++) prbs_errors[i] = ini[4 * i] << 8 | ini[4 * i + 1];
    prbs_bits = ini[2] << 8 | ini[3];
    prbs_lanes = lanes;
    return 1;
}

static unsigned counter(int dev, int addr)
{
    return (unsigned)rd_byte(dev, addr, 0) << 24 | rd_byte(dev, addr, 1) << 16 | rd_byte(dev, addr, 2) << 8
           | rd_byte(dev, addr, 3);
}

static int prbs_read(int dev, char *data, int what, char *err)
{
    if (!prbs_lanes) return fail(err, "PRBS is not initialised");
    if (!load(err)) return 0;
    char text[32];
    unsigned bits = counter(dev, prbs_bits);
    data[0] = 0;
    if (what == 0) {
        snprintf(text, sizeof text, "%u", bits);
        reply(data, 20, text);
    }
    for (int i = 0; what && i < prbs_lanes; i++) {
        unsigned errors = counter(dev, prbs_errors[i]);
        if (what == 1) snprintf(text, sizeof text, "%u,", errors);
        else snprintf(text, sizeof text, "%.2E,", bits ? (double)errors / bits : 0.0);
        reply(data, 12 * prbs_lanes, text);
    }
    return save(1);
}

int dll_edriver_get_prbs_bit_count(int dev, int frame, char *data, char *err) { return prbs_read(dev, data, 0, err); }
int dll_edriver_get_prbs_error_count(int dev, int frame, char *data, char *err) { return prbs_read(dev, data, 1, err); }
int dll_edriver_get_prbs_ber(int dev, int frame, char *data, char *err) { return prbs_read(dev, data, 2, err); }

static int prbs_set(int dev, int addr, int msb, int count, int value, char *err)
{
    if (value < 0 || value >= 1 << count) return fail(err, "PRBS value %d does not fit %d bit(s)", value, count);
    if (!load(err)) return 0;
    set_field_value(dev, addr, msb, count, value);
    return save(1);
}

/* Replies the value in two bytes, high first. */
static int prbs_get(int dev, int addr, int msb, int count, unsigned char *value, char *err)
{
    if (!load(err)) return 0;
    int v = field_value(dev, addr, msb, count);
    value[0] = (unsigned char)(v >> 8);
    value[1] = (unsigned char)v;
    return save(1);
}

int dll_edriver_set_prbs_pattern(int dev, int frame, int addr, int msb, int count, int value, char *err)
{
    return prbs_set(dev, addr, msb, count, value, err);
}

int dll_edriver_en_prbs(int dev, int frame, int addr, int msb, int count, int value, char *err)
{
    return prbs_set(dev, addr, msb, count, value, err);
}

int dll_edriver_get_prbs_pattern(int dev, int frame, int addr, int msb, int count, unsigned char *value, char *err)
{
    return prbs_get(dev, addr, msb, count, value, err);
}

int dll_edriver_get_en_prbs(int dev, int frame, int addr, int msb, int count, unsigned char *value, char *err)
{
    return prbs_get(dev, addr, msb, count, value, err);
}

/* ---------- firmware: the flash behind a device is kept as device 100h + its address ---------- */

static int boot_dev = -1, boot_addr, boot_n, boot_msb, boot_count;

int dll_edriver_fw_bootloader_en(int dev, int frame, int addr, int length, int format, int msb, int count,
                                 int delay, const unsigned char *data, char *err)
{
    if (dll_edriver_mem_write(dev, frame, addr, length, format, msb, count, delay, data, err) != 1) return 0;
    boot_dev = dev;
    boot_addr = addr;
    boot_n = length * format;
    boot_msb = msb;
    boot_count = count;
    return 1;
}

/* "Name:value" pairs: the mode its enable register gives, and the size and sum of the flash. */
int dll_edriver_fw_bootloader_info(int dev, int frame, int length, char *data, char *err)
{
    if (!load(err)) return 0;
    unsigned char b[64] = { 0 };
    int on = 0, bytes = 0;
    unsigned sum = 0;
    if (boot_dev >= 0 && boot_n <= 64) {
        read_field(boot_dev, boot_addr, boot_n, boot_msb, boot_count, b);
        for (int i = 0; i < boot_n; i++) on |= b[i];
    }
    for (int i = 0; i < nmem; i++) {
        if (mem[i].dev != 0x100 + dev) continue;
        bytes += 16;
        for (int j = 0; j < 16; j++) sum += mem[i].b[j];
    }
    snprintf(data, 1024, "Mode:%s,Flash Bytes:%d,Flash Sum:%04X", on ? "Bootloader" : "Application", bytes, sum & 0xFFFF);
    return save(1);
}

/* Reads an Intel HEX file into the device's flash; 'size' bounds the bytes it may hold. */
int dll_edriver_fw_bootloader_update(int dev, int frame, int size, const unsigned char *data_type,
                                     const unsigned char *file_name, char *err)
{
    char path[TEXT_MAX], kind[64];
    caller_path(file_name, path, sizeof path);
    take_text(data_type, kind, sizeof kind);
    char *text = read_all(path);
    if (!text) return fail(err, "Can not read %.90s", path) - 1;
    if (!load(err)) {
        free(text);
        return -1;
    }
    int base = 0, count = 0, number = 0, ok = 1;
    for (char *line = strtok(text, "\r\n"); line && ok; line = strtok(NULL, "\r\n")) {
        unsigned char rec[260];
        int n = 0, sum = 0;
        number++;
        trim(line);
        if (!line[0]) continue;
        if (line[0] != ':') ok = fail(err, "%s line %d is not Intel HEX", kind, number);
        for (char *p = line + 1; ok && isxdigit((unsigned char)p[0]) && isxdigit((unsigned char)p[1]) && n < 260; p += 2)
            sum += rec[n++] = (unsigned char)hex((char[]){ p[0], p[1], 0 });
        if (!ok) break;
        if (n < 5 || n != rec[0] + 5 || (sum & 0xFF)) {
            ok = fail(err, "%s line %d: bad record or checksum", kind, number);
            break;
        }
        int addr = rec[1] << 8 | rec[2];
        if (rec[3] == 1) break;
        if (rec[3] == 2) base = (rec[4] << 8 | rec[5]) << 4;
        if (rec[3] == 4) base = (rec[4] << 8 | rec[5]) << 16;
        for (int i = 0; rec[3] == 0 && i < rec[0]; i++) {
            poke(0x100 + dev, base + addr + i, rec[4 + i], 0);
            count++;
        }
    }
    free(text);
    if (ok && size > 0 && count > size) ok = fail(err, "%s: the file holds %d bytes, more than %d", kind, count, size);
    if (ok && count == 0) ok = fail(err, "%s: the file holds no data", kind);
    changed = ok;
    return save(ok) ? 1 : -1;
}
