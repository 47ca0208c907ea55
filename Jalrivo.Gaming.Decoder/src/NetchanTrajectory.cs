/*
 * Declares two packed native-layout structs. netchan_t has fixed inline buffers for incoming and
 * outgoing fragments. Trajectory is embedded by Entity for its position and angle motion.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Jalrivo.Gaming.Decoder
{
    #region Structures

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct netchan_t
    {
        public int sock;

        public int dropped; // between last packet and previous
        public int incomingSequence;
        public int outgoingSequence;

        //
        // incoming fragment assembly buffer
        //
        public int fragmentSequence;
        public int fragmentLength;
        /// <summary>
        /// Each buffer is 16384 bytes inline, so one netchan_t is 32820 bytes, and copying it by
        /// value copies both buffers.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384)]
        public byte[] fragmentBufferData;
        public int fragmentBufferCurSize;
        public int fragmentBufferMaxSize;

        //
        // outgoing fragment buffer
        // we need to space out the sending of large fragmented messages
        public bool unsentFragments;
        public int unsentFragmentStart;
        public int unsentLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16384)]
        public byte[] unsentBufferData;
        public int unsentBufferCurSize;
        public int unsentBufferMaxSize;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Trajectory
    {
        public int trType;
        public int trTime;
        /// <summary>
        /// Worked example: trTime 1000 with trDuration 500 gives a stop time of 1500.
        /// </summary>
        public int trDuration;      // if non 0, trTime + trDuration = stop time
        public int trTime2;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] trBase;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] trDelta;           // velocity, etc        
    }
    #endregion
}
