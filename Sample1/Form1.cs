/*
 * A Windows Forms sample window that lets the user pick a barcode type and orientation, draws the
 * barcode with the form's own paint handler, and can print it or save it as an image file. Both
 * selection handlers update the barcode control and then call Refresh to repaint it. Painting,
 * printing and saving all read their settings from that one control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Calbevan.Barcodes.Sample1
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button ButtonPrint;
		private System.Windows.Forms.Button ButtonSaveImage;
		private System.Windows.Forms.ListBox ListBoxBarcodeType;
		private System.Windows.Forms.ComboBox ComboBoxOrientation;
		private Calbevan.Barcodes.BarcodeControl barcodeControl1;
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			InitializeComponent();

			ListBoxBarcodeType.Items.AddRange(new string[] {
														 "EAN-13",
														 "EAN-8",
														 "UPC-A",
														 "Code 39 Check",
														 "Codabar",
														 "Code 39",
														 "Code 2 of 5",
														 "Interleaved 2 of 5",
														 "UPC-E",
														 "EAN-13 + 2",
														 "EAN-13 + 5",
														 "EAN-8 + 2",
														 "EAN-8 + 5",
														 "UPC-A + 2",
														 "UPC-A + 5",
														 "UPC-E + 2",
														 "UPC-E + 5",
														 "EAN-128 A",
														 "EAN-128 B",
														 "EAN-128 C",
														 "Code 93",
														 "POSTNET",
														 "Code-128 A",
														 "Code-128 B",
														 "Code-128 C"});
			// Setting the index raises SelectedIndexChanged, so the barcode type and default data
			// are applied before the form is shown.
			ListBoxBarcodeType.SelectedIndex = 5;

			ComboBoxOrientation.Items.Add("BottomFacing");
			// The index is set while only the first item exists, which raises the handler and
			// applies orientation value 0. The other items are added afterwards.
			ComboBoxOrientation.SelectedIndex = 0;
			ComboBoxOrientation.Items.Add("RightFacing");
			ComboBoxOrientation.Items.Add("TopFacing");
			ComboBoxOrientation.Items.Add("LeftFacing");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ListBoxBarcodeType = new System.Windows.Forms.ListBox();
			this.barcodeControl1 = new Calbevan.Barcodes.BarcodeControl();
			this.ComboBoxOrientation = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ButtonPrint = new System.Windows.Forms.Button();
			this.ButtonSaveImage = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ListBoxBarcodeType
			// 
			this.ListBoxBarcodeType.Location = new System.Drawing.Point(304, 16);
			this.ListBoxBarcodeType.Name = "ListBoxBarcodeType";
			this.ListBoxBarcodeType.Size = new System.Drawing.Size(168, 329);
			this.ListBoxBarcodeType.TabIndex = 0;
			this.ListBoxBarcodeType.SelectedIndexChanged += new System.EventHandler(this.ListBoxBarcodeType_SelectedIndexChanged);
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
			// ComboBoxOrientation
			// 
			this.ComboBoxOrientation.Location = new System.Drawing.Point(120, 288);
			this.ComboBoxOrientation.Name = "ComboBoxOrientation";
			this.ComboBoxOrientation.Size = new System.Drawing.Size(128, 21);
			this.ComboBoxOrientation.TabIndex = 2;
			this.ComboBoxOrientation.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOrientation_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 288);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Orientation:";
			// 
			// ButtonPrint
			// 
			this.ButtonPrint.Location = new System.Drawing.Point(24, 320);
			this.ButtonPrint.Name = "ButtonPrint";
			this.ButtonPrint.TabIndex = 4;
			this.ButtonPrint.Text = "Print...";
			this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
			// 
			// ButtonSaveImage
			// 
			this.ButtonSaveImage.Location = new System.Drawing.Point(160, 320);
			this.ButtonSaveImage.Name = "ButtonSaveImage";
			this.ButtonSaveImage.Size = new System.Drawing.Size(88, 23);
			this.ButtonSaveImage.TabIndex = 5;
			this.ButtonSaveImage.Text = "Save Image...";
			this.ButtonSaveImage.Click += new System.EventHandler(this.ButtonSaveImage_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 357);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ButtonSaveImage,
																		  this.ButtonPrint,
																		  this.label1,
																		  this.ComboBoxOrientation,
																		  this.barcodeControl1,
																		  this.ListBoxBarcodeType});
			this.Name = "Form1";
			this.Text = "Barcode .Net Sample1  -  www.barcodevendor.example";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Windows Forms and its common dialogs need a single-threaded apartment thread.
		/// </summary>
		[STAThread ]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private System.Drawing.RectangleF GetDrawingArea()
		{
			System.Drawing.RectangleF rect;
			// For left- or right-facing barcodes, the origin and size are swapped: 180×60 becomes
			// 60×180. The rotated barcode then covers a matching region turned on its side.
			switch(barcodeControl1.Orientation)
			{
				case BarcodeOrientation.LeftFacing:
				case BarcodeOrientation.RightFacing:
					rect = new System.Drawing.RectangleF(80, 40, 60, 180);
					break;
				default:
					rect = new System.Drawing.RectangleF(40, 80, 180, 60);
					break;
			}
			return rect;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			
			// barcodeControl1 is created with Visible set to false. The form draws it here
			// instead, forcing a minimum cell width for screen output.
			barcodeControl1.Draw(e.Graphics, GetDrawingArea(), GraphicsUnit.Inch, 0.01f, 
				BarcodeDrawFlags.ForceMinimumCellWidth, null);
		}

		private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Print output passes 0 as the flags, so it does not force a minimum cell width as the
			// screen does.
			barcodeControl1.Draw(e.Graphics, GetDrawingArea(), GraphicsUnit.Inch, 0.01f, 
				0, null);

			// Only a single page is ever printed.
			e.HasMorePages = false;
		}


		private void ButtonPrint_Click(object sender, System.EventArgs e)
		{

			PrintDocument pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
			PrintDialog dlg = new PrintDialog();
			dlg.Document = pd;
			DialogResult result = dlg.ShowDialog();

			// If the result is OK then print the document.
			if (result==DialogResult.OK)
				pd.Print();
		}

		private void ButtonSaveImage_Click(object sender, System.EventArgs e)
		{
			System.IO.Stream stream;
			SaveFileDialog s = new SaveFileDialog ();
			s.Filter = "GIF files (*.gif)|*.gif|" +
					   "PNG files (*.png)|*.png|" +
					   "JPEG files (*.jpg;*.jpeg)|*.jpg;*.jpeg|" +
					   "BMP files (*.bmp;*.dib)|*.bmp;*.dib|" +
					   "TIFF files (*.tif)|*.tif";
			s.FilterIndex = 1;
			s.FileName = "sample1";
			s.RestoreDirectory = false;

			// The order of this array must match the order of the filter entries. FilterIndex is
			// 1-based, so picking PNG gives index 2 and selects fmts[1].
			System.Drawing.Imaging.ImageFormat[] fmts = new System.Drawing.Imaging.ImageFormat [] 
			{ 
				System.Drawing.Imaging.ImageFormat.Gif, 
				System.Drawing.Imaging.ImageFormat.Png, 
				System.Drawing.Imaging.ImageFormat.Jpeg, 
				System.Drawing.Imaging.ImageFormat.Bmp, 
				System.Drawing.Imaging.ImageFormat.Tiff
			};

			if (s.ShowDialog () == DialogResult.OK)
			{
				if ((stream = s.OpenFile ()) == null) 
					return;

				// The image is built with a bar width of 1 and a height of 50, passed straight to
				// MakeImage.
				int barWidth = 1; 
				int barcodeHeight = 50;

				barcodeControl1.MakeImage(
					fmts[s.FilterIndex-1], 
					barWidth, barcodeHeight,
					true, false, null, 
					stream);

				stream.Close();
			}
		}

		private void ListBoxBarcodeType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list order must follow the BarcodeType numbering offset by one. List index 0
			// maps to enum value 1, so the initial index 5 gives value 6.
			barcodeControl1.BarcodeType = (BarcodeType)(ListBoxBarcodeType.SelectedIndex+1);
			// Default data and add-on data are reloaded so the new type is not drawn with data
			// from the previous type.
			barcodeControl1.UseDefaultData();
			barcodeControl1.UseDefaultAddOnData();

			Refresh();
		}

		private void ComboBoxOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index is cast straight to the enum, so item order must match the
			// BarcodeOrientation values.
			barcodeControl1.Orientation = (BarcodeOrientation)ComboBoxOrientation.SelectedIndex;
			Refresh();
		}
	}
}
