using System;

namespace csv2map_lib
{
    /// <summary>
    /// Turns bytes from BitConverter (machine order) into the byte order a file asks for.
    /// </summary>
    public class EndianConverter
    {
        public enum Endian
        {
            Big,
            Little
        }

        /// <summary>
        /// Returns a copy, reversed when the machine order differs from the one asked for.
        /// </summary>
        public static byte[] Convert(byte[] bytes, Endian endian)
        {
            byte[] ret = (byte[])bytes.Clone();
            if (BitConverter.IsLittleEndian != (endian == Endian.Little))
            {
                Array.Reverse(ret);
            }
            return ret;
        }
    }
}
