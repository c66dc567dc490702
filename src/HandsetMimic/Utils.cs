/*
 * Static helpers with no shared state: a CRC-8 over byte buffers, big-endian reading and writing
 * of integers in byte arrays, conversion between bytes and hex text, and posting WinForms control
 * updates to the control's UI thread. The byte-array methods do no bounds checking of their own,
 * so callers must make sure every byte they name exists. The array indexer throws if one does not.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace HandsetMimic
{
    public static class Utils
    {
        /// <summary>
        /// Runs the same CRC as CalcCrc8 but starts from the caller's seed. Passing the result for
        /// one chunk as the seed for the next gives the same CRC as one pass over the joined bytes.
        /// Only the first len bytes are used, and len 0 returns the seed unchanged.
        /// </summary>
        public static byte CalcCrc8Continue(int len, byte[] data, byte seed)
        {
            uint w;
            byte crc8 = seed;
            for (w = 0; w < len; w++)
            {
                crc8 ^= data[w];
                uint i;
                for (i = 0; i < 8; i++)
                {
                    // MSB-first step with polynomial 0x31, where the byte cast drops the bit
                    // shifted out. Example: crc8 0x80 gives 0x100 ^ 0x31 = 0x131, and the cast
                    // leaves 0x31.
                    if ((crc8 & 0x80) != 0)
                    {
                        crc8 = (byte)((crc8 << 1) ^ 0x31);
                    }
                    else
                    {
                        crc8 = (byte)(crc8 << 1);
                    }
                }
            }
            return crc8;
        }
        public static byte CalcCrc8(int len, byte[] data)
        {
            uint w;
            // Starts from 0xFF and applies no final XOR, so empty input returns 0xFF. This equals
            // CalcCrc8Continue with seed 0xFF.
            byte crc8 = 0xFF;
            for (w = 0; w < len; w++)
            {
                crc8 ^= data[w];
                uint i;
                for (i = 0; i < 8; i++)
                {
                    if ((crc8 & 0x80) != 0)
                    {
                        crc8 = (byte)((crc8 << 1) ^ 0x31);
                    }
                    else
                    {
                        crc8 = (byte)(crc8 << 1);
                    }
                }
            }
            return crc8;
        }
        /// <summary>
        /// Big-endian: the byte at startIndex is the most significant. Bytes 0x12,0x34,0x56,0x78
        /// give 0x12345678. The ref parameter only passes the array and leaves it unchanged.
        /// </summary>
        public static uint GetUint32(ref byte[] payloadBytes, int startIndex)
        {
            uint rxVal;
            int index = startIndex;
            int tmp;

            tmp = payloadBytes[index] << 8;
            index++;

            tmp = (tmp + payloadBytes[index]) << 8;
            index++;
            tmp = (tmp + payloadBytes[index]) << 8;
            index++;

            rxVal = (uint)(tmp + payloadBytes[index]);
            return (rxVal);
        }

        /// <summary>
        /// Reads two bytes big-endian. Bytes 0x01,0x02 give 0x0102 (258).
        /// </summary>
        public static ushort GetUint16(ref byte[] payloadBytes, int startIndex)
        {
            ushort rxVal;
            int index = startIndex;
            int tmp;
            tmp = payloadBytes[index] << 8;
            index++;
            rxVal = (ushort)(tmp + payloadBytes[index]);
            return (rxVal);

        }
        /// <summary>
        /// Builds the same 16-bit pattern as GetUint16, then casts it to Int16. In the default
        /// unchecked context, bytes 0xFF,0xFE give 0xFFFE, which becomes -2.
        /// </summary>
        public static Int16 GetInt16(ref byte[] payloadBytes, int startIndex)
        {
            Int16 rxVal;
            int index = startIndex;
            int tmp;
            tmp = payloadBytes[index] << 8;
            index++;
            rxVal = (Int16)(tmp + payloadBytes[index]);
            return (rxVal);

        }
        public static byte GetUint8(ref byte[] payloadBytes, int startIndex)
        {
            return (payloadBytes[startIndex]);
        }
        /// <summary>
        /// Mirror of GetUint32, writing the most significant byte first. It needs four bytes
        /// starting at startIndex.
        /// </summary>
        public static void PutUint32(uint param, ref byte[] payloadBytes, int startIndex)
        {
            int idx = startIndex;
            payloadBytes[idx] = (byte)(param >> 24);
            idx++;
            payloadBytes[idx] = (byte)(param >> 16);
            idx++;
            payloadBytes[idx] = (byte)(param >> 8);
            idx++;
            payloadBytes[idx] = (byte)param;
        }
        /// <summary>
        /// Only the low 16 bits of param are written, and higher bits are dropped. Example: 0x12345
        /// writes 0x23,0x45.
        /// </summary>
        public static void PutUint16(uint param, ref byte[] payloadBytes, int startIndex)
        {
            int idx = startIndex;
            payloadBytes[idx] = (byte)(param >> 8);
            idx++;
            payloadBytes[idx] = (byte)param;
        }
        /// <summary>
        /// Produces uppercase text such as "0x0A,0xFF". The last byte is written outside the loop
        /// so no trailing comma appears. numBytes 0 returns an empty string.
        /// </summary>
        public static string GetStringFromByteArray(ref byte[] payloadBytes, int StartIndex, int numBytes)
        {
            string dataString;
            byte byteVal;
            int idx = StartIndex;

            dataString = "";
            if (numBytes != 0)
            {
                for (int ByteCount = 0; ByteCount < (numBytes - 1); ByteCount++)
                {
                    byteVal = payloadBytes[idx++];
                    dataString += "0x" + byteVal.ToString("X2") + ",";
                }
                byteVal = payloadBytes[idx++];
                dataString += "0x" + byteVal.ToString("X2");
            }
            return (dataString);

        }
        /// <summary>
        /// Returns -1 for any character outside 0-9, a-f and A-F. GetHexByte checks for this
        /// sentinel.
        /// </summary>
        static int GetHexNibble(char inHexChar)
        {
            int retVal;

            if ((inHexChar >= '0') && (inHexChar <= '9'))
            {
                retVal = inHexChar - '0';
            }
            else
            {
                if ((inHexChar >= 'a') && (inHexChar <= 'f'))
                {
                    retVal = inHexChar - 'a' + 10;
                }
                else
                {
                    if ((inHexChar >= 'A') && (inHexChar <= 'F'))
                    {
                        retVal = inHexChar - 'A' + 10;
                    }
                    else
                    {
                        retVal = (-1);
                    }
                }
            }

            return (retVal);
        }
        /// <summary>
        /// Combines a high and a low hex character into 0-255, or -1 if either is invalid. Example:
        /// 'a','F' gives (10 &lt;&lt; 4) + 15 = 175 (0xAF).
        /// </summary>
        public static int GetHexByte(char hexMS, char hexLS)
        {
            int retVal = (-1);
            int tempVal = GetHexNibble(hexMS);
            if (tempVal != -1)
            {
                retVal = tempVal;
                tempVal = GetHexNibble(hexLS);
                if (tempVal != -1)
                {
                    retVal = (retVal << 4) + tempVal;
                }
                else
                {
                    retVal = (-1);
                }
            }
            else
            {
                retVal = (-1);
            }

            return (retVal);
        }
        /// <summary>
        /// BeginInvoke queues the assignment on the control's UI thread and returns at once. The
        /// text may not be set yet when this method returns, which lets worker threads call it
        /// without blocking.
        /// </summary>
        public static void xThread_Textbox(TextBox tb, string txt)
        {
            tb.BeginInvoke((MethodInvoker)delegate ()
            {
                tb.Text = txt;
            });
        }
        public static void xThread_Textbox(RichTextBox rtb, string txt )
        {
            rtb.BeginInvoke((MethodInvoker)delegate ()
            {
                rtb.Text = txt;
            });
        }
        /// <summary>
        /// The read and the write of Text both run on the UI thread inside the queued delegate.
        /// Appends posted one after another are applied in posting order.
        /// </summary>
        public static void xThread_TextboxAppend(RichTextBox rtb, string txt)
        {
            rtb.BeginInvoke((MethodInvoker)delegate ()
            {
                rtb.Text += txt;
            });
        }
        /// <summary>
        /// Any exception from BeginInvoke is discarded, so the update is silently skipped. The
        /// button and tab helpers below behave the same way.
        /// </summary>
        public static void xThread_Label(Label lb, string txt)
        {
            try
            {
                lb.BeginInvoke((MethodInvoker)delegate ()
                {
                    lb.Text = txt;
                });
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// Setting SelectedIndex on the UI thread switches the visible tab when the queued delegate
        /// runs.
        /// </summary>
        public static void xThread_tabControl_SelectedIndex(TabControl tc, int idx)
        {
            try
            {
                tc.BeginInvoke((MethodInvoker)delegate ()
                {
                    tc.SelectedIndex = idx;
                });
            }
            catch
            {
                ;
            }
        }
        public static void xThread_buttonText(Button bt, string txt)
        {
            try
            {
                bt.BeginInvoke((MethodInvoker)delegate ()
                {
                    bt.Text = txt;
                });
            }
            catch
            {
                ;
            }
        }
        public static void xThread_buttonEnabled(Button bt, bool enabled)
        {
            try
            {
                bt.BeginInvoke((MethodInvoker)delegate ()
                {
                    bt.Enabled = enabled;
                });
            }
            catch
            {
                ;
            }
        }
        public static void xThread_buttonColor(Button bt, System.Drawing.Color col)
        {
            try
            {
                bt.BeginInvoke((MethodInvoker)delegate ()
                {
                    bt.BackColor = col;
                });
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// Reads two characters at each even offset. "0aFF" gives {0x0A, 0xFF}. An odd-length
        /// string makes the last Substring throw, and a non-hex character makes Convert.ToByte
        /// throw.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
        /// <summary>
        /// Lowercase text with no separators, the form StringToByteArray reads back. The builder is
        /// sized at two characters per byte.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            System.Text.StringBuilder hex = new System.Text.StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

    }
}
