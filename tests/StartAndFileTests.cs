/*
 * Tests drive the FlashUpdateCortex form through the `App` helper, which answers dialogs by
 * caption, supplies file-dialog paths, invokes handlers by name and reads control text and fields.
 * `StartTests` covers startup, the configuration fallback and a standalone process run. `S19Tests`
 * loads generated S19 images and checks the CRC, hash and version patching and the saving of
 * records. `BinTests` shares one `GoodBin` fixture to check the BIN header, its SHA-256 sidecar,
 * the reload path and the rejection of corrupted files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using FlashUpdateCortex;
using Xunit;

public class StartTests
{
    /// <summary>
    /// The log and Configuration.xml are read from the directory of the assembly that contains
    /// `FlashUpdate`, so the tests run against the deployed files next to the program.
    /// </summary>
    static string ExeDir = Path.GetDirectoryName(typeof(FlashUpdate).Assembly.Location);

    [Fact]
    public void WindowOpensWithConfigurationAndLogsStart()
    {
        using (var app = new App())
        {
            Assert.True(app.Form.Visible);
            Assert.False(app.Saw("Configuration Read Error"));
            Assert.Equal(7, FlashUpdate.DeviceList.Count);
        }
        // The log is read after the `using` block ends, once `app` has been disposed.
        Assert.Contains("---- Application Start ---", File.ReadAllText(Path.Combine(ExeDir, "FlashUpdateCortex.log")));
    }

    [Fact]
    public void BrokenConfigurationWarnsAndUsesDefaults()
    {
        string conf = Path.Combine(ExeDir, "Configuration.xml");
        string good = File.ReadAllText(conf);
        try
        {
            // Renaming the ID attribute is enough to make the read fail, and the original text is
            // restored in `finally` so that later tests see a valid file.
            File.WriteAllText(conf, good.Replace("ID=\"FlashUpdateCortex\"", "ID=\"Other\""));
            // `DeviceList` is static and shared between tests, so it is cleared here; the count of
            // 7 afterwards can then only come from the built-in defaults.
            FlashUpdate.DeviceList.Clear();
            using (var app = new App())
            {
                Assert.True(app.Saw("Configuration Read Error"));
                Assert.Equal(7, FlashUpdate.DeviceList.Count);
                Assert.Equal("HELIOS_MSB", FlashUpdate.DeviceList[6].DeviceName);
            }
        }
        finally
        {
            File.WriteAllText(conf, good);
        }
    }

    [Fact]
    public void ExeStartsAndStaysUp()
    {
        string log = Path.Combine(ExeDir, "FlashUpdateCortex.log");
        // The log's prior length is recorded so that only text appended by this run is checked; a
        // missing log counts as length 0.
        long before = File.Exists(log) ? new FileInfo(log).Length : 0;
        var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDir, "FlashUpdateCortex.exe") + "\"") { UseShellExecute = false });
        try
        {
            // `WaitForExit` returning false means the process was still running after 4 seconds;
            // `Kill` in `finally` ends it either way.
            Assert.False(p.WaitForExit(4000));
            string added = File.ReadAllText(log).Substring((int)before);
            Assert.Contains("---- Application Start ---", added);
        }
        finally
        {
            p.Kill();
        }
    }
}

public class S19Tests
{
    /// <summary>
    /// Returns the 4096 buffer bytes starting at offset 0x4000, the part the generated images fill.
    /// </summary>
    static byte[] Pages(App app)
    {
        return app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(4096).ToArray();
    }

    /// <summary>
    /// Each `DialogResult` is queued as an answer to the successive "Checksum" prompts; passing
    /// none leaves every such prompt unanswered by the test.
    /// </summary>
    static App LoadS19(string path, params DialogResult[] checksumAnswers)
    {
        var app = new App();
        app.Answer("Checksum", checksumAnswers);
        app.FileAnswer = path;
        app.Click("btnOpenS19_Click");
        return app;
    }

    [Fact]
    public void CrcPlaceholderGetsCrcAndVersionFromFileName()
    {
        string path = Images.S19(Images.NewDir(), "app V1.2.3.s19", false);
        using (var app = LoadS19(path, DialogResult.Yes, DialogResult.OK))
        {
            byte[] page = Pages(app);
            byte[] data = Images.Data(2046);
            byte low = Images.Crc8(data.Where((b, i) => i % 2 == 0));
            byte high = Images.Crc8(data.Where((b, i) => i % 2 == 1));
            // The placeholder at offsets 2046–2047 becomes two CRC8 bytes: `low` over the
            // even-indexed data bytes and `high` over the odd-indexed ones. The label then shows
            // `high*256+low`, so a high of 0xAB and a low of 0xCD would read "0xABCD".
            Assert.Equal(new[] { low, high }, page.Skip(2046).Take(2).ToArray());
            Assert.Equal(string.Format("0x{0:X4}", high * 256 + low), app.Text("lbChecksum"));
            Assert.Equal("0x0000", app.Text("lbError"));
            Assert.Equal("8", app.Text("lbPageStart"));
            // The end address equals 0x08004000 + 0x800 - 1, so the loaded data spans 2048 bytes
            // from that address.
            Assert.Equal("0x080047FF", app.Text("lbAddressMax"));
            // The version digits come from "V1.2.3" in the file name.
            Assert.Equal(new[] { "1", "2", "3" }, new[] { "numVersionH", "numVersionU", "numVersionD" }.Select(n => app.Text(n)));
            Assert.Equal("TESTPROJ", app.Text("tbBlockHeader"));
            Assert.True(app.Get<Button>("btnSaveS19").Enabled);
        }
    }

    [Fact]
    public void DeclinedReplacementKeepsPlaceholder()
    {
        string path = Images.S19(Images.NewDir(), "app.s19", false);
        using (var app = LoadS19(path, DialogResult.No))
        {
            // Answering No leaves the placeholder bytes 0x34, 0x12 in place, which the label reads
            // back as 0x1234, and saving stays disabled.
            Assert.Equal(new byte[] { 0x34, 0x12 }, Pages(app).Skip(2046).Take(2).ToArray());
            Assert.Equal("0x1234", app.Text("lbChecksum"));
            Assert.False(app.Get<Button>("btnSaveS19").Enabled);
        }
    }

    [Fact]
    public void HashPlaceholderGetsCrcAndHash_VersionFromCommonH()
    {
        string dir = Images.NewDir();
        Directory.CreateDirectory(Path.Combine(dir, "Source", "Header"));
        string common = Path.Combine(dir, "Source", "Header", "common.h");
        // `VARIANT_A` is defined, so the expected versions 4, 5 and 6 come from the first branch;
        // `MAIN_VERSION 7` under `#elif` must be ignored, and so must the trailing `// sub`.
        File.WriteAllLines(common, new[] { "#define VARIANT_A", "#if defined VARIANT_A",
            "#define MAIN_VERSION 4", "#define SUB_VERSION 5 // sub", "#define DEBUG_VERSION 6",
            "#elif defined VARIANT_B", "#define MAIN_VERSION 7", "#endif" });
        // Backdates common.h so that it is older than the S19 written next; the test then expects
        // no "Warning!" message.
        File.SetLastWriteTime(common, DateTime.Now.AddHours(-1));
        string path = Images.S19(dir, "app V1.2.3.s19", true);
        using (var app = LoadS19(path, DialogResult.Yes, DialogResult.OK))
        {
            byte[] buffer = app.Get<byte[]>("FileBuffer");
            byte[] data = Images.Data(2046);
            Assert.Equal(Images.Crc8(data.Where((b, i) => i % 2 == 0)), buffer[0x47FE]);
            Assert.Equal(Images.Crc8(data.Where((b, i) => i % 2 == 1)), buffer[0x47FF]);
            // The SHA-256 of the 2048 bytes at 0x4000 must be stored right after them at 0x4800,
            // which moves the end page to 9.
            byte[] hash = SHA256.Create().ComputeHash(buffer, 0x4000, 2048);
            Assert.Equal(hash, buffer.Skip(0x4800).Take(32).ToArray());
            Assert.Equal("9", app.Text("lbPageEnd"));
            Assert.Equal(new[] { "4", "5", "6" }, new[] { "numVersionH", "numVersionU", "numVersionD" }.Select(n => app.Text(n)));
            Assert.False(app.Saw("Warning!"));
        }
    }

    [Fact]
    public void BadRecordChecksumsFlagged()
    {
        string dir = Images.NewDir();
        string path = Images.S19(dir, "app.s19", false);
        // No data record is stored.
        string[] lines = File.ReadAllLines(path).Select(l => l.StartsWith("S3") ? l.Substring(0, l.Length - 2) + (Convert.ToByte(l.Substring(l.Length - 2), 16) ^ 1).ToString("X2") : l).ToArray();
        File.WriteAllLines(path, lines);
        using (var app = LoadS19(path, DialogResult.No))
        {
            Assert.Equal("0x0001", app.Text("lbError"));
            Assert.Equal("---", app.Text("lbChecksum"));
        }
    }

    [Fact]
    public void SaveWritesPatchedRecordsThatReload()
    {
        string dir = Images.NewDir();
        string path = Images.S19(dir, "app V1.2.3.s19", true);
        byte[] patched;
        using (var app = LoadS19(path, DialogResult.Yes, DialogResult.OK))
        {
            patched = Pages(app);
            app.Click("btnSaveS19_Click");
            Assert.True(app.Saw("File saved"));
        }
        // The saved copy gets "_CRC" inserted before the extension and must keep the same number
        // of records.
        string saved = Path.Combine(dir, "app V1.2.3_CRC.s19");
        string[] lines = File.ReadAllLines(saved);
        Assert.All(lines, l => Assert.True(Images.ChecksumOk(l), l));
        Assert.Equal(File.ReadAllLines(path).Length, lines.Length);
        // Reloading the saved copy with no queued answers must reproduce the patched pages with an
        // error count of zero.
        using (var app = LoadS19(saved))
        {
            Assert.Equal(patched, Pages(app));
            Assert.Equal("0x0000", app.Text("lbError"));
        }
    }
}

/// <summary>
/// xUnit builds one `GoodBin` for the whole class, so every test reads the same `good.Path` and
/// `good.Image`.
/// </summary>
public class BinTests : IClassFixture<GoodBin>
{
    readonly GoodBin good;

    public BinTests(GoodBin good)
    {
        this.good = good;
    }

    public static string SaveBin(string dir, App app)
    {
        string bin = Path.Combine(dir, "out.bin");
        // The "Warning" answer is queued on each call, which lets this helper be called more than
        // once on one `App`.
        app.Answer("Warning", DialogResult.OK);
        app.FileAnswer = bin;
        app.Click("btnSaveBin_Click");
        return bin;
    }

    /// <summary>
    /// Writes common.h with versions 1, 2 and 3, then answers Yes and OK to the checksum prompts
    /// and Yes to "Bootloader or factory test" while loading HLD6000_Main.s19.
    /// </summary>
    public static App LoadHld6000(string dir, bool hash = false, uint page = 0x08004000)
    {
        Directory.CreateDirectory(Path.Combine(dir, "Source", "Header"));
        string common = Path.Combine(dir, "Source", "Header", "common.h");
        File.WriteAllLines(common, new[] { "#define MAIN_VERSION 1", "#define SUB_VERSION 2", "#define DEBUG_VERSION 3" });
        File.SetLastWriteTime(common, DateTime.Now.AddHours(-1));
        var app = new App();
        app.Answer("Checksum", DialogResult.Yes, DialogResult.OK);
        app.Answer("Bootloader or factory test", DialogResult.Yes);
        app.FileAnswer = Images.S19(dir, "HLD6000_Main.s19", hash, page);
        app.Click("btnOpenS19_Click");
        return app;
    }

    [Fact]
    public void SaveWritesHeaderAndSha256_LoadsBack()
    {
        byte[] file = File.ReadAllBytes(good.Path);
        // A BIN file is a 1024-byte ASCII header followed by the 4096-byte image; fields are
        // checked at fixed offsets, and the two CRC8 bytes at 256 and 257 cover each 2048-byte
        // half.
        Assert.Equal(1024 + 4096, file.Length);
        string header = System.Text.Encoding.ASCII.GetString(file, 0, 1024);
        Assert.StartsWith("FlashUpdate0000", header);
        Assert.Equal("HLD6000_Main", header.Substring(16, 12));
        Assert.Equal("050", header.Substring(76, 3));
        Assert.Equal("0102003", header.Substring(80, 7));
        Assert.Equal("002", header.Substring(96, 3));
        Assert.Equal("NORTADEX", header.Substring(116, 8));
        Assert.Equal("001", header.Substring(176, 3));
        Assert.Equal("008", header.Substring(188, 3));
        Assert.Equal(Images.Crc8(good.Image.Take(2048)), file[256]);
        Assert.Equal(Images.Crc8(good.Image.Skip(2048)), file[257]);
        Assert.Equal(good.Image, file.Skip(1024).ToArray());

        var sum = Process.Start(new ProcessStartInfo("sha256sum", "\"" + good.Path + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
        string digest = sum.StandardOutput.ReadToEnd().Split(' ')[0];
        // The sidecar must match the output of the `sha256sum` tool in the form "digest *name"
        // followed by a newline.
        Assert.Equal(digest + " *" + Path.GetFileName(good.Path) + "\n", File.ReadAllText(good.Path + ".sha256"));

        using (var app = new App())
        {
            app.FileAnswer = good.Path;
            app.Click("btnLoadBin_Click");
            Assert.True(app.Get<bool>("DataLoaded"));
            Assert.Equal(good.Image, app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(4096).ToArray());
            Assert.Equal("HLD6000_Main", app.Text("lbDeviceName"));
            // The header stores "050", and the label shows it without the leading zero.
            Assert.Equal("50", app.Text("lbDeviceID"));
            Assert.Equal("8", app.Text("lbPageStart"));
            Assert.Equal("9", app.Text("lbPageEnd"));
        }
    }

    [Fact]
    public void CancelledHeaderInfoWritesNothing_StCompatibleWritesRawPages()
    {
        string dir = Images.NewDir();
        using (var app = LoadHld6000(dir))
        {
            // Cancelling the "Header info" prompt must abort the save, leaving no file.
            app.Answer("Header info", DialogResult.Cancel);
            string bin = SaveBin(dir, app);
            Assert.True(app.Saw("Header info"));
            Assert.False(File.Exists(bin));

            app.Get<CheckBox>("cbSaveBin").Checked = true;
            bin = SaveBin(dir, app);
            // With `cbSaveBin` checked, only the raw 2048 bytes from 0x4000 are written, with no
            // header and no sidecar.
            Assert.Equal(app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(2048), File.ReadAllBytes(bin));
            Assert.False(File.Exists(bin + ".sha256"));
        }
    }

    [Theory]
    [InlineData(20)]
    [InlineData(1024 + 100)]
    public void BrokenHeaderOrPageRefused(int offset)
    {
        // Offset 20 falls inside the header's name field and 1024+100 inside the image. The byte
        // is flipped in a copy in a new directory, so the shared fixture file stays intact.
        string bin = Path.Combine(Images.NewDir(), "broken.bin");
        byte[] file = File.ReadAllBytes(good.Path);
        file[offset] ^= 0xFF;
        File.WriteAllBytes(bin, file);
        using (var app = new App())
        {
            app.FileAnswer = bin;
            app.Click("btnLoadBin_Click");
            Assert.True(app.Saw("Error BIN-file"));
            Assert.False(app.Get<bool>("DataLoaded"));
        }
    }
}
