/*
 * Maximizes itself through FormState and fills the screen with one picture box. The picture shows
 * a screen-sized tan bitmap with green centre and diagonal lines and a translucent brown triangle.
 * The constructor subscribes to the shared hgUSB data event and passes each packet to
 * In_dataAngle; Dispose unsubscribes and frees the bitmap, pens and brushes created in Load.
 * DrawAngle fills a translucent red wedge from the top-left corner for camera 0, using the screen
 * size stored in Load. Escape closes the form, and the two buttons switch between full screen and
 * the normal window.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace alneMex
{
	/// <summary>
	/// Summary description for ViewSimulation.
	/// </summary>
	public class frmViewSimulation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnFullScreen;
		private System.Windows.Forms.Button btnNormal;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Subscribed in the constructor and unsubscribed in Dispose, so the form receives packets
		/// for its whole lifetime, including before Load.
		/// </summary>
		hgComm hgUSB;
		frmMain hgFrmMain;

		/// <summary>
		/// After Load all three fields refer to the same bitmap, the one pictureBox1 displays.
		/// </summary>
		private Bitmap GridMap;
		private Bitmap GraphMap;
		private Bitmap GraphMap2;

		Pen GridPen;
		Pen GrayPen;
		Pen BlackPen;
		Pen RedPen;
		Pen BluePen;
		Pen DarkBluePen;
		Pen BrownPen;
		Pen GridPen_MidX;
		Pen GridPen_MidY;
		Brush RedBrush;
		Brush BlueBrush;
		Brush DarkBlueBrush;
		Brush BrownBrush;
		/// <summary>
		/// An alpha of 100 out of 255 makes the brushes built from these colours translucent, so
		/// filled shapes leave the grid visible.
		/// </summary>
		Color RedColor;
		Color BlueColor;
		Color DarkBlueColor;
		Color BrownColor;

		PictureBox PictureBoxMain;

		/// <summary>
		/// Zero until Load runs; DrawAngle and the public ScreenX and ScreenY depend on Load having
		/// set them.
		/// </summary>
		int iScreenX;
		int iScreenY;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// A closed view stops taking the device's replies and gives back its bitmap, pens
				// and brushes.
				hgUSB.OnDataReceived -= new DataReceivedEventHandler(IncommingDataHandler);
				// The null checks matter because Load stops at its first exception, which can
				// leave some of these objects uncreated. GraphMap and GraphMap2 are not listed,
				// since they share GridMap's bitmap.
				foreach (IDisposable d in new IDisposable[] { GridMap, GridPen, GrayPen, BlackPen, RedPen, BluePen, DarkBluePen, BrownPen,
					GridPen_MidX, GridPen_MidY, RedBrush, BlueBrush, DarkBlueBrush, BrownBrush })
					if (d != null) d.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewSimulation));
			this.btnFullScreen = new System.Windows.Forms.Button();
			this.btnNormal = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnFullScreen
			// 
			this.btnFullScreen.Location = new System.Drawing.Point(14, 29);
			this.btnFullScreen.Name = "btnFullScreen";
			this.btnFullScreen.Size = new System.Drawing.Size(87, 21);
			this.btnFullScreen.TabIndex = 0;
			this.btnFullScreen.Text = "&Full Screen";
			this.btnFullScreen.UseVisualStyleBackColor = true;
			this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
			// 
			// btnNormal
			// 
			this.btnNormal.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnNormal.Location = new System.Drawing.Point(124, 29);
			this.btnNormal.Name = "btnNormal";
			this.btnNormal.Size = new System.Drawing.Size(87, 21);
			this.btnNormal.TabIndex = 1;
			this.btnNormal.Text = "&Normal";
			this.btnNormal.UseVisualStyleBackColor = true;
			this.btnNormal.Click += new System.EventHandler(this.btnNormal_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(214, 0);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(101, 50);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// frmViewSimulation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnNormal;
			this.ClientSize = new System.Drawing.Size(414, 90);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnNormal);
			this.Controls.Add(this.btnFullScreen);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmViewSimulation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "frmViewSimulation";
			this.Load += new System.EventHandler(this.frmViewSimulation_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmViewSimulation_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		public int ScreenX
		{
			get {return iScreenX;}
		}
		public int ScreenY
		{
			get {return iScreenY;}
		}

		FormState formState = new FormState();

		/// <summary>
		/// The parent is cast to frmMain, so any other Form type throws InvalidCastException; the
		/// handler is attached before the controls exist.
		/// </summary>
		public frmViewSimulation(Form pParent)
		{
			hgFrmMain = (frmMain) pParent;
			hgUSB = hgFrmMain.hgUSB;
			hgUSB.OnDataReceived+=new DataReceivedEventHandler(IncommingDataHandler);
			InitializeComponent();
		}
		private void btnFullScreen_Click(object sender, System.EventArgs e)
		{
			formState.Maximize(this);
		}

		private void btnNormal_Click(object sender, System.EventArgs e)
		{
			formState.Restore(this);
		}

		/// <summary>
		/// Every exception is swallowed, leaving the form partly set up; fields not yet reached
		/// stay null.
		/// </summary>
		private void frmViewSimulation_Load(object sender, System.EventArgs e)
		{
		
			try {

				formState.Maximize(this);
				iScreenX = WinApi.ScreenX;
				iScreenY = WinApi.ScreenY;

				string strText = "ScreenX: ";
				strText += iScreenX.ToString();
				strText += "\t";
				strText += "ScreenY: ";
				strText += iScreenY.ToString();

				Console.WriteLine(strText);


				// Bitmaps are sized to the screen rather than to the form, so one pixel of the
				// bitmap maps to one screen pixel once the picture box is placed at the origin.
				GridMap = new Bitmap(iScreenX, iScreenY);
				GraphMap = new Bitmap(iScreenX, iScreenY);

				PictureBoxMain = pictureBox1;

				GridPen = new Pen(Color.LightGray);
				GrayPen = new Pen(Color.DarkGray);
				BlackPen = new Pen(Color.Black);
				RedPen = new Pen(Color.Red);
				BluePen = new Pen(Color.Blue);
				DarkBluePen = new Pen(Color.DarkBlue);
				BrownPen = new Pen(Color.Brown);
				RedColor = Color.FromArgb(100, Color.Red);
				BlueColor = Color.FromArgb(100, Color.Blue);
				DarkBlueColor = Color.FromArgb(100, Color.DarkBlue);
				BrownColor = Color.FromArgb(100, Color.Brown);
				RedBrush = new SolidBrush(RedColor);
				BlueBrush = new SolidBrush(BlueColor);
				DarkBlueBrush = new SolidBrush(DarkBlueColor);
				BrownBrush = new SolidBrush(BrownColor);


				Graphics g = Graphics.FromImage(GridMap);
				g.Clear(Color.Tan);
				g.DrawRectangle(GridPen, 0, 0, iScreenX, iScreenY);
				
				GridPen_MidX = new Pen(Color.Green);
				GridPen_MidY = new Pen(Color.Green);
				
				// These draw the horizontal and vertical centre lines, then the two diagonals; the
				// -1 keeps the end points on the last pixel row and column.
				g.DrawLine(GridPen_MidX, 0, iScreenY/2, iScreenX-1, iScreenY/2);
				g.DrawLine(GridPen_MidY, iScreenX/2, 0, iScreenX/2, iScreenY-1);
				g.DrawLine(GridPen_MidX, 0, 0, iScreenX-1, iScreenY-1);
				g.DrawLine(GridPen_MidX, iScreenX-1, 0, 0, iScreenY-1);

				// GDI+ clips to the bitmap, so only the part of this triangle that falls on screen
				// is filled.
				Point[] points = new Point[3];
				points[0].X = 0;
				points[0].Y = 0;
				points[1].X = 10000;
				points[1].Y = 500;
				points[2].X = 5000;
				points[2].Y = 5000;
				g.FillPolygon(BrownBrush, points);
				g.Dispose();


				// The picture box covers the screen from the client origin; since it is not
				// resized later, switching to Normal only shows its top-left part.
				PictureBoxMain.Width = iScreenX;
				PictureBoxMain.Height = iScreenY;
				Point location = new Point();
				location.X = 0;
				location.Y = 0;
				PictureBoxMain.Location = location;
				PictureBoxMain.Image = GridMap;
				// GraphMap and GraphMap2 now point at the bitmap that is shown, so drawing into
				// either one changes the visible image; the bitmap GraphMap held is given back.
				GraphMap.Dispose();
				GraphMap = GridMap;
				GraphMap2 = GridMap;


			}
			catch (Exception){
				return;
			} 
		}

		private void frmViewSimulation_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape) // <ESC> 키가 눌러졌을 때
			{ 
				this.Close();
			}       
		}
		/// <summary>
		/// Each received packet is passed on, and the bool result is discarded.
		/// </summary>
		void IncommingDataHandler(object sender, hgData e)
		{
			In_dataAngle(e);
		}

		bool In_dataAngle(hgData e)
		{
			bool bResult = true;

			return bResult;
		}
		bool In_dataCoordinate(hgData e)
		{
			bool bResult = true;
			return bResult;
		}

		/// <summary>
		/// Fills the wedge between value-width/2 and value+width/2 degrees, measured from the x
		/// axis toward the bottom, with its apex at the top-left corner. With a 1920x1080 screen,
		/// theta1 is atan(1079/1919) ≈ 29.4°. For value 20 and width 10, the 15° edge hits the
		/// right side at (1919, 514) and the 25° edge at (1919, 894). Angles at or past theta1 hit
		/// the bottom instead; for example 45° gives (1079, 1079).
		/// </summary>
		bool DrawAngle(Graphics g, int camera, float value, float width, float depth)
		{
			bool bResult = false;
			try {
				int x = iScreenX - 1;
				int y = iScreenY - 1;
				// first angle
				double theta1 = Math.Atan((double) y / (double) x);		// 첫번째 사분면의 꺽이는 각도
				double theta2 = Math.Atan((double) x / (double) y);
				double theta3 = Math.Atan((double) y / (double) x);
				double theta4 = Math.Atan((double) x / (double) y);

				double Theta;
				// Converts degrees to radians before comparing with the atan results.
				double radian_start = ((double) value - width/2) * Math.PI / 180f;
				double radian_end = ((double) value + width/2) * Math.PI / 180f;

				Point[] points = new Point[3];
				// Set before the switch so that cameras 0 to 3 report true and any other value
				// reports false.
				bResult = true;
				switch (camera)
				{
					case 0:
						points[0].X = 0;
						points[0].Y = 0;
						Theta = radian_start;
						if (Theta < theta1)
						{
							points[1].X = x;
							points[1].Y = (int) (x * Math.Tan(Theta));
						}
						else
						{
							points[1].X = (int) (y * Math.Tan(Math.PI/2 - Theta));
							points[1].Y = y;
						}
						Theta = radian_end;
						if (Theta < theta1)
						{
							points[2].X = x;
							points[2].Y = (int) (x * Math.Tan(Theta));
						}
						else
						{
							points[2].X = (int) (y * Math.Tan(Math.PI/2 - Theta));
							points[2].Y = y;
						}
						g.FillPolygon(RedBrush, points);
						break;
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
					default:
						bResult = false;
						break;
				}

			}
			catch (Exception){
				return bResult;
			} 
			return bResult;
		}
		bool DrawCoordinate(Graphics g, int pair, float value, float width, float depth)
		{
			bool bResult = false;
			try {
				bResult = true;
			}
			catch (Exception){
				return bResult;
			} 
			return bResult;
		}

	}
}
