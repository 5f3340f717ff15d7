using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 实现解压缩方法
/// </summary>
public class UnZipFloClass
{
    public UnZipFloClass()
    {
    }
    /// <summary>
    /// 解压缩文件
    /// </summary>
    /// <param name="TargetFile">指定解压要解压的文件</param>
    /// <param name="fileDir">指定解压到的目录</param>
    public string unZipFile(string TargetFile, string fileDir)
    {

        string rootFile = " ";

        //读取压缩文件(zip文件)，准备解压缩
        try
        {
            ZipInputStream s = new ZipInputStream(File.OpenRead(TargetFile.Trim()));
            ZipEntry theEntry;
            string path = fileDir;//可以更改目录 
            string rootDir = " ";
            while ((theEntry = s.GetNextEntry()) != null)
            {
                rootDir = Path.GetDirectoryName(theEntry.Name);//得到根目录文件夹 
                // Keeps only the first segment plus its backslash, e.g. "a\b\c" becomes "a\". A
                // name without a backslash stays whole.
                if (rootDir.IndexOf("\\") >= 0)
                {
                    rootDir = rootDir.Substring(0, rootDir.IndexOf("\\") + 1);
                }
                string dir = Path.GetDirectoryName(theEntry.Name); //得到根目录文件夹下的子目录名称
                string fileName = Path.GetFileName(theEntry.Name); //根目录下的文件名称
                if (dir != " ") //创建根目录下的子目录
                {
                    // Entries whose folder resolves outside fileDir (".." segments, rooted names)
                    // are skipped, and no directory is created for them.
                    if (!IsUnderDirectory(fileDir, fileDir + "\\" + dir))
                    {
                        continue;
                    }
                    if (!Directory.Exists(fileDir + "\\" + dir))
                    {
                        path = fileDir + "\\" + dir;
                        Directory.CreateDirectory(path);
                    }
                }
                else if (dir == " " && fileName != String.Empty)  //根目录下的文件
                {
                    path = fileDir;
                    rootFile = fileName;
                }
                else if (dir != " " && fileName != String.Empty)  //根目录下子目录的文件
                {
                    if (dir.IndexOf("\\") > 0)
                    {
                        path = fileDir + "\\" + dir;
                    }
                }
                // A one-segment folder such as "res" equals rootDir, so the file goes to
                // fileDir\res.
                if (dir == rootDir)  //判断是不是需要创建新的根目录
                {
                    path = fileDir + "\\" + rootDir;
                }
                //以下为解压缩zip文件的基本步骤
                //基本思路就是遍历压缩文件里的所有文件，创建一个相同的文件。
                if (fileName != String.Empty)
                {
                    // The same check is applied to the final file path. A skipped entry's data is
                    // not read, and the next GetNextEntry moves past it.
                    if (!IsUnderDirectory(fileDir, path + "\\" + fileName))
                    {
                        continue;
                    }
                    FileStream streamWriter = File.Create(path + "\\" + fileName);
                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        // Read returns 0 at the end of the current entry, not at the end of the
                        // archive.
                        size = s.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            streamWriter.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    streamWriter.Close();
                }
            }
            s.Close();
            return rootFile;
        }
        catch (Exception ex)
        {
            // Failure is reported as text starting with "1; " rather than by throwing. Callers
            // must check for that prefix.
            return "1; " + ex.Message;
        }
    }

    /// <summary>
    /// Returns true when target is baseDir itself or lies below it once both are made absolute. An
    /// empty baseDir means the current directory. The added separator keeps "C:\data2" from
    /// matching base "C:\data". The comparison is ordinal, so case counts.
    /// </summary>
    private static bool IsUnderDirectory(string baseDir, string target)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string fullPath = Path.GetFullPath(target)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        return fullPath == basePath
            || fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.Ordinal);
    }
}
