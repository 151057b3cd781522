/*
 * Starts stubs/board.py under python3 with its own port path and flash file, and keeps every line
 * it prints with "state: " removed; State is the latest of these lines, and Flash reads byte
 * ranges of the flash file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// Runs the stand-in board (stubs/board.py) on its own port and follows its state lines.
/// </summary>
public sealed class Board : IDisposable
{
    static int count;
    public static readonly string Root = FindRoot();
    /// <summary>
    /// Each board takes the next number, so the ports are /dev/ttyUSB91, /dev/ttyUSB92 and so on
    /// for the whole test run.
    /// </summary>
    public readonly string Port = "/dev/ttyUSB9" + Interlocked.Increment(ref count);
    public readonly string FlashFile = Path.Combine(Images.NewDir(), "flash.bin");
    readonly Process process;
    readonly List<string> states = new List<string>();

    static string FindRoot()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "board.py")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <param name="flash">the flash contents the board starts with (else erased)</param>
    public Board(string options, byte[] flash = null)
    {
        if (flash != null)
            File.WriteAllBytes(FlashFile, flash);
        var psi = new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --flash \"{2}\" {3}",
            Path.Combine(Root, "stubs", "board.py"), Port, FlashFile, options))
        { UseShellExecute = false, RedirectStandardOutput = true };
        // The script starts without the test host's LD_PRELOAD.
        psi.EnvironmentVariables.Remove("LD_PRELOAD");
        process = Process.Start(psi);
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (states) states.Add(e.Data.Replace("state: ", "")); };
        process.BeginOutputReadLine();
        // Waits up to 5 s until the script has printed a line and created the port path.
        if (!SpinWait.SpinUntil(() => State != null && File.Exists(Port), 5000))
            throw new Exception("stand-in board did not start");
    }

    public string State
    {
        get { lock (states) return states.LastOrDefault(); }
    }

    public byte[] Flash(int offset, int length)
    {
        // Reads the whole file on each call; a range past its end yields fewer bytes.
        return File.ReadAllBytes(FlashFile).Skip(offset).Take(length).ToArray();
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        if (File.Exists(Port))
            File.Delete(Port);
    }
}
