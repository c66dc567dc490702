/*
 * Exercises the HandsetMimic byte helpers and the LORMEFEN file cipher with xUnit: CRC-8 values,
 * big-endian field packing, hex text conversion, cross-thread control updates and an
 * encrypt/decrypt round trip. Each test builds its own inputs, so the tests share no state.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HandsetMimic;
using WindowsFormsLORMEFENEncrypt;
using Xunit;

namespace ProgramTests
{
    public class ProgramTests
    {
        [Fact]
        public void Crc8OfBufferAndContinuedFromSeed()
        {
            Assert.Equal(0x92, Utils.CalcCrc8(2, new byte[] { 0xBE, 0xEF }));
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0xF7, Utils.CalcCrc8(check.Length, check));
            // The CRC of the first 4 digits seeds the continuation over the last 5, and the result
            // must equal the one-pass value, so a buffer can be checksummed in pieces.
            byte seed = Utils.CalcCrc8(4, check);
            Assert.Equal(0xF7, Utils.CalcCrc8Continue(5, check.Skip(4).ToArray(), seed));
        }

        [Fact]
        public void BigEndianFieldsPutAndGet()
        {
            byte[] payload = new byte[8];
            // Writing at offsets 1 and 5 leaves bytes 0 and 7 zero, showing that each Put writes
            // only its own width, most significant byte first.
            Utils.PutUint32(0x12345678, ref payload, 1);
            Utils.PutUint16(0xABCD, ref payload, 5);
            Assert.Equal(new byte[] { 0x00, 0x12, 0x34, 0x56, 0x78, 0xAB, 0xCD, 0x00 }, payload);
            Assert.Equal(0x12345678u, Utils.GetUint32(ref payload, 1));
            Assert.Equal(0xABCD, Utils.GetUint16(ref payload, 5));
            Assert.Equal(0x56, Utils.GetUint8(ref payload, 3));
            byte[] negative = { 0xFF, 0xFE };
            // 0xFFFE read as a signed 16-bit value is 65534 - 65536 = -2.
            Assert.Equal(-2, Utils.GetInt16(ref negative, 0));
        }

        [Fact]
        public void HexText()
        {
            byte[] bytes = { 0x01, 0xAB };
            // Each byte becomes 0x plus two uppercase digits, comma-separated with no trailing
            // comma; a zero count gives an empty string.
            Assert.Equal("0x01,0xAB", Utils.GetStringFromByteArray(ref bytes, 0, 2));
            Assert.Equal("", Utils.GetStringFromByteArray(ref bytes, 0, 0));
            Assert.Equal(bytes, Utils.StringToByteArray("01ab"));
            Assert.Equal("01ab", Utils.ByteArrayToString(bytes));
            // The first character is the high nibble and case does not matter; a non-hex character
            // in either position returns -1 instead of throwing.
            Assert.Equal(0xAF, Utils.GetHexByte('a', 'F'));
            Assert.Equal(-1, Utils.GetHexByte('g', '0'));
            Assert.Equal(-1, Utils.GetHexByte('0', 'G'));
        }

        [Fact]
        public void CrossThreadUpdatesReachTheControls()
        {
            using (Form form = new Form())
            {
                TextBox textBox = new TextBox();
                RichTextBox richTextBox = new RichTextBox();
                Label label = new Label();
                TabControl tabControl = new TabControl();
                tabControl.TabPages.Add("one");
                tabControl.TabPages.Add("two");
                Button button = new Button();
                form.Controls.AddRange(new Control[] { textBox, richTextBox, label, tabControl, button });
                // The form is shown so its controls have window handles that calls from the worker
                // thread can be marshaled to.
                form.Show();

                Thread worker = new Thread(() =>
                {
                    Utils.xThread_Textbox(textBox, "text");
                    Utils.xThread_Textbox(richTextBox, "rich");
                    Utils.xThread_TextboxAppend(richTextBox, " appended");
                    Utils.xThread_Label(label, "label");
                    Utils.xThread_tabControl_SelectedIndex(tabControl, 1);
                    Utils.xThread_buttonText(button, "button");
                    Utils.xThread_buttonEnabled(button, false);
                    Utils.xThread_buttonColor(button, Color.Red);
                });
                worker.Start();
                worker.Join();

                // The updates may be queued to this thread, so messages are pumped until the last
                // one, the red back color, appears or ten seconds pass.
                Stopwatch stopwatch = Stopwatch.StartNew();
                while (button.BackColor != Color.Red && stopwatch.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                Assert.Equal("text", textBox.Text);
                Assert.Equal("rich appended", richTextBox.Text);
                Assert.Equal("label", label.Text);
                Assert.Equal(1, tabControl.SelectedIndex);
                Assert.Equal("button", button.Text);
                Assert.False(button.Enabled);
                Assert.Equal(Color.Red, button.BackColor);
            }
        }

        [Fact]
        public void EncryptThenDecryptKeyedByTheNameBeforeItsFirstDot()
        {
            // 300 bytes is not a multiple of 16, so the cipher must be padded, to at least 304
            // bytes.
            byte[] plain = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
            byte[] cipher = LORMEFENEncrypt.Encrypt(plain, LORMEFENEncrypt.sha256_hash("fw.bin"));
            Assert.Equal(0, cipher.Length % 16);
            Assert.NotEqual(plain, cipher.Take(plain.Length).ToArray());
            // fw.bin and fw.enc share fw before the first dot, so their keys decrypt each other;
            // each call gets its own copy, so no call sees a buffer an earlier call may have
            // changed.
            Assert.Equal(plain, LORMEFENEncrypt.Decrypt((byte[])cipher.Clone(), LORMEFENEncrypt.sha256_hash("fw.enc")));
            Assert.Null(LORMEFENEncrypt.Decrypt((byte[])cipher.Clone(), LORMEFENEncrypt.sha256_hash("other.enc")));
            // 160 bytes is still a multiple of 16, so a truncated cipher is rejected by more than
            // a length check.
            Assert.Null(LORMEFENEncrypt.Decrypt(cipher.Take(160).ToArray(), LORMEFENEncrypt.sha256_hash("fw.enc")));
            // Pins the exact 64-character lowercase hex output of sha256_hash.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", LORMEFENEncrypt.sha256_hash("abc.txt"));
        }
    }
}
