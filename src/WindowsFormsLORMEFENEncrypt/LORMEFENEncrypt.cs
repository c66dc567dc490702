/*
 * Encrypts and decrypts byte blocks with AES, taking both key and IV from one hex string such as
 * sha256_hash produces for a file name. Encrypt puts a four-byte marker and a big-endian payload
 * length in front of the data before encrypting. Decrypt looks for that marker after decrypting
 * and uses the length to drop padding, returning null on any mismatch. The same hex string must be
 * given to both.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WindowsFormsLORMEFENEncrypt
{
    class LORMEFENEncrypt
    {
        /// <summary>
        /// Takes the 16-byte IV from the even-indexed bytes of a SHA-256 digest in a fixed order,
        /// so the hash must supply at least 31 bytes.
        /// </summary>
        private static byte[] getIVFromHash(byte[] hash)
        {
            return new[] { hash[14], hash[26], hash[8], hash[28], hash[4], hash[10], hash[12], hash[0], hash[16],
                hash[30], hash[24], hash[22], hash[18], hash[2], hash[6], hash[20]
            };
        }
        /// <summary>
        /// Takes the key from the odd-indexed bytes, so key and IV share no positions; 16 bytes
        /// selects AES-128.
        /// </summary>
        private static byte[] getKeyFromHash(byte[] hash)
        {
            return new[] { hash[9], hash[17], hash[3], hash[23], hash[21], hash[31], hash[5], hash[13], hash[19],
                hash[1], hash[29], hash[25], hash[11], hash[27], hash[15], hash[7]
            };
        }
        /// <summary>
        /// Parses each two-character pair as one hex byte, e.g. "0aFF" gives {0x0A, 0xFF}; input is
        /// expected to have even length.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
        public static byte[] Decrypt(byte[] bytesToDecrypt, string password)
        {
            byte[] key = getKeyFromHash(StringToByteArray(password));
            byte[] iv = getIVFromHash(StringToByteArray(password));
            byte[] readBytes = new byte[bytesToDecrypt.Length];
            // Decryption runs without padding, so only whole 16-byte blocks can be read.
            if (bytesToDecrypt.Length % 16 != 0)
            {
                return null;
            }
            using (var msDecrypt = new MemoryStream(bytesToDecrypt))
            {
                using (var aesAlg = new AesCryptoServiceProvider())
                {
                    // With no padding removal, the padding bytes Encrypt added stay in readBytes;
                    // the length header trims them below.
                    aesAlg.Padding = PaddingMode.None;

                    using (var csDecrypt = new CryptoStream(msDecrypt, aesAlg.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                    {

                        csDecrypt.Read(readBytes, 0, readBytes.Length);

                    }
                }
            }

            //check if it decrypted correctly
            if (readBytes.Length >= 8 && readBytes[0] == 0xB0 && readBytes[1] == 0x07 && readBytes[2] == 0x10 && readBytes[3] == 0xAD)
            {
                // Rebuilds the big-endian length Encrypt wrote into bytes 4 to 7.
                int numSectionBytes = readBytes[4] << 24;
                numSectionBytes += readBytes[5] << 16;
                numSectionBytes += readBytes[6] << 8;
                numSectionBytes += readBytes[7];
                readBytes = readBytes.Skip(8).ToArray();
                // Example: 20 payload bytes become 32 decrypted bytes, 24 after the header, then
                // the first 20 are kept; too few bytes gives null.
                readBytes = readBytes.Length >= numSectionBytes ? readBytes.Take(numSectionBytes).ToArray() : null;
            }
            else
            {
                // A wrong password or damaged data leaves no marker, giving null.
                readBytes = null;
            }

            return readBytes;
        }
        public static byte[] Encrypt(byte[] bytesToEncrypt, string password)
        {
            byte[] key = getKeyFromHash(StringToByteArray(password));
            byte[] iv = getIVFromHash(StringToByteArray(password));
            byte[] bytesToEncryptWithHeader;
            bytesToEncryptWithHeader = new byte[bytesToEncrypt.Length + 8];

            //add the expected header data
            bytesToEncryptWithHeader[0] = 0xB0;
            bytesToEncryptWithHeader[1] = 0x07;
            bytesToEncryptWithHeader[2] = 0x10;
            bytesToEncryptWithHeader[3] = 0xAD;
            // Stores the payload length big-endian so Decrypt can strip padding.
            bytesToEncryptWithHeader[4] = (byte)((bytesToEncrypt.Length) >> 24);
            bytesToEncryptWithHeader[5] = (byte)((bytesToEncrypt.Length) >> 16);
            bytesToEncryptWithHeader[6] = (byte)((bytesToEncrypt.Length) >> 8);
            bytesToEncryptWithHeader[7] = (byte)((bytesToEncrypt.Length));

            Array.Copy(bytesToEncrypt, 0, bytesToEncryptWithHeader, 8, bytesToEncrypt.Length);

            byte[] retVal;
            using (var msEncrypt = new MemoryStream())
            {
                // The default PKCS7 padding rounds up to whole blocks, e.g. 20 + 8 = 28 bytes
                // becomes 32.
                using (var aesAlg = new AesCryptoServiceProvider())
                {

                    using (var csEncrypt = new CryptoStream(msEncrypt, aesAlg.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(bytesToEncryptWithHeader, 0, bytesToEncryptWithHeader.Length);

                    }
                }
                // Read only after the CryptoStream is disposed, which writes the final padded
                // block.
                retVal = msEncrypt.ToArray();
            }
            return retVal;
        }

        /// <summary>
        /// Returns the SHA-256 of the name before its first dot as 64 lowercase hex characters, the
        /// form Encrypt and Decrypt expect as password.
        /// </summary>
        public static string sha256_hash(string filename)
        {
            StringBuilder Sb = new StringBuilder();
            string stringToHash = getHashSourceString(filename);
            using (SHA256 hash = SHA256.Create())
            {
                Encoding enc = Encoding.UTF8;

                foreach (Byte b in hash.ComputeHash(enc.GetBytes(stringToHash)))
                    Sb.Append(b.ToString("x2"));
            }
            return Sb.ToString();
        }
        private static string getHashSourceString(string str)
        {
            // Cuts at the first dot, so "data.v2.bin" becomes "data"; names without a dot stay
            // unchanged.
            int baseFileLength = str.IndexOf(".");
            if (baseFileLength >= 0)
            {
                str = str.Substring(0, baseFileLength);
            }
            return str;
        }
    }

   
}
