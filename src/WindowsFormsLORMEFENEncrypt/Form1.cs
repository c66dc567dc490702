/*
 * Encrypts or decrypts a whole file chosen through file dialogs, deriving the key from sha256_hash
 * of a file name: the output name when encrypting, the input name when decrypting. Each button
 * handler does its dialogs, its file read and its write in one pass, and cancelling any dialog
 * ends the handler without writing anything.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsLORMEFENEncrypt
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void buttonEncrypt_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // whoever decrypts the file has only its name, so the key comes from the name it is written under
            string password = LORMEFENEncrypt.sha256_hash(Path.GetFileName(saveFileDialog.FileName));
            // The whole input is read into memory, and the output file is overwritten with a
            // single write.
            File.WriteAllBytes(saveFileDialog.FileName, LORMEFENEncrypt.Encrypt(File.ReadAllBytes(openFileDialog.FileName), password));
        }

        private void buttonDecrypt_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Only the file name goes into the key, not its folder, so moving the encrypted file
            // elsewhere still decrypts, while a rename that changes the part before the first dot
            // makes Decrypt return null.
            string password = LORMEFENEncrypt.sha256_hash(Path.GetFileName(openFileDialog.FileName));
            byte[] encryptedBytes = File.ReadAllBytes(openFileDialog.FileName);
            byte[] plainBytes = LORMEFENEncrypt.Decrypt(encryptedBytes, password);
            if (plainBytes == null)
            {
                MessageBox.Show("The file did not decrypt: its name is not the one it was encrypted under, or it is not an encrypted file.");
                return;
            }
            // Decryption runs before this dialog, so a file that fails to decrypt never asks for a
            // save location.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            File.WriteAllBytes(saveFileDialog.FileName, plainBytes);
        }
    }
}
