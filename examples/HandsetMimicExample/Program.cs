/*
 * Parses a hex string from the command line into bytes, then prints them as a hex list, their
 * CRC-8 and a 16-bit value read from the first two bytes.
 */
using System;
using HandsetMimic;

namespace HandsetMimicExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: HandsetMimicExample <hex bytes, e.g. BEEF>");
                return;
            }
            byte[] payload = Utils.StringToByteArray(args[0]);
            Console.WriteLine("bytes:  " + Utils.GetStringFromByteArray(ref payload, 0, payload.Length));
            Console.WriteLine("crc8:   0x" + Utils.CalcCrc8(payload.Length, payload).ToString("X2"));
            // For BEEF this prints crc8 0x92 and uint16 48879, read big-endian with byte 0 as the
            // high byte.
            Console.WriteLine("uint16: " + Utils.GetUint16(ref payload, 0));
        }
    }
}
