/*
 * Encrypts and decrypts byte payloads with Rijndael in CBC mode and PKCS7 padding, using a cipher
 * object that is built on first use and shared statically. Encrypte puts the plaintext length in
 * front of the ciphertext as a big-endian prefix of two or four bytes, chosen by nType, and
 * Decrypte reads the same prefix to trim its output, so both sides must pass the same nType.
 * EncrypteGameData uses ReadFile to replace GameData.cf under StreamingAssets with its encrypted
 * form.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using System.Net;

namespace zenderix.unity3d
{
    class BELNELIOEncrypte
    {
        /// <summary>
        /// Off until SetIsShowDebugLog(true); DebugLog then prints at error level.
        /// </summary>
        static private bool m_isShowDebugLog = false;
        static private SymmetricAlgorithm m_sysAlgo = null;
        const string m_strIV = "00000000000000000000000000000000";
        const string m_strKey = "00000000000000000000000000000000";



        static public void DebugLog(string strLog)
        {
            bool isShowLog = IsShowDebugLog();
            if (isShowLog)
            {
                Debug.LogError(strLog);
            }
        }

        static public void SetIsShowDebugLog(bool isShow)
        {
            m_isShowDebugLog = isShow;
        }

        static public bool IsShowDebugLog()
        {
            return m_isShowDebugLog;
        }

        static public void EncrypteGameData()
        {
            // Encrypts in place, so running this twice encrypts the already encrypted bytes again;
            // if the file is missing, ReadFile returns null and the Encrypte call throws.
            string strPath = Application.streamingAssetsPath + "/GameData.cf";
            byte[] byte_source = ReadFile(strPath);

            byte[] byte_result = Encrypte(byte_source, 4);

            File.WriteAllBytes(strPath, byte_result);
        }

        static public void InitEncrypte()
        {
            m_sysAlgo = new RijndaelManaged();
            m_sysAlgo.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            m_sysAlgo.BlockSize = 128;
            m_sysAlgo.Mode = CipherMode.CBC;
            m_sysAlgo.IV = ParseHexString(m_strIV);
            m_sysAlgo.Key = ParseHexString(m_strKey);
        }

        /// <summary>
        /// 解析 16 进制字符串为 16 进制数组
        /// </summary>
        /// <param name="strPHS"></param>
        /// <returns></returns>
        static public byte[] ParseHexString(string strPHS)
        {
            // Two hex characters make one byte, so "0A1B" yields {0x0A, 0x1B}; the input must have
            // even length, because with an odd length Ceiling adds a slot whose Substring runs
            // past the end and throws.
            byte[] p = new byte[(int)Math.Ceiling(strPHS.Length / 2.0)];
            for (int i = 0; i < p.Length; i++)
            {
                string sTemp = strPHS.Substring(i * 2, 2);
                p[i] = byte.Parse(sTemp, System.Globalization.NumberStyles.HexNumber);
            }
            return p;
        }

        static public byte[] Encrypte(byte[] byteData, int nType)
        {
            if (m_sysAlgo == null)
            {
                InitEncrypte();
            }

            ICryptoTransform ict = m_sysAlgo.CreateEncryptor();

            byte[] byteEncrypte = ict.TransformFinalBlock(byteData, 0, byteData.Length);

            // Result is the prefix followed by the ciphertext: with nType 4 and 20 input bytes,
            // PKCS7 pads to 32 ciphertext bytes, the array is 36 long and begins 00 00 00 14. Any
            // nType other than 2 or 4 leaves that many zero bytes in front.
            byte[] byteLength = new byte[byteEncrypte.Length + nType];
            switch(nType)
            {
                case 2:
                    {
                       // The length is cast to Int16, so only its low 16 bits are kept in the
                       // two-byte prefix.
                       BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)byteData.Length)).CopyTo(byteLength, 0);
                       break;   
                    }
                case 4:
                    {
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int32)byteData.Length)).CopyTo(byteLength, 0);
                        break;
                    }
            }
            byteEncrypte.CopyTo(byteLength, nType);
            return byteLength;
        }

        static public byte[] Decrypte(byte[] byteDate,int nType)
        {
            if(m_sysAlgo == null)
            {
                InitEncrypte();
            }

            uint nLength = 0;
            // Reverses the prefix written by Encrypte; for an nType other than 2 or 4, nLength
            // stays 0 and an empty array is returned.
            switch (nType)
            {
                case 2:
                    {
                        nLength = (UInt16)IPAddress.NetworkToHostOrder((Int16)BitConverter.ToUInt16(byteDate, 0));
                        break;
                    }
                case 4:
                    {
                        nLength = (uint)IPAddress.NetworkToHostOrder((Int32)BitConverter.ToUInt32(byteDate, 0));
                        break;
                    }
            }
            ICryptoTransform ict = m_sysAlgo.CreateDecryptor(ParseHexString(m_strKey), ParseHexString(m_strIV));

            byte[] byteSource = new byte[nLength];
            // Decrypts everything after the prefix and strips the PKCS7 padding, then only the
            // first nLength bytes are kept, so in the example above 32 ciphertext bytes become 20.
            byte[] byteResult = ict.TransformFinalBlock(byteDate, nType, byteDate.Length - nType);

            Array.Copy(byteResult, byteSource, nLength);
            return byteSource;
        }

        static public byte[] ReadFile(string strPath)
        {
            byte[] byteData = null;
            if (File.Exists(strPath) || Application.platform == RuntimePlatform.Android)
            {
                // On Android StreamingAssets sit inside the compressed APK where File cannot read
                // them, hence the skipped File.Exists test and the WWW load; the empty loop blocks
                // the calling thread until loading ends, and an error leaves the result null.
                if(Application.platform == RuntimePlatform.Android)
                {
                    WWW www = new WWW(strPath);
                    while(!www.isDone) { };
                    if(string.IsNullOrEmpty(www.error))
                    {
                       byteData = www.bytes;
                    }
                    www.Dispose();
                }
                else
                {
                    using (Stream sr = File.OpenRead(strPath))
                    {
                        //初始化Buffer，长度就是文件流的长度
                        byteData = new byte[sr.Length];
                        //文件流读取
                        int offset = sr.Read(byteData, 0, byteData.Length);
                        sr.Close();
                        sr.Dispose();
                    }
                }
            }
            else
            {
                DebugLog("BELNELIO:GameData配置文件不存在");
            }
            return byteData;
        }
    }
}
