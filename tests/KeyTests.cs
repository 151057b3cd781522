/*
 * Exercises key management through App: LoadKeys answers the file dialog with a path and clicks
 * load, and the tests then check adding, removing, saving, 32-bit display and header export
 * against the key file and the controls. Key files hold one line per key with a name, 32 hex key
 * digits and 24 hex nonce digits, separated by semicolons. EncryptTests compares the program's
 * encryption with a counter-mode reference built from AES in ECB mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using FlashUpdateCortex;
using Xunit;

public class KeyTests
{
    const string A1Key = "2B7E151628AED2A6ABF7158809CF4F3C";
    const string Nonce = "000102030405060708090A0B";

    public static void LoadKeys(App app, string file)
    {
        // FileAnswer stays set afterwards, so later file dialogs in the same test also get this
        // path.
        app.FileAnswer = file;
        app.Click("btnKeyMngmntLoad_Click");
    }

    static void Add(App app, string name)
    {
        app.Get<TextBox>("tbKeyMngmntAdd").Text = name;
        // Releasing Enter in the name box adds the key, just as the add button does.
        app.Call("tbKeyMngmntAdd_KeyUp", null, new KeyEventArgs(Keys.Enter));
    }

    static string[] Names(App app)
    {
        return app.Get<ComboBox>("cbKeyMngmnt").Items.Cast<KeyPair>().Select(k => k.Name).ToArray();
    }

    [Fact]
    public void NewFileAddRemoveSaveReload()
    {
        string file = Path.Combine(Images.NewDir(), "keys.conf");
        using (var app = new App())
        {
            // Loading a file that does not exist yet starts an empty set under that name; with
            // autosave on, as it is here, each added key is written at once.
            LoadKeys(app, file);
            Assert.Equal("keys.conf", app.Text("tbKeyMngmnt"));
            Add(app, "Alpha");
            Add(app, "Beta");
            Assert.Equal(2, File.ReadAllLines(file).Length);
            // A new key gets 32 uppercase hex digits of key and 24 of nonce.
            Assert.Matches("^Beta;[0-9A-F]{32};[0-9A-F]{24}$", File.ReadAllLines(file)[1]);
            Assert.True(app.Get<Button>("btnKeyMngmntRemove").Enabled);
            // Only Alpha remains afterwards, so the removed key is Beta, the one added last.
            app.Click("btnKeyMngmntRemove_Click");
            Assert.Equal(new[] { "Alpha" }, File.ReadAllLines(file).Select(l => l.Split(';')[0]));

            app.Get<CheckBox>("cbKeyMngmntAutosafe").Checked = false;
            Add(app, "Gamma");
            Assert.Single(File.ReadAllLines(file));
            // consistencyFileKM false marks keys that differ from the file; the save button writes
            // them and sets it back to true.
            Assert.False(app.Get<bool>("consistencyFileKM"));
            app.Click("btnKeyMngmngSave_Click");
            Assert.Equal(2, File.ReadAllLines(file).Length);
            Assert.True(app.Get<bool>("consistencyFileKM"));
        }
        string saved = File.ReadAllText(file);
        using (var app = new App())
        {
            LoadKeys(app, file);
            // Loading keeps a .bak copy that holds the file as it was before the load.
            Assert.Equal(saved, File.ReadAllText(file + ".bak"));
            Assert.Equal(new[] { "Alpha", "Gamma" }, Names(app));
            Assert.Equal("Alpha", app.Text("lbKeyMngmntName"));
        }
    }

    [Fact]
    public void UnsavedChangesAskBeforeLoading()
    {
        string dir = Images.NewDir();
        using (var app = new App())
        {
            LoadKeys(app, Path.Combine(dir, "a.conf"));
            app.Get<CheckBox>("cbKeyMngmntAutosafe").Checked = false;
            Add(app, "Alpha");
            // Cancel on the unsaved-keys question keeps a.conf loaded; Yes saves Alpha to a.conf
            // and then loads b.conf.
            app.Answer("Keys config file", DialogResult.Cancel);
            LoadKeys(app, Path.Combine(dir, "b.conf"));
            Assert.Equal("a.conf", app.Text("tbKeyMngmnt"));
            app.Answer("Keys config file", DialogResult.Yes);
            LoadKeys(app, Path.Combine(dir, "b.conf"));
            Assert.Equal("b.conf", app.Text("tbKeyMngmnt"));
            Assert.StartsWith("Alpha;", File.ReadAllText(Path.Combine(dir, "a.conf")));
        }
    }

    [Fact]
    public void ShowsKeyPlainAnd32BitAndRejectsMalformedLine()
    {
        string dir = Images.NewDir();
        string good = Path.Combine(dir, "good.conf");
        File.WriteAllText(good, "Known;000102030405060708090A0B0C0D0E0F;" + Nonce + "\n");
        string bad = Path.Combine(dir, "bad.conf");
        File.WriteAllText(bad, "Known;0001;" + Nonce + "\n");
        using (var app = new App())
        {
            LoadKeys(app, good);
            Assert.Equal("000102030405060708090A0B0C0D0E0F", app.Text("tbKeyMngmntKey"));
            app.Get<CheckBox>("cbKeyMngmntShow32Rep").Checked = true;
            // Every 4 key bytes show as one little-endian 32-bit word, so 00 01 02 03 becomes
            // 03020100; the 12-byte nonce gives three words.
            Assert.Equal("03020100 07060504 0B0A0908 0F0E0D0C", app.Text("tbKeyMngmntKey"));
            Assert.Equal("03020100 07060504 0B0A0908", app.Text("tbKeyMngmntNonce"));

            // The key in this file has only 2 bytes, so the file is refused with a "Keys config
            // file" dialog and good.conf stays loaded.
            LoadKeys(app, bad);
            Assert.True(app.Saw("Keys config file"));
            Assert.Equal("good.conf", app.Text("tbKeyMngmnt"));
        }
    }

    [Fact]
    public void MateFileStaysEncrypted()
    {
        string file = Path.Combine(Images.NewDir(), "keys.mate");
        string key;
        using (var app = new App())
        {
            LoadKeys(app, file);
            Add(app, "Alpha");
            key = app.Text("tbKeyMngmntKey");
        }
        // A .mate file contains neither the key's hex text nor the name in ASCII, yet loading it
        // again restores both.
        byte[] bytes = File.ReadAllBytes(file);
        Assert.DoesNotContain(key, Encoding.ASCII.GetString(bytes));
        Assert.DoesNotContain("Alpha", Encoding.ASCII.GetString(bytes));
        using (var app = new App())
        {
            LoadKeys(app, file);
            Assert.Equal(new[] { "Alpha" }, Names(app));
            Assert.Equal(key, app.Text("tbKeyMngmntKey"));
        }
    }

    static string Export(App app, string handler)
    {
        // Each export goes to a fresh keys.h, which answers the save dialog.
        string h = Path.Combine(Images.NewDir(), "keys.h");
        app.FileAnswer = h;
        app.Click(handler);
        return File.ReadAllText(h);
    }

    [Fact]
    public void ExportWritesKeyScheduleNonceAndActiveMarks()
    {
        string file = Path.Combine(Images.NewDir(), "keys.conf");
        File.WriteAllText(file, "First;" + A1Key + ";" + Nonce + "\nSecond;000102030405060708090A0B0C0D0E0F;" + Nonce + "\n");
        using (var app = new App())
        {
            LoadKeys(app, file);
            string one = Export(app, "btnKeyMngmntExport_Click");
            // Key words follow the hex order, so 2B7E1516... gives 0x2B7E1516 first, followed by
            // more schedule words up to 0xB6630CA6; the nonce words are little-endian, and
            // __NONCE_3 is zero because the nonce has only 12 bytes.
            Assert.Contains("#if 1 // First", one);
            Assert.Contains("0x2B7E1516, 0x28AED2A6, 0xABF71588, 0x09CF4F3C, 0xA0FAFE17", one);
            Assert.Contains("0xB6630CA6 }", one);
            Assert.Contains("#   define __NONCE_0 0x03020100", one);
            Assert.Contains("#   define __NONCE_2 0x0B0A0908", one);
            Assert.Contains("#   define __NONCE_3 0x00000000", one);
            Assert.EndsWith("#endif" + Environment.NewLine, one);

            app.Get<ComboBox>("cbKeyMngmnt").SelectedIndex = 1;
            // Exporting all keys writes one #if/#elif chain with a single #endif, marking the
            // selected key 1 and the others 0.
            string all = Export(app, "btnKeyMngmntExportAll_Click");
            Assert.Contains("#if 0 // First", all);
            Assert.Contains("#elif 1 // Second", all);
            Assert.Equal(1, all.Split('\n').Count(l => l == "#endif"));

            // Unchecking cbKeyMngmntExport while Second is selected marks it 0 as well.
            app.Get<CheckBox>("cbKeyMngmntExport").Checked = false;
            all = Export(app, "btnKeyMngmntExportAll_Click");
            Assert.Contains("#elif 0 // Second", all);
        }
    }
}

public class EncryptTests
{
    /// <summary>
    /// The counter for block n is the 12-byte nonce followed by n as 4 bytes, most significant
    /// first on a little-endian host, so block 1 uses 00..0B 00 00 00 01. Its AES encryption is
    /// XORed into the data, and only whole 16-byte blocks are filled.
    /// </summary>
    static byte[] CounterMode(byte[] data, byte[] key, byte[] nonce)
    {
        var aes = Aes.Create();
        aes.Mode = CipherMode.ECB;
        aes.Padding = PaddingMode.None;
        var enc = aes.CreateEncryptor(key, null);
        byte[] result = new byte[data.Length];
        for (int block = 0; block < data.Length / 16; block++)
        {
            byte[] counter = nonce.Concat(BitConverter.GetBytes(block).Reverse()).ToArray();
            byte[] stream = enc.TransformFinalBlock(counter, 0, 16);
            for (int i = 0; i < 16; i++)
                result[block * 16 + i] = (byte)(data[block * 16 + i] ^ stream[i]);
        }
        return result;
    }

    static string KeyFile(string dir)
    {
        string file = Path.Combine(dir, "keys.conf");
        File.WriteAllText(file, "First;2B7E151628AED2A6ABF7158809CF4F3C;000102030405060708090A0B\n");
        return file;
    }

    static byte[] Key = Enumerable.Range(0, 16).Select(i => Convert.ToByte("2B7E151628AED2A6ABF7158809CF4F3C".Substring(2 * i, 2), 16)).ToArray();

    [Fact]
    public void EncryptThenDecryptRestoresThePages()
    {
        string dir = Images.NewDir();
        using (var app = new App())
        {
            app.Answer("Bootloader or factory test", DialogResult.No);
            // Two Checksum dialogs are expected: the first is answered Yes, the second OK.
            app.Answer("Checksum", DialogResult.Yes, DialogResult.OK);
            app.FileAnswer = Images.S19(dir, "ft V1.0.0.s19", false, 0x08000000);
            app.Click("btnOpenS19_Click");
            var button = app.Get<Button>("btnKeyMngmntEncrypt");
            // Encrypt stays disabled until keys are loaded; after that the same button toggles,
            // showing Decrypt and an image while the buffer is encrypted.
            Assert.False(button.Enabled);
            KeyTests.LoadKeys(app, KeyFile(dir));
            Assert.True(button.Enabled);
            Assert.Equal("Encrypt", button.Text);

            byte[] plain = app.Get<byte[]>("FileBuffer").Take(2048).ToArray();
            app.Click("btnKeyMngmntEncrypt_Click");
            // The first key and the nonce bytes 00 to 0B must give the reference result.
            Assert.Equal(CounterMode(plain, Key, Enumerable.Range(0, 12).Select(i => (byte)i).ToArray()), app.Get<byte[]>("FileBuffer").Take(2048).ToArray());
            Assert.True(app.Get<bool>("DataEncrypted"));
            Assert.Equal("Decrypt", button.Text);
            Assert.NotNull(button.Image);

            app.Click("btnKeyMngmntEncrypt_Click");
            Assert.Equal(plain, app.Get<byte[]>("FileBuffer").Take(2048).ToArray());
            Assert.Equal("Encrypt", button.Text);
            Assert.Null(button.Image);
        }
    }

    [Fact]
    public void EncryptedImageSavesAsBinAndLoadsBackEncrypted()
    {
        string dir = Images.NewDir();
        using (var app = BinTests.LoadHld6000(dir))
        {
            KeyTests.LoadKeys(app, KeyFile(dir));
            app.Click("btnKeyMngmntEncrypt_Click");
            var button = app.Get<Button>("btnKeyMngmntEncrypt");
            Assert.False(button.Enabled);
            Assert.Equal("", button.Text);
            byte[] encrypted = app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(2048).ToArray();

            string bin = BinTests.SaveBin(dir, app);
            // The saved BIN carries the character '1' at offset 186, and loading it back sets
            // DataEncrypted and keeps the bytes encrypted.
            Assert.Equal((byte)'1', File.ReadAllBytes(bin)[186]);
            app.FileAnswer = bin;
            app.Click("btnLoadBin_Click");
            Assert.True(app.Get<bool>("DataEncrypted"));
            Assert.Equal(encrypted, app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(2048).ToArray());
        }
    }
}
