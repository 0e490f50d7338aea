/*
 * Declares packed layouts for AVI headers, list and chunk headers, index entries and GPS and
 * G-sensor records, with helpers that turn such structs into raw bytes and back and that judge
 * decoded sensor records. The byte helpers copy through a temporary unmanaged buffer, so the
 * sequential Pack = 1 layouts fix each record's exact byte image with no padding between fields.
 * The validators take records by ref, so besides returning a verdict they can rewrite fields in
 * the caller's copy.
 */
using System;
using System.Runtime.InteropServices;

namespace WindowsApplication1
{
public class AVI
    {
        /// <summary>
        /// With Pack = 1 this record marshals to 28 bytes, its fields back to back in declaration
        /// order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack=1)]
        public struct STGPSEntry
        {
            public uint ulChunkID; 

		    public byte ucGPSStatus; 
		    public short ssLonDegInt ;
		    public uint ulLonDegDec ;
		    public short ssLatDegInt ;
		    public uint ulLatDegDec ;
		    public ushort usAltitude ;
		    public ushort usSpeed ;
		    public byte ucGpsHour ; 
		    public byte ucGpsMinute ;
		    public byte ucGpsSecond ;
		    public ushort usGpsYear ;
		    public byte ucGpsMonth ;
		    public byte ucGpsDay ;
	    }

	    [StructLayout(LayoutKind.Sequential,Pack=1)]
	    public struct STGPSEntryGARMIN
	    {
		    public uint FrameIndex;
            public uint SpeedAltitude;
            public uint Lng;
            public uint Lat;
            public uint Utc;
	    }

	    [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct STGSensorEntry
	    {
		    public uint ulChunkID ; 
		    public byte  ucAcceRange ;
		    public byte ucGVInt_X ; //注意是 int
		    public uint ulGVDec_X ;
		    public byte ucGVInt_Y ;
		    public uint ulGVDec_Y ;
		    public byte ucGVInt_Z ;
		    public uint ulGVDec_Z ;
	    }
	
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DDMMSSSS
        {
		    public uint degree;
		    public uint minute;
		    public double second;
	    }
	
	    //数据包内主体 (LIST)

	    [StructLayout(LayoutKind.Sequential,Pack=1)]
	    public struct STListHeader
	    {
		    public uint ID ; //Contains 'LIST',      i_fourcc[4];
		    public uint uSize; //数据大小
		    public uint uType; //数据类型i_type[4];
	    }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct STChunkHeader
        {
            public uint ID; //Contains the chunk ID  i_fourcc[4];
            public uint uSize;//數據大小
        }



/// <summary>
/// Puts the first character in the lowest byte and the fourth in the highest, matching a
/// four-character code read as a little-endian uint; for "LIST", 'L' lands in bits 0–7 and 'T' in
/// bits 24–31. A string of fewer than four characters throws IndexOutOfRangeException, and
/// characters past the fourth are ignored.
/// </summary>
public static uint FourCCToInt32(string sFourCC)//小尾序
		{
			uint dwData = 0;
			char[] ch = sFourCC.ToCharArray();
			dwData = ((uint)ch[0]) + 
				(((uint)ch[1]) << 8) +
				(((uint)ch[2]) << 16) + 
				(((uint)ch[3]) << 24);
			return dwData;
		}


public static byte[] RawSerialize(Object anything)
{
    int rawsize = Marshal.SizeOf(anything);
    IntPtr buffer = Marshal.AllocHGlobal(rawsize);
    Marshal.StructureToPtr(anything, buffer, false);
    byte[] rawdatas = new byte[rawsize];
    Marshal.Copy(buffer, rawdatas, 0, rawsize);
    Marshal.FreeHGlobal(buffer);
    return rawdatas;
}

/// <summary>
/// Returns null rather than throwing when the array is shorter than the struct's unmanaged size;
/// trailing bytes are ignored, so a record can be read from the start of a larger buffer.
/// </summary>
public static Object RawDeserialize(byte[] rawdatas, Type anytype)
{
    int rawsize = Marshal.SizeOf(anytype);
    if (rawsize > rawdatas.Length)
        return null;
    IntPtr buffer = Marshal.AllocHGlobal(rawsize);
    Marshal.Copy(rawdatas, 0, buffer, rawsize);
    Object retobj = Marshal.PtrToStructure(buffer, anytype);
    Marshal.FreeHGlobal(buffer);
    return retobj;
}


	    [StructLayout(LayoutKind.Sequential, Pack = 1)]  //avi头部数据
	    public struct STAVIStreamHeader
	    {
		    public uint fccType ;
		    public uint fccHandler ;
		    public uint Flags ;
		    public ushort Priority ;
		    public ushort Language ;
		    public uint InitialFrames ;
		    public uint Scale ;
		    public uint Rate;
		    public uint Start ;
		    public uint Length ; 
		    public uint SuggestedBufferSize ;
		    public uint Quality ;
		    public uint SampleSize ;
		    public ushort left ;
		    public ushort top ;
		    public ushort right ;
		    public ushort bottom ;
	    }

	    [StructLayout(LayoutKind.Sequential,Pack=1)]
	    public struct STMainAVIHeader
	    {
		    public uint MicroSecPerFrame;
		    public uint MaxBytesPerSec;
		    public uint PaddingGranularity;
		    public uint Flags;
		    public uint TotalFrames;
		    public uint InitialFrames;
		    public uint Streams;
		    public uint SuggestedBufferSize;
		    public uint Width;
		    public uint Height;
		    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public uint[] dwReserved;
	    }
    



	    [StructLayout(LayoutKind.Sequential,Pack=1)]  
	    public struct  STAviIndexEntry
	    {
		    public uint ckid;  //字节码
		    public uint Flags ;  //该数据意义 AVIIF_KEYFRAME=0x10代表选帧，
                                 //AVIIF_LIST=0x1代表该数据是列表LIST， AVIIF_NO_TIME= 0x100表示这帧没有显示时间；，0帧的为1
		    public uint ChunkOffset ;//数据开始偏移
		    public uint ChunkLength ;  //数据长度
	    }


        /// <summary>
        /// All checks run with no early return, so every normalization is written back even after a
        /// failure. Hour 24 and minute or second 60 wrap to 0 before their range tests and so pass;
        /// a year outside 1900–2999 is overwritten with a fixed default and fails. The day is
        /// checked only against 1–31, not against the month, and a zero status byte alone fails the
        /// record.
        /// </summary>
        public static bool ValidGPSInfo(ref STGPSEntry stGps)
        {
            bool bValid = true;

            if (stGps.ucGpsHour == 24)
                stGps.ucGpsHour = 0;
            if (stGps.ucGpsHour > 23)
                bValid = false;

            if (stGps.ucGpsMinute == 60)
                stGps.ucGpsMinute = 0;
            if (stGps.ucGpsMinute > 59)
                bValid = false;

            if (stGps.ucGpsSecond == 60)
                stGps.ucGpsSecond = 0;
            if (stGps.ucGpsSecond > 59)
                bValid = false;

            if (stGps.usGpsYear < 1900 || stGps.usGpsYear > 2999)
            {
                stGps.usGpsYear = 2011;
                bValid = false;
            }
            if (stGps.ucGpsMonth < 1 || stGps.ucGpsMonth > 12)
                bValid = false;

            if (stGps.ucGpsDay < 1 || stGps.ucGpsDay > 31)
                bValid = false;

            if (stGps.ucGPSStatus == 0)
                bValid = false;

            return bValid;
        }


        /// <summary>
        /// Returns a mask of axes over the limit, 0x01 for X, 0x02 for Y and 0x04 for Z, or 0 if
        /// none. Range codes 0–3 allow 2^(code+1) plus a 0.2 margin, so code 0 allows 2.2 and code
        /// 3 allows 16.2; any other code returns 0x07 at once, flagging every axis.
        /// </summary>
        public static byte ValidGSensorInfo(ref STGSensorEntry stG)
		{
			double dLimit = 0.2;
			byte bFlags = 0;
			
			if(stG.ucAcceRange!=0x00 && stG.ucAcceRange!=0x01 &&
				stG.ucAcceRange!=0x02 &&stG.ucAcceRange!=0x03  )
				return (0x01 | 0x02 | 0x04);

			double dMaxG = Math.Pow(2,stG.ucAcceRange+1) + dLimit;
			double dG = 1;

			// The top bit of the integer byte is masked off so only the magnitude is compared, and
			// the decimal field counts hundred-thousandths: integer byte 0x81 with decimal 50000
			// gives 1.5.
			dG = ((stG.ucGVInt_X)&0x7F)*1.0 + (stG.ulGVDec_X/100000.00);
			if(dG>dMaxG)bFlags|=0x01;

			dG = ((stG.ucGVInt_Y)&0x7F)*1.0 + stG.ulGVDec_Y/100000.00;
			if(dG>dMaxG)bFlags|=0x02;

			dG = ((stG.ucGVInt_Z)&0x7F)*1.0 + stG.ulGVDec_Z/100000.00;
			if(dG>dMaxG)bFlags|=0x04;

			return bFlags;
		}
	

	

    };//class AVI


	
	












}//namespace
