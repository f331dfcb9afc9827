/* Stands in for set_signal of Mono's MonoPosixHelper (native half of System.IO.Ports), as later Mono
 * versions have it: a pseudo-terminal has no modem lines, so setting DTR or RTS on one succeeds
 * doing nothing. Mono 6.8 fails there, and its SerialPort cannot open the alias_sc port;
 * AliasSampleCenterStandIn maps MonoPosixHelper's set_signal to this one. Other ports get the real
 * thing. */
#include <errno.h>
#include <sys/ioctl.h>

enum { CD = 1, CTS = 2, DSR = 4, DTR = 8, RTS = 16 }; /* System.IO.Ports.SerialSignal */

int set_signal(int fd, int signal, int value) {
  int signals, expected = signal == CD ? TIOCM_CAR : signal == CTS ? TIOCM_CTS : signal == DSR ? TIOCM_DSR
                        : signal == DTR ? TIOCM_DTR : signal == RTS ? TIOCM_RTS : 0;
  if (ioctl(fd, TIOCMGET, &signals) == -1) return errno == ENOTTY || errno == EINVAL ? 1 : -1;
  if (((signals & expected) != 0) == (value != 0)) return 1;
  signals = value ? signals | expected : signals & ~expected;
  return ioctl(fd, TIOCMSET, &signals) == -1 ? -1 : 1;
}
