/*
 * Runs the built executable in separate mono processes against a Board, checking exit codes, flash
 * contents and the last lines of its log, and drives factory mode and closing through App. GoodBin
 * is created once for the test class by xUnit's class fixture, and its file is shared by those
 * tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FlashUpdateCortex;
using Xunit;

/// <summary>A BIN file this program wrote (two pages from page 8), shared by the command-line tests.</summary>
public class GoodBin
{
    public readonly string Path;
    public readonly byte[] Image;

    public GoodBin()
    {
        string dir = Images.NewDir();
        using (var app = BinTests.LoadHld6000(dir, true))
        {
            // 0x4000 is page 8 at 2048 bytes per page, and 4096 bytes cover pages 8 and 9.
            Image = app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(4096).ToArray();
            Path = BinTests.SaveBin(dir, app);
        }
    }
}

public class CommandLineTests : IClassFixture<GoodBin>
{
    static readonly string ExeDir = Path.GetDirectoryName(typeof(FlashUpdate).Assembly.Location);
    readonly GoodBin bin;

    public CommandLineTests(GoodBin bin)
    {
        this.bin = bin;
    }

    static int Run(string args)
    {
        var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDir, "FlashUpdateCortex.exe") + "\" " + args) { UseShellExecute = false });
        // The process must end within 120 s; its exit code is then the value under test.
        Assert.True(p.WaitForExit(120000));
        return p.ExitCode;
    }

    [Fact]
    public void AutoModeProgramsTheBinAndExits0()
    {
        using (var board = new Board("--state ld --ld-baud 115200"))
        {
            Assert.Equal(0, Run(board.Port + " \"" + bin.Path + "\""));
            // Both pages must be written at offset 0x4000, and the board must be left in state ld
            // again.
            Assert.Equal(bin.Image, board.Flash(0x4000, 4096));
            Assert.Equal("ld", board.State);
        }
        string[] log = File.ReadAllLines(Path.Combine(ExeDir, "FlashUpdateCortex.log"));
        // The line before the last, since the log ends with a stop line after the exit code line.
        Assert.EndsWith("Exit with ExitCode: NoError(0)", log[log.Length - 2]);
    }

    [Fact]
    public void ErrorExitCodes()
    {
        string dir = Images.NewDir();
        string broken = Path.Combine(dir, "broken.bin");
        byte[] file = File.ReadAllBytes(bin.Path);
        // Flips every bit of byte 1022; the changed file must be refused with the same code as a
        // missing one.
        file[1022] ^= 0xFF;
        File.WriteAllBytes(broken, file);
        using (var board = new Board("--state ld"))
        {
            Assert.Equal(2, Run("/dev/ttyUSB_none \"" + bin.Path + "\""));
            Assert.Equal(3, Run(board.Port + " \"" + Path.Combine(dir, "missing.bin") + "\""));
            Assert.Equal(3, Run(board.Port + " \"" + broken + "\""));
            Assert.Equal(9, Run("a b c"));
            Assert.Equal("ld", board.State);
        }
        using (var board = new Board("--state ld --protected"))
            Assert.Equal(7, Run(board.Port + " \"" + bin.Path + "\""));
    }

    [Fact]
    public void FactoryModeDecryptsAnEncryptedBootloaderBin()
    {
        string dir = Images.NewDir();
        string keys = Path.Combine(dir, "keys.conf");
        File.WriteAllText(keys, "First;2B7E151628AED2A6ABF7158809CF4F3C;000102030405060708090A0B\n");
        byte[] plain;
        string encrypted;
        // The page is loaded at 0x08000000, so its 2048 bytes start FileBuffer.
        using (var app = BinTests.LoadHld6000(dir, false, 0x08000000))
        {
            plain = app.Get<byte[]>("FileBuffer").Take(2048).ToArray();
            KeyTests.LoadKeys(app, keys);
            app.Click("btnKeyMngmntEncrypt_Click");
            encrypted = BinTests.SaveBin(dir, app);
        }
        using (var app = new App("factory"))
        {
            Assert.True(app.Get<bool>("factoryMode"));
            KeyTests.LoadKeys(app, keys);
            // In factory mode the Yes answer together with the loaded keys makes loading the
            // encrypted BIN decrypt it, which leaves plain data and DataEncrypted false.
            app.Answer("Bootloader or factory test", DialogResult.Yes);
            app.FileAnswer = encrypted;
            app.Click("btnLoadBin_Click");
            Assert.Equal(plain, app.Get<byte[]>("FileBuffer").Take(2048).ToArray());
            Assert.False(app.Get<bool>("DataEncrypted"));
        }
    }

    [Fact]
    public void ClosingOffersToSaveKeyChangesAndLogsTheExit()
    {
        string file = Path.Combine(Images.NewDir(), "keys.conf");
        using (var app = new App())
        {
            KeyTests.LoadKeys(app, file);
            // With autosave off the added key stays unsaved, so closing asks about the keys file:
            // Cancel keeps the form open and writes nothing, while Yes writes the file and lets
            // the form close.
            app.Get<CheckBox>("cbKeyMngmntAutosafe").Checked = false;
            app.Get<TextBox>("tbKeyMngmntAdd").Text = "Alpha";
            app.Click("btnKeyMngmntAdd_Click");
            app.Answer("Keys config file", DialogResult.Cancel);
            app.Form.Close();
            Assert.True(app.Form.Visible);
            Assert.False(File.Exists(file));
            app.Answer("Keys config file", DialogResult.Yes);
            app.Form.Close();
            Assert.True(app.Form.IsDisposed);
            Assert.StartsWith("Alpha;", File.ReadAllText(file));
        }
        string[] log = File.ReadAllLines(Path.Combine(ExeDir, "FlashUpdateCortex.log"));
        Assert.EndsWith("Exit with ExitCode: NoError(0)", log[log.Length - 2]);
        Assert.EndsWith("---- Application Stop ---", log[log.Length - 1]);
    }
}
