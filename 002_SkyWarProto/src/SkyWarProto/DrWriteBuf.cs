using System;
using System.Text;

namespace SkyWarProto
{
    /// <summary>
    /// Writes the wire form into the first size bytes of a buffer: integers big-endian (the byte
    /// order of the packet framing), a string as a UInt32 byte count that includes a closing NUL,
    /// then its UTF-8 bytes and the NUL.
    /// </summary>
    public class DrWriteBuf
    {
        private byte[] m_buffer;
        private int m_size;
        private int m_pos;

        public DrWriteBuf(byte[] buffer, int size)
        {
            m_buffer = buffer;
            m_size = buffer == null ? 0 : Math.Min(size, buffer.Length);
        }

        public int GetUsedSize()
        {
            return m_pos;
        }

        public DrError.ErrorType WriteInt8(sbyte value)
        {
            return WriteBigEndian((byte)value, 1);
        }

        public DrError.ErrorType WriteInt16(short value)
        {
            return WriteBigEndian((ushort)value, 2);
        }

        public DrError.ErrorType WriteUInt16(ushort value)
        {
            return WriteBigEndian(value, 2);
        }

        public DrError.ErrorType WriteInt32(int value)
        {
            return WriteBigEndian((uint)value, 4);
        }

        public DrError.ErrorType WriteUInt32(uint value)
        {
            return WriteBigEndian(value, 4);
        }

        /// <summary>
        /// maxLen counts the closing NUL, as the field's array size does; null is written as "".
        /// </summary>
        public DrError.ErrorType WriteString(string value, int maxLen)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            if (bytes.Length + 1 > maxLen)
            {
                return DrError.ErrorType.DR_ERROR_STRING_TOO_LONG;
            }
            if (m_size - m_pos < 4 + bytes.Length + 1)
            {
                return DrError.ErrorType.DR_ERROR_NO_SPACE_FOR_WRITE;
            }
            WriteBigEndian((uint)(bytes.Length + 1), 4);
            Buffer.BlockCopy(bytes, 0, m_buffer, m_pos, bytes.Length);
            m_pos += bytes.Length;
            m_buffer[m_pos++] = 0;
            return DrError.ErrorType.DR_NO_ERROR;
        }

        private DrError.ErrorType WriteBigEndian(uint value, int count)
        {
            if (m_size - m_pos < count)
            {
                return DrError.ErrorType.DR_ERROR_NO_SPACE_FOR_WRITE;
            }
            for (int i = count - 1; i >= 0; i--)
            {
                m_buffer[m_pos++] = (byte)(value >> (8 * i));
            }
            return DrError.ErrorType.DR_NO_ERROR;
        }
    }
}
