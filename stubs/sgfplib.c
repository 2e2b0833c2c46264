/* Stand-in for SecuGen's sgfplib.dll and the readers attached to it: they are listed in the file
   sgfplib.devices in the working directory, one a line: DevName DevID DevType DevSN. */
#include <stdio.h>
#include <stdlib.h>

#define MAX_DEVICES 30

typedef struct { int DevName, DevID; short DevType; char DevSN[16]; } DeviceList;
typedef struct { int count; DeviceList devs[MAX_DEVICES]; } FPM;

FPM *SGFPM_Create(void)
{
    return calloc(1, sizeof(FPM));
}

int SGFPM_Terminate(FPM *fpm)
{
    free(fpm);
    return 0;
}

int SGFPM_EnumerateDevice(FPM *fpm, int *ndevs)
{
    FILE *f = fopen("sgfplib.devices", "r");
    DeviceList *d = fpm->devs;
    for (fpm->count = 0; f && fpm->count < MAX_DEVICES; d = &fpm->devs[++fpm->count])
    {
        if (fscanf(f, "%d %d %hd %15s", &d->DevName, &d->DevID, &d->DevType, d->DevSN) != 4)
            break;
    }
    if (f)
        fclose(f);
    *ndevs = fpm->count;
    return 0;
}

int SGFPM_GetEnumDeviceInfo(FPM *fpm, int nDev, DeviceList *devList)
{
    *devList = fpm->devs[nDev];
    return 0;
}
