/*
 * Saves one string to a file under Application.dataPath/data and reads it back. SaveAccountData
 * encodes the string with BinaryWriter, which puts its length before it. It passes the bytes to
 * SaveLocalFile, which deletes any existing file and writes a new one. LoadAccountData reads the
 * whole file through GetLocalFile and decodes it with BinaryReader.ReadString, so both sides must
 * keep the same encoding. A missing or empty file gives null.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AccountDataUtil : Singleton<AccountDataUtil>
{ 
    public bool SaveAccountData(string FileName, string playerName)
    {
        MemoryStream mStream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(mStream);

        writer.Write(playerName);
        if (!SaveLocalFile(FileName, mStream.ToArray()))
        {
            writer.Close();
            return false;
        }
        writer.Close();
        return true;
    }

    private bool SaveLocalFile(string fileName, byte[] data)
    {
        // The data folder is not created here, so it must already exist or FileMode.Create cannot
        // open the path.
        var path = Application.dataPath + "/data/" + fileName;
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        FileStream fileStream = new FileStream(path, FileMode.Create);
        if (fileStream == null)
        {
            return false;
        }
        fileStream.Write(data, 0, data.Length);
        fileStream.Close();
        return true;
    }

    public string LoadAccountData(string fileName)
    {
        byte[] buff = GetLocalFile(fileName);
        if (buff == null)
        {
            return null;
        }

        MemoryStream mStream = new MemoryStream(buff);
        BinaryReader readerStream = new BinaryReader(mStream);
        // Only the first length-prefixed string is read, and any bytes after it are ignored.
        return readerStream.ReadString();

    }

    public byte[] GetLocalFile(string fileName)
    {
        var path = Application.dataPath + "/data/" + fileName;
        if (!File.Exists(path))
        {
            return null;
        }
        FileStream fileStream = new FileStream(path, FileMode.Open);//打开指定路径的文件
        if (fileStream == null || fileStream.Length == 0)
        {
            if (fileStream != null)
            {
                fileStream.Close();
            }
            return null;
        }
        byte[] data = new byte[fileStream.Length];
        fileStream.Read(data, 0, data.Length);
        fileStream.Close();
        return data;
    }
}
