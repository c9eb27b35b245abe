/*
 * Stand-in for kernel32's GetPrivateProfileString, which PCCharge calls through
 * [DllImport("kernel32")] to read the charge engine's folder from an ini file. Built to
 * libkernel32.so beside the assemblies (see Velsatro.Financial.Processing.csproj), where Mono
 * finds it.
 *
 * Only the form the code calls: one key of one section. As on Windows, a relative file name is
 * not taken against the current directory; here it is taken against the folder this library was
 * loaded from, the program's own folder. Section and key names match regardless of case, the value
 * is trimmed, and the default is copied when the file, the section or the key is missing. Returns
 * the number of characters copied, the value cut to size - 1.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <libgen.h>
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;

    while (isspace((unsigned char)*s))
    {
        s++;
    }
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
    {
        *--end = '\0';
    }
    return s;
}

static int copy(char *retVal, int size, const char *value)
{
    int n = (int)strlen(value);

    if (size <= 0)
    {
        return 0;
    }
    if (n > size - 1)
    {
        n = size - 1;
    }
    memcpy(retVal, value, n);
    retVal[n] = '\0';
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    char path[PATH_MAX], folder[PATH_MAX], line[1024];
    char *s, *end;
    int inSection = 0;
    Dl_info info;
    FILE *f;

    snprintf(path, sizeof path, "%s", filePath);
    if (filePath[0] != '/' && dladdr((void *)GetPrivateProfileString, &info) && info.dli_fname)
    {
        snprintf(folder, sizeof folder, "%s", info.dli_fname);
        snprintf(path, sizeof path, "%s/%s", dirname(folder), filePath);
    }

    f = fopen(path, "r");
    if (f)
    {
        while (fgets(line, sizeof line, f))
        {
            s = trim(line);
            if (*s == '[')
            {
                end = strchr(s, ']');
                if (end)
                {
                    *end = '\0';
                }
                inSection = strcasecmp(trim(s + 1), section) == 0;
            }
            else if (inSection && (end = strchr(s, '=')) != NULL)
            {
                *end = '\0';
                if (strcasecmp(trim(s), key) == 0)
                {
                    fclose(f);
                    return copy(retVal, size, trim(end + 1));
                }
            }
        }
        fclose(f);
    }
    return copy(retVal, size, def ? def : "");
}
