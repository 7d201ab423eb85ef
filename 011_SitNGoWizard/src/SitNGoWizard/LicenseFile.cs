/*
 * Stores one text value in a file in encrypted form: Save passes the text through Crypto.Encrypt
 * and writes the result to the path given at construction, and Load reads the whole file back and
 * passes it through Crypto.Decrypt.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace SitNGoWizard
{
    /// <summary>
    /// This class can be used to load/save
    /// encrypted text in a license file
    /// </summary>
    class LicenseFile
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LicenseFile));

        protected static readonly int VERSION = 1;

        public string Path { get { return m_path; } }
        private string m_path;

        public LicenseFile(string path)
        {
            this.m_path = path;
        }

        /// <summary>
        /// Replaces any existing file at the path; returns true only once the write has finished,
        /// and on any exception logs the message as a warning and returns false.
        /// </summary>
        public virtual bool Save(string text)
        {
            bool result = false;
            try
            {
                string encrypt = Crypto.Encrypt(text);
                using (TextWriter writer = new StreamWriter(m_path))
                {
                    writer.Write(encrypt);
                    writer.Close();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                log.Warn(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Any failure, such as a missing file or a decryption error, gives back an empty string,
        /// so callers cannot tell a failure from an empty stored value.
        /// </summary>
        public virtual string Load()
        {
            string text = string.Empty;
            try
            {
                StreamReader reader = new StreamReader(m_path);
                string encrypt = reader.ReadToEnd();
                text = Crypto.Decrypt(encrypt);
                reader.Close();
            }
            catch (Exception)
            {
                text = string.Empty;
            }

            return text;
        }
    }
}
