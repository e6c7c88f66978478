/*
 * Shows a borderless, topmost, maximized form that hides the cursor and draws a target centred on
 * the mouse position on each 500 ms timer tick. The target is drawn in red when the mouse has not
 * moved since the previous tick, and in gray otherwise. While the form is open it listens to the
 * shared hgUSB data event. A received packet matching the module and mode given to the constructor
 * sets bStop, and the next tick closes the form. Escape writes a reset value to the device before
 * closing, and FormClosing undoes the setup done in the constructor and in Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace alneMex
{
	/// <summary>
	/// Summary description for frmTargetBoard.
	/// </summary>
	public class frmTargetBoard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only one of hgFrmMain and hgFrmMainEasy is set, depending on the constructor used; the
		/// other stays null, and only its hgUSB is read.
		/// </summary>
		frmMain hgFrmMain;
		frmMainEasy hgFrmMainEasy;
		/// <summary>
		/// Shared communication object; the handler attached in either constructor must be removed
		/// in FormClosing, or the closed form keeps receiving packets.
		/// </summary>
		hgComm hgUSB;

		/// <summary>
		/// Both bitmaps have identical geometry and differ only in fill colour, so swapping them in
		/// pictureBox1 changes colour without moving the target.
		/// </summary>
		Bitmap RedTargetBoard;
		Bitmap GrayTargetBoard;

		/// <summary>
		/// Unit from which every target size is derived: the box is 12 units square, the rings are
		/// 5 and 9 units across, and the crosshair arms are 6 units long.
		/// </summary>
		int redGrayPenWidth;
		int blackPenWidth;
		Point preMousePosition;
		bool bMousePositionEqual;

		/// <summary>
		/// Set by the data handler and read only by timer1_Tick, so the close happens on the next
		/// tick rather than inside the event.
		/// </summary>
		bool bStop;
		byte StopModule;
		byte StopMode;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Timer timer1;

		public frmTargetBoard(frmMain pParent, byte pStopModule, byte pStopMode)
		{
			hgFrmMain = pParent;		
			hgUSB = hgFrmMain.hgUSB;
			hgUSB.OnDataReceived+=new DataReceivedEventHandler(IncommingDataHandler);
			StopModule = pStopModule;
			StopMode = pStopMode;
			InitializeComponent();
		}
		/// <summary>
		/// The parent is cast to frmMainEasy, so any other Form type throws InvalidCastException
		/// here; a frmMain argument binds to the more specific overload above.
		/// </summary>
		public frmTargetBoard(Form pParent, byte pStopModule, byte pStopMode)
		{
			hgFrmMainEasy = (frmMainEasy) pParent;		
			hgUSB = hgFrmMainEasy.hgUSB;
			hgUSB.OnDataReceived+=new DataReceivedEventHandler(IncommingDataHandler);
			StopModule = pStopModule;
			StopMode = pStopMode;
			InitializeComponent();
		}

		private void IncommingDataHandler(object sender, hgData e)
		{
			// Only a packet with status Received and the exact module and mode given to the
			// constructor requests the close.
			if (e.Module == StopModule && e.Mode == StopMode && e.Status == DataStatusType.Received)
			{
				bStop = true;
			}

			// When a 0xE0/0x0b packet is received, the 0xE0/0x12 entry is written with 0.0.
			if (e.Module == 0xE0 && e.Mode == 0x0b && e.Status == DataStatusType.Received)
			{
				hgData hg = hgUSB.FindData(0xE0, 0x12);
				hg.SetDataUser(0.0);
			}
		}

		private void frmTargetBoard_Load(object sender, System.EventArgs e)
		{
			// 마우스 커서 숨기기
			Cursor.Hide();

			redGrayPenWidth = 10;
			// For a 1920-pixel-wide form this gives 12, so the box below becomes 144 by 144
			// pixels.
			redGrayPenWidth = this.Width/150;
			blackPenWidth = 1;
			bMousePositionEqual = false;

			// Twelve units lets the crosshair arms of 6 units on each side of centre span the box
			// exactly.
			pictureBox1.Width = redGrayPenWidth*12;
			pictureBox1.Height = redGrayPenWidth*12;

			RedTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);

			Graphics gr = Graphics.FromImage(RedTargetBoard);
			gr.Clear(Color.Transparent);
			SolidBrush brushRed = new SolidBrush(Color.Red);
			Pen penRedThick = new Pen(brushRed, redGrayPenWidth);
			Pen penBlack = new Pen(Color.Black, blackPenWidth);
			// With a unit of 12 and a box of 144, the dot spans 60 to 84, centred on 72.
			gr.FillEllipse(brushRed, (pictureBox1.Width - redGrayPenWidth*2)/2, (pictureBox1.Height - redGrayPenWidth*2)/2, redGrayPenWidth*2, redGrayPenWidth*2);
			// The pen is one unit wide and straddles the path, so the 5-unit ring covers 4 to 6
			// units across; the offset (144-12)/2-24 = 42 places it at 42..102, again centred on
			// 72.
			gr.DrawEllipse(penRedThick, (pictureBox1.Width-redGrayPenWidth)/2 - redGrayPenWidth*2, (pictureBox1.Height-redGrayPenWidth)/2 - redGrayPenWidth*2, redGrayPenWidth*5, redGrayPenWidth*5);
			// Same rule as above: (144-12)/2-48 = 18 gives 18..126, and the outer edge (10 units =
			// 120) still fits inside 144.
			gr.DrawEllipse(penRedThick, (pictureBox1.Width-redGrayPenWidth)/2 - redGrayPenWidth*4, (pictureBox1.Height-redGrayPenWidth)/2 - redGrayPenWidth*4, redGrayPenWidth*9, redGrayPenWidth*9);
			gr.DrawLine(penBlack, pictureBox1.Width/2 - redGrayPenWidth*6, pictureBox1.Height/2, pictureBox1.Width/2 + redGrayPenWidth*6, pictureBox1.Height/2);
			gr.DrawLine(penBlack, pictureBox1.Width/2, pictureBox1.Height/2 - redGrayPenWidth*6, pictureBox1.Width/2, pictureBox1.Height/2 + redGrayPenWidth*6);

			gr.Dispose();
			brushRed.Dispose();
			penRedThick.Dispose();

			// penBlack is kept alive from the red pass and reused for the gray crosshair, then
			// disposed after it.
			GrayTargetBoard = new Bitmap(pictureBox1.Width, pictureBox1.Height);


			gr = Graphics.FromImage(GrayTargetBoard);
			gr.Clear(Color.Transparent);
			SolidBrush brushGray = new SolidBrush(Color.Gray);
			Pen penGrayThick = new Pen(brushGray, redGrayPenWidth);
			gr.FillEllipse(brushGray, (pictureBox1.Width - redGrayPenWidth*2)/2, (pictureBox1.Height - redGrayPenWidth*2)/2, redGrayPenWidth*2, redGrayPenWidth*2);
			gr.DrawEllipse(penGrayThick, (pictureBox1.Width-redGrayPenWidth)/2 - redGrayPenWidth*2, (pictureBox1.Height-redGrayPenWidth)/2 - redGrayPenWidth*2, redGrayPenWidth*5, redGrayPenWidth*5);
			gr.DrawEllipse(penGrayThick, (pictureBox1.Width-redGrayPenWidth)/2 - redGrayPenWidth*4, (pictureBox1.Height-redGrayPenWidth)/2 - redGrayPenWidth*4, redGrayPenWidth*9, redGrayPenWidth*9);
			gr.DrawLine(penBlack, pictureBox1.Width/2 - redGrayPenWidth*6, pictureBox1.Height/2, pictureBox1.Width/2 + redGrayPenWidth*6, pictureBox1.Height/2);
			gr.DrawLine(penBlack, pictureBox1.Width/2, pictureBox1.Height/2 - redGrayPenWidth*6, pictureBox1.Width/2, pictureBox1.Height/2 + redGrayPenWidth*6);

			gr.Dispose();
			brushGray.Dispose();
			penGrayThick.Dispose();
			penBlack.Dispose();

			// The timer starts only after both bitmaps exist, because each tick assigns one of
			// them to pictureBox1.
			timer1.Enabled = true;
		}
		/// <summary>
		/// Mouse screen coordinates are used as client coordinates, so the target sits under the
		/// cursor while the form's client area begins at the screen origin.
		/// </summary>
		void DrawTargetBoardRed(int x, int y)
		{
			pictureBox1.Left = x - pictureBox1.Width/2;
			pictureBox1.Top = y - pictureBox1.Height/2;
			pictureBox1.Image = RedTargetBoard;
		} 
		void DrawTargetBoardGray(int x, int y)
		{
			pictureBox1.Left = x - pictureBox1.Width/2;
			pictureBox1.Top = y - pictureBox1.Height/2;
			pictureBox1.Image = GrayTargetBoard;
		} 

		/// <summary>
		/// Only Escape is handled: the device is reset and then the form closes. Any exception
		/// thrown here is shown in a message box.
		/// </summary>
		private void Run_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				switch(e.KeyCode)
				{
					case Keys.Escape:
						ResetDevice();
						Close(); 
						break;
				}
			}
			catch(Exception e1)
			{
				MessageBox.Show( e1.Message);
			}

		}
		/// <summary>
		/// The sender is passed as null, which is harmless because Run_KeyDown never reads it.
		/// </summary>
		private void frmTargetBoard_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
		{
			Run_KeyDown(null, e);
		}

		/// <summary>
		/// On the first tick preMousePosition is still (0,0), so the target is gray unless the
		/// cursor sits at the origin. A red target means the mouse has stayed put for at least one
		/// 500 ms interval.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (preMousePosition == Control.MousePosition)
			{
				bMousePositionEqual = true;
			}
			else
			{
				bMousePositionEqual = false;
			}
			preMousePosition = Control.MousePosition;
			if (bMousePositionEqual)
			{
				DrawTargetBoardRed(Control.MousePosition.X, Control.MousePosition.Y);
			}
			else
			{
				DrawTargetBoardGray(Control.MousePosition.X, Control.MousePosition.Y);
			}
			// The close is checked after drawing, so the last frame is still placed before the
			// form goes away.
			if (bStop)
			{
				Close();
			}
		}

		/// <summary>
		/// Writes 1.0 to the 0xE0/0x10 entry; failures are only logged to Debug, so Escape still
		/// closes the form.
		/// </summary>
		private void ResetDevice()
		{
			try 
			{
				hgData hg = hgUSB.FindData(0xE0, 0x10);
				hg.SetDataUser(1.0);
			}
			catch(Exception ex) 
			{
				Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				return;
			} 
		}

		/// <summary>
		/// Cursor.Show balances the Hide in Load. Stopping the timer keeps a pending bStop from
		/// calling Close again. Removing a new delegate works because delegates with the same
		/// target and method compare equal. The target bitmaps made in Load are released.
		/// </summary>
		private void frmTargetBoard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try 
			{
				Cursor.Show();
				timer1.Enabled = false;
				hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler); 
				// The image is cleared before the bitmaps are disposed so that the picture box
				// never paints a disposed bitmap.
				pictureBox1.Image = null;
				RedTargetBoard.Dispose();
				GrayTargetBoard.Dispose();
			}
			catch(Exception ex) 
			{
				Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				return;
			} 
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(92, 106);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 50);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmTargetBoard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmTargetBoard";
			this.Text = "frmTargetBoard";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmTargetBoard_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTargetBoard_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmTargetBoard_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
