/* Stands in for the Alias 889 sample center on its serial link (the FTDI virtual COM port that
 * IC.SampleCenter's SampleCenter opens): a pseudo-terminal whose far end answers the PFC frames of
 * IC.SampleCenter's PfcAccessor. A frame is STX, ID (2 digits), AI (2), PFC (4), data (6), ETX. A
 * command is answered with ACK, or NACK when it is refused (value out of range, or the sampler busy); a query (PFC 1000
 * for a setting, 1001 for an actual value, the data naming what) with the frame "ID AI <what>
 * <value>", or NACK when there is no such value. The sampler keeps its settings, tray (racks and
 * position), syringe (volume, content, valve port), injector valve, needle, cooling (setpoint,
 * temperature moving 1 degree a second), compressor, error code and run status (0 idle,
 * 1 injecting, 2 washing, 3 injecting then washing).
 * Usage: alias_sc [-c <configuration code, 20 = with cooling>] [-l <link to create to the port>]
 * It prints the port's path (the link if given) on one line, to be put in VELVIVEL_SC_PORT, and runs
 * until it is stopped or, when its standard input is a pipe, until that pipe ends. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

enum { STX = 2, ETX = 3, ACK = 6, NACK = 0x15 };
enum { IDLE, INJECT, WASH, INJECT_WASH };
enum { VIALS48 = 3, VIALS12 = 4, NONE = 5 };
#define INJECT_MS 1500
#define WASH_MS 1000
#define AMBIENT 22

/* settings (PFC 1000 queries), as kept by the sampler */
static int setting_code[] = { 107, 108, 109, 111, 112, 122, 124, 125, 126, 130, 131, 134, 151, 179, 181, 187, 192, 193, 194, 200, 210, 400, 500, 505, 507 };
static int setting[] =      { 20,  10001, 10001, 30, 1,  0,   0,   250, 15,  20,  2,   100, 10,  8890, 3,  10,  0,   0,   0,   33,  10,  0,   0,   0,   100 };
#define NSET ((int)(sizeof setting / sizeof *setting))

static int config = 20, status = IDLE, error, position = 107, valve = 1, syringe_port, content, compressor;
static int needle_v, needle_h = 30000;
static double temperature = AMBIENT;
static long inject_end, wash_end, last_tick;
static char *link_path;

static long now_ms(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return t.tv_sec * 1000L + t.tv_nsec / 1000000; }

static int *find_setting(int code) {
  for (int i = 0; i < NSET; i++) if (setting_code[i] == code) return &setting[i];
  return NULL;
}
#define S(code) (*find_setting(code))

/* Lets time pass: the run moves on, the temperature follows the cooling. */
static void advance(void) {
  long now = now_ms();
  if ((status == INJECT || status == INJECT_WASH) && now >= inject_end) {
    valve = 0; /* inject */
    content = 0; needle_v = 0;
    status = status == INJECT_WASH ? WASH : IDLE;
    needle_h = status == WASH ? 10000 : needle_h;
  }
  if (status == WASH && now >= wash_end) { status = IDLE; needle_h = 30000; }
  double target = S(122) ? S(151) : AMBIENT;
  for (; now - last_tick >= 1000; last_tick += 1000)
    temperature += temperature < target ? (target - temperature < 1 ? target - temperature : 1)
                                        : (temperature - target < 1 ? target - temperature : -1);
}

/* Whether a plate position (10000 left / 20000 right + column*100 + row) is on the rack there. */
static int on_rack(int pos) {
  int plate = pos / 10000, rack = plate == 1 ? S(200) / 10 : S(200) % 10;
  int column = pos % 10000 / 100, row = pos % 100;
  int columns = rack == VIALS48 ? 6 : rack == VIALS12 ? 3 : rack == 2 ? 16 : rack < 2 ? 8 : 0;
  int rows = rack == VIALS48 ? 8 : rack == VIALS12 ? 4 : rack == 2 ? 24 : rack < 2 ? 12 : 0;
  return (plate == 1 || plate == 2) && column < columns && row >= 1 && row <= rows;
}

static int start_injection(void) {
  int need = S(210) + (S(124) == 2 ? 0 : S(111));
  if (status != IDLE) return NACK;
  if (position < 10000 || !on_rack(position)) { error = 298; return ACK; } /* tray position unknown */
  if (need > S(125)) { error = 340; return ACK; }                          /* syringe can't reach it */
  content = need; valve = 1; /* fill */
  syringe_port = 0; needle_v = 1;
  status = S(500) ? INJECT_WASH : INJECT;
  inject_end = now_ms() + INJECT_MS; wash_end = inject_end + WASH_MS;
  return ACK;
}

/* A command; the reply byte. */
static int command(int pfc, int data) {
  int *s = find_setting(pfc), busy = status != IDLE;
  if (pfc == 5100) {
    if (data == 1) return start_injection();
    if (data != 0) return NACK;
    status = IDLE; needle_v = 0; return ACK; /* stop */
  }
  if (pfc == 100) return ACK; /* analysis time zero */
  if (pfc == 156) { error = 0; return ACK; }
  if (pfc == 5130) {
    if (data == 1 && !busy) { status = WASH; wash_end = now_ms() + 2 * WASH_MS; return ACK; }
    if (data == 0) { if (status == WASH) status = IDLE; return ACK; }
    return NACK;
  }
  if (pfc == 5134) { if (data > 1) return NACK; compressor = data; return ACK; }
  if (busy) return NACK; /* everything below moves something */
  switch (pfc) {
  case 5105: if (data > 1) return NACK; valve = data; return ACK;
  case 5111:
    if (data >= 107 && data <= 109) { position = data; return ACK; }
    if (data < 10000) return NACK;
    if (!on_rack(data)) { error = 298; return ACK; }
    position = data; return ACK;
  case 5135: if (data > 2) return NACK; needle_v = data != 0; return ACK;
  case 5136: if (data % 10000 && (data < 30101 || data > 30299)) return NACK; needle_h = data; return ACK;
  case 5137: if (data > 3) return NACK; syringe_port = data; return ACK;
  case 5138: if (content + data > S(125)) { error = 340; return ACK; } content += data; return ACK;
  case 5139: if (data > content) { error = 340; return ACK; } content -= data; return ACK;
  case 5140: if (data > 1) return NACK; content = data ? S(125) : 0; return ACK;
  }
  if (!s) return NACK;
  if ((pfc == 125 && data != 250 && data != 500 && data != 1000) || (pfc == 131 && (data < 1 || data > 3))
      || (pfc == 151 && (data < 4 || data > 40)) || (pfc == 122 && data > 1)) return NACK;
  *s = data;
  return ACK;
}

/* An actual value (PFC 1001); -1 if there is none. */
static int actual(int what) {
  switch (what) {
  case 150: return position;
  case 151: return (int)(temperature + 0.5);
  case 152: return status;
  case 154: return 104;
  case 155: return error;
  case 158: return config;
  case 182: return 8891;
  case 183: return 8892;
  case 185: return 10400;
  case 5105: return valve;
  case 5134: return compressor;
  case 5137: return syringe_port;
  case 5300: return 0; /* door closed */
  }
  return -1;
}

static int master = -1;

static void put(const void *b, size_t n) {
  while (n) { ssize_t w = write(master, b, n); if (w < 0 && errno == EINTR) continue; if (w <= 0) return; b = (const char *)b + w; n -= (size_t)w; }
}

static void frame(const char *f) {
  int id, pfc, data; char ai[3] = { f[2], f[3], 0 };
  if (sscanf(f, "%2d", &id) != 1 || sscanf(f + 4, "%4d%6d", &pfc, &data) != 2) { put("\x15", 1); return; }
  advance();
  if (pfc == 1000 || pfc == 1001) {
    int *s = find_setting(data), v = pfc == 1000 ? (s ? *s : -1) : actual(data);
    if (v < 0) { put("\x15", 1); return; }
    char out[20]; int n = snprintf(out, sizeof out, "\x02%02d%s%04d%06d\x03", id, ai, data, v);
    put(out, (size_t)n);
    return;
  }
  char r = (char)command(pfc, data);
  put(&r, 1);
}

static void stop(int sig) { (void)sig; if (link_path) unlink(link_path); _exit(0); }

int main(int argc, char **argv) {
  for (int i = 1; i + 1 < argc; i += 2) {
    if (!strcmp(argv[i], "-c")) config = atoi(argv[i + 1]);
    else if (!strcmp(argv[i], "-l")) link_path = argv[i + 1];
  }
  master = posix_openpt(O_RDWR | O_NOCTTY);
  if (master < 0 || grantpt(master) || unlockpt(master)) { perror("pty"); return 1; }
  const char *name = ptsname(master);
  int slave = open(name, O_RDWR | O_NOCTTY); /* kept open, so the port stays when a client closes it */
  struct termios t;
  if (slave < 0 || tcgetattr(slave, &t)) { perror(name); return 1; }
  cfmakeraw(&t); tcsetattr(slave, TCSANOW, &t);
  if (link_path) { unlink(link_path); if (symlink(name, link_path)) { perror(link_path); return 1; } }
  signal(SIGTERM, stop); signal(SIGINT, stop); signal(SIGHUP, stop);
  printf("%s\n", link_path ? link_path : name); fflush(stdout);
  struct stat in;
  int watch = !fstat(0, &in) && S_ISFIFO(in.st_mode);
  last_tick = now_ms();
  char f[16]; int len = -1; /* -1: waiting for STX */
  for (;;) {
    struct pollfd p[2] = { { master, POLLIN, 0 }, { watch ? 0 : -1, POLLIN, 0 } };
    if (poll(p, 2, 100) < 0 && errno != EINTR) break;
    advance();
    if (p[1].revents) { char b[64]; if (read(0, b, sizeof b) <= 0) break; }
    if (!(p[0].revents & POLLIN)) continue;
    unsigned char b[256]; ssize_t n = read(master, b, sizeof b);
    for (ssize_t i = 0; i < n; i++) {
      if (b[i] == STX) len = 0;
      else if (len < 0) continue;
      else if (len == 14 && b[i] == ETX) { f[14] = 0; frame(f); len = -1; }
      else if (len < 14) f[len++] = (char)b[i];
      else len = -1;
    }
  }
  stop(0);
  return 0;
}
