/*
 * Frames network packets with symmetric CBC encryption. Encrypte encrypts a payload and puts a
 * big-endian plaintext length in front of it, and Decrypte reads that length back, decrypts the
 * rest and returns that many bytes. InitAes or InitDes picks the cipher and sets blockSize, which
 * setIV and setKey use to decide how many hex digits to parse, so the Init call must come first.
 * With isCrypte false, both directions return the input unchanged.
 */
using System;
using System.Net;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using UnityEngine;
public class NetCrypte
{
    System.Security.Cryptography.SymmetricAlgorithm cryto;
    byte[] iv;
    byte[] key;
    public bool isCrypte = true;
    /// <summary>
    /// Size in bytes of the length prefix; only 2 and 4 write or read a length, and with any other
    /// value the prefix bytes stay zero.
    /// </summary>
    public int pkgLen = 2;
    public int blockSize = 128;

    public NetCrypte()
    {
        InitAes();
        setIV("0123456789abcdef0123456789abcdef");
        setKey("0123456789abcdef0123456789abcdef");
    }

    public void InitAes()
    {
        cryto = new System.Security.Cryptography.RijndaelManaged();
        cryto.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
        cryto.BlockSize = 128;
        cryto.Mode = System.Security.Cryptography.CipherMode.CBC;
        blockSize = 128;
    }

    public void InitDes()
    {
        cryto = new System.Security.Cryptography.DESCryptoServiceProvider();
        cryto.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
        cryto.BlockSize = 64;
        cryto.Mode = System.Security.Cryptography.CipherMode.CBC;
        blockSize = 64;
    }

    static public byte[] ParseHexString(string hexString)
    {
        // Two hex digits per byte, so "0a1b" gives {0x0A, 0x1B}; the string needs an even length,
        // because the last Substring always reads a full pair.
        byte[] ln = new byte[(int)Math.Ceiling(hexString.Length / 2d)];
        for (int i = 0; i < ln.Length; i++)
        {
            String byteStr = hexString.Substring(i * 2, 2);
            ln[i] = byte.Parse(byteStr, System.Globalization.NumberStyles.AllowHexSpecifier);
        }
        return ln;
    }

    public void setIV(string hexString)
    {
        // Does nothing until an Init method has created the cipher.
        if (cryto == null)
            return;
        // Takes blockSize / 4 hex digits: 128 bits gives 32 digits (16 bytes) for AES, and 64
        // gives 16 digits (8 bytes) for DES; setKey uses the same length.
        iv = ParseHexString(hexString.Substring(0, blockSize / 4));
        cryto.IV = iv;
    }

    public void setKey(string hexString)
    {
        if (cryto == null)
            return;
        key = ParseHexString(hexString.Substring(0, blockSize / 4));
        cryto.Key = key;
    }

    public byte[] Encrypte(byte[] inData)
    {
        if (!isCrypte)
            return inData;
        System.Security.Cryptography.ICryptoTransform encryptor = cryto.CreateEncryptor();
        byte[] enValue = encryptor.TransformFinalBlock(inData, 0, inData.Length);
        byte[] result = new byte[enValue.Length + pkgLen];
        switch (pkgLen)
        {
            case 2:
                // The prefix holds the plaintext length; Decrypte reads it back as an unsigned
                // 16-bit value, so lengths up to 65535 come back correctly.
                BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)inData.Length)).CopyTo(result, 0);
                break;
            case 4:
                BitConverter.GetBytes(IPAddress.HostToNetworkOrder(inData.Length)).CopyTo(result, 0);
                break;
        }
        enValue.CopyTo(result, pkgLen);
        return result;
    }

    public byte[] Decrypte(byte[] inData)
    {
        if (!isCrypte)
            return inData;
        uint bodyLen = 0;

        switch (pkgLen)
        {
            case 2:
                // This only logs a message; the read on the next line still runs on the short
                // array.
                if (inData.Length < 2)
                    Debug.LogError("indata len less then 2." + inData.Length);
                // Converts the big-endian prefix to host order, so bytes 00 05 give a bodyLen of
                // 5.
                bodyLen = (UInt16)IPAddress.NetworkToHostOrder((Int16)BitConverter.ToUInt16(inData, 0));
                break;
            case 4:
                bodyLen = (UInt32)IPAddress.NetworkToHostOrder((Int32)BitConverter.ToUInt32(inData, 0));
                break;
        }

        System.Security.Cryptography.ICryptoTransform decryptor = cryto.CreateDecryptor(key, iv);
        byte[] result = new byte[bodyLen];
        // Everything after the prefix is ciphertext; Array.Copy below throws if bodyLen is larger
        // than the decrypted length.
        byte[] deValue = decryptor.TransformFinalBlock(inData, pkgLen, inData.Length - pkgLen);
        Array.Copy(deValue, result, bodyLen);

        return result;
    }



};
