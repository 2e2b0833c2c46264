/*
 * Prints the enumeration status, then reuses one device-info object to print each reported
 * reader's name, ID and serial.
 */
#:project ../src/C__NET/SecuGen.FDxSDKPro.Windows.csproj
using SecuGen.FDxSDKPro.Windows;

SGFingerPrintManager fpm = new SGFingerPrintManager();
Console.WriteLine((SGFPMError)fpm.EnumerateDevice());
SGFPMDeviceList devList = new SGFPMDeviceList();
for (Int32 i = 0; i < fpm.NumberOfDevice; i++)
{
    fpm.GetEnumDeviceInfo(i, devList);
    Console.WriteLine($"{i}: {devList.DevName} {devList.DevID} {devList.DevSN}");
}
