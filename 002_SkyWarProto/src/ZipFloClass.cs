/*
 * Zips a whole folder: ZipFile opens the output archive and passes the root folder to zip, which
 * walks the subfolders recursively and writes one entry per file with that file's bytes and
 * CRC-32. Only files produce entries, so empty folders are not stored.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 压缩单个文件或文件夹
/// </summary>
public class ZipFloClass
{
    public ZipFloClass()
    {
    }
    /// <summary>  
    /// 压缩文件夹  
    /// </summary>  
    /// <param name="strFile">要压缩的文件夹</param>  
    /// <param name="strZip">压缩文件包括路径</param>  
    public void ZipFile(string strFile, string strZip)
    {

        // The root must end in a separator, because zip cuts entry names after the root's last
        // backslash.
        if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
            strFile += Path.DirectorySeparatorChar;
        ZipOutputStream s = new ZipOutputStream(File.Create(strZip));
        s.SetLevel(6);  // 压缩质量和压缩速度的平衡点  
        zip(strFile, s, strFile);
        s.Finish();
        s.Close();
    }
    /// <summary>  
    /// 递归压缩文件  
    /// </summary>  
    /// <param name="strFile">要压缩的文件夹</param>  
    /// <param name="s">压缩输出流</param>  
    private void zip(string strFile, ZipOutputStream s, string staticFile)
    {
        if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
            strFile += Path.DirectorySeparatorChar;
        Crc32 crc = new Crc32();
        String[] filenames = Directory.GetFileSystemEntries(strFile);
        foreach (string file in filenames)//打包结构  
        {
            if (Directory.Exists(file))//文件夹  
            {
                zip(file, s, staticFile);
            }
            else//文件  
            {
                FileStream fs = File.OpenRead(file);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);

                // With root C:\data\ and file C:\data\sub\a.txt, the root's last backslash is at
                // index 7, so the entry is named sub\a.txt.
                String tempfile = file.Substring(staticFile.LastIndexOf("\\") + 1);
                ZipEntry entry = new ZipEntry(tempfile);
                entry.DateTime = DateTime.Now;
                entry.Size = fs.Length;
                fs.Close();
                // One Crc32 serves every file in this folder, so it is reset before each file.
                crc.Reset();
                crc.Update(buffer);
                entry.Crc = crc.Value;
                s.PutNextEntry(entry);
                s.Write(buffer, 0, buffer.Length);
            }
        }
    }
}
