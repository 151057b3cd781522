/*
 * Each test starts a Board in a given state, connects App to its port through Connect, clicks one
 * handler, and checks the last result line, the labels it filled, the dialogs it showed and the
 * board's state afterwards.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class SerialTests
{
    public static App Connect(Board board, App app = null)
    {
        // Creates a new App when none is given, so tests can also connect a form that already
        // holds an image.
        app = app ?? new App();
        // button6_Click must list the board's port; selecting that port in cbSerialPorts opens
        // serialPortWire.
        app.Click("button6_Click");
        var ports = app.Get<ComboBox>("cbSerialPorts");
        Assert.Contains(board.Port, ports.Items.Cast<string>());
        ports.SelectedItem = board.Port;
        Assert.True(app.Get<SerialPort>("serialPortWire").IsOpen);
        return app;
    }

    static string[] Results(App app)
    {
        // tbResult is split on CRLF with empty entries dropped, so Last is the newest result line.
        return app.Text("tbResult").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void PortListedOpensAndControlLinesFollow()
    {
        using (var board = new Board("--state ld"))
        using (var app = Connect(board))
        {
            var port = app.Get<SerialPort>("serialPortWire");
            Assert.Equal(board.Port, port.PortName);
            var rts = app.Get<CheckBox>("cB_RTS");
            var dtr = app.Get<CheckBox>("cB_DTR");
            Assert.True(rts.Enabled && dtr.Enabled);
            rts.Checked = true;
            Assert.True(port.RtsEnable);
            // Checked RTS shows 0 V for TTL and +12 V for RS232; unchecked DTR shows the TTL high
            // level and -12 V.
            Assert.Equal("TTL: 0V", app.Text("lbRTSTTL"));
            Assert.Equal("RS232: +12V", app.Text("lbRTS_RS232"));
            dtr.Checked = true;
            dtr.Checked = false;
            Assert.False(port.DtrEnable);
            Assert.Equal("TTL: +3.3 / +5V", app.Text("lbDTRTTL"));
            Assert.Equal("RS232: -12V", app.Text("lbDTRRS232"));
        }
    }

    [Theory]
    [InlineData("--state st", "Sync. com.: ACK")]
    [InlineData("--state ld", "Sync. com.: NACK")]
    public void SyncAcknowledgedOnlyByTheBootloader(string board_, string result)
    {
        using (var board = new Board(board_))
        using (var app = Connect(board))
        {
            app.Click("btnSync_Click");
            // Only a board in state st acknowledges sync; one in state ld answers NACK.
            Assert.Equal(result, Results(app).Last());
        }
    }

    [Theory]
    [InlineData("st", "not avialable")]
    [InlineData("vendor", "1.20.3")]
    public void InitShowsWhatTheBootloaderAnswered(string state, string vendorVersion)
    {
        using (var board = new Board("--state " + state))
        using (var app = Connect(board))
        {
            // Both states report the same bootloader data and differ only in the vendor bootloader
            // version, which reads "not avialable" in the program's own spelling when none is
            // present.
            app.Click("btnInit_Click");
            Assert.Equal("Init: ACK", Results(app).Last());
            Assert.Equal("0x31", app.Text("lbBootloaderVersion"));
            Assert.Equal("0x43", app.Text("lbErase"));
            Assert.Equal("0x0414", app.Text("lbChipId"));
            // The twelve unique ID bytes 0x31 to 0x3C are shown in groups of two.
            Assert.Equal("0x3132-3334-3536-3738-393A-3B3C", app.Text("tbUniqueID"));
            Assert.Equal("512 kByte", app.Text("lbFlashSize"));
            Assert.Equal("0xA55A-FF00-FF00-FF00-FF00-FF00-FF00-FF00", app.Text("tbOptionBytes"));
            Assert.Equal(vendorVersion, app.Text("lbNortadexBootloaderVersion"));
            Assert.False(app.Saw("Protected"));
        }
    }

    [Fact]
    public void InitWithoutAnswer()
    {
        using (var board = new Board("--state ld"))
        using (var app = Connect(board))
        {
            app.Click("btnInit_Click");
            // With no answer from a board in state ld, the fields show "??".
            Assert.Equal("Init: NACK", Results(app).Last());
            Assert.Equal("??", app.Text("lbChipId"));
            Assert.Equal("??", app.Text("tbUniqueID"));
        }
    }

    [Fact]
    public void F4ChipReadsItsOwnAddresses()
    {
        using (var board = new Board("--state st --chip-id 0x419 --flash-size-kb 2048"))
        using (var app = Connect(board))
        {
            app.Click("btnInit_Click");
            // Chip ID 0x419 with 2048 KB reports erase command 0x44, along with the flash size and
            // unique ID read for that chip.
            Assert.Equal("0x44", app.Text("lbErase"));
            Assert.Equal("0x0419", app.Text("lbChipId"));
            Assert.Equal("2048 kByte", app.Text("lbFlashSize"));
            Assert.Equal("0x3132-3334-3536-3738-393A-3B3C", app.Text("tbUniqueID"));
        }
    }

    [Fact]
    public void GoReturnsToTheApplication()
    {
        using (var board = new Board("--state vendor --app ascii"))
        using (var app = Connect(board))
        {
            app.Click("btnGo_Click");
            Assert.Equal("Go: ACK", Results(app).Last());
            // Go leaves the board in the application state given by --app.
            Assert.Equal("ascii", board.State);
        }
    }

    [Fact]
    public void ReadoutUnprotectErasesFlash_WriteUnprotect()
    {
        using (var board = new Board("--state st", Enumerable.Repeat((byte)0x55, 4096).ToArray()))
        {
            using (var app = Connect(board))
            {
                app.Answer("Read out unprotect", DialogResult.Yes);
                app.Click("btnReadoutUnprotect_Click");
                Assert.Equal("Readout unprotect: ACK", Results(app).Last());
                // Confirming readout unprotect erases the 4096 bytes of 0x55 to 0xFF;
                // button5_Click then sends write unprotect.
                Assert.All(board.Flash(0, 4096), b => Assert.Equal(0xFF, b));
                app.Click("button5_Click");
                Assert.Equal("Write unprotect: ACK", Results(app).Last());
            }
        }
    }

    [Fact]
    public void ReadoutUnprotectDeclinedSendsNothing()
    {
        using (var board = new Board("--state st", Enumerable.Repeat((byte)0x55, 16).ToArray()))
        {
            using (var app = Connect(board))
            {
                app.Answer("Read out unprotect", DialogResult.No);
                app.Click("btnReadoutUnprotect_Click");
                // Declining sends nothing: no result line appears, and the first flash byte stays
                // 0x55.
                Assert.Empty(Results(app));
                Assert.Equal(0x55, board.Flash(0, 1)[0]);
            }
        }
    }

    [Theory]
    [InlineData("--state ascii", "ASCII protocol detection (19.2k): ACK")]
    [InlineData("--state ld --ld-baud 19200", "LD protocol detection (19.2k): ACK")]
    [InlineData("--state ld --ld-baud 115200", "LD protocol detection (115k): ACK")]
    public void SetFlashModeViaCommand(string options, string detected)
    {
        using (var board = new Board(options))
        using (var app = Connect(board))
        {
            app.Click("btnStartFlash_Click");
            // Start flash mode first detects the running protocol and its speed, and the board
            // ends in state vendor.
            Assert.Contains(detected, Results(app));
            Assert.Equal("Start flash mode: ACK", Results(app).Last());
            Assert.Equal("vendor", board.State);
        }
    }

    [Fact]
    public void NoAnswerFromTheApplication()
    {
        using (var board = new Board("--state st"))
        using (var app = Connect(board))
        {
            app.Click("setFlashMode0x5555ToolStripMenuItem_Click");
            // The 0x5555 menu item gets no answer from a board in state st, which stays in that
            // state.
            Assert.Equal("Error: Could not start flash mode!", Results(app).Last());
            Assert.Equal("st", board.State);
        }
    }

    [Theory]
    [InlineData("button3_Click", "--state ld --ld-baud 115200")]
    [InlineData("setFlashMode0xA5A5ToolStripMenuItem_Click", "--state ascii")]
    public void SwitchToStBootloader(string handler, string options)
    {
        using (var board = new Board(options))
        using (var app = Connect(board))
        {
            // Both routes, button3 from ld at 115200 and the 0xA5A5 menu item from ascii, end in
            // state st, where Init finds no vendor bootloader version.
            app.Click(handler);
            Assert.Equal("st", board.State);
            app.Click("btnInit_Click");
            Assert.Equal("not avialable", app.Text("lbNortadexBootloaderVersion"));
        }
    }

    [Theory]
    [InlineData("--state ascii", "Name: LDS3000")]
    [InlineData("--state ld --ld-baud 19200", "LD protocol detection (19.2k): ACK")]
    [InlineData("--state ld --ld-baud 115200", "LD protocol detection (115k): ACK")]
    [InlineData("--state st", "LD protocol detection  (115k): NACK")]
    public void DoesTheApplicationRun(string options, string last)
    {
        using (var board = new Board(options))
        using (var app = Connect(board))
        {
            app.Click("button4_Click");
            // The last line depends on the state: the name for ascii, the detected speed for ld,
            // and a NACK at 115k, written with two spaces, for st.
            Assert.Equal(last, Results(app).Last());
            Assert.True(app.Saw("Does the application run?"));
            // The second word of the options is the state the board was started in, so the board
            // must keep its state.
            Assert.Equal(options.Split(' ')[1], board.State);
        }
    }

    [Theory]
    [InlineData(DialogResult.Yes, "Start flash mode: ACK")]
    [InlineData(DialogResult.No, "Start flash mode: NACK")]
    public void PowerCycle(DialogResult answer, string result)
    {
        using (var board = new Board("--state ld --ld-baud 19200"))
        using (var app = Connect(board))
        {
            // The SwitchOffOn dialog is answered by caption; Yes gives an ACK, while No gives a
            // NACK and an "Error" dialog, yet the board ends in state vendor either way.
            app.Answer("Set flash mode via power cycle", answer);
            app.Click("button2_Click");
            Assert.Equal(result, Results(app).Last());
            Assert.Equal("vendor", board.State);
            Assert.Equal(answer == DialogResult.No, app.Saw("Error"));
        }
    }

    [Fact]
    public void Set19200ModeTalksToTheBootloaderAt19200()
    {
        using (var board = new Board("--state st --bl-baud 19200"))
        using (var app = Connect(board))
        {
            app.Click("btnSync_Click");
            // The board's bootloader runs at 19200, so sync fails until the menu item sets 19200
            // mode and shows lb19200Mode; after that, sync and Init succeed.
            Assert.Equal("Sync. com.: NACK", Results(app).Last());
            app.Click("set19200ModeToolStripMenuItem_Click");
            Assert.True(app.Get<Label>("lb19200Mode").Visible);
            app.Click("btnSync_Click");
            Assert.Equal("Sync. com.: ACK", Results(app).Last());
            app.Click("btnInit_Click");
            Assert.Equal("0x0414", app.Text("lbChipId"));
        }
    }
}
