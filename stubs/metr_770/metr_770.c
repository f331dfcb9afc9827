/* Stands in for metr_770.dll, the native USB driver through which Velvivel.IC.OEMInterface's CUsb
 * reaches Velvivel instruments, and for the instruments on it: sample changers (858 Flamingo sample
 * processor, 814, 815) with their towers (rack position, lift, swing head), pumps, valves, peristaltic pump and
 * injector, and the MSB devices on their ports (Dosino, stirrer, RemoteBox). They speak the OEM text
 * protocol, one byte per write/read call, every message ended by a 0 byte: "proc.path=value" sets a
 * value, "proc.path=$G|$S|$H" starts/stops/holds a node (reply: a code, 0 = done, -1 = refused; a new
 * process number for Sys.Mode.Create), "proc.path=$Q" queries ("path=value\r\n0", or "path=\r\n-1").
 * Mono loads it for DllImport("metr_770.dll") as libmetr_770.so from the program's folder.
 * The attached instruments come from the settings file named by the environment variable
 * METR770_DEVICES (see devices.txt beside this file), read again on every device count; without it
 * no device is attached. Each process that loads the library has its own instruments. */
#include <ctype.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

enum { OK = 0, NOSUCHDEVICE = 1, TIMEOUT = 2 };
#define READY "285212672" /* status word 0x11000000: global 1 (ready), sequence 1, code 0 */
/* An error code as Velvivel.IC.OEMInterface decodes it ("group-code-class-index", group 0..15 in bits
 * 24-27, code in bits 0-15, class in bits 28-31, index-1 in bits 16-23) to look it up in
 * Velvivel.IC.Control.ErrorResource's catalogue: class 2 is an error. */
#define ERR(g, c) (0x20000000 | (g) << 24 | (c))
#define ERR_UNKNOWN ERR(0, 2) /* System: the command is not possible in this configuration */
#define MAXE 320

typedef struct { char key[80], value[48]; } entry;
typedef struct { double exv, content, dosed; int cock; } dosino;
typedef struct {
  int pid, msb[4], inuse, clen, olen, opos, nerr, proc[32];
  char serial[24], cmd[512], out[8192];
  entry entries[MAXE]; int nentries;
  int err[8], towers, swingtower;
  dosino dos[4];
} device;

static device pool[8];
static device *list[8];
static int ndev;

/* ---- the device's tree: values by path, compared without case ---- */
static entry *find(device *d, const char *k) {
  for (int i = 0; i < d->nentries; i++) if (!strcasecmp(d->entries[i].key, k)) return &d->entries[i];
  return NULL;
}
static void set(device *d, const char *k, const char *v) {
  entry *e = find(d, k);
  if (!e && d->nentries < MAXE) { e = &d->entries[d->nentries++]; snprintf(e->key, sizeof e->key, "%s", k); }
  if (e) snprintf(e->value, sizeof e->value, "%s", v);
}
static void setf(device *d, const char *v, const char *kfmt, ...) {
  char k[80]; va_list a; va_start(a, kfmt); vsnprintf(k, sizeof k, kfmt, a); va_end(a); set(d, k, v);
}
static const char *get(device *d, const char *kfmt, ...) {
  char k[80]; va_list a; va_start(a, kfmt); vsnprintf(k, sizeof k, kfmt, a); va_end(a);
  entry *e = find(d, k); return e ? e->value : NULL;
}
static double num(const char *v) { return v ? atof(v) : 0; }
static const char *fmt(double x) { static char b[32]; snprintf(b, sizeof b, "%g", x); return b; }
static void reply(device *d, const char *fmt_, ...) {
  va_list a; va_start(a, fmt_); vsnprintf(d->out, sizeof d->out, fmt_, a); va_end(a);
  d->olen = (int)strlen(d->out) + 1; d->opos = 0;
}
static int fail_with(device *d, int code) { if (d->nerr < 8) d->err[d->nerr++] = code; return -1; }
static int fail(device *d) { return fail_with(d, ERR_UNKNOWN); }
static int is_stirrer(int t) { return t == 722 || (t >= 801 && t <= 804); }
static int is_changer(int pid) { return pid == 0x06 || pid == 0x07 || pid == 0x13; }

static void tower_home(device *d, int t) {
  setf(d, "1", "1.Changer.Info.Tower.%d.Lift.ActPos", t);
  setf(d, "0", "1.Changer.Info.Tower.%d.Lift.Height", t);
  setf(d, "0", "1.Changer.Info.Tower.%d.Swinghead.Angle", t);
}

/* A new instrument as the settings line describes it, at rest. */
static void attach(device *d, int pid, const char *serial, char *rest) {
  memset(d, 0, sizeof *d);
  d->pid = pid; snprintf(d->serial, sizeof d->serial, "%s", serial);
  int rack = 0, port = 0; char *tok;
  for (tok = strtok(rest, " \t\r\n"); tok; tok = strtok(NULL, " \t\r\n")) {
    if (!strncmp(tok, "rack=", 5)) rack = atoi(tok + 5);
    else if (port < 4) {
      d->msb[port] = atoi(tok);
      char *slash = strchr(tok, '/');
      d->dos[port].exv = slash ? atof(slash + 1) : 10; /* cylinder volume in mL */
      d->dos[port].content = d->dos[port].exv;
      port++;
    }
  }
  char dtype[16];
  int type = pid == 0x13 ? 858 : pid == 0x06 ? 814 : pid == 0x07 ? 815 : pid;
  snprintf(dtype, sizeof dtype, "%04d.0010", type); /* type and version, as the catalogue's firmware reply types */
  set(d, "0.SYS.Info.Status", READY);
  set(d, "0.SYS.Setup.Aux.InstrId", serial);
  set(d, "0.SYS.Info.Assembly.DeviceType", dtype);
  char prog[24]; snprintf(prog, sizeof prog, "5.%d.0001", type);
  set(d, "0.SYS.Info.Assembly.Prog", prog);
  for (int p = 0; p < 4; p++) {
    int m = d->msb[p]; char sub[32];
    snprintf(sub, sizeof sub, "%s%d", serial, p + 1);
    setf(d, m == 800 ? "800" : "0", "0.SYS.Info.Assembly.DosUnits.%d.Type", p);
    setf(d, m == 800 ? sub : "0", "0.SYS.Info.Assembly.DosUnits.%d.Serial", p);
    setf(d, m == 800 ? fmt(d->dos[p].exv) : "0", "0.SYS.Info.Assembly.DosUnits.%d.ExV", p);
    char ty[8]; snprintf(ty, sizeof ty, "%d", is_stirrer(m) ? m : 0);
    setf(d, ty, "0.SYS.Info.Assembly.Stirrer.%d.Type", p);
    setf(d, is_stirrer(m) ? sub : "0", "0.SYS.Info.Assembly.Stirrer.%d.Serial", p);
    setf(d, m == 770 ? "770" : "0", "0.SYS.Info.Assembly.RemBox.%d.Type", p);
    if (m == 770) { setf(d, "0", "0.SYS.Info.Assembly.RemBox.%d.Inputs", p); setf(d, "0", "0.SYS.Info.Assembly.RemBox.%d.Outputs", p); }
    if (p < 2) setf(d, "0", "0.SYS.Info.Assembly.Meas.%d.Type", p);
  }
  if (is_changer(pid)) {
    d->towers = pid == 0x13 ? 1 : 2;
    set(d, "1.Changer.Info.Status", READY);
    char r[16]; snprintf(r, sizeof r, "%d", rack); set(d, "1.Changer.Info.Rack.Code", r);
    for (int t = 0; t < d->towers; t++) tower_home(d, t);
  }
  d->proc[0] = d->proc[1] = 1;
}

/* Reads the settings file again: known instruments (same product id and serial) keep their state. */
static void enumerate(void) {
  const char *name = getenv("METR770_DEVICES");
  FILE *f = name && *name ? fopen(name, "r") : NULL;
  device *seen[8]; int n = 0; char line[256];
  while (f && n < 8 && fgets(line, sizeof line, f)) {
    char serial[24], rest[200] = ""; int pid;
    char *h = strchr(line, '#'); if (h) *h = 0;
    if (sscanf(line, "%i %23s %199[^\n]", &pid, serial, rest) < 2) continue;
    device *d = NULL;
    for (int i = 0; i < ndev; i++) if (list[i]->pid == pid && !strcmp(list[i]->serial, serial)) d = list[i];
    if (!d) for (int i = 0; i < 8 && !d; i++) {
      int taken = 0;
      for (int j = 0; j < ndev; j++) taken |= list[j] == &pool[i];
      for (int j = 0; j < n; j++) taken |= seen[j] == &pool[i];
      if (!taken) { d = &pool[i]; attach(d, pid, serial, rest); }
    }
    if (d) seen[n++] = d;
  }
  if (f) fclose(f);
  for (int i = 0; i < n; i++) list[i] = seen[i];
  ndev = n;
}

static device *dev(int i) { return i >= 0 && i < ndev ? list[i] : NULL; }

/* ---- the Dosino of a buret process ---- */
static dosino *buret(device *d, int proc, int *unit) {
  const char *u = get(d, "%d.Buret.DosUnit", proc);
  *unit = u ? atoi(u) : -1;
  return *unit >= 0 && *unit < 4 && d->msb[*unit] == 800 ? &d->dos[*unit] : NULL;
}

static int buret_action(device *d, int proc, const char *node) {
  int u; dosino *b = buret(d, proc, &u);
  if (!b) return fail_with(d, ERR(5, 2)); /* Buret: no exchange unit on that port */
  if (!strcmp(node, "buret.fill") || !strcmp(node, "buret.prep") || !strcmp(node, "buret.exchange") || !strcmp(node, "buret.zeroadjust")) {
    b->content = b->exv; b->dosed = 0; /* piston back to zero, cylinder full */
  }
  else if (!strcmp(node, "buret.empty")) { b->content = 0; b->dosed = 0; }
  else if (!strcmp(node, "buret.cock")) b->cock = atoi(get(d, "%d.Buret.Cock.Pos", proc) ?: "1");
  else if (!strcmp(node, "buret.toend")) { b->dosed = b->content; b->content = 0; }
  else if (!strcmp(node, "buret.gopos")) {
    double to = b->exv * (1 - num(get(d, "%d.Buret.GoPos.Pos", proc)) / 10000);
    b->dosed = b->content > to ? b->content - to : to - b->content; b->content = to;
  } else if (!strcmp(node, "buret.makestep")) {
    double v = num(get(d, "%d.Buret.MakeStep.Volume", proc));
    const char *dir = get(d, "%d.Buret.Parameters.Direction", proc);
    if (dir && !strcasecmp(dir, "rv")) { if (v > b->exv - b->content) v = b->exv - b->content; b->content += v; }
    else { b->content -= v; while (b->content < 0) b->content += b->exv; } /* refills as it goes */
    b->dosed = v;
  } else if (strcmp(node, "buret") && strcmp(node, "buret.adjust")) return fail(d);
  return 0;
}

static const char *buret_query(device *d, int proc, const char *node) {
  static char v[32]; int u; dosino *b = buret(d, proc, &u);
  if (!b || strncmp(node, "buret.info.", 11)) return NULL;
  node += 11;
  if (!strcmp(node, "status")) return READY;
  if (!strcmp(node, "var.stoptype")) return "0";
  if (!strcmp(node, "measval.volume")) return fmt(b->dosed);
  if (!strcmp(node, "measval.cockpos")) { snprintf(v, sizeof v, "%d", b->cock); return v; }
  if (!strcmp(node, "measval.pistonpos")) { snprintf(v, sizeof v, "%d", (int)((b->exv - b->content) / b->exv * 10000 + 0.5)); return v; }
  return NULL;
}

/* ---- the changer ---- */
static int changer_move(device *d) {
  const char *type = get(d, "1.Changer.Assembly.Move.Type");
  int t = atoi(get(d, "1.Changer.Assembly.Move.Target") ?: "0");
  if (!type) return fail(d);
  if (!strcasecmp(type, "pos")) {
    if (t < 0 || t >= d->towers) return fail_with(d, ERR(6, 3)); /* Sample Processor: tower rotation */
    setf(d, get(d, "1.Changer.Assembly.Move.Position") ?: "1", "1.Changer.Info.Tower.%d.Lift.ActPos", t);
    return 0;
  }
  if (strcasecmp(type, "swing+") && strcasecmp(type, "swing-")) return fail(d);
  if (t == 0) t = d->swingtower; /* the tower whose swing increment was set last */
  if (t < 0 || t >= d->towers) return fail(d);
  double incr = num(get(d, "1.Changer.Setup.Tower.%d.SwingHead.SwingIncr", t));
  double angle = num(get(d, "1.Changer.Info.Tower.%d.Swinghead.Angle", t)) + (type[5] == '+' ? incr : -incr);
  setf(d, fmt(angle), "1.Changer.Info.Tower.%d.Swinghead.Angle", t);
  return 0;
}

static int changer_lift(device *d) {
  int t = atoi(get(d, "1.Changer.Assembly.Lift.Station") ?: "-1");
  double h = num(get(d, "1.Changer.Assembly.Lift.Position"));
  const char *type = get(d, "1.Changer.Assembly.Lift.Type");
  if (t < 0 || t >= d->towers || !type || strcasecmp(type, "pos") || h < 0 || h > 325) return fail_with(d, ERR(6, 2)); /* lift */
  setf(d, fmt(h), "1.Changer.Info.Tower.%d.Lift.Height", t);
  return 0;
}

/* Switches everything that runs off, as after power on: stirrers, pumps, the peristaltic pump. */
static void power_on(device *d) {
  for (int i = 0; i < d->nentries; i++) {
    char *k = d->entries[i].key, *e = k + strlen(k);
    if (e - k < 16) continue;
    if (strcasestr(k, ".assembly.stirrer.") && !strcasecmp(e - 6, ".speed")) strcpy(d->entries[i].value, "0");
    if ((strcasestr(k, ".assembly.pumps.") || strcasestr(k, ".assembly.valve.")) && !strcasecmp(e - 6, ".state")) strcpy(d->entries[i].value, "OFF");
    if (!strcasecmp(e - 15, ".control.switch")) strcpy(d->entries[i].value, "OFF");
  }
}

/* ---- one command ---- */
static int action(device *d, int proc, const char *key, const char *node, char what) {
  int i, len = 0;
  if (!proc && !strcmp(node, "sys.mode.create") && what == 'G') {
    int p = 2; while (p < 32 && d->proc[p]) p++;
    if (p == 32) return fail(d);
    d->proc[p] = atoi(get(d, "0.Sys.Mode.Create.Service") ?: "0") ?: 1;
    reply(d, "%d", p);
    return 1;
  }
  if (!proc && !strcmp(node, "sys.mode.delete") && what == 'G') {
    int p = atoi(get(d, "0.Sys.Mode.Delete.ProcessNo") ?: "0");
    if (p < 2 || p >= 32 || !d->proc[p]) return fail(d);
    char pre[8]; int pl = snprintf(pre, sizeof pre, "%d.", p);
    for (i = 0; i < d->nentries;) if (!strncmp(d->entries[i].key, pre, pl)) d->entries[i] = d->entries[--d->nentries]; else i++;
    d->proc[p] = 0;
    return 0;
  }
  if (strlen(node) >= 11 && !strcmp(node + strlen(node) - 11, ".info.error") && what == 'G') { d->nerr = 0; return 0; }
  if (!strcmp(node, "changer.assembly.peri.control.switch") && proc == 1 && (what == 'G' || what == 'S')) {
    set(d, key, what == 'G' ? "ON" : "OFF"); return 0;
  }
  if (what != 'G') /* stop/hold: every command has already run to its end */
    return !strcmp(node, "sys") || !strcmp(node, "changer") || !strncmp(node, "changer.assembly.move", 21)
           || !strncmp(node, "buret", 5) ? 0 : fail(d);
  if (!proc && (!strcmp(node, "sys.assembly.beep"))) return 0;
  if (!proc && !strcmp(node, "sys.setup.aux.poweron")) { power_on(d); return 0; }
  if (!proc && sscanf(node, "sys.assembly.rembox.%d%n", &i, &len) == 1 && !node[len]) {
    if (i < 0 || i > 3 || d->msb[i] != 770) return fail_with(d, ERR(7, 1)); /* Remote line */
    int mask = atoi(get(d, "0.Sys.Assembly.RemBox.%d.mask", i) ?: "0"), level = atoi(get(d, "0.Sys.Assembly.RemBox.%d.level", i) ?: "0");
    int out = atoi(get(d, "0.SYS.Info.Assembly.RemBox.%d.Outputs", i));
    char v[16]; snprintf(v, sizeof v, "%d", (out & ~mask) | (level & mask));
    setf(d, v, "0.SYS.Info.Assembly.RemBox.%d.Outputs", i);
    return 0;
  }
  if (!proc && sscanf(node, "sys.info.assembly.rembox.poll.%d%n", &i, &len) == 1 && !node[len])
    return i >= 0 && i < 4 && d->msb[i] == 770 ? 0 : fail(d);
  if (proc == 1 && d->towers) {
    if (!strcmp(node, "changer.assembly.move")) return changer_move(d);
    if (!strcmp(node, "changer.assembly.lift")) return changer_lift(d);
    if (!strcmp(node, "changer.assembly.reset")) { for (i = 0; i < d->towers; i++) tower_home(d, i); return 0; }
  }
  if (proc > 1 && !strncmp(node, "buret", 5)) return buret_action(d, proc, node);
  return fail(d);
}

static void query(device *d, int proc, const char *key, const char *node) {
  static char code[16];
  const char *v = proc > 1 ? buret_query(d, proc, node) : NULL;
  int k = 0, pl = (int)strlen(key), len = 0;
  if (!v) { entry *e = find(d, key); if (e) v = e->value; }
  if (!v && sscanf(node, "%*[a-z].info.error.%d.code%n", &k, &len) == 1 && !node[len])
    v = k >= 0 && k < d->nerr ? (snprintf(code, sizeof code, "%d", d->err[k]), code) : "0";
  if (v) { reply(d, "%s=%s\r\n0", key, v); return; }
  /* a node with children gives all of them, one "path=value" line each */
  char *o = d->out; int room = sizeof d->out - 8, any = 0;
  for (int i = 0; i < d->nentries; i++)
    if (!strncasecmp(d->entries[i].key, key, pl) && d->entries[i].key[pl] == '.' && room > 140) {
      int w = snprintf(o, room, "%s=%s\r\n", d->entries[i].key, d->entries[i].value); o += w; room -= w; any = 1;
    }
  if (any) { strcpy(o, "0"); d->olen = (int)strlen(d->out) + 1; d->opos = 0; }
  else reply(d, "%s=\r\n-1", key);
}

static void handle(device *d) {
  char *c = d->cmd, *eq = strchr(c, '='), node[96];
  int proc = -1, len = 0;
  if (!eq || sscanf(c, "%d.%n", &proc, &len) != 1 || proc < 0 || proc >= 32 || !d->proc[proc]) { reply(d, "-1"); return; }
  *eq = 0;
  const char *rhs = eq + 1;
  snprintf(node, sizeof node, "%s", c + len);
  for (char *p = node; *p; p++) *p = (char)tolower((unsigned char)*p);
  if (!strcmp(rhs, "$Q")) query(d, proc, c, node);
  else if (rhs[0] == '$' && rhs[1] && strchr("GSH", rhs[1]) && !rhs[2]) { int r = action(d, proc, c, node, rhs[1]); if (r != 1) reply(d, "%d", r); }
  else {
    if (proc == 1 && sscanf(node, "changer.setup.tower.%d.swinghead.swingincr", &len) == 1) d->swingtower = len;
    set(d, c, rhs); reply(d, "0");
  }
}

/* ---- the library's entry points, as Velvivel.IC.OEMInterface's NativeMethods declares them ---- */
int getDeviceCount(void) { enumerate(); return ndev; }
int getProductId(int i, unsigned short *pid) { device *d = dev(i); if (!d) return NOSUCHDEVICE; *pid = (unsigned short)d->pid; return OK; }
int isInUse(int i) { device *d = dev(i); return d ? d->inuse : 0; }
int isConnected(int i) { return dev(i) != NULL; }
void disconnect(int i) { device *d = dev(i); if (d) { d->inuse = 0; d->clen = 0; d->olen = d->opos = 0; } }
int flush(int i) { return dev(i) ? OK : NOSUCHDEVICE; }

int write(int i, unsigned char b) {
  device *d = dev(i);
  if (!d) return NOSUCHDEVICE;
  d->inuse = 1;
  if (b) { if (d->clen < (int)sizeof d->cmd - 1) d->cmd[d->clen++] = (char)b; return OK; }
  d->cmd[d->clen] = 0; d->clen = 0;
  handle(d);
  return OK;
}

int read(int i, unsigned char *b) {
  device *d = dev(i);
  if (!d) return NOSUCHDEVICE;
  if (d->opos >= d->olen) { *b = 0; return TIMEOUT; }
  *b = (unsigned char)d->out[d->opos++];
  return OK;
}
