/* Stands in for the two functions of Windows' kernel32.dll that Velvivel.IC.RCNet's Alias/FTDI.cs imports to load
 * the FTDI driver at run time: LoadLibrary and GetProcAddress. Built as libkernel32.so, to which
 * Velvivel.IC.RCNet.dll.config maps Velvivel.IC.RCNet's DllImport("kernel32.dll") on Mono. LoadLibrary("...\FTD2XX.DLL")
 * loads lib<NAME>.so from this library's folder (the FTD2XX stand-in, ftd2xx.c); GetProcAddress looks
 * a function up in what LoadLibrary loaded. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

void *LoadLibrary(const char *name) {
  Dl_info self;
  char dir[4096], base[256], path[4600];
  const char *b = name;
  for (const char *p = name; *p; p++) if (*p == '\\' || *p == '/') b = p + 1;
  snprintf(base, sizeof base, "%s", b);
  size_t n = strlen(base);
  if (n > 4 && !strcasecmp(base + n - 4, ".dll")) base[n - 4] = 0;
  if (!dladdr((void *)LoadLibrary, &self) || !self.dli_fname) return NULL;
  snprintf(dir, sizeof dir, "%s", self.dli_fname);
  char *slash = strrchr(dir, '/');
  if (slash) *slash = 0; else strcpy(dir, ".");
  snprintf(path, sizeof path, "%s/lib%s.so", dir, base);
  return dlopen(path, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *module, const char *name) {
  return module ? dlsym(module, name) : NULL;
}
