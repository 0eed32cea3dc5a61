/*
 * Replacement for the Windows INI functions of kernel32 (Get/WritePrivateProfileString, A and W) that
 * Profile (profile.cs) imports. Built as libpeini.so next to PanelExpress.exe (build.sh) and mapped entry
 * by entry with <dllmap> in PanelExpress.exe.config, so the class stays as written.
 * It really reads and writes the file: [section] lines and key=value lines, names compared without case.
 * A file that starts with a UTF-16LE byte-order mark (as CreateIniFile writes it) is read and written
 * back as UTF-16LE, any other file as 8-bit text (UTF-8). The A functions take UTF-8 strings (Mono's
 * Ansi on Unix), the W functions UTF-16 strings; the sizes are counted in characters of each.
 * NULL section: the section names; NULL key: the key names of the section (each ends with a NUL, the list
 * with two). Writing a NULL key deletes the section, a NULL value deletes the key.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

typedef struct { char **line; int n; int utf16; } INI;

/* ---- UTF-8 <-> UTF-16 ---- */
static char *u16to8(const uint16_t *s)
{
    size_t n = 0, i = 0, o = 0;
    char *r;
    if (!s) return NULL;
    while (s[n]) n++;
    r = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c < 0x80) r[o++] = (char)c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
        else { r = realloc(r, n * 3 + o + 5); r[o++] = 0xF0 | (c >> 18); r[o++] = 0x80 | ((c >> 12) & 0x3F); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

/* Converts len bytes of UTF-8 (NULs included) to UTF-16; returns the number of units. */
static size_t u8to16(const char *s, size_t len, uint16_t *out)
{
    size_t i = 0, o = 0;
    while (i < len) {
        unsigned char c = s[i];
        uint32_t u;
        if (c < 0x80) { u = c; i++; }
        else if ((c >> 5) == 6 && i + 1 < len) { u = ((c & 0x1F) << 6) | (s[i + 1] & 0x3F); i += 2; }
        else if ((c >> 4) == 14 && i + 2 < len) { u = ((c & 0x0F) << 12) | ((s[i + 1] & 0x3F) << 6) | (s[i + 2] & 0x3F); i += 3; }
        else if ((c >> 3) == 30 && i + 3 < len) { u = ((c & 0x07) << 18) | ((s[i + 1] & 0x3F) << 12) | ((s[i + 2] & 0x3F) << 6) | (s[i + 3] & 0x3F); i += 4; }
        else { u = '?'; i++; }
        if (u >= 0x10000) { u -= 0x10000; out[o++] = 0xD800 + (u >> 10); out[o++] = 0xDC00 + (u & 0x3FF); }
        else out[o++] = (uint16_t)u;
    }
    return o;
}

/* ---- the file as lines ---- */
static void addline(INI *ini, const char *s, size_t len)
{
    ini->line = realloc(ini->line, sizeof(char *) * (ini->n + 1));
    ini->line[ini->n] = malloc(len + 1);
    memcpy(ini->line[ini->n], s, len);
    ini->line[ini->n][len] = 0;
    ini->n++;
}

static void load(INI *ini, const char *path)
{
    FILE *f = fopen(path, "rb");
    char *buf, *text;
    long size;
    size_t start = 0, i;
    memset(ini, 0, sizeof *ini);
    if (!f) return;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(size + 2);
    size = (long)fread(buf, 1, size, f);
    fclose(f);
    buf[size] = buf[size + 1] = 0;
    if (size >= 2 && (unsigned char)buf[0] == 0xFF && (unsigned char)buf[1] == 0xFE) {
        uint16_t *w = calloc(size / 2 + 1, 2);
        memcpy(w, buf + 2, size - 2);
        text = u16to8(w);
        free(w);
        ini->utf16 = 1;
    } else {
        text = strdup((size >= 3 && (unsigned char)buf[0] == 0xEF && (unsigned char)buf[1] == 0xBB) ? buf + 3 : buf);
    }
    free(buf);
    for (i = 0;; i++) {
        if (text[i] == '\n' || text[i] == 0) {
            size_t end = i;
            if (end > start && text[end - 1] == '\r') end--;
            if (text[i] || end > start) addline(ini, text + start, end - start);
            if (!text[i]) break;
            start = i + 1;
        }
    }
    free(text);
}

static int save(INI *ini, const char *path)
{
    FILE *f = fopen(path, "wb");
    int i;
    if (!f) return 0;
    if (ini->utf16) fwrite("\xFF\xFE", 1, 2, f);
    for (i = 0; i < ini->n; i++) {
        if (ini->utf16) {
            size_t len = strlen(ini->line[i]);
            uint16_t *w = malloc((len + 2) * 2 * sizeof(uint16_t));
            size_t n = u8to16(ini->line[i], len, w);
            w[n++] = '\r'; w[n++] = '\n';
            fwrite(w, 2, n, f);
            free(w);
        } else {
            fprintf(f, "%s\r\n", ini->line[i]);
        }
    }
    fclose(f);
    return 1;
}

static void freeini(INI *ini)
{
    int i;
    for (i = 0; i < ini->n; i++) free(ini->line[i]);
    free(ini->line);
}

/* Trimmed copy of s[0..len) into out (size >= len+1). */
static void trim(const char *s, size_t len, char *out)
{
    while (len && (*s == ' ' || *s == '\t')) { s++; len--; }
    while (len && (s[len - 1] == ' ' || s[len - 1] == '\t')) len--;
    memcpy(out, s, len);
    out[len] = 0;
}

/* Section name of line i, or NULL. */
static int section_of(const char *line, char *name)
{
    const char *s = line, *e;
    while (*s == ' ' || *s == '\t') s++;
    if (*s != '[' || !(e = strchr(s, ']'))) return 0;
    trim(s + 1, e - s - 1, name);
    return 1;
}

/* Key of a key=value line into key, its value into val (either may be NULL); 0 if none. */
static int key_of(const char *line, char *key, char *val)
{
    const char *eq = strchr(line, '=');
    if (!eq || line[0] == ';') return 0;
    if (key) trim(line, eq - line, key);
    if (val) trim(eq + 1, strlen(eq + 1), val);
    return 1;
}

/* Index of the [section] line, or -1; *end gets the index past its last line. */
static int find_section(INI *ini, const char *section, int *end)
{
    char *name = malloc(4096);
    int i, at = -1;
    for (i = 0; i < ini->n; i++) {
        if (strlen(ini->line[i]) < 4096 && section_of(ini->line[i], name)) {
            if (at >= 0) break;
            if (strcasecmp(name, section) == 0) at = i;
        }
    }
    *end = i;
    free(name);
    return at;
}

/* Result text (NUL-separated items for lists) into a malloc'd buffer of *len bytes. */
static char *query(const char *path, const char *section, const char *key, const char *def, size_t *len, int *list)
{
    INI ini;
    char *res = malloc(1), *name = NULL, *val = NULL;
    size_t n = 0;
    int i, end;
    load(&ini, path);
    *list = (section == NULL || key == NULL);
    for (i = 0; i < ini.n; i++) {
        size_t l = strlen(ini.line[i]) + 1;
        name = realloc(name, l); val = realloc(val, l);
        if (section == NULL) {
            if (section_of(ini.line[i], name)) { res = realloc(res, n + l); strcpy(res + n, name); n += strlen(name) + 1; }
        }
    }
    if (section != NULL) {
        int at = find_section(&ini, section, &end);
        int found = 0;
        for (i = at + 1; at >= 0 && i < end; i++) {
            size_t l = strlen(ini.line[i]) + 1;
            name = realloc(name, l); val = realloc(val, l);
            if (!key_of(ini.line[i], name, val)) continue;
            if (key == NULL) { res = realloc(res, n + l); strcpy(res + n, name); n += strlen(name) + 1; }
            else if (strcasecmp(name, key) == 0) {
                size_t vl = strlen(val);
                /* a value in quotes loses them, as on Windows */
                if (vl >= 2 && (val[0] == '"' || val[0] == '\'') && val[vl - 1] == val[0]) { memmove(val, val + 1, vl - 2); val[vl - 2] = 0; }
                res = realloc(res, strlen(val) + 1); strcpy(res, val); n = strlen(val); found = 1;
                break;
            }
        }
        if (key != NULL && !found) { const char *d = def ? def : ""; res = realloc(res, strlen(d) + 1); strcpy(res, d); n = strlen(d); }
    }
    free(name); free(val);
    freeini(&ini);
    *len = n;
    return res;
}

static int write_entry(const char *path, const char *section, const char *key, const char *value)
{
    INI ini;
    int i, end, at, r;
    char *name = NULL;
    if (!section || !path) return 0;
    load(&ini, path);
    at = find_section(&ini, section, &end);
    if (key == NULL) {                       /* delete the section */
        if (at >= 0) {
            for (i = at; i < end; i++) free(ini.line[i]);
            memmove(ini.line + at, ini.line + end, sizeof(char *) * (ini.n - end));
            ini.n -= end - at;
        }
    } else {
        int done = 0;
        for (i = at + 1; at >= 0 && i < end; i++) {
            name = realloc(name, strlen(ini.line[i]) + 1);
            if (key_of(ini.line[i], name, NULL) && strcasecmp(name, key) == 0) {
                free(ini.line[i]);
                if (value) {
                    ini.line[i] = malloc(strlen(key) + strlen(value) + 2);
                    sprintf(ini.line[i], "%s=%s", key, value);
                } else {
                    memmove(ini.line + i, ini.line + i + 1, sizeof(char *) * (ini.n - i - 1));
                    ini.n--;
                }
                done = 1;
                break;
            }
        }
        if (!done && value) {
            char *l = malloc(strlen(key) + strlen(value) + 2);
            sprintf(l, "%s=%s", key, value);
            if (at < 0) {
                char *s = malloc(strlen(section) + 3);
                sprintf(s, "[%s]", section);
                addline(&ini, s, strlen(s));
                free(s);
                end = ini.n;
            }
            /* insert after the section's last key line */
            while (end > at + 1 && ini.line[end - 1][0] == 0) end--;
            addline(&ini, "", 0);
            free(ini.line[ini.n - 1]);
            memmove(ini.line + end + 1, ini.line + end, sizeof(char *) * (ini.n - 1 - end));
            ini.line[end] = l;
        }
    }
    free(name);
    r = save(&ini, path);
    freeini(&ini);
    return r;
}

/* Copies the result as Windows does: a value is cut at size-1, a list at size-2 (two NULs kept). */
static size_t fit(size_t n, int list, size_t size)
{
    if (size == 0) return 0;
    if (!list) return n > size - 1 ? size - 1 : n;
    return size < 2 ? 0 : n > size - 2 ? size - 2 : n;
}

long long WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *path)
{
    return write_entry(path, section, key, value);
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
    size_t n, m;
    int list;
    char *r = query(path, section, key, def, &n, &list);
    if (!buf || size <= 0) { free(r); return 0; }
    m = fit(n, list, size);
    memcpy(buf, r, m);
    buf[m] = 0;
    if (list && m + 1 < (size_t)size) buf[m + 1] = 0;
    free(r);
    return (int)m;
}

long long WritePrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *value, const uint16_t *path)
{
    char *s = u16to8(section), *k = u16to8(key), *v = u16to8(value), *p = u16to8(path);
    int r = write_entry(p, s, k, v);
    free(s); free(k); free(v); free(p);
    return r;
}

int GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def, uint16_t *buf, int size, const uint16_t *path)
{
    char *s = u16to8(section), *k = u16to8(key), *d = u16to8(def), *p = u16to8(path);
    size_t n, m, units;
    int list;
    char *r = query(p, s, k, d, &n, &list);
    uint16_t *w = malloc((n + 1) * 2 * sizeof(uint16_t));
    units = u8to16(r, n, w);
    m = (buf && size > 0) ? fit(units, list, size) : 0;
    if (buf && size > 0) {
        memcpy(buf, w, m * 2);
        buf[m] = 0;
        if (list && m + 1 < (size_t)size) buf[m + 1] = 0;
    }
    free(s); free(k); free(d); free(p); free(r); free(w);
    return (int)m;
}
