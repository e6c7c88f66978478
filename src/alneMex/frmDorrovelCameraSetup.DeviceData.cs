/*
 * Routes each device message to form fields and controls. It switches first on the message's Mode
 * and then, independently, on its Module, so one message can act in both switches. Modes 0x61 and
 * 0x62 carry one row of image or mask bytes. Modules 0xF0 and 0xF5 to 0xF8 carry user settings and
 * per-camera values, and modules 0xE5 to 0xE8 carry per-camera arrays. The flags bLT, bRT, bRB and
 * bLB, together with CheckOnlyOneCamera, decide whether a camera's values reach the shared numeric
 * controls, where green marks a Received value and blue a RequestSent one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace alneMex
{
	public partial class frmDorrovelCameraSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs once for each message and returns nothing. Its results land in fields such as
		/// ImageValue, ImageMask, the Cam*_Min and Cam*_Max values and the *_bool and *_temp_cnt
		/// pairs, and in controls reached through the Set*Invoke helpers. e.Data carries a single
		/// value, while e.LongData carries a byte block whose first e.LongDataLen bytes the row
		/// loops read.
		/// </summary>
		private void IncommingDataHandler(object sender, hgData e)
		{
			// Row index read from the start of LongData; both the image case and the mask case use
			// it.
			uint nLine;

			// Mode alone decides the row handling here. The Module is checked only to set the
			// small-image flag.
			switch (e.Mode)
			{
				case 0x61:		// Image Data
					// BitConverter reads bytes 0 and 1 in the machine's byte order, so on a
					// little-endian machine the bytes 05 00 give row 5.
					nLine = BitConverter.ToUInt16(e.LongData, 0);
					// Image rows are dropped while ImageValue is null, but the small-image flag
					// below is still recomputed for them.
					if (ImageValue != null)
					{
						// Each byte goes to two neighbouring positions of the second dimension, so
						// row 5 fills positions 10 and 11 and the stored image has twice as many
						// rows as arrive. LongDataLen must not exceed the first dimension and
						// nLine * 2 + 1 must fit the second, or an IndexOutOfRangeException is
						// thrown.
						for (int i = 0; i < e.LongDataLen; i++)
						{
							ImageValue[i, nLine * 2] = e.LongData[i];
							ImageValue[i, nLine * 2 + 1] = e.LongData[i];
						}
					}
					// The flag becomes true only when CheckOnlyOneCamera returns true and the row
					// came from the image module of the flagged camera: 0xE5 for LT, 0xE6 for RT,
					// 0xE7 for RB and 0xE8 for LB. For example, bRT with module 0xE6 sets it,
					// while bRT with module 0xE5 leaves it false.
					if (CheckOnlyOneCamera() == true)
					{
						// Cleared first, so a row from a module that matches no set camera flag
						// leaves it false.
						ReceivedCameraImageSmall = false;
						if ((this.bLT == true) && (e.Module == 0xE5))
						{
							ReceivedCameraImageSmall = true;
						}
						else if ((this.bRT == true) && (e.Module == 0xE6))
						{
							ReceivedCameraImageSmall = true;
						}
						else if ((this.bRB == true) && (e.Module == 0xE7))
						{
							ReceivedCameraImageSmall = true;
						}
						else if ((this.bLB == true) && (e.Module == 0xE8))
						{
							ReceivedCameraImageSmall = true;
						}
					}
					else
					{
						// Cleared whenever CheckOnlyOneCamera returns false, whichever module sent
						// the row.
						ReceivedCameraImageSmall = false;
					}
					break;
				case 0x62:		// Mask Data
					// Mask rows use the same layout and line doubling as image rows. ImageMask has
					// no null guard here, so it must be allocated before any 0x62 message arrives.
					nLine = BitConverter.ToUInt16(e.LongData, 0);
					for (int i = 0; i < e.LongDataLen; i++)
					{
						ImageMask[i, nLine * 2] = e.LongData[i];
						ImageMask[i, nLine * 2 + 1] = e.LongData[i];
					}
					// Set after every mask row, so it means at least one row was written, not that
					// every row has arrived.
					ReceivedMask = true;
					break;
			}

			// This switch runs for every message, including the rows handled above. A 0x61 row
			// from module 0xE5 matches none of that module's modes below, so only the first switch
			// acts on it.
			switch (e.Module)
			{
				case 0xF0:	// USER
					switch (e.Mode)
					{
						case 0x78: // USER
							// Stored whatever the status, and no control is updated.
							Cross_data = e.Data;
							break;
						case 0x40:
							// Calls SetButtonInvoke with false for the memory backup, camera
							// backup and camera save buttons. No case in this method passes true
							// for them.
							SetButtonInvoke(btnBackup_mem, false);
							SetButtonInvoke(btnCam_backup, false);
							SetButtonInvoke(btnCam_Save, false);
							break;
						case 0x91: // USB On/Off
							// Any value other than 0 reads as ON. Every status other than Received
							// takes the blue branch, not just RequestSent.
							if (e.Status == DataStatusType.Received)
							{
								if (e.Data == 0)
									SetTextInvoke(txtUSB, "OFF", Color.Green);
								else
									SetTextInvoke(txtUSB, "ON", Color.Green);
							}
							else
							{
								if (e.Data == 0)
									SetTextInvoke(txtUSB, "OFF", Color.Blue);
								else
									SetTextInvoke(txtUSB, "ON", Color.Blue);
							}
							break;
						case 0xFB:		// AF MODE
							// Only Received values move the radio buttons. Values 0, 1 and 2
							// select exactly one of the three, and any other value leaves the
							// current selection as it was.
							if (e.Status == DataStatusType.Received)
							{
								if (e.Data == 0)
								{
									SetRadioButtonInvoke(rbSetAuto, true);
									SetRadioButtonInvoke(rbSetSemiAuto, false);
									SetRadioButtonInvoke(rbSetMenual, false);
								}
								else if (e.Data == 1)
								{
									SetRadioButtonInvoke(rbSetAuto, false);
									SetRadioButtonInvoke(rbSetSemiAuto, true);
									SetRadioButtonInvoke(rbSetMenual, false);
								}
								else if (e.Data == 2)
								{
									SetRadioButtonInvoke(rbSetAuto, false);
									SetRadioButtonInvoke(rbSetSemiAuto, false);
									SetRadioButtonInvoke(rbSetMenual, true);
								}
							}
							break;
						default:
							break;
					}
					break;
				//
				// LT
				//
				case 0xF5:
					// Values for the LT camera. Min and max (0x50, 0x51) are stored and shown
					// whatever the selection or status. The other settings reach the shared
					// controls only when CheckOnlyOneCamera returns true and bLT is set, so
					// another camera's values do not overwrite what LT shows.
					switch (e.Mode)
					{
						case 0x50: // LT min value
							// Cam0 belongs to LT, matching image module 0xE5 and the Cam0 arrays
							// filled further down.
							this.Cam0_Min = e.Data;
							SetLabelInvoke(lblMinLT, e.Data.ToString());
							break;
						case 0x51: // LT max value
							this.Cam0_Max = e.Data;
							SetLabelInvoke(lblMaxLT, e.Data.ToString());
							break;
						case 0x52: // Cycle Rate
							// A Received value is painted green and a RequestSent value blue; any
							// other status leaves numCtRate unchanged.
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x92: // Exposure Time
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								// A Received exposure is shown only while EXP_temp_cnt is 0 or 1,
								// so at 2 or more it is dropped. A RequestSent value is shown
								// regardless of the counter.
								if ((e.Status == DataStatusType.Received) && (EXP_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Blue);
								}
							}
							// These two lines run even when LT is not the selected camera. An
							// exposure message from any of the four camera modules therefore
							// resets EXP_temp_cnt to 0, and the next Received value can be shown
							// again.
							this.EXP_bool = true;
							this.EXP_temp_cnt = 0;
							break;
						case 0x93: // GAIN
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								// Same counter rule as exposure, using GAIN_temp_cnt; the reset
								// below also runs for every camera.
								if ((e.Status == DataStatusType.Received) && (GAIN_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Blue);
								}
							}
							this.GAIN_bool = true;
							this.GAIN_temp_cnt = 0;
							break;
						// X Start and Y Start follow the same counter rule, through
						// XStart_temp_cnt and YStart_temp_cnt.
						case 0x94: // X Start
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if ((e.Status == DataStatusType.Received) && (XStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.XStart_bool = true;
							this.XStart_temp_cnt = 0;
							break;
						case 0x95: // Y Start
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if ((e.Status == DataStatusType.Received) && (YStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.YStart_bool = true;
							this.YStart_temp_cnt = 0;
							break;
						case 0x96: // X resolution
							// X resolution, like HBLANK, VBLANK and AGC below, has no counter:
							// every Received or RequestSent value from the selected camera is
							// shown.
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x97: // Y resolution
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Green);
									// Only a Received value changes bIsUsing10Lines. Exactly 10
									// sets it, any other value clears it, and a RequestSent value
									// leaves it as it was.
									if (e.Data == 10)
									{
										this.bIsUsing10Lines = true;
									}
									else
									{
										this.bIsUsing10Lines = false;
									}
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x98: // HBLANK
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x99: // VBLANK
							if (CheckOnlyOneCamera() == true && bLT == true)
							{

								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9B: // AGC Gain
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9A: // SEN MODE
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
							}
							break;
						case 0x9D: // Cap Control 2
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
								// numMinimumLevel uses the same counter rule through
								// MinimumLevel_temp_cnt, and the pair below is reset whichever
								// camera sent the value.
								if ((e.Status == DataStatusType.Received) && (MinimumLevel_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Blue);
								}
							}
							this.MinimumLevel_bool = true;
							this.MinimumLevel_temp_cnt = 0;
							break;
						case 0xA0: // EEPROM WRITE START
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
							}
							break;
						case 0xA1: // EEPROM WRITE END
							if (CheckOnlyOneCamera() == true && bLT == true)
							{
							}
							break;
						default:
							break;
					}
					break;
				//
				// RT
				// 
				case 0xF6:
					// RT values follow the LT rules with bRT and the Cam1 fields. This block also
					// handles the model code, which no other module handles.
					switch (e.Mode)
					{
						case 0x42: // Camera model
							// A model code of 0x113A sets CAM_Model to 2 and every other value
							// sets 0, whatever the status and without checking the camera
							// selection.
							if (e.Data == 0x113A) CAM_Model = 2;
							else CAM_Model = 0;
							break;
						case 0x50: // RT min value
							// Cam1 belongs to RT, matching image module 0xE6.
							this.Cam1_Min = e.Data;
							SetLabelInvoke(lblMinRT, e.Data.ToString());
							break;
						case 0x51: // RT max value
							this.Cam1_Max = e.Data;
							SetLabelInvoke(lblMaxRT, e.Data.ToString());
							break;
						case 0x52: // Cycle Rate
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x92: // Exposure Time
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								// RT exposure, gated by bRT. The counter reset after this block
								// still runs when RT is not selected.
								if ((e.Status == DataStatusType.Received) && (EXP_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Blue);
								}
							}
							this.EXP_bool = true;
							this.EXP_temp_cnt = 0;
							break;
						case 0x93: // GAIN
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								// A Received gain is dropped while GAIN_temp_cnt is above 1.
								if ((e.Status == DataStatusType.Received) && (GAIN_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Blue);
								}
							}
							this.GAIN_bool = true;
							this.GAIN_temp_cnt = 0;
							break;
						case 0x94: // X Start
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if ((e.Status == DataStatusType.Received) && (XStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.XStart_bool = true;
							this.XStart_temp_cnt = 0;
							break;
						case 0x95: // Y Start
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if ((e.Status == DataStatusType.Received) && (YStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.YStart_bool = true;
							this.YStart_temp_cnt = 0;
							break;
						case 0x96: // X resolution
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								// Received is painted green and RequestSent blue, as for the LT
								// camera.
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x97: // Y resolution
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Green);
									// bIsUsing10Lines is one flag shared by all four cameras. The
									// last Received Y resolution from whichever camera is selected
									// decides it.
									if (e.Data == 10)
									{
										this.bIsUsing10Lines = true;
									}
									else
									{
										this.bIsUsing10Lines = false;
									}
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x98: // HBLANK
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x99: // VBLANK
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9B: // AGC Gain
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9A: // SEN MODE
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
							}
							break;
						case 0x9D: // Cap Control 2
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
								// Same MinimumLevel_temp_cnt rule as for LT.
								if ((e.Status == DataStatusType.Received) && (MinimumLevel_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Blue);
								}
							}
							this.MinimumLevel_bool = true;
							this.MinimumLevel_temp_cnt = 0;
							break;
						case 0xA0: // EEPROM WRITE START
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
							}
							break;
						case 0xA1: // EEPROM WRITE END
							if (CheckOnlyOneCamera() == true && bRT == true)
							{
							}
							break;
					}
					break;

				//
				// RB
				//
				case 0xF7:
					// RB values use bRB and the Cam2 fields, with the same gating and colour rules
					// as LT and RT.
					switch (e.Mode)
					{
						case 0x50: // RB min value
							// Cam2 belongs to RB, matching image module 0xE7.
							this.Cam2_Min = e.Data;
							SetLabelInvoke(lblMinRB, e.Data.ToString());
							break;
						case 0x51: // RB max value
							this.Cam2_Max = e.Data;
							SetLabelInvoke(lblMaxRB, e.Data.ToString());
							break;
						case 0x52: // Cycle Rate
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x92: // Exposure Time
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								// RB exposure. A counter of 2 or more suppresses only the green
								// Received display, not the reset that follows.
								if ((e.Status == DataStatusType.Received) && (EXP_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Blue);
								}
							}
							this.EXP_bool = true;
							this.EXP_temp_cnt = 0;
							break;
						case 0x93: // GAIN
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if ((e.Status == DataStatusType.Received) && (GAIN_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Blue);
								}
							}
							this.GAIN_bool = true;
							this.GAIN_temp_cnt = 0;
							break;
						case 0x94: // X Start
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if ((e.Status == DataStatusType.Received) && (XStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.XStart_bool = true;
							this.XStart_temp_cnt = 0;
							break;
						case 0x95: // Y Start
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if ((e.Status == DataStatusType.Received) && (YStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.YStart_bool = true;
							this.YStart_temp_cnt = 0;
							break;
						case 0x96: // X resolution
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x97: // Y resolution
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Green);
									// Same 10-line rule: only a Received value from RB, while RB
									// is selected, changes the flag.
									if (e.Data == 10)
									{
										this.bIsUsing10Lines = true;
									}
									else
									{
										this.bIsUsing10Lines = false;
									}
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x98: // HBLANK
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x99: // VBLANK
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9B: // AGC Gain
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9A: // SEN MODE
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
							}
							break;
						case 0x9D: // Cap Control 2
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
								// Same MinimumLevel_temp_cnt rule as the other cameras.
								if ((e.Status == DataStatusType.Received) && (MinimumLevel_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Blue);
								}
							}
							this.MinimumLevel_bool = true;
							this.MinimumLevel_temp_cnt = 0;
							break;
						case 0xA0: // EEPROM WRITE START
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
							}
							break;
						case 0xA1: // EEPROM WRITE END
							if (CheckOnlyOneCamera() == true && bRB == true)
							{
							}
							break;
						default:
							break;
					}
					break;

				//
				// LB
				//
				case 0xF8:
					// LB values use bLB and the Cam3 fields, with the same rules as the other
					// three cameras.
					switch (e.Mode)
					{
						case 0x50: // LB min value
							// Cam3 belongs to LB, matching image module 0xE8.
							this.Cam3_Min = e.Data;
							SetLabelInvoke(lblMinLB, e.Data.ToString());
							break;
						case 0x51: // LB max value
							this.Cam3_Max = e.Data;
							SetLabelInvoke(lblMaxLB, e.Data.ToString());
							break;
						case 0x52: // Cycle Rate
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numCtRate, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x92: // Exposure Time
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if ((e.Status == DataStatusType.Received) && (EXP_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numEXPO, (decimal)e.Data, Color.Blue);
								}
							}
							this.EXP_bool = true;
							this.EXP_temp_cnt = 0;
							break;
						case 0x93: // GAIN
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if ((e.Status == DataStatusType.Received) && (GAIN_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numGAIN, (decimal)e.Data, Color.Blue);
								}
							}
							// These two assignments are in the reverse order from the other
							// blocks. That has no effect, since nothing reads them in between.
							this.GAIN_temp_cnt = 0;
							this.GAIN_bool = true;
							break;
						case 0x94: // X Start
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if ((e.Status == DataStatusType.Received) && (XStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.XStart_bool = true;
							this.XStart_temp_cnt = 0;
							break;
						case 0x95: // Y Start
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if ((e.Status == DataStatusType.Received) && (YStart_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYStart, (decimal)e.Data, Color.Blue);
								}
							}
							this.YStart_bool = true;
							this.YStart_temp_cnt = 0;
							break;
						case 0x96: // X resolution
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numXRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x97: // Y resolution
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Green);
									// As for the other cameras, a Received value of exactly 10
									// sets bIsUsing10Lines and any other Received value clears it.
									if (e.Data == 10)
									{
										this.bIsUsing10Lines = true;
									}
									else
									{
										this.bIsUsing10Lines = false;
									}
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numYRESOL, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x98: // HBLANK
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numHBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x99: // VBLANK
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numVBLANK, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9B: // AGC Gain
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								if (e.Status == DataStatusType.Received)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Green);
								}
								else if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numAGC, (decimal)e.Data, Color.Blue);
								}
							}
							break;
						case 0x9A: // SEN MODE
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
							}
							break;
						case 0x9D: // Cap Control 2
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
								// The MinimumLevel_temp_cnt rule here matches the LT, RT and RB
								// blocks.
								if ((e.Status == DataStatusType.Received) && (MinimumLevel_temp_cnt <= 1))
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Green);
								}
								if (e.Status == DataStatusType.RequestSent)
								{
									SetNumericUpDownInvoke(numMinimumLevel, (decimal)e.Data, Color.Blue);
								}
							}
							this.MinimumLevel_bool = true;
							this.MinimumLevel_temp_cnt = 0;
							break;
						case 0xA0: // EEPROM WRITE START
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
							}
							break;
						case 0xA1: // EEPROM WRITE END
							if (CheckOnlyOneCamera() == true && bLB == true)
							{
							}
							break;
						default:
							break;
					}
					break;

				// Modules 0xE5 to 0xE8 map to Cam0 to Cam3, in the same LT, RT, RB, LB order as
				// the min and max fields. Modes 0x20, 0x21 and 0x22 pick the DF, CT and FD array,
				// and any other mode from these modules does nothing here.
				case 0xE5:		// LT Image Data
					switch (e.Mode)
					{
						case 0x20:
							// CopyArray receives LongData first and the target array second;
							// LongDataLen is not passed to it.
							CopyArray(e.LongData, Cam0_DF);
							break;
						case 0x21:
							CopyArray(e.LongData, Cam0_CT);
							break;
						case 0x22:
							CopyArray(e.LongData, Cam0_FD);
							break;
					}
					break;
				case 0xE6:		// RT Image Data
					switch (e.Mode)
					{
						case 0x20:
							// RT arrays, in the same mode order as LT.
							CopyArray(e.LongData, Cam1_DF);
							break;
						case 0x21:
							CopyArray(e.LongData, Cam1_CT);
							break;
						case 0x22:
							CopyArray(e.LongData, Cam1_FD);
							break;
					}
					break;
				case 0xE7:		// RB Image Data
					switch (e.Mode)
					{
						case 0x20:
							// RB arrays, in the same mode order as LT.
							CopyArray(e.LongData, Cam2_DF);
							break;
						case 0x21:
							CopyArray(e.LongData, Cam2_CT);
							break;
						case 0x22:
							CopyArray(e.LongData, Cam2_FD);
							break;
					}
					break;
				case 0xE8:		// LB Image Data
					switch (e.Mode)
					{
						case 0x20:
							// LB arrays, in the same mode order as LT.
							CopyArray(e.LongData, Cam3_DF);
							break;
						case 0x21:
							CopyArray(e.LongData, Cam3_CT);
							break;
						case 0x22:
							CopyArray(e.LongData, Cam3_FD);
							break;
					}
					break;
			}
		}
	}
}
