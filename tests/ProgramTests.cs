/*
 * Loads an image into App, connects to a Board, clicks program and waits for the final status,
 * then compares the board's flash with the loaded pages. Boards started with --protected,
 * --nack-write or --nack-erase check the failure messages.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    static void Program(App app, string expected)
    {
        // An "Unencrypted file" dialog, if shown, is confirmed with OK.
        app.Answer("Unencrypted file", DialogResult.OK);
        app.Click("btnProgram_Click");
        // Waits up to 60 s until the program button is enabled again and the status starts with
        // "Programming "; the status text becomes the failure message.
        Assert.True(app.WaitFor(() => app.Get<Button>("btnProgram").Enabled && app.Text("lbFlashAction").StartsWith("Programming "), 60000), app.Text("lbFlashAction"));
        Assert.Equal(expected, app.Text("lbFlashAction"));
    }

    [Fact]
    public void ProgramsS19AndBinImages()
    {
        string dir = Images.NewDir();
        using (var app = BinTests.LoadHld6000(dir, true))
        {
            // 0x4000 to 0x4FFF holds pages 8 and 9 of 2048 bytes each.
            byte[] image = app.Get<byte[]>("FileBuffer").Skip(0x4000).Take(4096).ToArray();
            using (var board = new Board("--state st"))
            {
                SerialTests.Connect(board, app);
                Program(app, "Programming successfully finished!");
                Assert.Equal(image, board.Flash(0x4000, 4096));
                // The board starts erased, and nothing below page 8 is written.
                Assert.All(board.Flash(0, 0x4000), b => Assert.Equal(0xFF, b));
                Assert.True(app.Saw("Programming OK"));
            }

            // The same image is saved as BIN, loaded back and programmed into a board started in
            // state vendor.
            app.FileAnswer = BinTests.SaveBin(dir, app);
            app.Click("btnLoadBin_Click");
            using (var board = new Board("--state vendor"))
            {
                SerialTests.Connect(board, app);
                Program(app, "Programming successfully finished!");
                Assert.Equal(image, board.Flash(0x4000, 4096));
            }

            // F4 chip: the pages are erased by sector with the extended erase command.
            using (var board = new Board("--state st --chip-id 0x419 --flash-size-kb 1024", Enumerable.Repeat((byte)0, 0x8000).ToArray()))
            {
                SerialTests.Connect(board, app);
                Program(app, "Programming successfully finished!");
                Assert.Contains("Erasing sector 0x01: ACK", app.Text("tbResult"));
                Assert.Equal(image, board.Flash(0x4000, 4096));
                // The board starts with 32 KB of zeros: 0x4000 to 0x4FFF gets the image, 0x5000 to
                // 0x7FFF reads 0xFF, and 0x0000 to 0x3FFF stays 0, so the 16 KB from 0x4000 to
                // 0x7FFF was erased as sector 1.
                Assert.All(board.Flash(0x5000, 0x3000), b => Assert.Equal(0xFF, b));
                Assert.All(board.Flash(0, 0x4000), b => Assert.Equal(0, b));
            }
        }
    }

    [Fact]
    public void EraseRefusedByProtectedChip()
    {
        using (var app = BinTests.LoadHld6000(Images.NewDir()))
        using (var board = new Board("--state st --protected"))
        {
            SerialTests.Connect(board, app);
            Program(app, "Programming not successful!");
            // Besides the final status, both a "Programming error" dialog and a "Protected" dialog
            // must have appeared.
            Assert.True(app.Saw("Programming error"));
            Assert.True(app.Saw("Protected"));
            Assert.Contains("Erasing page 0x08: NACK", app.Text("tbResult"));
        }
    }

    [Fact]
    public void RefusedWriteOrEraseFails()
    {
        using (var app = BinTests.LoadHld6000(Images.NewDir(), true))
        {
            // The first of two pages is refused, the second would be written.
            using (var board = new Board("--state st --nack-write 0x08004000"))
            {
                SerialTests.Connect(board, app);
                Program(app, "Programming not successful!");
                Assert.Contains("Writing page 8: NACK", app.Text("tbResult"));
            }
            // 0x420: page 8 is erased as 1 KB pages 16 and 17; the first of them is refused.
            using (var board = new Board("--state st --chip-id 0x420 --nack-erase 16"))
            {
                SerialTests.Connect(board, app);
                Program(app, "Programming not successful!");
                Assert.Contains("Erasing page 0x08: NACK", app.Text("tbResult"));
            }
        }
    }
}
