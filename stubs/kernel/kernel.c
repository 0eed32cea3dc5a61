/*
 * Stand-in for KernelV3_PE.dll, the HMI kernel (engine, renderer, links, licence) that PanelSim.cs imports.
 * Built as an ELF shared object under the name KernelV3_PE.dll next to PanelExpress.exe (build.sh).
 * Every ps* entry point of PanelSim.cs, Cdecl. Strings: CharSet.Auto, which Mono marshals as UTF-8 char*
 * on Unix; bool is a 4-byte BOOL (int). Plain values that let the program run; no engine, no drawing.
 * Licence calls always refuse: psGetPermission non-zero, psGetLicenseType 0, psActivate/psRevoke/
 * psRemoteUpgrade/psGetProductInfo fail, psRun1 reports no key (-1).
 * A small link list (an Ethernet link with two sub-links, a serial link with one) feeds the link API.
 * psOpen: 0 (PE_RESULT_OK) for an existing file, 3 (PE_RESULT_OPEN_FILE_FAILED) otherwise.
 * psCheckPassword: the stand-in project has one password, "1234", at level 5; anything else is level 0.
 * Report list and operation log: psOpen hands <project>.reports.xml (beside the .pe3) to the program's
 * peReadReports, or an empty list (<Reports/>) when the project has none; for a project with a list
 * psInitDataBase registers the MySQL database named after the project file (peCreateDatabase: the login
 * dialog) with one operation-log table (peCreateTable), each touch press and key press of the run is logged
 * into it (peWriteRecord), and psGetTableAttrId maps the operation-log data source to that table.
 * Extra stand-in exports for tests (not in the real kernel): psStandInLog/psStandInClearLog (a text log
 * of the input, open, run and stop calls), psStandInGetImportTable (the callback table psInitKernel got).
 */
#include <stdio.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int BOOL;
typedef struct { int x, y, width, height; } RECT_PE;

/* ---- call log for the tests ---- */
static char g_log[65536];
static size_t g_logLen;
static void logf_(const char *fmt, ...)
{
    va_list ap;
    if (g_logLen > sizeof g_log - 512) g_logLen = 0;
    va_start(ap, fmt);
    g_logLen += vsnprintf(g_log + g_logLen, sizeof g_log - g_logLen, fmt, ap);
    va_end(ap);
}
int psStandInLog(char *buf, int size)
{
    if (buf && size > 0) { snprintf(buf, size, "%s", g_log); }
    return (int)g_logLen;
}
void psStandInClearLog(void) { g_logLen = 0; g_log[0] = 0; }

/* ---- start-up ---- */
static char g_path[1024];
static void *g_table[50];
static int g_tableSet;

static int copy_out(char *out, const char *s)
{
    if (out) strcpy(out, s);
    return (int)strlen(s) + 1;
}

void psSetPanelSimPath(const char *name) { snprintf(g_path, sizeof g_path, "%s", name ? name : ""); }
int psGetUserPath(char *out) { return 0; }           /* no separate user path: the program folder is used */
void psInitProgramArgs(BOOL isPanelExpress, BOOL useRunCmd, BOOL autoNewData) { }
int psGetOemNumber(void) { return 0; }
void psInitDde(const char *projName) { }
int psInitKernel(void *impTbl)
{
    memcpy(g_table, impTbl, sizeof g_table);
    g_tableSet = 1;
    return 1;
}
int psStandInGetImportTable(void *out)
{
    if (g_tableSet) memcpy(out, g_table, sizeof g_table);
    return g_tableSet;
}
void psPopUpCommErrMsg(int enable) { }
int psGetPMVersion(char *out) { return copy_out(out, "3.0.0.0"); }
int psGetDefaultFolder(char *out) { return copy_out(out, g_path); }
static void *g_frameWnd;
void *psGetFrameWnd(void) { return g_frameWnd; }    /* the panel window psInit was given (dialog owner) */

/* ---- project ---- */
static int g_opened, g_running;
/* The program's callbacks by their slot in KernelImportTable.cs. */
typedef int (*PE_READ_REPORTS)(int totalBytes, void *reports);
typedef int (*PE_CREATE_DATABASE)(int dbType, int nameLen, const unsigned short *name, int options);
typedef int (*PE_CREATE_TABLE)(int dbId, int type, int nameLen, const unsigned short *name, const void *columns);
typedef int (*PE_WRITE_RECORD)(int dbId, int tableId, int byteCnt, const void *data);
enum { SLOT_CREATE_DATABASE = 31, SLOT_CREATE_TABLE = 34, SLOT_WRITE_RECORD = 36, SLOT_READ_REPORTS = 41 };
static char g_project[256];          /* file name of a project with a report list, without .pe3; "" without */
static int g_logDb = -1, g_logTable; /* its logging database and operation-log table (attribute id) */

int psOpen(const char *path, BOOL hmiClient)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    char list[1024];
    const char *name, *dot;
    logf_("psOpen(%s)\n", path ? path : "");
    if (!f) return 3;
    fclose(f);
    g_opened = 1;
    g_project[0] = 0;
    g_logDb = -1;
    g_logTable = 0;
    /* The project's report list: Line1.pe3 -> Line1.reports.xml. */
    dot = strrchr(path, '.');
    snprintf(list, sizeof list, "%.*s.reports.xml", (int)(dot ? dot - path : (long)strlen(path)), path);
    if ((f = fopen(list, "rb")) != NULL) {
        long n;
        char *bytes;
        fseek(f, 0, SEEK_END);
        n = ftell(f);
        rewind(f);
        bytes = malloc(n > 0 ? n : 1);
        if (bytes && fread(bytes, 1, n, f) == (size_t)n && n > 0 && g_table[SLOT_READ_REPORTS]) {
            name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
            snprintf(g_project, sizeof g_project, "%.*s", (int)(dot && dot > name ? dot - name : (long)strlen(name)), name);
            ((PE_READ_REPORTS)g_table[SLOT_READ_REPORTS])((int)n, bytes);
        }
        free(bytes);
        fclose(f);
    } else if (g_table[SLOT_READ_REPORTS]) {
        /* No list: an empty one, so the list of the project opened before is dropped. */
        static char empty[] = "<Reports/>";
        ((PE_READ_REPORTS)g_table[SLOT_READ_REPORTS])((int)strlen(empty), empty);
    }
    return 0;
}
void psSetWindowReady(BOOL ready) { }
long long psGetUsedContainer(void) { return 0; }
unsigned short psGetTopScrnNo4ScrnSts(void) { return 0; }
void psGetWndSize(int bmpDlgId, int *cx, int *cy) { *cx = g_opened ? 640 : 0; *cy = g_opened ? 480 : 0; }
void psDeleteAll(void) { g_opened = 0; }

/* ---- run ---- */
BOOL psInit(void *hWnd, BOOL simulation, BOOL hmiClient, int par, int serverIpPort)
{
    g_frameWnd = hWnd;
    logf_("psInit(%d)\n", simulation);
    return 1;
}
void psRun(void) { g_running = 1; }
void psInitGlib1(void) { logf_("psInitGlib1()\n"); }

/* ---- logging database ---- */
#define DB_MYSQL 1                      /* DBType.MySQL */
#define TBL_OP_LOGGING 1                /* DBOption.OpLogging, and the viewer's operation-log data source */
#define COL_UNICODE 25                  /* tagDbSchemaType (stubs/DbSchemaType.cs): wUnicodeString2 */
#define COL_DATETIME_STRING 28          /* wDateTimeString */
#define OP_TEXT_LEN 40

/* ASCII text as UTF-16 into out (count characters); the length. */
static int utf16(unsigned short *out, const char *text)
{
    int n = 0;
    for (; text[n]; n++) out[n] = (unsigned char)text[n];
    return n;
}

/* One column of peCreateTable's buffer: type, string length, name length, UTF-16 name. */
static char *column(char *p, int type, int strLen, const char *name)
{
    int v[3] = { type, strLen, (int)strlen(name) };
    unsigned short w[64];
    memcpy(p, v, sizeof v);
    memcpy(p + sizeof v, w, utf16(w, name) * 2);
    return p + sizeof v + v[2] * 2;
}

/* A project with a report list logs into a MySQL database named after its file: the database id + 1,
   or -1 (no report list, or the login was cancelled). */
int psInitDataBase(void)
{
    unsigned short name[256];
    char columns[256], *p = columns + sizeof(int);
    int count = 2, db, table;
    if (!g_project[0] || !g_table[SLOT_CREATE_DATABASE] || !g_table[SLOT_CREATE_TABLE]) return -1;
    db = ((PE_CREATE_DATABASE)g_table[SLOT_CREATE_DATABASE])(DB_MYSQL, utf16(name, g_project), name, 0);
    if (db < 0) return -1;
    memcpy(columns, &count, sizeof count);
    p = column(p, COL_DATETIME_STRING, 0, "Time");
    column(p, COL_UNICODE, OP_TEXT_LEN, "Operation");
    table = ((PE_CREATE_TABLE)g_table[SLOT_CREATE_TABLE])(db, TBL_OP_LOGGING, utf16(name, "OperationLog"), name, columns);
    g_logDb = db;
    g_logTable = table > 0 ? table : 0;
    return db + 1;
}
int psResetDatabase(BOOL isExit) { return -1; }
BOOL psIsUseDatabase(void) { return 0; }
int psGetTableAttrId(int type, int sourceId) { return type == TBL_OP_LOGGING ? g_logTable : 0; }

/* One operation-log record while the project runs: "YY-MM-DD", "HH:MM:SS" and the text, separated by
   U+001F and ended by CRLF, in UTF-16 (Database.WriteRecord). */
static void logOperation(const char *what)
{
    char text[128];
    unsigned short record[128];
    time_t now = time(NULL);
    struct tm *t = localtime(&now);
    if (!g_running || g_logTable <= 0 || !g_table[SLOT_WRITE_RECORD]) return;
    snprintf(text, sizeof text, "%02d-%02d-%02d\x1f%02d:%02d:%02d\x1f%.*s\r\n", t->tm_year % 100, t->tm_mon + 1,
             t->tm_mday, t->tm_hour, t->tm_min, t->tm_sec, OP_TEXT_LEN, what);
    ((PE_WRITE_RECORD)g_table[SLOT_WRITE_RECORD])(g_logDb, g_logTable, utf16(record, text) * 2, record);
}
void psDraw(unsigned char wndId, RECT_PE rect) { logf_("psDraw(%u,%d,%d,%d,%d)\n", wndId, rect.x, rect.y, rect.width, rect.height); }
void psAddTsInput(int type, int x, int y)
{
    char what[32];
    logf_("psAddTsInput(%d,%d,%d)\n", type, x, y);
    snprintf(what, sizeof what, "touch %d,%d", x, y);
    if (type == 0) logOperation(what);                  /* TS_DOWN */
}
void psAddKbdInput(int type, int fkCode, int skCode)
{
    char what[32];
    logf_("psAddKbdInput(%d,%d,%d)\n", type, fkCode, skCode);
    /* A virtual-key code carries the top bit. */
    snprintf(what, sizeof what, "key %d", (fkCode != -1 ? fkCode : skCode) & 0x7fffffff);
    if (type == 1) logOperation(what);                  /* KT_DOWN */
}
void psAddUsbScannerInput(int codeLen, const char *barCode) { logf_("psAddUsbScannerInput(%d,%s)\n", codeLen, barCode ? barCode : ""); }
void psResetTimeCtrlBlk(void) { }
BOOL psResetTimer(void) { return 1; }
BOOL ps17msTimer(void) { return 1; }
void psCloseThread(BOOL force) { g_running = 0; logf_("psCloseThread(%d)\n", force); }
unsigned char psCheckPassword(const char *pw) { return (pw && strcmp(pw, "1234") == 0) ? 5 : 0; }
void psRunExeDone(void *pRunExeMsg) { logf_("psRunExeDone(%d)\n", pRunExeMsg ? *(int *)((char *)pRunExeMsg + 12) : -1); }
int psGetLastError(void) { return 1; }

/* ---- licence: always refuses ---- */
int psGetPermission(unsigned long long *nLicense, BOOL newIncluded) { *nLicense = 0; return 1; }
int psGetLicenseType(void) { return 0; }
void psInitKey(void *hWnd, unsigned long long *uLicense) { *uLicense = 0; }
void psGetLicense(unsigned long long *nLicense, unsigned short *random) { *nLicense = 0; *random = 0; }
int psRun1(void) { logf_("psRun1()\n"); g_running = 1; return -1; }   /* the run starts, without a key */
int psActivate(void *hWnd, const char *key, unsigned long long *uLicense) { return 2; }
BOOL psRevoke(const char *key) { return 0; }
int psGetProductInfo(int type, char *info, int *nValue, BOOL isFromLicense) { if (info) info[0] = 0; *nValue = 0; return -1; }
BOOL psGetLicensedComputerInfo(const char *key, char *computerName) { if (computerName) computerName[0] = 0; return 0; }
BOOL psIsCurrentLicenseValid(int type, int value) { return 0; }
int psRemoteUpgrade(const char *fileName) { return 1; }

/* ---- links ---- */
#define NPARA 12
typedef struct { const char *name; int ethernet, nsub, enabled[4], modified; int para[NPARA], orig[NPARA];
                 const char *sub[3]; int subPara[3][NPARA], subOrig[3][NPARA]; } LINK;
static LINK g_links[2] = {
    /* Ethernet: 0 IP, 1 link port (network adapter, 0-based), 2 source port, 3 port, 4 delay, 5 retry, 6 timeout, 8 node address */
    { "Link 1 (Ethernet)", 1, 2, {1, 1, 1}, 0, {0x0A00A8C0, 0, 0, 502, 0, 3, 1000, 0, 1},
      {0x0A00A8C0, 0, 0, 502, 0, 3, 1000, 0, 1}, {"PLC 1", "PLC 2"},
      {{0, 0, 1, 1, 0, 0, 0, 1000, 0, 0, 0}, {0, 0, 1, 1, 0, 0, 0, 1000, 0, 0, 0}},
      {{0, 0, 1, 1, 0, 0, 0, 1000, 0, 0, 0}, {0, 0, 1, 1, 0, 0, 0, 1000, 0, 0, 0}} },
    /* Serial: 0 COM port (0-based), 1 panel, 2 PLC address, 3 baud, 4 data bits, 5 parity, 6 stop bits,
       7 delay, 8 retry, 9 timeout */
    { "Link 2 (COM1)", 0, 1, {1, 1}, 0, {0, 0, 1, 9600, 8, 0, 1, 0, 3, 1000}, {0, 0, 1, 9600, 8, 0, 1, 0, 3, 1000},
      {"PLC 3"}, {{0, 0, 1, 1}}, {{0, 0, 1, 1}} },
};
static int okLink(int i) { return i >= 0 && i < 2; }
static int okSub(int i, int j) { return okLink(i) && j >= 0 && j < g_links[i].nsub; }

int psGetTotalLinks(void) { return g_opened ? 2 : 0; }
BOOL psIsEthernet(int i) { return okLink(i) && g_links[i].ethernet; }
int psGetLinkName(int i, char *out) { return okLink(i) ? copy_out(out, g_links[i].name) : 0; }
int psGetLinkType(int i, char *out) { return okLink(i) ? copy_out(out, g_links[i].ethernet ? "Ethernet" : "Serial") : 0; }
int psGetPlcTypeName(int i, char *out) { return copy_out(out, "Modbus"); }
int psGetPlcBrandName(int i, char *out) { return copy_out(out, "Generic"); }
int psGetLinkPara(int i, int p) { return okLink(i) && p >= 0 && p < NPARA ? g_links[i].para[p] : 0; }
int psGetOriginalLinkPara(int i, int p) { return okLink(i) && p >= 0 && p < NPARA ? g_links[i].orig[p] : 0; }
void psSetLinkPara(int i, int p, int v) { if (okLink(i) && p >= 0 && p < NPARA && g_links[i].para[p] != v) { g_links[i].para[p] = v; g_links[i].modified = 1; } }
short psGetLinkPort(int i) { return (short)psGetLinkPara(i, 1); }
void psSetLinkPort(int i, short port) { psSetLinkPara(i, 1, (unsigned short)port); }
BOOL psIsUseDefaultPort(int i) { return 1; }
int psGetTotalSubLinks(int i) { return okLink(i) ? g_links[i].nsub : 0; }
int psGetSubLinkName(int i, int j, int lang, char *out) { return okSub(i, j) ? copy_out(out, g_links[i].sub[j]) : 0; }
int psGetSubLinkPara(int i, int j, int p) { return okSub(i, j) && p >= 0 && p < NPARA ? g_links[i].subPara[j][p] : 0; }
int psGetOriginalSubLinkPara(int i, int j, int p) { return okSub(i, j) && p >= 0 && p < NPARA ? g_links[i].subOrig[j][p] : 0; }
void psSetSubLinkPara(int i, int j, int p, int v) { if (okSub(i, j) && p >= 0 && p < NPARA && g_links[i].subPara[j][p] != v) { g_links[i].subPara[j][p] = v; g_links[i].modified = 1; } }
int psGetLinkStatus(int i, int j) { return 0; }        /* 0: no communication error */
int psEnableLink(int i, int j, BOOL enable)
{
    int *e;
    if (!okLink(i)) return -1;
    e = &g_links[i].enabled[j < 0 ? 0 : j + 1];
    if (*e != (enable != 0)) { *e = enable != 0; g_links[i].modified = 1; }
    return 0;
}
BOOL psIsLinkEnabled(int i, int j) { return okLink(i) && g_links[i].enabled[j < 0 ? 0 : j + 1]; }
BOOL psIsLinkParaModified(int i, int j)
{
    if (i < 0) return g_links[0].modified || g_links[1].modified;
    return okLink(i) && g_links[i].modified;
}
void psResetLinkPara(int i, int j)
{
    for (int k = 0; k < 2; k++) {
        if (i >= 0 && k != i) continue;
        if (j < 0) memcpy(g_links[k].para, g_links[k].orig, sizeof g_links[k].para);
        for (int e = 0; e < 4; e++)             /* the project's links and sub-links are all on */
            if (j < 0 || e == j + 1) g_links[k].enabled[e] = 1;
        for (int s = 0; s < g_links[k].nsub; s++)
            if (j < 0 || s == j) memcpy(g_links[k].subPara[s], g_links[k].subOrig[s], sizeof g_links[k].subPara[s]);
        g_links[k].modified = 0;
    }
}

/* ---- languages of the project ---- */
int psGetTotalLanguages(void) { return 1; }
int psGetLanguageName(int i, char *out) { return copy_out(out, "English"); }
int psGetCurrentLanguage(void) { return 0; }
