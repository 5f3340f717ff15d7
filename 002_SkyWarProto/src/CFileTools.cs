/*
 * Static file helpers: protobuf-net load and save of typed objects under the persistent or
 * application data folder, raw byte reads and writes, folder zip and unzip with SharpZipLib, MD5
 * hashing of strings and files, and resolution of update resource paths. The typed load and save
 * pairs swallow every exception, so a failed load shows up only as default(T) and a failed save
 * leaves no trace. GetResPath prefers a downloaded copy under EZFunTools.AvailablePath and
 * otherwise falls back by UpdateType.
 */
using UnityEngine;
 
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

public class CFileTools
{
    /// <summary>
    /// Hashes the UTF-8 bytes and renders each byte as two hex digits, giving 32 lowercase
    /// characters; e.g. byte 0x0A gives "A", padded to "0A", lowered to "0a".
    /// </summary>
    public static string GetMD5(string sDataIn)
    {
        var md5 = new MD5CryptoServiceProvider();
        var bytes = Encoding.UTF8.GetBytes(sDataIn);
        var hash = md5.ComputeHash(bytes);
        md5.Clear();
        
        string sTemp = string.Empty;
        for (int i = 0; i < hash.Length; i++)
        {
            sTemp += hash[i].ToString("X").PadLeft(2, '0');
        }
        return sTemp.ToLower();
    }

    //需要端上定义ProtoContract类
    public static T LoadFile<T>(string fileName) 
    {
        // Stays default(T) when the file is missing under persistentDataPath or when opening or
        // deserializing throws, since the catch discards the exception.
        T result = default(T);
        try
        {
            if (File.Exists(Application.persistentDataPath + "/" + fileName))
            {
                Stream f = new FileStream(Application.persistentDataPath + "/" + fileName, FileMode.OpenOrCreate);
                result = ProtoBuf.Serializer.Deserialize<T>(f);
                f.Close();
            }
        }
        catch (Exception)
        {
        }
        return result;
    }
    //需要端上定义ProtoContract类
    public static void SaveFile<T>(string fileName,T intance)
    {
        // A new file is created; an existing one is truncated first, so bytes left from a longer
        // earlier payload cannot trail the new data. Failures are discarded, so callers cannot
        // tell whether the save happened.
        try
        {
            if (!File.Exists(Application.persistentDataPath + "/" + fileName))
            {
                Stream file = new FileStream(Application.persistentDataPath + "/" + fileName, FileMode.OpenOrCreate);
                ProtoBuf.Serializer.Serialize<T>(file, intance);
                file.Close();
            }
            else
            {
                Stream file = new FileStream(Application.persistentDataPath + "/" + fileName, FileMode.Truncate);
                ProtoBuf.Serializer.Serialize<T>(file, intance);
                file.Close();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same as LoadFile but under Application.dataPath.
    /// </summary>
    public static T LoadDataFile<T>(string fileName)
    {
        T result = default(T);
        try
        {
            if (File.Exists(Application.dataPath + "/" + fileName))
            {
                Stream f = new FileStream(Application.dataPath + "/" + fileName, FileMode.OpenOrCreate);
                result = ProtoBuf.Serializer.Deserialize<T>(f);
                f.Close();
            }
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Same as SaveFile but under Application.dataPath.
    /// </summary>
    public static void SaveDataFile<T>(string fileName, T intance)
    {
        try
        {
            if (!File.Exists(Application.dataPath + "/" + fileName))
            {
                Stream file = new FileStream(Application.dataPath + "/" + fileName, FileMode.OpenOrCreate);
                ProtoBuf.Serializer.Serialize<T>(file, intance);
                file.Close();
            }
            else
            {
                Stream file = new FileStream(Application.dataPath + "/" + fileName, FileMode.Truncate);
                ProtoBuf.Serializer.Serialize<T>(file, intance);
                file.Close();
            }
        }
        catch
        {
        }
    }



    /// <summary>
    /// The path is used as given. Returns false only if creating or writing the new file throws; a
    /// failed delete of the old file is just logged and the write is still tried.
    /// </summary>
    public static bool SaveFiles(string name, byte[] bytes)
    {
        bool result = true;
        string path = name;
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                Debug.LogError("delete file error:" + e.Message);
            }
        }

        try
        {
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(bytes);
            w.Close();
            fs.Close();
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// On Android a path containing EZFunTools.StreamPath is fetched with WWW and the empty loop
    /// spins until it finishes, blocking the calling thread; a WWW error yields null.
    /// </summary>
    public static byte[] ReadFile(string path)
    {
        byte[] bytes = null;
		if (Application.platform == RuntimePlatform.Android && path.Contains(EZFunTools.StreamPath))
        {
            WWW www = new WWW(path);
            do
            {
            }while (!www.isDone);
            if (string.IsNullOrEmpty(www.error))
            {
                bytes = www.bytes;
            }
            www.Dispose();
        }
        else
        {
            bytes = ReadFileStream(path);
        }
        return bytes;
    }

    /// <summary>
    /// Buffer is sized to the stream length and filled by one Read; File.OpenRead throws for a
    /// missing file and that exception reaches the caller.
    /// </summary>
    public static byte[] ReadFileStream(string path)
    {
        byte[] bytes = null;
        using (Stream stream = File.OpenRead(path))
        {
            bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            stream.Close();
            stream.Dispose();
        }

        return bytes;
    }

    /// <summary>
    /// Zips the folder with all subfolders and no filter into path + ".zip", e.g. "data/res"
    /// becomes "data/res.zip".
    /// </summary>
    public static void FastZipCompress(string path)
    {
        string output = path + ".zip";
        bool recurse = true;
        string filter = string.Empty;

        FastZip fastzip = new FastZip();
        fastzip.CreateZip(output, path, recurse, filter);
    }

    public static void FastZipUnCompress(string path)
    {
        // Drops the last four characters, so "data/res.zip" unpacks into "data/res"; a path
        // shorter than four characters makes Substring throw.
        string fileName = path.Substring(0, path.Length - 4);
        string filter = string.Empty;

        FastZip fastzip = new FastZip();
        fastzip.ExtractZip(path, fileName, filter);
    }

    /// <summary>
    /// Case-sensitive equality; GenMD5 returns uppercase hex, so srcMD5 must be uppercase to match.
    /// </summary>
    public static bool VerifyMD5(string fn, string srcMD5)
    {
        var md5 = GenMD5(fn);
        var res = (md5 == srcMD5);
        return res;
    }

    /// <summary>
    /// BitConverter.ToString renders bytes as "0A-FF"-style uppercase text; removing the dashes
    /// leaves 32 uppercase characters, unlike GetMD5.
    /// </summary>
    public static string GenMD5(string fn)
    {
        var md5 = new MD5CryptoServiceProvider();
        var fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
        var buf = md5.ComputeHash(fs);
        var retString = System.BitConverter.ToString(buf).Replace("-", string.Empty);
        fs.Close();
        return retString;

    }

    /// <summary>
    /// Builds AvailablePath/ut/realName.suffix, where realName is the last segment of rn split on
    /// either slash (rn "ui\main" gives "main") and an empty suf selects UpdateFileSuffix[(int)ut].
    /// </summary>
    public static string GetResPath(UpdateType ut, string rn, string suf = "")
    {
        string res;
        string[] ls = rn.Split(new char[] { '/', '\\' });
        string realName = ls[ls.Length - 1];
        CommonStringBuilder.Append(EZFunTools.AvailablePath, true);
        CommonStringBuilder.Append("/", false);
        CommonStringBuilder.Append(ut.ToString(), false);
        CommonStringBuilder.Append("/", false);
        CommonStringBuilder.Append(realName, false);
        CommonStringBuilder.Append(".", false);
        CommonStringBuilder.Append(suf.Equals(string.Empty) ? UpdateSys.UpdateFileSuffix[(int)ut] : suf, false);
        string tmp = CommonStringBuilder.GetString();
        if (File.Exists(tmp))
        {
            Debug.LogWarning("get res path:" + tmp);
            res = tmp;
        }
        else if (ut == UpdateType.DLL)
        {
            CommonStringBuilder.Append(Application.streamingAssetsPath, true);
            CommonStringBuilder.Append(Path.DirectorySeparatorChar, false);
            CommonStringBuilder.Append(realName, false);
            CommonStringBuilder.Append(".", false);
            CommonStringBuilder.Append(UpdateSys.UpdateFileSuffix[(int)ut], false);
            res = CommonStringBuilder.GetString();
        }
        else if (ut == UpdateType.MapFile)
        {
            // Unlike the other branches this keeps the whole rn, so rn "a/b" gives
            // streamingAssetsPath/MapFile/a/b.mapFile.
            string fileName = Application.streamingAssetsPath + "/MapFile/";
            res = fileName + rn + ".mapFile";
        }
        else
        {
            // Any other type without a downloaded copy returns rn unchanged.
            Debug.Log("get res path:" + rn);
            res = rn;
        }
        return res;
    }
}
