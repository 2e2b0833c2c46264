/*
 * Checks enumeration against a device list written to a working-directory file, and that teardown
 * leaves the manager unusable.
 */
using System;
using System.IO;
using SecuGen.FDxSDKPro.Windows;
using Xunit;

public class Tests
{
    [Fact]
    public void EnumeratesAttachedReaders()
    {
        // Each line reads as name, ID, type, serial; index 1 is expected to return the second
        // line.
        File.WriteAllText("sgfplib.devices", "1 10 2 SN-A\n2 20 3 SN-B\n");
        SGFingerPrintManager fpm = new SGFingerPrintManager();
        SGFPMDeviceList devList = new SGFPMDeviceList();

        Assert.Equal((Int32)SGFPMError.ERROR_NONE, fpm.EnumerateDevice());
        Assert.Equal(2, fpm.NumberOfDevice);
        Assert.Equal((Int32)SGFPMError.ERROR_NONE, fpm.GetEnumDeviceInfo(1, devList));
        Assert.Equal(2, devList.DevName);
        Assert.Equal(20, devList.DevID);
        Assert.Equal(3, devList.DevType);
        Assert.Equal("SN-B", devList.DevSN);
        // Index 2 equals the two-entry count, so it is out of range.
        Assert.Equal((Int32)SGFPMError.ERROR_INVALID_PARAM, fpm.GetEnumDeviceInfo(2, devList));
    }

    [Fact]
    public void DtorReleasesManager()
    {
        SGFingerPrintManager fpm = new SGFingerPrintManager();
        fpm.__dtor();
        // A second teardown is expected not to throw.
        fpm.__dtor();
        Assert.Equal((Int32)SGFPMError.ERROR_DLLLOAD_FAILED, fpm.EnumerateDevice());
    }
}
