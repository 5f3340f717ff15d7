/*
 * Decodes values by walking a read position forward through a byte array. Every integer read goes
 * through ReadBigEndian, which takes one to four bytes, most significant first; ReadString reads a
 * UInt32 length prefix and then that many bytes as UTF-8. The position moves only on success, so
 * after a failure GetUsedSize still reports what was consumed before it.
 */
using System;
using System.Text;

namespace SkyWarProto
{
    /// <summary>
    /// Reads what DrWriteBuf writes from the first size bytes of a buffer. A value that runs past
    /// the end, or a string longer than its field allows, gives an error and leaves the target as
    /// it was.
    /// </summary>
    public class DrReadBuf
    {
        private byte[] m_buffer;
        private int m_size;
        private int m_pos;

        public DrReadBuf(byte[] buffer, int size)
        {
            m_buffer = buffer;
            // A null buffer gives size 0, and size is clipped to the array length, so reads fail
            // with DR_ERROR_NO_DATA_FOR_READ instead of indexing outside the array.
            m_size = buffer == null ? 0 : Math.Min(size, buffer.Length);
        }

        public int GetUsedSize()
        {
            return m_pos;
        }

        public DrError.ErrorType ReadInt8(ref sbyte value)
        {
            uint v = 0;
            // Only the low byte is taken, so 0xFF reads as -1.
            DrError.ErrorType ret = ReadBigEndian(ref v, 1);
            if (ret == DrError.ErrorType.DR_NO_ERROR) value = (sbyte)v;
            return ret;
        }

        public DrError.ErrorType ReadInt16(ref short value)
        {
            uint v = 0;
            DrError.ErrorType ret = ReadBigEndian(ref v, 2);
            if (ret == DrError.ErrorType.DR_NO_ERROR) value = (short)v;
            return ret;
        }

        public DrError.ErrorType ReadUInt16(ref ushort value)
        {
            uint v = 0;
            DrError.ErrorType ret = ReadBigEndian(ref v, 2);
            if (ret == DrError.ErrorType.DR_NO_ERROR) value = (ushort)v;
            return ret;
        }

        public DrError.ErrorType ReadInt32(ref int value)
        {
            uint v = 0;
            DrError.ErrorType ret = ReadBigEndian(ref v, 4);
            // The unchecked cast turns bytes FF FF FF FF into -1.
            if (ret == DrError.ErrorType.DR_NO_ERROR) value = (int)v;
            return ret;
        }

        public DrError.ErrorType ReadUInt32(ref uint value)
        {
            return ReadBigEndian(ref value, 4);
        }

        /// <summary>
        /// The count includes the closing NUL, so it may be at most maxLen; a count of 0 reads as "".
        /// </summary>
        public DrError.ErrorType ReadString(ref string value, int maxLen)
        {
            int start = m_pos;
            uint count = 0;
            DrError.ErrorType ret = ReadBigEndian(ref count, 4);
            if (ret != DrError.ErrorType.DR_NO_ERROR)
            {
                return ret;
            }
            if (count > (uint)maxLen)
            {
                // Rewinds past the length prefix so a failed string read consumes nothing.
                m_pos = start;
                return DrError.ErrorType.DR_ERROR_STRING_TOO_LONG;
            }
            if (count > (uint)(m_size - m_pos))
            {
                m_pos = start;
                return DrError.ErrorType.DR_ERROR_NO_DATA_FOR_READ;
            }
            int len = (int)count;
            // Drops one trailing NUL if present: a count of 6 over "hello" plus 0 gives len 5 and
            // "hello", while the position still advances by all 6 bytes.
            if (len > 0 && m_buffer[m_pos + len - 1] == 0)
            {
                len--;
            }
            value = Encoding.UTF8.GetString(m_buffer, m_pos, len);
            m_pos += (int)count;
            return DrError.ErrorType.DR_NO_ERROR;
        }

        private DrError.ErrorType ReadBigEndian(ref uint value, int count)
        {
            // Checked before any byte is consumed, so a short buffer leaves both the position and
            // the value untouched.
            if (m_size - m_pos < count)
            {
                return DrError.ErrorType.DR_ERROR_NO_DATA_FOR_READ;
            }
            uint v = 0;
            for (int i = 0; i < count; i++)
            {
                // Shifts earlier bytes up: 00 00 01 2C gives 0x12C, which is 300.
                v = (v << 8) | m_buffer[m_pos++];
            }
            value = v;
            return DrError.ErrorType.DR_NO_ERROR;
        }
    }
}
