/* Stand-in for Windows' kernel32.dll: LoadLibraryA and FreeLibrary on dlopen and dlclose.
   Module's handles are int, too narrow for a pointer, so they are indexes into a table; 0 is failure. */
#include <dlfcn.h>

static void *libs[256];

int LoadLibraryA(const char *name)
{
    void *lib = dlopen(name, RTLD_NOW);
    for (int i = 1; lib && i < 256; i++)
    {
        if (!libs[i])
        {
            libs[i] = lib;
            return i;
        }
    }
    if (lib)
        dlclose(lib);
    return 0;
}

int FreeLibrary(int hModule)
{
    if (hModule <= 0 || hModule >= 256 || !libs[hModule])
        return 0;
    dlclose(libs[hModule]);
    libs[hModule] = 0;
    return 1;
}
