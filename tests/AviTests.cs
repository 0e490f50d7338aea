using System;
using DirectShowLib.DMO;
using WindowsApplication1;
using Xunit;

public class AviTests
{
    static AVI.STGPSEntry GoodEntry()
    {
        return new AVI.STGPSEntry
        {
            ulChunkID = AVI.FourCCToInt32("GPS0"), ucGPSStatus = 1, ssLonDegInt = 121, ulLonDegDec = 500000,
            ssLatDegInt = -25, ulLatDegDec = 33000, usAltitude = 40, usSpeed = 60,
            ucGpsHour = 13, ucGpsMinute = 45, ucGpsSecond = 30, usGpsYear = 2012, ucGpsMonth = 6, ucGpsDay = 30
        };
    }

    [Fact]
    public void FourCCPacksLowByteFirst()
    {
        // The first character goes into the low byte: 'L' 0x4C, 'I' 0x49, 'S' 0x53, 'T' 0x54 give
        // 0x5453494C.
        Assert.Equal(0x5453494Cu, AVI.FourCCToInt32("LIST"));
        // Four characters are always read, so a shorter string throws.
        Assert.Throws<IndexOutOfRangeException>(() => AVI.FourCCToInt32("LIS"));
    }

    [Fact]
    public void GpsEntryRoundTripsThrough28PackedBytes()
    {
        AVI.STGPSEntry entry = GoodEntry();
        byte[] bytes = AVI.RawSerialize(entry);
        // The fields are packed with no padding. Multi-byte fields are little-endian: 2012 is
        // 0x07DC, stored at 24 as 0xDC then 0x07.
        Assert.Equal(28, bytes.Length);
        Assert.Equal(new byte[] { (byte)'G', (byte)'P', (byte)'S', (byte)'0', 1, 121, 0 }, new ArraySegment<byte>(bytes, 0, 7));
        Assert.Equal(new byte[] { 2012 & 0xFF, 2012 >> 8, 6, 30 }, new ArraySegment<byte>(bytes, 24, 4));
        Assert.Equal(entry, (AVI.STGPSEntry)AVI.RawDeserialize(bytes, typeof(AVI.STGPSEntry)));
        // One byte short of the struct size gives null instead of a partial entry.
        Assert.Null(AVI.RawDeserialize(new byte[27], typeof(AVI.STGPSEntry)));
    }

    [Fact]
    public void ValidGpsInfoChecksAndNormalises()
    {
        AVI.STGPSEntry entry = GoodEntry();
        Assert.True(AVI.ValidGPSInfo(ref entry));
        Assert.Equal(GoodEntry(), entry);

        entry.ucGpsHour = 24;
        entry.ucGpsMinute = 60;
        entry.ucGpsSecond = 60;
        // Out-of-range hour, minute and second are reset to zero, and the entry still counts as
        // valid.
        Assert.True(AVI.ValidGPSInfo(ref entry));
        Assert.Equal(new byte[] { 0, 0, 0 }, new[] { entry.ucGpsHour, entry.ucGpsMinute, entry.ucGpsSecond });

        entry = GoodEntry();
        entry.usGpsYear = 3000;
        // A year that is out of range makes the entry invalid and is replaced with 2011.
        Assert.False(AVI.ValidGPSInfo(ref entry));
        Assert.Equal(2011, entry.usGpsYear);

        entry = GoodEntry();
        entry.ucGPSStatus = 0;
        Assert.False(AVI.ValidGPSInfo(ref entry));
    }

    [Fact]
    public void ValidGSensorInfoMasksAxesOverTheLimit()
    {
        // Range code 1 allows 4.2 g.
        AVI.STGSensorEntry entry = new AVI.STGSensorEntry { ucAcceRange = 1, ucGVInt_X = 4, ulGVDec_X = 20000, ucGVInt_Y = 1, ucGVInt_Z = 0x83, ulGVDec_Z = 25000 };
        Assert.Equal(0, AVI.ValidGSensorInfo(ref entry));

        entry.ulGVDec_X = 20001;
        // Bit 0 flags X, bit 1 flags Y and bit 2 flags Z. With 20000 as 0.2, 4.20001 g is just
        // over the limit.
        Assert.Equal(0x01, AVI.ValidGSensorInfo(ref entry));

        // Bit 7 is dropped: 0x85 compares as 5 g.
        entry.ulGVDec_X = 0;
        entry.ucGVInt_Y = 0x85;
        Assert.Equal(0x02, AVI.ValidGSensorInfo(ref entry));

        entry.ucAcceRange = 4;
        // With range code 4, all three axes are flagged, even X at 4.0 g and Z at 3.25 g.
        Assert.Equal(0x07, AVI.ValidGSensorInfo(ref entry));
    }

    [Fact]
    public void DmoEncoderCategoriesMatchTheWindowsSdk()
    {
        Assert.Equal(new Guid("33D9A761-90C8-11D0-BD43-00A0C911CE86"), DMOCategory.AudioEncoder);
        Assert.Equal(new Guid("33D9A760-90C8-11D0-BD43-00A0C911CE86"), DMOCategory.VideoEncoder);
    }
}
