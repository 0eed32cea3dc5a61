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
 * Extra stand-in exports for tests (not in the real kernel): psStandInLog/psStandInClearLog (a text log
 * of the input, open, run and stop calls), psStandInGetImportTable (the callback table psInitKernel got).
 */
#include <stdio.h>
#include <stdarg.h>
#include <string.h>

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
int psOpen(const char *path, BOOL hmiClient)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    logf_("psOpen(%s)\n", path ? path : "");
    if (!f) return 3;
    fclose(f);
    g_opened = 1;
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
int psInitDataBase(void) { return -1; }                 /* the project uses no database */
int psResetDatabase(BOOL isExit) { return -1; }
BOOL psIsUseDatabase(void) { return 0; }
int psGetTableAttrId(int type, int sourceId) { return 0; }
void psDraw(unsigned char wndId, RECT_PE rect) { logf_("psDraw(%u,%d,%d,%d,%d)\n", wndId, rect.x, rect.y, rect.width, rect.height); }
void psAddTsInput(int type, int x, int y) { logf_("psAddTsInput(%d,%d,%d)\n", type, x, y); }
void psAddKbdInput(int type, int fkCode, int skCode) { logf_("psAddKbdInput(%d,%d,%d)\n", type, fkCode, skCode); }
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
int psRun1(void) { logf_("psRun1()\n"); return -1; }   /* no key */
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
