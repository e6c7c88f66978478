/*
 * Handles the distortion form's scalar parameters and its left and right auto data sweeps. Each
 * parameter button parses its box, keeps the value in a field, sends it under a fixed parameter
 * number and turns the text blue. Starting a sweep opens the camera view on that camera's Ct
 * curve, starts the pixel stream and saves the device's pixel limits. Each Check step then logs
 * readings into the grid, marks the cut and steps the mm value. Increase_AutoData ends the sweep
 * once mm passes 90 and restores the limits.
 */
using System.Drawing;
using System.Windows.Forms;
namespace welmeTix
{
	public partial class OLDfrmDistortion2 : OLDfrmV2Screen
	{
		/// <summary>
		/// NumberStyles.Number allows a sign, thousands separators and a decimal point, but the
		/// value must fit a ushort. Text such as "70000", "-1" or letters throws, and the empty
		/// catch drops it. The field and the device then keep their old value and the text keeps
		/// its colour. DataReceived writes device replies in black, so blue marks a value sent from
		/// here.
		/// </summary>
		private void btnLSpace_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLSpace = ushort.Parse(this.txtLSpace.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(171, System.BitConverter.GetBytes(this.mLSpace));
				this.txtLSpace.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRSpace_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRSpace = ushort.Parse(this.txtRSpace.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(172, System.BitConverter.GetBytes(this.mRSpace));
				this.txtRSpace.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnBSpace_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mBSpace = ushort.Parse(this.txtBSpace.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(173, System.BitConverter.GetBytes(this.mBSpace));
				this.txtBSpace.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnTSpace_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mTSpace = ushort.Parse(this.txtTSpace.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(174, System.BitConverter.GetBytes(this.mTSpace));
				this.txtTSpace.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// The LED focus pair is sent as ushorts under 124 and 125, the same way as the four spaces
		/// (171 to 174).
		/// </summary>
		private void btnLEDFocusEnable_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mFocusEnable = ushort.Parse(this.txtLEDFocusEnable.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(124, System.BitConverter.GetBytes(this.mFocusEnable));
				this.txtLEDFocusEnable.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnLEDFocusDistance_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mFocusDistance = ushort.Parse(this.txtLEDFocusDistance.Text, System.Globalization.NumberStyles.Number);
				this.SendDataUInt16(125, System.BitConverter.GetBytes(this.mFocusDistance));
				this.txtLEDFocusDistance.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// The focus ratios are Singles sent as four bytes under 244 and 245, so a fraction in the
		/// text is kept.
		/// </summary>
		private void btnLFocusRatio_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLFocusRatio = float.Parse(this.txtLFocusRatio.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(244, System.BitConverter.GetBytes(this.mLFocusRatio));
				this.txtLFocusRatio.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRFocusRatio_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRFocusRatio = float.Parse(this.txtRFocusRatio.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(245, System.BitConverter.GetBytes(this.mRFocusRatio));
				this.txtRFocusRatio.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Pink marks a running sweep. Both buttons are recoloured, so a sweep that a start has
		/// just stopped loses its colour too.
		/// </summary>
		private void Check_AutobtnColor()
		{
			try
			{
				if (this.mLAutoData_flag)
				{
					this.btnLAutoData.BackColor = Color.Pink;
				}
				else
				{
					this.btnLAutoData.BackColor = Color.Transparent;
				}
				if (this.mRAutoData_flag)
				{
					this.btnRAutoData.BackColor = Color.Pink;
				}
				else
				{
					this.btnRAutoData.BackColor = Color.Transparent;
				}
			}
			catch (System.Exception)
			{
			}
		}
		public void btnLAutoData_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Stops a running left sweep, or else starts one. Starting the left sweep also
				// stops a right one.
				if (this.mLAutoData_flag)
				{
					this.Enable_LAutoData(0);
				}
				else
				{
					this.Enable_LAutoData(1);
				}
				this.Check_AutobtnColor();
			}
			catch (System.Exception)
			{
				this.txtMM.Text = "ERROR";
			}
		}
		/// <summary>
		/// The step is parsed first, so bad MMInc text throws before any state changes and only
		/// ERROR appears in the MM box.
		/// </summary>
		private void Enable_LAutoData(byte En)
		{
			try
			{
				if (En > 0)
				{
					this.mMMInc = float.Parse(this.txtMMInc.Text, System.Globalization.NumberStyles.Number);
					// The limit is clamped to 1023, the last index of a 1024-sample curve, before
					// it is saved, so a larger device value is later restored as 1023.
					if (this.mLMax > 1023)
					{
						this.mLMax = 1023;
					}
					// A camera view is created when the main form has none, which is the case
					// after the view was closed. It is then set to the left Ct curve, the curve
					// the cut mark is taken from.
					if (this.pFrmMain.pFrmCameraView == null)
					{
						this.pFrmMain.pFrmCameraView = new OLDfrmCameraView(this.pFrmMain);
					}
					this.pFrmMain.pFrmCameraView.Show();
					this.pFrmMain.pFrmCameraView.btnCt_Click(null, null);
					this.pFrmMain.pFrmCameraView.btnLeft_Click(null, null);
					this.mPixelStart = true;
					this.SendPixelStart(this.mPixelStart);
					this.mLAutoData_flag = true;
					// The counters restart, mm goes back to 0 and the cut flag is set, so the
					// first reading already counts toward a cut.
					this.mSampling = 0;
					this.mInterval = 0;
					this.mCutEvent_flag = true;
					this.mMM = 0f;
					this.txtMM.Text = this.mMM.ToString();
					// The saved limits are the values the form held before the requests below are
					// answered. A stop writes them back to the device.
					this.mLMin_Save = this.mLMin;
					this.mLMax_Save = this.mLMax;
					// Only one sweep runs at a time. Starting the left sweep ends a right one and
					// sends its saved limits back, skipping any that are 0.
					if (this.mRAutoData_flag)
					{
						this.mRAutoData_flag = false;
						if (this.mRMin_Save != 0)
						{
							this.mRMin = this.mRMin_Save;
							this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin, System.BitConverter.GetBytes(this.mRMin));
						}
						if (this.mRMax_Save != 0)
						{
							this.mRMax = this.mRMax_Save;
							this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax, System.BitConverter.GetBytes(this.mRMax));
						}
					}
					// The replies arrive through DataReceived and update only mLMin and mLMax. The
					// saved copies change only at the next start.
					this.RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin);
					this.RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax);
				}
				else
				{
					this.mLAutoData_flag = false;
					// A saved value of 0 counts as nothing saved and is not sent, so stopping a
					// sweep that never started sends nothing.
					if (this.mLMin_Save != 0)
					{
						this.mLMin = this.mLMin_Save;
						this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin, System.BitConverter.GetBytes(this.mLMin));
					}
					if (this.mLMax_Save != 0)
					{
						this.mLMax = this.mLMax_Save;
						this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax, System.BitConverter.GetBytes(this.mLMax));
					}
				}
			}
			catch (System.Exception)
			{
				this.txtMM.Text = "ERROR";
			}
		}
		/// <summary>
		/// Runs one step of the left sweep. When P1 is 0 nothing happens and the interval count
		/// stands still. Otherwise the step acts on every (Interval + 1)-th call: with Interval 2
		/// the counter goes 0, 1, 2, acts on the third call and resets to 0.
		/// </summary>
		private void Check_LAutoData()
		{
			try
			{
				// All four boxes are parsed before anything changes, so one unparsable box makes
				// the whole step do nothing.
				if (this.mLAutoData_flag)
				{
					float p1 = float.Parse(this.txtLP1.Text, System.Globalization.NumberStyles.Number);
					float p2 = float.Parse(this.txtLP2.Text, System.Globalization.NumberStyles.Number);
					float pixel;
					float samplingLimit = ushort.Parse(this.txtSampling.Text, System.Globalization.NumberStyles.Number);
					float intervalLimit = ushort.Parse(this.txtInterval.Text, System.Globalization.NumberStyles.Number);
					// The pixel is the smaller of LP1 and LP2 when both are nonzero, and LP1
					// otherwise. LP1 310 with LP2 298 gives 298; LP1 310 with LP2 0 gives 310.
					pixel = 0f;
					if (p1 != 0f)
					{
						if (this.mInterval >= intervalLimit)
						{
							this.mInterval = 0;
							if (p1 != 0f)
							{
								if (p2 != 0f)
								{
									if (p1 < p2)
									{
										pixel = p1;
									}
									else
									{
										pixel = p2;
									}
								}
								else
								{
									pixel = p1;
								}
							}
							if (pixel != 0f)
							{
								// While a cut is open, each acting step adds a grid row. After
								// min(Sampling, 10) rows the cut closes, the mark moves to the
								// current Ct peak and mm steps on: Sampling 5 gives five rows, 20
								// gives ten and 0 gives one. The cut stays closed until
								// DataReceived sees LP1 or RP1 change, and until then each acting
								// step only re-marks the peak.
								if (this.mCutEvent_flag)
								{
									this.Set_LAutoData(pixel);
									this.mSampling += 1;
									if (this.mSampling >= samplingLimit || this.mSampling >= 10)
									{
										this.mSampling = 0;
										this.mCutEvent_flag = false;
										this.pFrmMain.pFrmCameraView.btnLeftCut_Max_Click(null, null);
										this.Increase_AutoData();
									}
								}
								else
								{
									this.pFrmMain.pFrmCameraView.btnLeftCut_Max_Click(null, null);
								}
							}
						}
						else
						{
							this.mInterval += 1;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Adds a row with "Left", the MM text as shown, this pixel under Left Pixel and 0 under
		/// Right Pixel. The row is then made the current and first shown cell, so the newest row
		/// stays in view.
		/// </summary>
		private void Set_LAutoData(float LP)
		{
			float otherPixel = 0f;
			this.dataGridView1.Rows.Add(new object[]
			{
				"Left",
				this.txtMM.Text,
				LP.ToString(),
				otherPixel.ToString()
			});
			this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].Cells[0];
			this.dataGridView1.FirstDisplayedCell = this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].Cells[0];
		}
		/// <summary>
		/// With step 5 from 0 the cuts fall at 0, 5 and so on up to 90. After the cut at 90, mm
		/// becomes 95, which is over 90, so mm resets and the running sweep stops and restores its
		/// limits, giving 19 cuts in all. A step of 0 or less never ends the sweep this way.
		/// </summary>
		private void Increase_AutoData()
		{
			this.mMM += this.mMMInc;
			this.txtMM.Text = this.mMM.ToString();
			if (this.mMM > 90f)
			{
				this.mMM = 0f;
				this.txtMM.Text = this.mMM.ToString();
				if (this.mLAutoData_flag)
				{
					this.Enable_LAutoData(0);
				}
				if (this.mRAutoData_flag)
				{
					this.Enable_RAutoData(0);
				}
				this.Check_AutobtnColor();
			}
		}
		/// <summary>
		/// The right-hand twin of the left toggle.
		/// </summary>
		private void btnRAutoData_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.mRAutoData_flag)
				{
					this.Enable_RAutoData(0);
				}
				else
				{
					this.Enable_RAutoData(1);
				}
				this.Check_AutobtnColor();
			}
			catch (System.Exception)
			{
				this.txtMM.Text = "ERROR";
			}
		}
		/// <summary>
		/// Mirrors Enable_LAutoData for the right camera, except that the right upper limit is
		/// clamped to 1022 rather than 1023.
		/// </summary>
		private void Enable_RAutoData(byte En)
		{
			try
			{
				if (En > 0)
				{
					this.mMMInc = float.Parse(this.txtMMInc.Text, System.Globalization.NumberStyles.Number);
					if (this.mRMax > 1022)
					{
						this.mRMax = 1022;
					}
					if (this.pFrmMain.pFrmCameraView == null)
					{
						this.pFrmMain.pFrmCameraView = new OLDfrmCameraView(this.pFrmMain);
					}
					this.pFrmMain.pFrmCameraView.Show();
					this.pFrmMain.pFrmCameraView.btnCt_Click(null, null);
					this.pFrmMain.pFrmCameraView.btnRight_Click(null, null);
					this.mPixelStart = true;
					this.SendPixelStart(this.mPixelStart);
					this.mRAutoData_flag = true;
					this.mSampling = 0;
					this.mInterval = 0;
					this.mCutEvent_flag = true;
					this.mMM = 0f;
					this.txtMM.Text = this.mMM.ToString();
					this.mRMin_Save = this.mRMin;
					this.mRMax_Save = this.mRMax;
					if (this.mLAutoData_flag)
					{
						this.mLAutoData_flag = false;
						if (this.mLMin_Save != 0)
						{
							this.mLMin = this.mLMin_Save;
							this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMin, System.BitConverter.GetBytes(this.mLMin));
						}
						if (this.mLMax_Save != 0)
						{
							this.mLMax = this.mLMax_Save;
							this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopLMax, System.BitConverter.GetBytes(this.mLMax));
						}
					}
					this.RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin);
					this.RequestData((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax);
				}
				else
				{
					this.mRAutoData_flag = false;
					if (this.mRMin_Save != 0)
					{
						this.mRMin = this.mRMin_Save;
						this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMin, System.BitConverter.GetBytes(this.mRMin));
					}
					if (this.mRMax_Save != 0)
					{
						this.mRMax = this.mRMax_Save;
						this.SendDataUInt16((byte)hgSeldelioParam.ECfgApplication.ApolloOptionCustomAutoDLollipopRMax, System.BitConverter.GetBytes(this.mRMax));
					}
				}
			}
			catch (System.Exception)
			{
				this.txtMM.Text = "ERROR";
			}
		}
		/// <summary>
		/// Steps like Check_LAutoData, but reads RP1 and RP2, logs under Right Pixel and marks the
		/// right cut.
		/// </summary>
		private void Check_RAutoData()
		{
			try
			{
				if (this.mRAutoData_flag)
				{
					float p1 = float.Parse(this.txtRP1.Text, System.Globalization.NumberStyles.Number);
					float p2 = float.Parse(this.txtRP2.Text, System.Globalization.NumberStyles.Number);
					float pixel;
					float samplingLimit = ushort.Parse(this.txtSampling.Text, System.Globalization.NumberStyles.Number);
					float intervalLimit = ushort.Parse(this.txtInterval.Text, System.Globalization.NumberStyles.Number);
					pixel = 0f;
					if (p1 != 0f)
					{
						if (this.mInterval >= intervalLimit)
						{
							this.mInterval = 0;
							if (p1 != 0f)
							{
								if (p2 != 0f)
								{
									if (p1 < p2)
									{
										pixel = p1;
									}
									else
									{
										pixel = p2;
									}
								}
								else
								{
									pixel = p1;
								}
							}
							if (pixel != 0f)
							{
								if (this.mCutEvent_flag)
								{
									this.Set_RAutoData(pixel);
									this.mSampling += 1;
									if (this.mSampling >= samplingLimit || this.mSampling >= 10)
									{
										this.mSampling = 0;
										if (this.mCutEvent_flag)
										{
											this.mCutEvent_flag = false;
											this.pFrmMain.pFrmCameraView.btnRightCut_Max_Click(null, null);
											this.Increase_AutoData();
										}
									}
								}
								else
								{
									this.pFrmMain.pFrmCameraView.btnRightCut_Max_Click(null, null);
								}
							}
						}
						else
						{
							this.mInterval += 1;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Writes the same row as Set_LAutoData, with the pixel under Right Pixel and 0 under Left
		/// Pixel.
		/// </summary>
		private void Set_RAutoData(float RP)
		{
			float otherPixel = 0f;
			this.dataGridView1.Rows.Add(new object[]
			{
				"Right",
				this.txtMM.Text,
				otherPixel.ToString(),
				RP.ToString()
			});
			this.dataGridView1.CurrentCell = this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].Cells[0];
			this.dataGridView1.FirstDisplayedCell = this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].Cells[0];
		}
		/// <summary>
		/// A running pixel stream is stopped first, so after this click the two streams are never
		/// both on. The degree flag then toggles from its current value.
		/// </summary>
		private void btnDegreeStart_Click(object sender, System.EventArgs e)
		{
			if (this.mPixelStart)
			{
				this.mPixelStart = !this.mPixelStart;
				this.SendPixelStart(this.mPixelStart);
			}
			this.mDegreeStart = !this.mDegreeStart;
			this.SendDegreeStart(this.mDegreeStart);
		}
		/// <summary>
		/// User corner, MK and PK are sent as Singles, under 208 to 210 for the left camera and 224
		/// to 226 for the right.
		/// </summary>
		private void btnLUserCorner_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLeftUserCorner = float.Parse(this.txtLUserCorner.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(208, System.BitConverter.GetBytes(this.mLeftUserCorner));
				this.txtLUserCorner.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnLUserMK_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLeftUserMK = float.Parse(this.txtLUserMK.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(209, System.BitConverter.GetBytes(this.mLeftUserMK));
				this.txtLUserMK.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnLUserPK_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLeftUserPK = float.Parse(this.txtLUserPK.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(210, System.BitConverter.GetBytes(this.mLeftUserPK));
				this.txtLUserPK.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRUserCorner_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRightUserCorner = float.Parse(this.txtRUserCorner.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(224, System.BitConverter.GetBytes(this.mRightUserCorner));
				this.txtRUserCorner.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRUserMK_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRightUserMK = float.Parse(this.txtRUserMK.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(225, System.BitConverter.GetBytes(this.mRightUserMK));
				this.txtRUserMK.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRUserPK_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRightUserPK = float.Parse(this.txtRUserPK.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(226, System.BitConverter.GetBytes(this.mRightUserPK));
				this.txtRUserPK.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// The lens pixel values use 246 and 247, and their bases 250 and 251, left then right.
		/// </summary>
		private void btnLLensPixel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLLensPixel = float.Parse(this.txtLLensPixel.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(246, System.BitConverter.GetBytes(this.mLLensPixel));
				this.txtLLensPixel.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRLensPixel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRLensPixel = float.Parse(this.txtRLensPixel.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(247, System.BitConverter.GetBytes(this.mRLensPixel));
				this.txtRLensPixel.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnLLensPixelBasis_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mLLensPixelBasis = float.Parse(this.txtLLensPixelBasis.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(250, System.BitConverter.GetBytes(this.mLLensPixelBasis));
				this.txtLLensPixelBasis.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		private void btnRLensPixelBasis_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mRLensPixelBasis = float.Parse(this.txtRLensPixelBasis.Text, System.Globalization.NumberStyles.Number);
				this.SendDataSingle(251, System.BitConverter.GetBytes(this.mRLensPixelBasis));
				this.txtRLensPixelBasis.ForeColor = Color.Blue;
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Asks the device for parameter 242, and DataReceived puts the reply into the LShiftAngle
		/// field and box. The right button does the same with 243.
		/// </summary>
		private void btnLShiftAngle_Click(object sender, System.EventArgs e)
		{
			this.RequestData(242);
		}
		private void btnRShiftAngle_Click(object sender, System.EventArgs e)
		{
			this.RequestData(243);
		}
		/// <summary>
		/// The shift pixel buttons send only the requests 248 and 249.
		/// </summary>
		private void btnLShiftPixel_Click(object sender, System.EventArgs e)
		{
			this.RequestData(248);
		}
		private void btnRShiftPixel_Click(object sender, System.EventArgs e)
		{
			this.RequestData(249);
		}
	}
}
