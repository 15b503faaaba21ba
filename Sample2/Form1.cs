/*
 * Builds a demo window around a hidden BarcodeControl, which serves only as a renderer painted
 * onto the form and onto printed pages. The constructor fills the barcode type, orientation and
 * draw-flag lists from the library, and each handler pushes the chosen value into the control and
 * calls Refresh. OnPaint and pd_PrintPage share one path: a zero rotation uses SimplePaint, and
 * any other rotation uses CustomPaint, which rotates the Graphics about the centre of the drawing
 * area. Both paths draw in hundredths of an inch. HiliteRectangles reads the control's Actual
 * rectangles after Draw. The Save Image button writes the same barcode to a file through
 * MakeImage.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Reflection;
using Calbevan.Barcodes;

namespace Calbevan.Barcodes.Sample2
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// InitializeComponent sets Visible to false, so this control never paints itself and its
		/// properties act as the settings for the form's own drawing.
		/// </summary>
		private Calbevan.Barcodes.BarcodeControl barcodeControl1;
		private System.Windows.Forms.ListBox listboxProperties;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox editData;
		private System.Windows.Forms.TextBox editAddOnData;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.LinkLabel linkFont;
		private System.Windows.Forms.TextBox editFont;
		private System.Windows.Forms.ComboBox comboBarcodeType;
		private System.Windows.Forms.ComboBox comboRotation;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonSaveImage;
		private System.Windows.Forms.ComboBox comboOrientation;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox checkHiliteMain;
		private System.Windows.Forms.CheckBox checkHiliteAddOn;
		private System.Windows.Forms.CheckBox checkHiliteWhole;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Fill barcode type enumerator
			int i = 0;
			// Adding items fires no selection change, but setting SelectedIndex on the UPCA entry
			// runs comboBarcodeType_SelectedIndexChanged, which loads that type's default data.
			BarcodeTypeEnumerator enumerator = BarcodeControl.EnumerateBarcodeTypes();
			while(enumerator.MoveNext())
			{
				BarcodeTypeInfo info = (BarcodeTypeInfo)enumerator.Current;
				comboBarcodeType.Items.Add(info);
				if(info.BarcodeType == BarcodeType.UPCA)
				{
					comboBarcodeType.SelectedIndex = i;
				}
				i++;
			}

			// Fill orientation list
			comboOrientation.Items.Add("BottomFacing");
			// This selects the first item as soon as it is added, which fires the handler that
			// sets the control to orientation 0. The list order must match BarcodeOrientation's
			// numeric values because that handler casts the index.
			comboOrientation.SelectedIndex = 0;
			comboOrientation.Items.Add("RightFacing");
			comboOrientation.Items.Add("TopFacing");
			comboOrientation.Items.Add("LeftFacing");

			editFont.ForeColor = barcodeControl1.ForeColor;
			editFont.Text = barcodeControl1.Font.Name;

			comboRotation.SelectedIndex = 0;

			_drawFlags = 0;

			// Fill flag list
			BarcodeDrawFlags originalDrawFlags = barcodeControl1.DrawFlagsFromProperties;
			Type t = typeof(BarcodeDrawFlags);
			// GetFields also returns the enum's instance backing field, and the FieldType test
			// filters it out so that only the named flag constants remain.
			FieldInfo[] members = t.GetFields();
			for(i = 0; i < members.Length; i++)
			{
				if(members[i].FieldType == t)
				{
					BarcodeDrawFlags drawFlags = (BarcodeDrawFlags)members[i].GetValue(null);
					// NoStretchText is left out because SimplePaint always adds it.
					if(drawFlags != BarcodeDrawFlags.NoDrawBackground && drawFlags != BarcodeDrawFlags.NoStretchText)
					{
						listboxProperties.Items.Add(drawFlags);
						// A flag is preselected when it shares any bit with the control's current
						// flags, so a zero-valued flag never starts selected. Each SetSelected
						// call fires listboxProperties_SelectedIndexChanged, which rebuilds
						// _drawFlags from the selection.
						if( (drawFlags & originalDrawFlags) != 0)
						{
							listboxProperties.SetSelected(listboxProperties.Items.Count - 1, true);
						}
					}
				}
			}

			// Set invalid data behaviour to skip it
			barcodeControl1.InvalidDataAction = InvalidDataAction.DisplayNone;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private void InitializeComponent()
		{
			this.listboxProperties = new System.Windows.Forms.ListBox();
			this.barcodeControl1 = new Calbevan.Barcodes.BarcodeControl();
			this.comboOrientation = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonSaveImage = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBarcodeType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.editData = new System.Windows.Forms.TextBox();
			this.editAddOnData = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboRotation = new System.Windows.Forms.ComboBox();
			this.linkFont = new System.Windows.Forms.LinkLabel();
			this.editFont = new System.Windows.Forms.TextBox();
			this.checkHiliteMain = new System.Windows.Forms.CheckBox();
			this.checkHiliteAddOn = new System.Windows.Forms.CheckBox();
			this.checkHiliteWhole = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listboxProperties
			// 
			this.listboxProperties.Location = new System.Drawing.Point(304, 48);
			this.listboxProperties.Name = "listboxProperties";
			this.listboxProperties.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listboxProperties.Size = new System.Drawing.Size(168, 316);
			this.listboxProperties.TabIndex = 0;
			this.listboxProperties.SelectedIndexChanged += new System.EventHandler(this.listboxProperties_SelectedIndexChanged);
			// 
			// barcodeControl1
			// 
			this.barcodeControl1.AddOnCaption = null;
			this.barcodeControl1.AddOnData = null;
			this.barcodeControl1.BackColor = System.Drawing.Color.White;
			this.barcodeControl1.Caption = null;
			this.barcodeControl1.Data = "000000";
			this.barcodeControl1.Font = new System.Drawing.Font("Arial", 9F);
			this.barcodeControl1.ForeColor = System.Drawing.Color.Black;
			this.barcodeControl1.Location = new System.Drawing.Point(32, 88);
			this.barcodeControl1.LowerTopTextBy = 0F;
			this.barcodeControl1.Name = "barcodeControl1";
			this.barcodeControl1.RaiseBottomTextBy = 0F;
			this.barcodeControl1.Size = new System.Drawing.Size(224, 112);
			this.barcodeControl1.TabIndex = 1;
			this.barcodeControl1.Visible = false;
			// 
			// comboOrientation
			// 
			this.comboOrientation.Location = new System.Drawing.Point(80, 320);
			this.comboOrientation.Name = "comboOrientation";
			this.comboOrientation.Size = new System.Drawing.Size(128, 21);
			this.comboOrientation.TabIndex = 2;
			this.comboOrientation.SelectedIndexChanged += new System.EventHandler(this.comboOrientation_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 320);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Orientation:";
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(304, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 4;
			this.buttonPrint.Text = "Print...";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonSaveImage
			// 
			this.buttonSaveImage.Location = new System.Drawing.Point(392, 8);
			this.buttonSaveImage.Name = "buttonSaveImage";
			this.buttonSaveImage.Size = new System.Drawing.Size(88, 23);
			this.buttonSaveImage.TabIndex = 5;
			this.buttonSaveImage.Text = "Save Image...";
			this.buttonSaveImage.Click += new System.EventHandler(this.buttonSaveImage_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 224);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "BarcodeType:";
			// 
			// comboBarcodeType
			// 
			this.comboBarcodeType.Location = new System.Drawing.Point(96, 224);
			this.comboBarcodeType.MaxDropDownItems = 30;
			this.comboBarcodeType.Name = "comboBarcodeType";
			this.comboBarcodeType.Size = new System.Drawing.Size(184, 21);
			this.comboBarcodeType.TabIndex = 7;
			this.comboBarcodeType.SelectedIndexChanged += new System.EventHandler(this.comboBarcodeType_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 288);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "AddOnData:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 256);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Data:";
			// 
			// editData
			// 
			this.editData.Location = new System.Drawing.Point(48, 256);
			this.editData.Name = "editData";
			this.editData.Size = new System.Drawing.Size(232, 20);
			this.editData.TabIndex = 10;
			this.editData.Text = "";
			this.editData.TextChanged += new System.EventHandler(this.editData_TextChanged);
			// 
			// editAddOnData
			// 
			this.editAddOnData.Location = new System.Drawing.Point(96, 288);
			this.editAddOnData.Name = "editAddOnData";
			this.editAddOnData.Size = new System.Drawing.Size(184, 20);
			this.editAddOnData.TabIndex = 11;
			this.editAddOnData.Text = "";
			this.editAddOnData.TextChanged += new System.EventHandler(this.editAddOnData_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 352);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.TabIndex = 12;
			this.label5.Text = "Rotation:";
			// 
			// comboRotation
			// 
			this.comboRotation.Items.AddRange(new object[] {
															   "0",
															   "30",
															   "45",
															   "135",
															   "225",
															   "315"});
			this.comboRotation.Location = new System.Drawing.Point(64, 352);
			this.comboRotation.Name = "comboRotation";
			this.comboRotation.Size = new System.Drawing.Size(64, 21);
			this.comboRotation.TabIndex = 13;
			this.comboRotation.SelectedIndexChanged += new System.EventHandler(this.comboRotation_SelectedIndexChanged);
			// 
			// linkFont
			// 
			this.linkFont.Location = new System.Drawing.Point(144, 352);
			this.linkFont.Name = "linkFont";
			this.linkFont.Size = new System.Drawing.Size(32, 16);
			this.linkFont.TabIndex = 14;
			this.linkFont.TabStop = true;
			this.linkFont.Text = "Font:";
			this.linkFont.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFont_LinkClicked);
			// 
			// editFont
			// 
			this.editFont.ForeColor = System.Drawing.SystemColors.WindowText;
			this.editFont.Location = new System.Drawing.Point(184, 352);
			this.editFont.Name = "editFont";
			this.editFont.ReadOnly = true;
			this.editFont.TabIndex = 15;
			this.editFont.Text = "";
			// 
			// checkHiliteMain
			// 
			this.checkHiliteMain.Location = new System.Drawing.Point(136, 384);
			this.checkHiliteMain.Name = "checkHiliteMain";
			this.checkHiliteMain.Size = new System.Drawing.Size(96, 16);
			this.checkHiliteMain.TabIndex = 16;
			this.checkHiliteMain.Text = "Main Barcode";
			this.checkHiliteMain.CheckedChanged += new System.EventHandler(this.checkHilite_CheckedChanged);
			// 
			// checkHiliteAddOn
			// 
			this.checkHiliteAddOn.Location = new System.Drawing.Point(264, 384);
			this.checkHiliteAddOn.Name = "checkHiliteAddOn";
			this.checkHiliteAddOn.Size = new System.Drawing.Size(64, 16);
			this.checkHiliteAddOn.TabIndex = 17;
			this.checkHiliteAddOn.Text = "Add-On";
			this.checkHiliteAddOn.CheckedChanged += new System.EventHandler(this.checkHilite_CheckedChanged);
			// 
			// checkHiliteWhole
			// 
			this.checkHiliteWhole.Location = new System.Drawing.Point(368, 384);
			this.checkHiliteWhole.Name = "checkHiliteWhole";
			this.checkHiliteWhole.Size = new System.Drawing.Size(56, 16);
			this.checkHiliteWhole.TabIndex = 18;
			this.checkHiliteWhole.Text = "Whole";
			this.checkHiliteWhole.CheckedChanged += new System.EventHandler(this.checkHilite_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 384);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 19;
			this.label6.Text = "Highlight Rectangles:";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 405);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label6,
																		  this.checkHiliteWhole,
																		  this.checkHiliteAddOn,
																		  this.checkHiliteMain,
																		  this.editFont,
																		  this.linkFont,
																		  this.comboRotation,
																		  this.label5,
																		  this.editAddOnData,
																		  this.editData,
																		  this.label4,
																		  this.label3,
																		  this.comboBarcodeType,
																		  this.label2,
																		  this.buttonSaveImage,
																		  this.buttonPrint,
																		  this.label1,
																		  this.comboOrientation,
																		  this.barcodeControl1,
																		  this.listboxProperties});
			this.Name = "Form1";
			this.Text = "Barcode .Net Sample2  -  www.vendor.example";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}
		#endregion

		/// <summary>
		/// Gives the barcode area in hundredths of an inch. For BottomFacing it is 1.8 in wide and
		/// 0.6 in tall with its corner at (0.4, 0.8) in, and the side-facing orientations swap the
		/// width and height. TopFacing falls to the default case.
		/// </summary>
		private RectangleF GetDrawingArea()
		{
			RectangleF r;
			switch(barcodeControl1.Orientation)
			{
				case BarcodeOrientation.RightFacing:
				case BarcodeOrientation.LeftFacing:
					r = new RectangleF(80,40,60,180);
				break;
				default:
				case BarcodeOrientation.BottomFacing:
					r = new RectangleF(40,80,180,60);
				break;
			}
			return r;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.ResetClip(); // libgdiplus does not carry the clip through the page unit; the window's update region still bounds the painting
			// The rotation combo chooses the drawing path, and pd_PrintPage repeats the same test
			// so that printed output matches the screen.
			if(comboRotation.SelectedIndex != 0)
				CustomPaint(e.Graphics, true);
			else
				SimplePaint(e.Graphics, true);
		}

		private void SimplePaint(Graphics g, bool onScreen)
		{
			RectangleF drawingRect = GetDrawingArea();
			// When printing, the page unit is left as the printer sets it, and no frame or
			// highlights are drawn. Draw is told that its units are hundredths of an inch.
			if(onScreen)
			{
				g.PageUnit = GraphicsUnit.Inch; // Draw barcode using inches
				g.ScaleTransform(0.01f, 0.01f); // 1 unit in the graphics coordinate system equals 1/100 inch
				g.DrawRectangle(Pens.Blue, drawingRect.X, drawingRect.Y, drawingRect.Width, drawingRect.Height);
			}
			barcodeControl1.Draw(g, drawingRect, GraphicsUnit.Inch, 0.01f, barcodeControl1.Orientation, barcodeControl1.Font, barcodeControl1.ForeColor, barcodeControl1.BackColor, _drawFlags | BarcodeDrawFlags.NoStretchText , null);
			if(onScreen)
			{
				HiliteRectangles(g);
			}
		}

		private void CustomPaint(Graphics g, bool onScreen)
		{
			RectangleF drawingRect = GetDrawingArea();
			g.PageUnit = GraphicsUnit.Inch; // Draw barcode using inches
			g.ScaleTransform(0.01f, 0.01f); // 1 unit in the graphics coordinate system equals 1/100 inch
			// Index 0 holds "0", so this path only ever parses 30, 45, 135, 225 or 315.
			float degrees = Single.Parse((string)comboRotation.SelectedItem);
			PointF drawingCenter = new PointF(drawingRect.X + drawingRect.Width / 2f, drawingRect.Y + drawingRect.Height / 2f);
			Matrix m = g.Transform;
			if(m == null)
				m = new Matrix();
			// Rotating about the area's centre turns the barcode in place instead of swinging it
			// around the page origin.
			m.RotateAt(degrees, drawingCenter);
			g.Transform = m;
			m.Dispose();
			if(onScreen)
			{
				g.DrawRectangle(Pens.Blue, drawingRect.X, drawingRect.Y, drawingRect.Width, drawingRect.Height);
			}
			// The barcode is drawn with the hundredths in the page scale, which keeps its caption at the font's size
			g.ScaleTransform(100f, 100f, MatrixOrder.Append);
			g.PageScale = 0.01f;
			barcodeControl1.Draw(g, drawingRect, GraphicsUnit.World, 1f, barcodeControl1.Orientation, barcodeControl1.Font, barcodeControl1.ForeColor, barcodeControl1.BackColor, _drawFlags, null);
			g.PageScale = 1f;
			g.ScaleTransform(0.01f, 0.01f, MatrixOrder.Append);
			if(onScreen)
			{
				HiliteRectangles(g);
			}
		}

		/// <summary>
		/// Both paint paths call this only after Draw, so the Actual rectangles describe the
		/// barcode just drawn, and they are stroked under the current rotated and scaled transform.
		/// </summary>
		private void HiliteRectangles(Graphics g)
		{
			if(checkHiliteWhole.Checked)
			{
				RectangleF r = barcodeControl1.ActualRectangle;
				g.DrawRectangle(Pens.Red, r.X, r.Y, r.Width, r.Height);
			}
			if(checkHiliteMain.Checked)
			{
				RectangleF r = barcodeControl1.ActualMainRectangle;
				g.DrawRectangle(Pens.Red, r.X, r.Y, r.Width, r.Height);
			}
			if(checkHiliteAddOn.Checked)
			{
				RectangleF r = barcodeControl1.ActualAddOnRectangle;
				g.DrawRectangle(Pens.Red, r.X, r.Y, r.Width, r.Height);
			}
		}

		/// <summary>
		/// Holds the union of the selected list items, rebuilt from scratch on every selection
		/// change.
		/// </summary>
		private BarcodeDrawFlags _drawFlags = 0;

		private void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			if(comboRotation.SelectedIndex != 0)
				CustomPaint(e.Graphics, false);
			else
				SimplePaint(e.Graphics, false);
			// Each print job produces exactly one page.
			e.HasMorePages = false;
		}

		private void comboOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The cast relies on the combo's item order matching the enum values, for example
			// index 1 gives RightFacing.
			barcodeControl1.Orientation = (BarcodeOrientation)comboOrientation.SelectedIndex;
			this.Refresh();
		}

		private void linkFont_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			FontDialog d = new FontDialog();
			d.ShowColor = true;
			d.Font = barcodeControl1.Font;
			d.Color = barcodeControl1.ForeColor;
			if(d.ShowDialog() == DialogResult.OK)
			{
				barcodeControl1.Font = d.Font;
				barcodeControl1.ForeColor = d.Color;
				editFont.ForeColor = barcodeControl1.ForeColor;
				editFont.Text = barcodeControl1.Font.Name;
				this.Refresh();
			}
		}

		private void listboxProperties_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_drawFlags = 0;
			ListBox.SelectedObjectCollection selItems = listboxProperties.SelectedItems;
			for(int i = 0; i < selItems.Count; i++)
			{
				BarcodeDrawFlags flag = (BarcodeDrawFlags) selItems[i];
				// For example, selecting two items with bits 1 and 4 gives 5.
				_drawFlags = _drawFlags | flag;
			}
			this.Refresh();
		}

		private void comboBarcodeType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			barcodeControl1.BarcodeType = ((BarcodeTypeInfo) comboBarcodeType.SelectedItem).BarcodeType;
			// Setting the text boxes below fires their TextChanged handlers, which assign the same
			// default values back to the control.
			barcodeControl1.UseDefaultData();
			barcodeControl1.UseDefaultAddOnData();
			editData.Text = barcodeControl1.Data;
			editAddOnData.Text = barcodeControl1.AddOnData;
			// Without an add-on part, the Add-On highlight is unchecked as well as disabled, so
			// HiliteRectangles never draws a rectangle for it.
			if((barcodeControl1.Characteristics & BarcodeCharacteristics.HasAddOn) != 0)
			{
				checkHiliteAddOn.Enabled = true;
			}
			else
			{
				checkHiliteAddOn.Enabled = false;
				checkHiliteAddOn.Checked = false;
			}
			this.Refresh();
		}

		private void editData_TextChanged(object sender, System.EventArgs e)
		{
			// Text the current barcode type rejects with an ArgumentException is ignored, so
			// typing partial or invalid data does not throw, and the form still repaints.
			try
			{
				barcodeControl1.Data = editData.Text;
			}
			catch(System.ArgumentException)
			{
			}
			this.Refresh();
		}

		private void editAddOnData_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				barcodeControl1.AddOnData = editAddOnData.Text;
			}
			catch(System.ArgumentException)
			{
			}
			this.Refresh();
		}

		private void comboRotation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any nonzero rotation forces the first orientation and locks the combo, so the
			// rotated path always starts from a bottom-facing layout.
			if(comboRotation.SelectedIndex != 0)
			{
				comboOrientation.SelectedIndex = 0;
				comboOrientation.Enabled = false;
			}
			else
			{
				comboOrientation.Enabled = true;
			}
			this.Refresh();
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			PrintDocument pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

			PrintDialog printDlg = new PrintDialog();
			printDlg.Document = pd;
			DialogResult result = printDlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				pd.Print();
			}
		}

		private void buttonSaveImage_Click(object sender, System.EventArgs e)
		{
			System.IO.Stream imageStream;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "GIF files (*.gif)|*.gif|PNG files (*.png)|*.png|JPEG files (*.jpg;*.jpeg)|*.jpg;*.jpeg|BMP files (*.bmp;*.dib)|*.bmp;*.dib|TIFF files (*.tif)|*.tif";
			dlg.FilterIndex = 1;
			dlg.FileName = "sample2";
			dlg.RestoreDirectory = false;
			System.Drawing.Imaging.ImageFormat[] formats = new System.Drawing.Imaging.ImageFormat[]
				{
					System.Drawing.Imaging.ImageFormat.Gif,
					System.Drawing.Imaging.ImageFormat.Png,
					System.Drawing.Imaging.ImageFormat.Jpeg,
					System.Drawing.Imaging.ImageFormat.Bmp,
					System.Drawing.Imaging.ImageFormat.Tiff
				};

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				if((imageStream = dlg.OpenFile()) != null)
				{
					int barWidth = 1;
					int barcodeHeight = 50;
					// FilterIndex is 1-based and the formats array follows the filter string's
					// order, so choosing PNG (index 2) selects formats[1]. The image uses bars 1
					// wide and a height of 50.
					barcodeControl1.MakeImage(formats[dlg.FilterIndex - 1], barWidth, barcodeHeight, true, false, null, imageStream); // make image
					imageStream.Close(); // close stream
				}
			}

		}

		private void checkHilite_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Refresh();
		}
	}
}
