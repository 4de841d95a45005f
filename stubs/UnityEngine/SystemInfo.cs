// Stand-in for Unity's SystemInfo: this machine's stable id, the MD5 of /etc/machine-id (or of the host name).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string _id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
                    if (seed.Length == 0) seed = Environment.MachineName;
                    _id = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return _id;
            }
        }
    }
}
