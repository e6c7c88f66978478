/*
 * Startup window that waits for one of two USB HID touch devices, each identified by a vendor and
 * product ID pair, and then opens the matching tool as a modal dialog. CheckVersionBefore shows
 * the window, creates a UsbHidPort watcher for each device and binds both to this window handle.
 * WndProc passes every window message to the watchers, so their arrival events can fire. On
 * arrival, CheckVersionAfter removes both watchers and closes the other open forms, then a Run_
 * method shows the tool. A Retry result starts watching again; any other result closes everything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace alneMex
{
    public partial class frmVersionChecker : Form
    {
        /// <summary>
        /// The designer's label texts and colour, saved so that RestoreDialogMessage can undo the
        /// firmware-upgrade message.
        /// </summary>
        private string strLabel1;
        private string strLabel2;
        private Color colorLabel2;

        #region Close all forms

        //////////////////////////////////////////////////////////////////////
        // Following code is neccessary so that you can call from any thread 
        // to close a form. Form.Close() by itself can only be called from the
        // thread that created the form.
        //////////////////////////////////////////////////////////////////////

        delegate void CloseMethod(Form form);

        /// <summary>
        /// Closes every open form except this one.
        /// </summary>
        public void CloseAllForms()
        {
            // Works on an array snapshot, because closing a form removes it from
            // Application.OpenForms while the loop is still running.
            Form[] forms = frmVersionChecker.OpenForms;
            foreach (Form f in forms)
            {
                if (f != this)
                    CloseForm(f);
            }
        }

        /// <summary>
        /// Copies Application.OpenForms into a new array; with no open forms it returns an empty
        /// array, not null.
        /// </summary>
        public static Form[] OpenForms
        {
            get
            {
                Form[] forms = null;
                int cnt = Application.OpenForms.Count;
                forms = new Form[cnt];
                if (cnt > 0)
                {
                    int i = 0;
                    foreach (Form f in Application.OpenForms)
                        forms[i++] = f;
                }
                return forms;
            } // get
        } // OpenForms

        private static void CloseForm(Form form)
        {
            if (!form.IsDisposed)
            {
                // When called from another thread, the method re-runs itself on the form's own
                // thread through Invoke, which waits until the close has been done.
                if (form.InvokeRequired)
                {
                    CloseMethod d = new CloseMethod(CloseForm);
                    form.Invoke(d, new object[] { form });
                }
                else
                    try { form.Close(); }
                    catch (Exception e) { }
            }
        }

        #endregion
        public frmVersionChecker()
        {
            InitializeComponent();

            // Must run after InitializeComponent so that the designer's texts are the ones saved.
            BackupDialogMessage();
        }

        #region USB
        /// <summary>
        /// The watchers are null while nothing is being watched; WndProc checks for null before
        /// using them.
        /// </summary>
        UsbLibrary.UsbHidPort usbV2 = null;
        UsbLibrary.UsbHidPort usbV3 = null;

        welmeTix.OLDfrmMain frmMainV2 = null;
        frmMain frmMainV3 = null;
        frmMainEasy frmMainV3Easy = null;

        private void ShowFirmwareInProgress()
        {
            label1.Text = "Firmware Upgrade In Progress";
            label2.Text = "        Please Wait.!!!";
            label2.ForeColor = Color.Red;
            btnClose.Enabled = false;
        }

        private void BackupDialogMessage()
        {
            strLabel1 = label1.Text;
            strLabel2 = label2.Text;
            colorLabel2 = label2.ForeColor;
        }

        private void RestoreDialogMessage()
        {
            label1.Text = strLabel1;
            label2.Text = strLabel2;
            label2.ForeColor = colorLabel2;
            btnClose.Enabled = true;
        }

        private void CheckDialogMessage()
        {
            // The firmware-upgrade message shows for as long as the marker file
            // tmpFwUpgradeMain.bak exists in Application.UserAppDataPath.
            String strUpgradeFileMain = Application.UserAppDataPath + "\\" + "tmpFwUpgradeMain.bak";

            if (File.Exists(strUpgradeFileMain))
            {
                ShowFirmwareInProgress();
            }
            else
            {
                RestoreDialogMessage();
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                if (usbV2 != null)
                  usbV2.ParseMessages(ref m);

                if (usbV3 != null)
                  usbV3.ParseMessages(ref m);
            }
            finally
            {
                // Runs in finally, so the form always handles its own messages, even if a watcher
                // throws.
                base.WndProc(ref m);
            }
        }
        public void CheckVersionBefore()
        {
            this.Show();

            usbV2 = new UsbLibrary.UsbHidPort();
            usbV2.RegisterHandle(this.Handle);
            usbV2.InterfaceIndex = -1;
            usbV2.ProductId = 33941;
            usbV2.VendorId  = 4292;

            usbV2.OnDeviceArrived += new EventHandler(usb_OnDeviceArrivedV2);
            usbV2.OnSpecifiedDeviceArrived += new EventHandler(usb_OnSpecifiedDeviceArrivedV2);

            usbV3 = new UsbLibrary.UsbHidPort();
            usbV3.InterfaceIndex = -1;
            usbV3.ProductId = 1100;
            usbV3.VendorId  = 8729;

            usbV3.OnDeviceArrived += new EventHandler(usb_OnDeviceArrivedV3);
            usbV3.OnSpecifiedDeviceArrived += new EventHandler(usb_OnSpecifiedDeviceArrivedV3);
            usbV3.OnSpecifiedDeviceRemoved += new EventHandler(usb_OnSpecifiedDeviceRemovedV3);
            usbV3.RegisterHandle(this.Handle);

            // After both watchers are set up, each one checks whether its device is present.
            if (usbV2 != null)
              usbV2.CheckDevicePresent();

            if (usbV3 != null)
              usbV3.CheckDevicePresent();

            // Sets the labels to match the marker file each time watching starts.
            CheckDialogMessage();
        }

        private void usb_OnSpecifiedDeviceRemovedV3(object sender, EventArgs e)
        {
            // Unplugging the V3 device closes the V3 tool, so its ShowDialog returns.
            if (frmMainV3 != null)
            {
                frmMainV3.Close();
            }
        }

        public void CheckVersionAfter()
        {
            // Removes both watchers before a tool opens, so no further arrival events reach this
            // window.
            this.Hide();
            usbV2.OnSpecifiedDeviceArrived -= new EventHandler(usb_OnSpecifiedDeviceArrivedV2);
            usbV2.UnregisterHandle();
            usbV2.Dispose();
            usbV2 = null;

            usbV3.OnSpecifiedDeviceArrived -= new EventHandler(usb_OnSpecifiedDeviceArrivedV3);
            usbV3.OnSpecifiedDeviceRemoved -= new EventHandler(usb_OnSpecifiedDeviceRemovedV3);
            usbV3.UnregisterHandle();
            usbV3.Dispose();
            usbV3 = null;
            // Closes any form left from an earlier run before the next tool starts.
            CloseAllForms();
            CheckDialogMessage();
        }

        private void usb_OnSpecifiedDeviceArrivedV2(object sender, EventArgs e)
        {
            // The tool opens from inside the arrival handler; because ShowDialog blocks, this
            // handler does not return until the tool closes.
            CheckVersionAfter();
            Run_welmeTix();
        }
        private void usb_OnSpecifiedDeviceArrivedV3(object sender, EventArgs e)
        {
            CheckVersionAfter();
            Run_alneMex();
        }
        private void usb_OnDeviceArrivedV2(object sender, EventArgs e)
        {
        }
        private void usb_OnDeviceArrivedV3(object sender, EventArgs e)
        {
        }
        private void Run_welmeTix()
        {
            frmMainV2 = new welmeTix.OLDfrmMain();
            DialogResult rst = frmMainV2.ShowDialog(this);
            // Retry re-shows this window and watches for devices again; any other result closes
            // every form, including this one.
            if (rst == DialogResult.Retry)
            {
                CheckVersionBefore();
            }
            else
            {
                CloseAllForms();
                this.Close();
            }
        }
        /// <summary>
        /// Same flow as Run_welmeTix, for the V3 tool.
        /// </summary>
        private void Run_alneMex()
        {
            frmMainV3 = new frmMain();
            DialogResult rst = frmMainV3.ShowDialog(this);
            if (rst == DialogResult.Retry)
            {
                CheckVersionBefore();
            }
            else
            {
                CloseAllForms();
                this.Close();
            }
        }
        /// <summary>
        /// Same flow, with the frmMainEasy tool.
        /// </summary>
        private void Run_alneMex_easy()
        {
            frmMainV3Easy = new frmMainEasy();
            DialogResult rst = frmMainV3Easy.ShowDialog(this);
            if (rst == DialogResult.Retry)
            {
                CheckVersionBefore();
            }
            else
            {
                CloseAllForms();
                this.Close();
            }
        }

        #endregion

        #region event handler
        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseAllForms();
            this.Close();
        }

        /// <summary>
        /// The second assignment replaces the first, so the title becomes, for example, "Touch Tool
        /// Loader_Build_0310_Installer".
        /// </summary>
        private void frmVersionChecker_Load(object sender, EventArgs e)
        {
            String tmpTitle = "Touch Tool Loader_";


            tmpTitle += new hgInformation().strBuildNum;

            this.Text = tmpTitle;

            Text = tmpTitle + "_Installer";

            CheckVersionBefore();
        }
        /// <summary>
        /// Manual launch buttons: each follows the same path as the matching device arrival.
        /// </summary>
        private void btnRunV2_Click(object sender, EventArgs e)
        {
            CheckVersionAfter();
            Run_welmeTix();
        }

        private void btnRunV3_Click(object sender, EventArgs e)
        {
            CheckVersionAfter();
            Run_alneMex();
        }
        #endregion
    }
}
