/*
 * Shows a lens graph bitmap in a 500x500 picture box and, when the form closes, clears the
 * reference that its owning distortion form holds to it. One of two parent form types creates it,
 * passing a side string and a flag that together pick which field on the parent refers to this
 * window. DrawGraph keeps the bitmap in the left or right field and displays it. The FormClosing
 * handler then sets the matching parent field to null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace welmeTix
{
    public class OLDfrmDistortionGraph : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Drawing.Bitmap GraphLensLeft;
        private System.Drawing.Bitmap GraphLensRight;
        private OLDfrmDistortion1 pParent1 ;
        private OLDfrmDistortion2 pParent2 ;
        private string type;
        /// <summary>
        /// Set to 1 by the OLDfrmDistortion1 constructor and to 2 by the OLDfrmDistortion2 one; it
        /// decides which parent the closing handler updates.
        /// </summary>
        private int D1orD2;
        /// <summary>
        /// Only read when the parent is OLDfrmDistortion2, which has separate fields for the graph6
        /// windows.
        /// </summary>
        private bool ForGraph6;
        private System.Drawing.Pen GrayPen;
        private System.Drawing.Pen BlackPen;
        private System.Drawing.Pen BluePen;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Both parent constructors create the three pens together, so checking GrayPen alone
            // covers all of them.
            if (disposing && (GrayPen != null))
            {
                GrayPen.Dispose();
                BlackPen.Dispose();
                BluePen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(500, 500);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // frmDistortionGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(522, 521);
            this.Controls.Add(this.pictureBox1);
            this.Name = "frmDistortionGraph";
            this.Text = "frmD2Graph";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmD2Graph_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        public OLDfrmDistortionGraph()
        {
         
            InitializeComponent();
        }

        public OLDfrmDistortionGraph(OLDfrmDistortion2 p,string Type,bool forGraph6)
        {
            this.pParent2 =p;
            this.D1orD2=2;
            this.ForGraph6 = forGraph6;
            this.type = Type;
            InitializeComponent();

            this.GrayPen = new Pen(Color.DarkGray);
            this.BlackPen = new Pen(Color.Black);
            this.BluePen = new Pen(Color.Blue);
        }

        public OLDfrmDistortionGraph(OLDfrmDistortion1 p, string Type, bool forGraph6)
        {
            this.pParent1 = p;
            this.D1orD2 = 1;
            this.ForGraph6 = forGraph6;
            this.type = Type;
            InitializeComponent();

            this.GrayPen = new Pen(Color.DarkGray);
            this.BlackPen = new Pen(Color.Black);
            this.BluePen = new Pen(Color.Blue);
        }
        
        /// <summary>
        /// The comparison is exact and case-sensitive, so any type other than "Left" goes to the
        /// right-lens field and display.
        /// </summary>
        public void DrawGraph(System.Drawing.Bitmap map)
        {
            if (type == "Left")
            {
                this.GraphLensLeft = map;
            }
            else
            {
                this.GraphLensRight = map;
            }
             
            if (type == "Left")
            {
                this.pictureBox1.Image       = this.GraphLensLeft;
            }
            else
            {
                this.pictureBox1.Image       = this.GraphLensRight;
            }

        }


        /// <summary>
        /// Clears exactly one parent field, chosen by parent kind, side and ForGraph6; for example,
        /// a OLDfrmDistortion2 parent with type "Right" and forGraph6 true gets pFrmRightGraph6 set
        /// to null.
        /// </summary>
        private void frmD2Graph_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (D1orD2 == 1)
            {
                if (type == "Left")
                {
                    pParent1.pFrmLeftGraph = null;
                }
                else
                {
                    pParent1.pFrmRightGraph = null;
                }
            }
            else
            {
                if (type == "Left")
                {
                    // The graph6 and plain left windows are tracked in separate parent fields, so
                    // each window clears only its own.
                    if (ForGraph6)
                    {
                        pParent2.pFrmLeftGraph6 = null;
                    }
                    else
                    {
                        pParent2.pFrmLeftGraph = null;
                    }
                }
                else
                {
                    if (ForGraph6)
                    {
                        pParent2.pFrmRightGraph6 = null;
                    }
                    else
                    {
                        pParent2.pFrmRightGraph = null;
                    }
                }               
            }
        
        }
    }
}
