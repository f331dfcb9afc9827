/* Stands in for the FTDI D2XX driver (FTD2XX.DLL) and the FTDI USB serial converters plugged in: the
 * three functions Velvivel.IC.RCNet's Alias/FTDI.cs calls (FT_OpenEx by description, FT_GetDeviceInfo, FT_Close).
 * The converters are read from the file the environment variable FTD2XX_DEVICES names, one a line:
 * "<serial number> <description>" (e.g. the Alias 889 sample center's "IC SAMPLE CENTER"; its serial
 * line itself is the alias_sc stand-in, see stubs/alias_sc); without the variable none is attached. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { FT_OK = 0, FT_INVALID_HANDLE = 1, FT_DEVICE_NOT_FOUND = 2, FT_INVALID_PARAMETER = 6 };
enum { FT_OPEN_BY_SERIAL_NUMBER = 1, FT_OPEN_BY_DESCRIPTION = 2 };
enum { FT_DEVICE_232R = 5 };

typedef struct { int open; char serial[16], description[64]; } converter;
static converter converters[8];

/* Reads the list again on each open, as if devices were plugged or unplugged meanwhile. */
static int enumerate(void) {
  const char *file = getenv("FTD2XX_DEVICES");
  FILE *f = file ? fopen(file, "r") : NULL;
  char line[256];
  int n = 0;
  if (!f) return 0;
  while (n < 8 && fgets(line, sizeof line, f)) {
    char serial[16], description[64];
    char *hash = strchr(line, '#');
    if (hash) *hash = 0;
    if (sscanf(line, " %15s %63[^\r\n]", serial, description) < 2) continue;
    for (char *e = description + strlen(description); e > description && e[-1] == ' '; ) *--e = 0;
    if (strcmp(converters[n].serial, serial)) converters[n].open = 0;
    strcpy(converters[n].serial, serial);
    strcpy(converters[n].description, description);
    n++;
  }
  fclose(f);
  return n;
}

int FT_OpenEx(const char *arg, unsigned flags, void **handle) {
  int n = enumerate();
  if (!arg || !handle) return FT_INVALID_PARAMETER;
  for (int i = 0; i < n; i++) {
    const char *key = flags == FT_OPEN_BY_DESCRIPTION ? converters[i].description
                    : flags == FT_OPEN_BY_SERIAL_NUMBER ? converters[i].serial : NULL;
    if (key && !strcmp(key, arg) && !converters[i].open) {
      converters[i].open = 1;
      *handle = &converters[i];
      return FT_OK;
    }
  }
  return FT_DEVICE_NOT_FOUND;
}

static converter *opened(void *handle) {
  converter *c = handle;
  return c >= converters && c < converters + 8 && c->open ? c : NULL;
}

int FT_GetDeviceInfo(void *handle, unsigned *type, unsigned *id, char *serial, char *description, void *dummy) {
  converter *c = opened(handle);
  (void)dummy;
  if (!c) return FT_INVALID_HANDLE;
  if (type) *type = FT_DEVICE_232R;
  if (id) *id = 0x04036001; /* vendor 0403, product 6001 */
  if (serial) { memset(serial, 0, 16); strncpy(serial, c->serial, 15); }
  if (description) { memset(description, 0, 64); strncpy(description, c->description, 63); }
  return FT_OK;
}

int FT_Close(void *handle) {
  converter *c = opened(handle);
  if (!c) return FT_INVALID_HANDLE;
  c->open = 0;
  return FT_OK;
}
