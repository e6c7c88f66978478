/*
 * Checks the settings, debug, data bank and view windows opened from frmMain. Values preset on the
 * plugged board appear in grids, turning green once a reply has been received, and edits made as a
 * user would are written back to the device. Closed views must stop taking replies from
 * main.hgUSB, and main must drop its stored form references. Grid access, edits and form lookups
 * all run through UiThread, since the controls belong to its thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using alneMex;
using Xunit;

namespace TouchTool.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// The lookup is by exact type; null means no form of that type is open.
        /// </summary>
        static Form Open(Type type)
        {
            return UiThread.OpenForms().FirstOrDefault(f => f.GetType() == type);
        }

        [Theory]
        [InlineData("btnKeyboardConfig", typeof(frmKeyboardConfig), 1, 0x82)]
        [InlineData("btnEasyConfig", typeof(frmEasyConfig), 4, 0x8C)]
        public void ChangedSettingIsWrittenAndReplyShows(string button, Type type, int row, byte mode)
        {
            // mode.ToString("X2") turns 0x82 into "82", so the preset reads "F0/82=3".
            using (PluggedDevice plugged = new PluggedDevice("--board", "4450", "--set", "F0/" + mode.ToString("X2") + "=3"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, button);
                ui.WaitFor(() => Open(type) != null);
                DataGridView grid = ui.Run(() => (DataGridView)Open(type).Controls.Find("dataGridView1", true)[0]);
                // Column 1 of the given row must show the preset 3 in green before it is edited.
                ui.WaitFor(() => (string)grid[1, row].Value == "3" && grid[1, row].Style.ForeColor == Color.Green);

                ui.Run(() =>
                {
                    // The cell becomes current, is edited through its editing control and is
                    // committed by EndEdit, whose result is returned from Run.
                    grid.CurrentCell = grid[1, row];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "5";
                    return grid.EndEdit();
                });
                // The edit must reach the device, and the grid must show the new value in green
                // from the reply, not just the typed text.
                ui.WaitFor(() => plugged.Device[0xF0, mode] == 5 && (string)grid[1, row].Value == "5" && grid[1, row].Style.ForeColor == Color.Green);

                ui.Run(() => { Open(type).Close(); return 0; });
                // Closing has to clear the matching reference on main.
                Assert.Null(type == typeof(frmEasyConfig) ? (object)main.hgEasyConfig : main.hgKeyboardConfig);
            }
        }

        [Fact]
        public void SystemCheckReplyShowsInDebugWindow()
        {
            using (new PluggedDevice("--board", "4000"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "button2");
                ui.WaitFor(() => UiThread.Find<frmDebug>() != null);
                TextBox text = ui.Run(() => (TextBox)UiThread.Find<frmDebug>().Controls.Find("txtDebug", true)[0]);
                ui.WaitFor(() => text.Text.Contains("EF/00: System check: main board 4000, 2 cameras\r\nLT camera board 4000\r\nRT camera board 4000\r\n"));
                // The check's reply must be logged once, not once for every time it passes through
                // the window.
                Assert.Single(ui.Run(() => text.Lines.Where(l => l.StartsWith("EF/00:")).ToArray()));
            }
        }

        [Theory]
        [InlineData("btnPacket", typeof(frmViewPacket))]
        [InlineData("btnViewSimulation", typeof(frmViewSimulation))]
        public void ClosedViewNoLongerHandlesReplies(string button, Type type)
        {
            using (new PluggedDevice("--board", "4450"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, button);
                ui.WaitFor(() => Open(type) != null && Open(type).Visible);
                Form view = ui.Run(() => Open(type));
                // ReplyHandlers lists what is subscribed to hgUSB's replies; the open view must be
                // among them and gone once closed.
                Assert.Contains(view, UiThread.ReplyHandlers(main.hgUSB));
                ui.Run(() => { view.Close(); return 0; });
                Assert.DoesNotContain(view, UiThread.ReplyHandlers(main.hgUSB));
            }
        }

        /// <summary>Types text into a grid cell and ends the edit, as the user does.</summary>
        static void Edit(UiThread ui, DataGridView grid, int column, int row, string text)
        {
            // EndEdit's bool becomes the Run result, so the edit is committed on the UI thread
            // before Run returns.
            ui.Run(() =>
            {
                grid.CurrentCell = grid[column, row];
                grid.BeginEdit(true);
                grid.EditingControl.Text = text;
                return grid.EndEdit();
            });
        }

        static DataGridView Grid(UiThread ui, Form form)
        {
            return ui.Run(() => (DataGridView)form.Controls.Find("dataGridView1", true)[0]);
        }

        [Fact]
        public void DataBankSendsValuesShownInExponentForm()
        {
            // F0/8E is preset to a value small enough that double.ToString() writes it in exponent
            // form, "1E-05".
            using (PluggedDevice plugged = new PluggedDevice("--board", "4450", "--set", "F0/8E=0.00001"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnMainModeData");
                frmMainModeData bank = ui.WaitForForm<frmMainModeData>();
                DataGridView grid = Grid(ui, bank);
                // The row is found by its module in column 1 and its mode in column 3 as hex
                // strings; the value is in column 4.
                Func<DataGridViewCell> cell = () => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "0xF0" && (string)r.Cells[3].Value == "0x8E").Cells[4];
                // A 30-second limit allows the data bank to fill in the whole list.
                ui.WaitFor(() => (string)cell().Value == 0.00001.ToString() && cell().Style.ForeColor == Color.Green, 30000);

                ui.Click(bank, "btnSendAll");
                // Send All must parse the exponent text back to 0.00001 and write it, and leave
                // the cell without an "ERROR" mark.
                ui.WaitFor(() => plugged.Written(0xF0, 0x8E, 0.00001));
                Assert.NotEqual("ERROR", ui.Run(() => (string)cell().Value));

                // The row index is read on the UI thread because the grid can be re-sorted or
                // refilled while replies arrive.
                Edit(ui, grid, 4, ui.Run(() => cell().RowIndex), 0.00002.ToString());
                ui.WaitFor(() => plugged.Written(0xF0, 0x8E, 0.00002));
            }
        }

        [Fact]
        public void MiniDataBankTakesAValueTypedInTheNewRowAndStillShowsReplies()
        {
            using (new PluggedDevice("--board", "4450"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnMainModeData");
                frmMainModeData bank = ui.WaitForForm<frmMainModeData>();
                ui.Click(bank, "btnMiniDataBank");
                frmMainModeDataMini mini = ui.WaitForForm<frmMainModeDataMini>();
                DataGridView grid = Grid(ui, mini);
                // Six rows and the empty new row make 7.
                ui.WaitFor(() => grid.RowCount == 7 && (string)grid[4, 1].Value == "0");

                // A value typed in the new row, whose module and mode are empty, ends its edit without a fault.
                Edit(ui, grid, 4, 6, "5");
                // Committing a value in the new row adds another, giving 8, with the empty new row
                // now at index 7.
                ui.WaitFor(() => grid.RowCount == 8);
                // A reply for a row added below it still shows.
                Edit(ui, grid, 1, 7, "0xF0");
                Edit(ui, grid, 3, 7, "0x42");
                // The request goes straight through hgUSB; its reply, the board code, must reach
                // column 4 of row 7.
                main.hgUSB.SendRequest(0xF0, 0x42);
                ui.WaitFor(() => (string)grid[4, 7].Value == "4450");
            }
        }

        [Fact]
        public void ViewSimulationNormalGivesBackTheSizeBeforeFullScreen()
        {
            using (new PluggedDevice("--board", "4450"))
            using (UiThread ui = new UiThread())
            {
                frmMain main = ui.OpenMainTool();
                ui.Click(main, "btnViewSimulation");
                frmViewSimulation view = ui.WaitForForm<frmViewSimulation>();
                // The window opens over the whole primary screen.
                Assert.Equal(Screen.PrimaryScreen.Bounds, ui.Run(() => view.Bounds));
                ui.Click(view, "btnNormal");
                // Normal must give back the 414 by 90 client area and a sizable border.
                ui.WaitFor(() => view.ClientSize == new Size(414, 90) && view.FormBorderStyle == FormBorderStyle.Sizable);
            }
        }
    }
}
