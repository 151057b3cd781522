using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Builds S-record test images and computes the checks the program must write.
/// </summary>
public static class Images
{
    public static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "fuc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Record(string type, uint address, byte[] data)
    {
        int addrLen = type == "S3" || type == "S7" ? 4 : 2;
        var bytes = new List<byte> { (byte)(addrLen + data.Length + 1) };
        for (int i = addrLen - 1; i >= 0; i--)
            bytes.Add((byte)(address >> (8 * i)));
        bytes.AddRange(data);
        byte cs = (byte)~bytes.Sum(b => b);
        return type + string.Concat(bytes.Select(b => b.ToString("X2"))) + cs.ToString("X2");
    }

    public static bool ChecksumOk(string line)
    {
        int sum = 0;
        for (int i = 2; i < line.Length; i += 2)
            sum += Convert.ToInt32(line.Substring(i, 2), 16);
        return (sum & 0xFF) == 0xFF;
    }

    /// <summary>The image data of page 8 up to the placeholders (deterministic pattern).</summary>
    public static byte[] Data(int length)
    {
        return Enumerable.Range(0, length).Select(i => (byte)(i * 7 + 3)).ToArray();
    }

    /// <summary>
    /// A page (page 8 at 0x08004000 unless given): data and the CRC placeholder 34 12 at its end;
    /// with hash the 32-byte hash placeholder starts the next page.
    /// </summary>
    public static string S19(string dir, string name, bool hash, uint page = 0x08004000)
    {
        const int dataLen = 2046;
        byte[] data = Data(dataLen);
        var lines = new List<string> { Record("S0", 0, Encoding.ASCII.GetBytes("TESTPROJ")) };
        for (int i = 0; i < dataLen; i += 16)
            lines.Add(Record("S3", page + (uint)i, data.Skip(i).Take(16).ToArray()));
        lines.Add(Record("S3", page + (uint)dataLen, new byte[] { 0x34, 0x12 }));
        if (hash)
        {
            byte[] ph = { 0x78, 0x56, 0, 0, 0, 0, 0, 0, 0x78, 0x56, 0, 0, 0, 0, 0, 0 };
            lines.Add(Record("S3", page + 2048, ph));
            lines.Add(Record("S3", page + 2048 + 16, ph));
        }
        lines.Add(Record("S7", page, new byte[0]));
        string path = Path.Combine(dir, name);
        File.WriteAllLines(path, lines);
        return path;
    }

    /// <summary>CRC-8/MAXIM computed bit by bit, independent of the program's table.</summary>
    public static byte Crc8(IEnumerable<byte> bytes)
    {
        byte crc = 0;
        foreach (byte b in bytes)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++)
                crc = (byte)((crc & 1) != 0 ? (crc >> 1) ^ 0x8C : crc >> 1);
        }
        return crc;
    }
}
