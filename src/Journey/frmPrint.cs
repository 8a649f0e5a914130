using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;

namespace Journey
{
	/// <summary>
	/// Summary description for frmPrint.
	/// </summary>
	public class frmPrint : System.Windows.Forms.Form
	{
        #region Member Variables
        // Printing manager objects
        private System.Drawing.Printing.PrintDocument myPrintDocument = new PrintDocument();
        private System.Windows.Forms.PrintPreviewDialog myPrintPreview = new PrintPreviewDialog();
        private System.Windows.Forms.PrintDialog myPrintDialog = new PrintDialog();
        private System.Windows.Forms.PageSetupDialog myPrintSettings = new PageSetupDialog();

        // Printing information
        private PageSettings myPrintPageSettings = new PageSettings();
        private Font myPrintBodyFontBold;
        private Font myPrintBodyFont;
        private Font myPrintTitleFont = new Font("Arial", 16, FontStyle.Bold);

        private System.Drawing.Pen myThinBlackPen = new Pen(Color.Black, 1);
        private System.Drawing.Pen myThickBlackPen = new Pen(Color.Black, 2);
        private System.Drawing.SolidBrush myGreyFillStyle = new SolidBrush(Color.LightGray);

        // Controls
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rdbSelected;
        private System.Windows.Forms.RadioButton rdbAll;

        // Data Variables
        public DataView dvPrinting;
        public string TableName;
        public string Intention = "";
        public string Description = "";
        public string Date = "";
        public string Members = "";
        public string Journeyer = "";

        public bool preview = false;
        public int currentIndex = 0;
        #endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPrint()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // PrintPage is wired once here. Every Print or preview of myPrintDocument raises it
            // page by page, after BeginPrint.
            myPrintDocument.PrintPage += new PrintPageEventHandler(PrintPage);
            myPrintDocument.BeginPrint += new PrintEventHandler(BeginPrint);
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
				Release();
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
			this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rdbSelected = new System.Windows.Forms.RadioButton();
            this.rdbAll = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
			// 
			// btnPrint
			// 
            this.btnPrint.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnPrint.Location = new System.Drawing.Point(208, 40);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(96, 24);
			this.btnPrint.TabIndex = 0;
			this.btnPrint.Text = "Print Preview";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnCancel
			// 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(208, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// rdbSelected
			// 
			this.rdbSelected.Checked = true;
			this.rdbSelected.Location = new System.Drawing.Point(8, 8);
			this.rdbSelected.Name = "rdbSelected";
			this.rdbSelected.Size = new System.Drawing.Size(200, 24);
			this.rdbSelected.TabIndex = 2;
			this.rdbSelected.TabStop = true;
			this.rdbSelected.Text = "Print Selected Journey";
			// 
			// rdbAll
			// 
			this.rdbAll.Location = new System.Drawing.Point(8, 32);
			this.rdbAll.Name = "rdbAll";
			this.rdbAll.Size = new System.Drawing.Size(200, 24);
			this.rdbAll.TabIndex = 3;
			this.rdbAll.Text = "Print All Journeys";
			// 
			// frmPrint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(314, 72);
			this.Controls.Add(this.rdbAll);
			this.Controls.Add(this.rdbSelected);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnPrint);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmPrint";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Print What?";
			this.Load += new System.EventHandler(this.frmPrint_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmPrint_Load(object sender, System.EventArgs e)
		{
            string strJourney  = "Selected Journey";
            string strJourneys = "All Journeys";
            // TableName chooses the radio button labels. An unknown name keeps the journey wording
            // set just above, and in PrintPage it draws a blank page.
            switch (TableName)
            {
                case "tblJourney"       :
                    strJourney  = "Selected Journey"; 
                    strJourneys = "All Journeys";
                    break;
                case "tblPoint"         :
                    strJourney  = "Selected Journey Point"; 
                    strJourneys = "All Journey Points";
                    break;
                case "tblFutureJourney" :
                    strJourney  = "Selected Future Journey";
                    strJourneys = "All Future Journeys";
                    break;
                case "tblHealing"       :
                    strJourney  = "Selected Healing";
                    strJourneys = "All Healings";
                    break;
                case "tblWorkshop"      :
                    strJourney  = "Selected Workshop";
                    strJourneys = "All Workshops";
                    break;
            }
            // The preview flag must be set before the form is shown. Load reads it once to set the
            // captions, and btnPrint_Click reads it again to pick preview or print.
            if (preview)
            {
                btnPrint.Text = "Print Preview";
                this.Text = "Preview What?";
                rdbSelected.Text = "Preview " + strJourney;
                rdbAll.Text      = "Preview " + strJourneys;
            }
            else
            {
                btnPrint.Text = "Print";
                this.Text = "Print What?";
                rdbSelected.Text = "Print " + strJourney;
                rdbAll.Text      = "Print " + strJourneys;
            }

			// This handler is attached on every Load. If the form is loaded again,
			// frmPrint_Closing gets subscribed once more each time.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPrint_Closing);
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// In "all" mode the job starts again from the first row. In "selected" mode
			// currentIndex is left as the caller set it, so the caller must set it to the chosen
			// row before printing.
			if (rdbAll.Checked == true)
				currentIndex = 0;

			if (preview)
				PrintPreviewJourney();
			else
				PrintJourney();
			// The form is hidden rather than closed, so the caller can still read currentIndex and
			// the other public fields after printing.
			this.Hide();
		}

		/// <summary>
		/// Closing here prints nothing.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Initialise Print parameters
		/// </summary>
        public void InitPrint()
        {
            // Create default fonts
            myPrintBodyFontBold = new Font("Arial", 10, FontStyle.Bold);
            myPrintBodyFont = new Font("Arial", 9);
			// Unlike the overload that takes a font name, this one also resets currentIndex in
			// "all" mode.
			if (rdbAll.Checked == true)
				currentIndex = 0;
        }

		/// <summary>
		/// Initialise Print parameters
		/// </summary>
		public void InitPrint(string font)
		{
			// If the font name fails to build a Font, the catch falls back to Arial so that the
			// body fonts are never left null. PrintPage needs both fonts before any page is drawn.
			try
			{
				myPrintBodyFontBold = new Font(font, 10, FontStyle.Bold);
				myPrintBodyFont = new Font(font, 9);
			}
			catch (Exception)
			{
				// Create default fonts
				myPrintBodyFontBold = new Font("Arial", 10, FontStyle.Bold);
				myPrintBodyFont = new Font("Arial", 9);
			}
		}

        /// <summary>
        /// Release class instance.
        /// </summary>
        private void Release()
        {
            // This disposes the printing objects held by the form. Dispose calls it.
            myPrintDocument.Dispose();
            myPrintPreview.Dispose();
            myPrintDialog.Dispose();
            myPrintSettings.Dispose();
        }

        /// <summary>
        /// Prompts the user for page settings and then sets them internally.
        /// </summary>
        public void PageSetup()
        {
			// SetupPageSettings must run first. It attaches the document and applies the fixed
			// margins of 65, which the dialog then shows.
			SetupPageSettings();
            // Customize User interface
			myPrintSettings.AllowMargins = false;
			myPrintSettings.AllowOrientation = true;
            myPrintSettings.ShowDialog();

            // Save the user's settings.
            myPrintPageSettings = myPrintSettings.PageSettings;
        }

        public void PrintJourney()
        {
            // Setup print dialog box with our print document.
            myPrintDialog.Document = myPrintDocument;
			// The printed job takes the dialog's PageSettings object, which SetupPageSettings
			// points at myPrintPageSettings with the fixed margins.
			SetupPageSettings();
			myPrintDialog.Document.DefaultPageSettings = myPrintSettings.PageSettings;
            // Show print sialog box.
            if (myPrintDialog.ShowDialog() == DialogResult.OK)
                myPrintDocument.Print();
        }

        public void PrintPreviewJourney()
        {
            // Setup print preview window with print document.
            if (SetupForNewPrintJob())
            {
                myPrintPreview.Document = myPrintDocument;
				
                // Margins are already fixed at 65 by SetupForNewPrintJob. At 100ths of an inch,
                // that is 0.65 inch on each side.
                myPrintPreview.Document.DefaultPageSettings = myPrintPageSettings;
				
                myPrintPreview.BringToFront();
                myPrintPreview.ShowDialog();
            }
        }

        private bool SetupForNewPrintJob()
        {
            myPrintDocument.DocumentName = "Journey Report";
            SetupPageSettings();
            return true;
        }

        private void SetupPageSettings()
        {
            myPrintSettings.Document = myPrintDocument;
            // Set our right side pages to our right page settings.
            myPrintSettings.PageSettings = myPrintPageSettings;
            // Margin values are in hundredths of an inch. 65 gives 0.65 inch on all four sides,
            // and any margins chosen in the page setup dialog are overwritten here.
            myPrintSettings.PageSettings.Margins.Bottom = 65;
            myPrintSettings.PageSettings.Margins.Left = 65;
            myPrintSettings.PageSettings.Margins.Right = 65;
            myPrintSettings.PageSettings.Margins.Top = 65;
        }

		/// <summary>
		/// Called as each print or preview job starts, including a print started from inside the
		/// preview window. In "all" mode the job starts again from the first row.
		/// </summary>
		private void BeginPrint(object sender, PrintEventArgs ev)
		{
			if (rdbAll.Checked == true)
				currentIndex = 0;
		}

		/// <summary>
		/// Called once per page while a print or preview runs. Each call renders the record at
		/// currentIndex, and in "all" mode it moves currentIndex on, setting HasMorePages until the
		/// index reaches dvPrinting.Count. The loop relies on currentIndex being reset to 0 before
		/// each job, which BeginPrint does when rdbAll is checked.
		/// </summary>
		private void PrintPage(object sender, PrintPageEventArgs ev)
		{
			string strTable = TableName;
			// An empty view has no row to read, so the page is left blank and the job ends.
			if (dvPrinting.Count == 0)
				return;
			// get data - it's already passed in as a data view
			switch (strTable)
			{
				case "tblJourney"       : // Print Journey
					// The explicit casts throw when a column holds DBNull. Every field used here
					// must hold a value in each row being printed.
					Date = ((DateTime)dvPrinting[currentIndex]["dteDate"]).ToShortDateString();
					Intention = (string)dvPrinting[currentIndex]["strIntention"];
					Description = (string)dvPrinting[currentIndex]["strDescription"];
					RenderJourneyHeader(ev);
					RenderJourneyDetail(ev);
					break;

				case "tblPoint"         : // Print Point
					RenderPointHeader(ev);
					// The arguments are passed as (name, point, journeyName, castName), but the
					// method signature orders them as pointName, pointDesc, pointJourney,
					// pointCast. strPoint therefore becomes the description and strJourneyName
					// becomes the "Journey Received" text.
					RenderPointDetail(ev, (string)dvPrinting[currentIndex]["strName"],
										  (string)dvPrinting[currentIndex]["strPoint"],
										  (string)dvPrinting[currentIndex]["strJourneyName"],
										  (string)dvPrinting[currentIndex]["strCastName"]);
					break;
				case "tblFutureJourney" : // Print Future
					RenderFutureJourneyHeader(ev);
					RenderFutureJourneyDetail(ev, (string)dvPrinting[currentIndex]["strName"],
												  (string)dvPrinting[currentIndex]["strIntention"],
												  (string)dvPrinting[currentIndex]["strNotes"]);
					break;
				case "tblHealing"       : // Print Healings
					RenderHealingHeader(ev);
					RenderHealingDetail(ev, (string)dvPrinting[currentIndex]["strName"],
											(string)dvPrinting[currentIndex]["strDesc"],
											(string)dvPrinting[currentIndex]["strClient"]);
					break;
				case "tblWorkshop"      : // Print Workshop
					RenderWorkshopHeader(ev);
					// The teacher name is built as first + " " + last. If either part is DBNull,
					// the cast throws before the concatenation runs.
					RenderWorkshopDetail(ev, (string)dvPrinting[currentIndex]["strName"],
											 (string)dvPrinting[currentIndex]["strDesc"],
											 (string)dvPrinting[currentIndex]["strNotes"],
											 (string)dvPrinting[currentIndex]["strFirstName"] + " " +
											 (string)dvPrinting[currentIndex]["strLastName"],
											 (string)dvPrinting[currentIndex]["strType"]);
					break;
			}

			// prepare for next record
			if (rdbAll.Checked == true)
			{
				currentIndex++;
				// The index is compared after it is incremented. With 3 rows, pages are printed at
				// indexes 0, 1 and 2, and after the third page currentIndex is 3, which ends the
				// job.
				if (currentIndex >= dvPrinting.Count)
					ev.HasMorePages = false;
                else
                    ev.HasMorePages = true;
			}
            else
                ev.HasMorePages = false;
		}

		private void RenderJourneyHeader(PrintPageEventArgs ev)
		{	
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			// Despite its name, pageWidth is the right edge of the margin box, an x coordinate.
			// The text width below is therefore pageWidth - horzMargin. With a Letter page, 850
			// wide with 65 margins, that gives 785 - 65 = 720.
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			// The rule sits one title-font height below the top margin, even though the header
			// text itself uses the smaller body font.
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));

			// Layout and print the header.
			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Journey Master", myPrintBodyFont, Brushes.Black, horzMargin, vertMargin, strFormat);
			strFormat.Alignment = StringAlignment.Far;
			// With Far alignment the point given is the right end of the text, so the Journeyer
			// name and date end flush with the right margin.
			ev.Graphics.DrawString(Journeyer + " - " + Date, myPrintBodyFont, Brushes.Black, pageWidth, vertMargin, strFormat);

			// Draw line below header
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

		private void RenderJourneyDetail(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));
			float horzIndent = horzMargin + 100;
			// The detail body starts two title-font heights below the top margin. This leaves room
			// for the header line, which sits at one height.
			float vertOffset = vertMargin + myPrintTitleFont.Height * 2;

			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Intention:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			SizeF extents = ev.Graphics.MeasureString(Intention, myPrintBodyFont, (int)(pageWidth - horzMargin));
			RectangleF rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(Intention, myPrintBodyFont, Brushes.Black, rect, strFormat);
			// Each section advances by its measured height plus one body line, which leaves a
			// blank line before the next label.
			vertOffset += extents.Height + myPrintBodyFont.Height;
			ev.Graphics.DrawString("Description:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			extents = ev.Graphics.MeasureString(Description, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(Description, myPrintBodyFont, Brushes.Black, rect, strFormat);
		}

		private void RenderPointHeader(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));

			// Layout and print the header.
			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Journey Master - Journey Point", myPrintBodyFont, Brushes.Black, horzMargin, vertMargin, strFormat);
			strFormat.Alignment = StringAlignment.Far;
			ev.Graphics.DrawString(Journeyer, myPrintBodyFont, Brushes.Black, pageWidth, vertMargin, strFormat);

			// Draw line below header
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

		private void RenderPointDetail(PrintPageEventArgs ev, string pointName, string pointDesc, string pointJourney, string pointCast)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));
			float horzIndent = horzMargin + 100;
			float vertOffset = vertMargin + myPrintTitleFont.Height * 2;

			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Name:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			SizeF extents = ev.Graphics.MeasureString(pointName, myPrintBodyFont, (int)(pageWidth - horzMargin));
			RectangleF rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(pointName, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Journey Received:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(pointJourney, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(pointJourney, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Received From:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(pointCast, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(pointCast, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Point Description:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(pointDesc, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(pointDesc, myPrintBodyFont, Brushes.Black, rect, strFormat);
		}

		private void RenderFutureJourneyHeader(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));

			// Layout and print the header.
			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Journey Master - Future Journey", myPrintBodyFont, Brushes.Black, horzMargin, vertMargin, strFormat);
			strFormat.Alignment = StringAlignment.Far;
			ev.Graphics.DrawString(Journeyer, myPrintBodyFont, Brushes.Black, pageWidth, vertMargin, strFormat);

			// Draw line below header
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

		private void RenderFutureJourneyDetail(PrintPageEventArgs ev, string futureName, string futureIntention, string futureNotes)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));
			float horzIndent = horzMargin + 100;
			float vertOffset = vertMargin + myPrintTitleFont.Height * 2;

			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Name:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			SizeF extents = ev.Graphics.MeasureString(futureName, myPrintBodyFont, (int)(pageWidth - horzMargin));
			RectangleF rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(futureName, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Intention:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(futureIntention, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(futureIntention, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Notes:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(futureNotes, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(futureNotes, myPrintBodyFont, Brushes.Black, rect, strFormat);
		}

		private void RenderHealingHeader(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));

			// Layout and print the header.
			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Journey Master - Healing", myPrintBodyFont, Brushes.Black, horzMargin, vertMargin, strFormat);
			strFormat.Alignment = StringAlignment.Far;
			ev.Graphics.DrawString(Journeyer, myPrintBodyFont, Brushes.Black, pageWidth, vertMargin, strFormat);

			// Draw line below header
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

		private void RenderHealingDetail(PrintPageEventArgs ev, string healingName, string healingDesc, string healingComments)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));
			float horzIndent = horzMargin + 100;
			float vertOffset = vertMargin + myPrintTitleFont.Height * 2;

			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Name:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			SizeF extents = ev.Graphics.MeasureString(healingName, myPrintBodyFont, (int)(pageWidth - horzMargin));
			RectangleF rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(healingName, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Description:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(healingDesc, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(healingDesc, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Comments:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(healingComments, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(healingComments, myPrintBodyFont, Brushes.Black, rect, strFormat);
		}

		private void RenderWorkshopHeader(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));

			// Layout and print the header.
			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Journey Master - Workshop", myPrintBodyFont, Brushes.Black, horzMargin, vertMargin, strFormat);
			strFormat.Alignment = StringAlignment.Far;
			ev.Graphics.DrawString(Journeyer, myPrintBodyFont, Brushes.Black, pageWidth, vertMargin, strFormat);

			// Draw line below header
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

		private void RenderWorkshopDetail(PrintPageEventArgs ev, string workshopName, string workshopDesc, string workshopNotes, string workshopTeacher, string workshopType)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float vertMargin = ev.MarginBounds.Top;
			float pageWidth  = ev.MarginBounds.Right;

			float horzCentre = horzMargin + (pageWidth - horzMargin) * 0.5f;		
			float vertLevel  = vertMargin + (myPrintTitleFont.GetHeight(ev.Graphics));
			float horzIndent = horzMargin + 100;
			float vertOffset = vertMargin + myPrintTitleFont.Height * 2;

			strFormat.Alignment = StringAlignment.Near;
			ev.Graphics.DrawString("Name:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			string workshopTitle = workshopName + " - " + workshopType + " with " + workshopTeacher;
			// Estimate height of memos in case uses need help judging space
			SizeF extents = ev.Graphics.MeasureString(workshopTitle, myPrintBodyFont, (int)(pageWidth - horzMargin));
			RectangleF rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(workshopTitle, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Description:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(workshopDesc, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(workshopDesc, myPrintBodyFont, Brushes.Black, rect, strFormat);
			vertOffset += extents.Height + myPrintBodyFont.Height;

			ev.Graphics.DrawString("Notes:", myPrintBodyFontBold, Brushes.Black, horzMargin, vertOffset, strFormat);
			vertOffset += myPrintBodyFontBold.Height;
			// Estimate height of memos in case uses need help judging space
			extents = ev.Graphics.MeasureString(workshopNotes, myPrintBodyFont, (int)(pageWidth - horzMargin));
			rect = new RectangleF(horzMargin, vertOffset, pageWidth - horzMargin, extents.Height);
			ev.Graphics.DrawString(workshopNotes, myPrintBodyFont, Brushes.Black, rect, strFormat);
		}

		/// <summary>
		/// This draws only a rule 5 units above the bottom margin. PrintPage does not call it.
		/// </summary>
		private void RenderFooter(PrintPageEventArgs ev)
		{
			// Create a StringFormat Object to describe our Alignment
			StringFormat strFormat = new StringFormat();
            
			// Position and Size
			float horzMargin = ev.MarginBounds.Left;
			float pageWidth  = ev.MarginBounds.Right;

			// Draw line above footer
			float vertLevel  = ev.MarginBounds.Bottom - 5;
			ev.Graphics.DrawLine(myThickBlackPen, horzMargin, vertLevel, pageWidth, vertLevel);
		}

        private void frmPrint_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// This handler is not wired in InitializeComponent. btnCancel closes the form instead.
        /// </summary>
        private void btnPreviewA_Click(object sender, System.EventArgs e)
        {
            PrintPreviewJourney();
        }
	}
}
