/*
 * Stores objects as encrypted files. Save serializes a value to XML with XmlSerializer, encrypts
 * the text with Rijndael using a 16-byte key, ECB mode and PKCS7 padding, and writes it as one
 * Base64 line. Load reads the file, decodes and decrypts it, and deserializes the XML back into T.
 * The key comes from the device's unique identifier, so a file decrypts properly only where that
 * identifier matches. Elsewhere decryption throws or yields unreadable data.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public static class ProgressSerializer
    {
        /// <summary>
        /// Dashes are removed here. CreateRijndaelManaged then takes the first 16 UTF-8 bytes of
        /// this string, and Array.Copy throws if it has fewer.
        /// </summary>
        private static readonly string PrivateKey = SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty);

        public static T Load<T>(string path)
        {
            var memoryStream = new MemoryStream();
            var memoryStreamWriter = new StreamWriter(memoryStream);

            var reader = new StreamReader(path);
            var encryptedData = reader.ReadToEnd();
            reader.Close();
            var decryptedData = DecryptData(encryptedData);

            memoryStreamWriter.AutoFlush = true;
            // The decrypted XML is written into the memory stream, which is then rewound so the
            // serializer reads it from the beginning.
            memoryStreamWriter.WriteLine(decryptedData);
            memoryStream.Flush();
            memoryStream.Position = 0;

            var xmlSerializer = new XmlSerializer(typeof (T));
            // A null XmlResolver keeps the reader from resolving external resources the XML refers
            // to.
            var xmlReader = XmlReader.Create(memoryStream, new XmlReaderSettings { XmlResolver = null });
            var deserializedInstance = (T) xmlSerializer.Deserialize(xmlReader);

            memoryStreamWriter.Close();
            return deserializedInstance;
        }

        public static void Save<T>(string path, T value)
        {
            var xmlSerializer = new XmlSerializer(typeof (T));

            using (var memoryStream = new MemoryStream())
            {
                xmlSerializer.Serialize(memoryStream, value);

                memoryStream.Flush();
                memoryStream.Position = 0;
                var reader = new StreamReader(memoryStream);
                var serializedData = reader.ReadToEnd();

                // FileMode.Create replaces any existing file at path.
                var fileStream = new FileStream(path, FileMode.Create);
                var fileStreamWriter = new StreamWriter(fileStream);
                // WriteLine adds a newline after the Base64 text. Convert.FromBase64String skips
                // white space, so Load still decodes it.
                fileStreamWriter.WriteLine(EncryptData(serializedData));

                fileStreamWriter.Close();
                fileStream.Close();
            }
        }

        private static string EncryptData(string toEncrypt)
        {
            var toEncryptBytes = Encoding.UTF8.GetBytes(toEncrypt);

            var managedRijndael = CreateRijndaelManaged();

            var transform = managedRijndael.CreateEncryptor();
            var encryptedBytes = transform.TransformFinalBlock(toEncryptBytes, 0, toEncryptBytes.Length);

            return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
        }

        private static string DecryptData(string toDecrypt)
        {
            var toDecryptBytes = Convert.FromBase64String(toDecrypt);
            var managedRijndael = CreateRijndaelManaged();
            var transform = managedRijndael.CreateDecryptor();

            var decryptedBytes = transform.TransformFinalBlock(toDecryptBytes, 0, toDecryptBytes.Length);
            return Encoding.UTF8.GetString(decryptedBytes);
        }


        private static RijndaelManaged CreateRijndaelManaged()
        {
            var privateKeyBytes = Encoding.UTF8.GetBytes(PrivateKey);
            var managedRijndael = new RijndaelManaged();
            var keyBytes = new byte[16];
            Array.Copy(privateKeyBytes, 0, keyBytes, 0, 16);
            managedRijndael.Key = keyBytes;
            managedRijndael.Mode = CipherMode.ECB;
            managedRijndael.Padding = PaddingMode.PKCS7;

            return managedRijndael;
        }
    }
}
