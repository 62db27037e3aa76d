/*
 * Stores text lines in AppData.txt in the personal folder and encrypts or decrypts data with
 * TripleDES in ECB mode, keyed by the MD5 hash of EncryptionKey. The string methods wrap the byte
 * methods with UTF-8 and Base64, so EncryptString output is what DecryptString takes. ReadNip
 * reads the file, decrypts its first '#'-marked entry and stores the result as EncryptionKey,
 * which every cipher call reads.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PasswordSaver
{
    public class Actions
    {
        private string _sUser = string.Empty;
        private string _EncryptionKey = string.Empty;
        private string _sPassword = string.Empty;
        private string _sType = string.Empty;

        public string sUser
        {
            get
            {
                return _sUser;
            }

            set
            {
                _sUser = value;
            }
        }

        public string EncryptionKey
        {
            get
            {
                return _EncryptionKey;
            }

            set
            {
                _EncryptionKey = value;
            }
        }

        public string sPassword
        {
            get
            {
                return _sPassword;
            }

            set
            {
                _sPassword = value;
            }
        }

        public string sType
        {
            get
            {
                return _sType;
            }

            set
            {
                _sType = value;
            }
        }

        public void ClearFile()
        {
            string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            sPath = Path.Combine(sPath, "AppData.txt");

            // Deleting an absent file raises no error, so this can be called repeatedly.
            File.Delete(sPath);
        }

        public void WriteFile(string Data)
        {
            string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            sPath = Path.Combine(sPath, "AppData.txt");

            // The true flag appends and creates the file when absent; disposing flushes the line.
            using (var write = new StreamWriter(sPath, true))
            {
                write.WriteLine(Data);
            }
        }

        public string ReadFile()
        {
            string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string path = Path.Combine(sPath, "AppData.txt");
            string sFileRead = string.Empty;

            // A missing file is created holding one blank line and an empty string is returned, so
            // the next read returns that line terminator.
            if (!File.Exists(path))
            {
                WriteFile("");
            }
            else
            {
                using (var read = new StreamReader(path))
                {
                    sFileRead = read.ReadToEnd();
                }
            }

            return sFileRead;
        }

        public byte[] DecryptBytes(byte[] DecryptBuffer)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            
            // MD5 yields 16 bytes, which TripleDES accepts as a two-part key; EncryptBytes derives
            // it the same way, so the two directions match.
            tripleDES.Key = new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(EncryptionKey));
            tripleDES.Mode = CipherMode.ECB;
            return tripleDES.CreateDecryptor().TransformFinalBlock(DecryptBuffer, 0, DecryptBuffer.Length);
        }

        public byte[] DecryptBytes(string DecryptString)
        {

            return DecryptBytes(Convert.FromBase64String(DecryptString));
        }

        public string DecryptString(string DecryptString)
        {
            try
            {
                // Any failure, from bad Base64 to a wrong key or bad padding, becomes an empty
                // string instead of an exception.
                return Encoding.UTF8.GetString(DecryptBytes(Convert.FromBase64String(DecryptString)));
            }
            catch
            {
                return "";
            }
        }

        public byte[] EncryptBytes(byte[] InputBuffer)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            
            tripleDES.Key = new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(EncryptionKey));
            tripleDES.Mode = CipherMode.ECB;

            // Output is padded to whole 8-byte blocks: 5 input bytes give 8 bytes, and 8 give 16.
            return tripleDES.CreateEncryptor().TransformFinalBlock(InputBuffer, 0, InputBuffer.Length);
        }

        public byte[] EncryptBytes(string InputString)
        {
            return EncryptBytes(Encoding.UTF8.GetBytes(InputString));
        }

        public string EncryptString(string InputString)
        {
            return Convert.ToBase64String(EncryptBytes(Encoding.UTF8.GetBytes(InputString)));
        }

        public bool ReadNip()
        {
            // The key is cleared first, so the decryption below runs with an empty key string, and
            // a failure leaves the key empty.
            _EncryptionKey = string.Empty;
            string[] dataRaw;
            bool fsuccess = false;
            // Only '\n' is removed: "#abc;xyz\n" becomes "#abc;xyz" and splits into "#abc" and
            // "xyz".
            string sFileRead = ReadFile().Replace("\n", string.Empty);
            dataRaw = sFileRead.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // The empty check runs first so dataRaw[0] is not read for an empty file.
            if (sFileRead != string.Empty && dataRaw[0].Contains("#"))
            {
                // Every '#' is removed and surrounding whitespace trimmed before the remaining
                // Base64 text is decrypted.
                _EncryptionKey = DecryptString(dataRaw[0].Replace("#", string.Empty).Trim());
    
                // An empty result means either a failed decryption or empty plaintext, and both
                // count as failure.
                if (EncryptionKey != string.Empty)
                {
                    fsuccess = true;
                }
                else
                {
                    fsuccess = false;
                }
            }

            return fsuccess;
        }
    }
}
