namespace DirectShowLib.DMO
{
using System;
using System.Runtime.InteropServices;

#region Declarations
#region Manually added
    /// <summary>
    /// Categories of codecs. This is parallel to QueryInterface, from
    /// which the typical COM user seeks out its objects.
    /// For the full list, refer to Wmcodecdsps.h in the DirectX 9.0 SDK.
    /// </summary>
    public sealed class DMOCategory
    {
        /// <summary>
        /// Private so the class is never instantiated; it only holds fixed category GUIDs to pass
        /// wherever a DMO category is expected. The audio and video encoder GUIDs differ only in
        /// the last digit of their first field (0x33D9A761 and 0x33D9A760). A one-digit slip there
        /// silently swaps the two categories. Each value must be bit-exact, and nothing here checks
        /// it.
        /// </summary>
        private DMOCategory() { }


        /// <summary>
        /// Audio decoder DMOs. Contains: CLSID_CWMADecMediaObject,
        /// CLSID_CWMAudioAEC, CLSID_CWMSPDecMediaObject,
        /// CLSID_CWMSBRDecMediaObject
        /// </summary>
        public static readonly Guid AudioDecoder = new Guid(
        0x57f2db8b, 0xe6bb, 0x4513, 0x9d, 0x43, 0xdc,
        0xd2, 0xa6, 0x59, 0x31, 0x25);

        /// <summary>
        /// Audio encoder DMOs. Contains: CLSID_CWMAEncMediaObject
        /// CLSID_CWMABRMediaObject and CLSID_CWMALMMediaObject
        /// </summary>
        public static readonly Guid AudioEncoder = new Guid(
        0x33D9A761, 0x90C8, 0x11d0, 0xBD, 0x43, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);

        /// <summary>
        /// Video decoder DMOs. Contains: CLSID_CWMVDecMediaObject
        /// </summary>
        public static readonly Guid VideoDecoder = new Guid(
        0x4a69b442, 0x28be, 0x4991, 0x96, 0x9c, 0xb5, 0x00, 0xad,
        0xf5, 0xd8, 0xa8);

        /// <summary>
        /// Video encoder DMOs. Contains: CLSID_CWMVEncMediaObject2
        /// </summary>
        public static readonly Guid VideoEncoder = new Guid(
        0x33D9A760, 0x90C8, 0x11d0, 0xBD, 0x43, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);

        /// <summary>
        /// Audio DSP Effect DMOs. Contains: CLSID_CLSID_DMOProxy ,
        /// CLSID_CWMAudioAGC, CLSID_CWMAudioNRRate8, CLSID_CWMAudioNRRate11,
        /// CLSID_CWMAudioNRRate16, CLSID_CWMAudioNRRate22, CLSID_CWMAudioNRRate32,
        /// CLSID_CWMAudioNRRate44, CLSID_CWMAudioNRRate48, CLSID_CWMAudioNRRate88,
        /// CLSID_CWMAudioNRRate96, CLSID_CWMAudioNRRate176, CLSID_CWMAudioNRRate192
        /// </summary>
        public static readonly Guid AudioEffect = new Guid(
        0xf3602b3f, 0x0592, 0x48df, 0xa4, 0xcd, 0x67, 0x47, 0x21, 0xe7, 0xeb, 0xeb);

        /// <summary>
        /// Video DSP Effect DMOs.
        /// </summary>
        public static readonly Guid VideoEffect = new Guid(
        0xd990ee14, 0x776c, 0x4723, 0xbe, 0x46, 0x3d, 0xa2, 0xf5, 0x6f, 0x10, 0xb9);

        /// <summary>
        /// Audio DSP Effect DMOs that work on captured data.
        /// </summary>
        public static readonly Guid AudioCaptureEffect = new Guid(
        0xf665aaba, 0x3e09, 0x4920, 0xaa, 0x5f, 0x21, 0x98, 0x11, 0x14, 0x8f, 0x9);
#endregion
    }
#endregion
}
