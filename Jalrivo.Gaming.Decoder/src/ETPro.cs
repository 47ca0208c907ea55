/*
 * Decodes a base64 ETPro message through DecoderLibWrapper.Base64Decode and classifies it from its
 * first bytes. The constructor fills a fixed 512-entry buffer and clamps the decoded length. It
 * then reads a type byte and, for text or popup messages, two more bytes, leaving pos after them.
 */
using System;

namespace Jalrivo.Gaming.Decoder
{
    internal class ETPro
    {
        internal int pos;
        internal int msgLen;
        internal byte[] decoded;
        internal base64MessageType_e Type;
        internal msgText_e Text;
        internal MsgType PopupType = MsgType.NONE;

        internal ETPro(string encoded)
        {
            etproMsg_t _msg;
            _msg.input = new char[512];
            _msg.output = new byte[512];
            // At most 511 characters are copied, so the last input entry stays '\0'.
            int copyLen = Math.Min(encoded.Length, _msg.input.Length - 1);
            encoded.CopyTo(0, _msg.input, 0, copyLen);
            msgLen = DecoderLibWrapper.Base64Decode(ref _msg);
            // The reported length is clamped to 0..512 so ReadByte never indexes past the buffer.
            if (msgLen < 0)
            {
                msgLen = 0;
            }
            else if (msgLen > _msg.output.Length)
            {
                msgLen = _msg.output.Length;
            }
            decoded = _msg.output;
            Type = (base64MessageType_e)ReadByte();
            switch (Type)
            {
                case base64MessageType_e.MSG_TEXT:
                    Text = (msgText_e)ReadByte();
                    ReadByte();
                    PopupType = MsgType.TEXT;
                    break;
                case base64MessageType_e.MSG_POPUP:
                    byte type = ReadByte();
                    ReadByte();
                    if (type == 0)
                    {
                        PopupType = MsgType.PM_DYNAMITE;
                    }
                    else if (type == 5)
                    {
                        PopupType = MsgType.PM_OBJECTIVE;
                    }
                    else
                    {
                        PopupType = MsgType.NONE;
                    }
                    break;
            }
        }

        internal byte ReadByte()
        {
            // Reads past the decoded length return 0, so an empty or short message reads as type 0
            // with zero fields.
            if (pos >= msgLen)
            {
                return 0;
            }
            return decoded[pos++];
        }
    }
}
