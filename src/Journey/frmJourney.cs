/*
 * A modal dialog that edits one journey, held in public fields that the caller sets before showing
 * the form and reads back after it closes. On load it copies those fields into the controls and
 * fills the location and type combos and the member and point lists from an OLE DB database.
 * Member links and points are written to the database as soon as the user adds, edits or removes
 * them. The journey's own fields are copied back only when OK is pressed and something changed,
 * which also clears Canceled. strConnection and JourneyID must be set before the form loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;


namespace Journey
{
	public class frmJourney : System.Windows.Forms.Form
	{
		/// <summary>
		/// Connection string for all database work here. It is read in frmJourney_Load and
		/// DeleteAllChildRows and passed on to both child dialogs.
		/// </summary>
		public string strConnection;
		/// <summary>
		/// Journey whose member links and points are listed and edited; it is concatenated into
		/// every journey-scoped query.
		/// </summary>
		public int JourneyID = 0;		
		/// <summary>
		/// Captured at the end of load so that btnOK_Click can count a different JourneyerID as a
		/// change.
		/// </summary>
		private int OriginalJourneyerID = 0;	// track the journeyer selected in the journey frame

		// Data Instance Variables
		private OleDbConnection cnConnection;
		/// <summary>
		/// A single adapter reused by GetTable, which replaces and disposes its SelectCommand on
		/// every call.
		/// </summary>
		private OleDbDataAdapter daAdapter;
		#region WinForms
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnAddAnimal;
		private System.Windows.Forms.GroupBox grpAnimals;
		private System.Windows.Forms.Button btnDelAnimal;
		/// <summary>
		/// Tables bound to the two combos; the selection helpers scan them by row index, which
		/// equals the combo index because the combos are bound to them directly.
		/// </summary>
		private DataTable dtLocation, dtType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dteDate;
		private System.Windows.Forms.CheckBox chkClosed;
		private System.Windows.Forms.Label label1;		
		private System.Windows.Forms.TextBox txtIntention;
		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Button btnOK;

		// Journey Instance Variables
		public int JourneyerID;		
		public string JourneyName;		
		public int LocationID;
		public int TypeID;
		public string Intention;
		public string Desc;
		public bool ClosedOff;
		public bool FollowUp;
		public DateTime StartDate;
		public string Notes;
		/// <summary>
		/// When true, load shows StartDate and Cancel keeps child rows; when false, Cancel deletes
		/// every member link and point of JourneyID.
		/// </summary>
		public bool Edit;
		public bool JourneyerListBoxEnabled;
		/// <summary>
		/// Optional font for the three multiline boxes; null leaves the designer fonts.
		/// </summary>
		public System.Drawing.Font font;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.ComboBox cmbLocation;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbType;				
		private System.Windows.Forms.CheckBox chkFollowUp;	
		private System.Windows.Forms.ListBox lstCast;	
		/// <summary>
		/// Starts true and is cleared only by OK when at least one field differs, so closing
		/// through OK with no edits still reports Canceled.
		/// </summary>
		public bool Canceled;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListBox lstPoints;
		private System.Windows.Forms.Button btnDelPoint;
		private System.Windows.Forms.Button btnEditPoint;
		private System.Windows.Forms.Button btnNewPoint;
		/// <summary>
		/// Bound to lstCast and lstPoints; handlers read rows by the list's SelectedIndex, relying
		/// on that binding order.
		/// </summary>
		private DataTable dtCastList, dtPoints;
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmJourney()
		{
			InitializeComponent();
			// Created here because GetTable assumes the adapter already exists when load fills the
			// lists.
			daAdapter = new OleDbDataAdapter();
			
			//***************************
			// Init the instance variables
			//***************************
			JourneyerID = 0;			
			JourneyName = "";			
			LocationID = 0;
			TypeID = 0;
			Intention = "";
			Desc = "";
			ClosedOff = false;
			FollowUp = false;
			StartDate = System.DateTime.Now;
			Notes = "";			
			// Defaults to cancelled so that any close other than a successful OK reports a cancel.
			Canceled = true;
			JourneyerListBoxEnabled = false;
		}
		//***********************************************
		// Clean up any resources being used.
		//***********************************************
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnExit = new System.Windows.Forms.Button();
			this.btnAddAnimal = new System.Windows.Forms.Button();
			this.lstCast = new System.Windows.Forms.ListBox();
			this.grpAnimals = new System.Windows.Forms.GroupBox();
			this.btnDelAnimal = new System.Windows.Forms.Button();
			this.chkFollowUp = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dteDate = new System.Windows.Forms.DateTimePicker();
			this.chkClosed = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtIntention = new System.Windows.Forms.TextBox();
			this.lblDesc = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnNewPoint = new System.Windows.Forms.Button();
			this.btnEditPoint = new System.Windows.Forms.Button();
			this.btnDelPoint = new System.Windows.Forms.Button();
			this.lstPoints = new System.Windows.Forms.ListBox();
			this.grpAnimals.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnExit.Location = new System.Drawing.Point(584, 464);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(64, 23);
			this.btnExit.TabIndex = 40;
			this.btnExit.Text = "Cancel";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnAddAnimal
			// 
			this.btnAddAnimal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddAnimal.Location = new System.Drawing.Point(24, 104);
			this.btnAddAnimal.Name = "btnAddAnimal";
			this.btnAddAnimal.Size = new System.Drawing.Size(72, 23);
			this.btnAddAnimal.TabIndex = 11;
			this.btnAddAnimal.Text = "Add";
			this.btnAddAnimal.Click += new System.EventHandler(this.btnAddAnimal_Click);
			// 
			// lstCast
			// 
			this.lstCast.Location = new System.Drawing.Point(8, 24);
			this.lstCast.Name = "lstCast";
			this.lstCast.Size = new System.Drawing.Size(184, 69);
			this.lstCast.TabIndex = 10;
			// 
			// grpAnimals
			// 
			this.grpAnimals.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.btnDelAnimal,
																					 this.lstCast,
																					 this.btnAddAnimal});
			this.grpAnimals.Location = new System.Drawing.Point(520, 8);
			this.grpAnimals.Name = "grpAnimals";
			this.grpAnimals.Size = new System.Drawing.Size(200, 136);
			this.grpAnimals.TabIndex = 9;
			this.grpAnimals.TabStop = false;
			this.grpAnimals.Text = "Journey Members";
			this.grpAnimals.Enter += new System.EventHandler(this.grpAnimals_Enter);
			// 
			// btnDelAnimal
			// 
			this.btnDelAnimal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelAnimal.Location = new System.Drawing.Point(104, 104);
			this.btnDelAnimal.Name = "btnDelAnimal";
			this.btnDelAnimal.Size = new System.Drawing.Size(72, 23);
			this.btnDelAnimal.TabIndex = 15;
			this.btnDelAnimal.Text = "Remove";
			this.btnDelAnimal.Click += new System.EventHandler(this.btnDelAnimal_Click);
			// 
			// chkFollowUp
			// 
			this.chkFollowUp.Location = new System.Drawing.Point(8, 40);
			this.chkFollowUp.Name = "chkFollowUp";
			this.chkFollowUp.Size = new System.Drawing.Size(120, 24);
			this.chkFollowUp.TabIndex = 31;
			this.chkFollowUp.Text = "Follow Up";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(224, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 24);
			this.label2.TabIndex = 34;
			this.label2.Text = "* Type:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbType
			// 
			this.cmbType.Location = new System.Drawing.Point(288, 64);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(216, 21);
			this.cmbType.TabIndex = 4;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(224, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 24);
			this.label6.TabIndex = 32;
			this.label6.Text = "* Location:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cmbLocation
			// 
			this.cmbLocation.Location = new System.Drawing.Point(288, 24);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(216, 21);
			this.cmbLocation.TabIndex = 2;
			this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 30;
			this.label5.Text = "* Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(8, 24);
			this.txtName.MaxLength = 50;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 424);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 28;
			this.label4.Text = "Notes:";
			// 
			// txtNotes
			// 
			this.txtNotes.Location = new System.Drawing.Point(8, 440);
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtNotes.Size = new System.Drawing.Size(496, 48);
			this.txtNotes.TabIndex = 7;
			this.txtNotes.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 26;
			this.label3.Text = "* Date:";
			// 
			// dteDate
			// 
			this.dteDate.Location = new System.Drawing.Point(8, 72);
			this.dteDate.Name = "dteDate";
			this.dteDate.TabIndex = 3;
			this.dteDate.Value = new System.DateTime(2005, 10, 12, 22, 29, 24, 860);
			// 
			// chkClosed
			// 
			this.chkClosed.Location = new System.Drawing.Point(8, 16);
			this.chkClosed.Name = "chkClosed";
			this.chkClosed.Size = new System.Drawing.Size(120, 24);
			this.chkClosed.TabIndex = 30;
			this.chkClosed.Text = "Closed";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "* Intention:";
			// 
			// txtIntention
			// 
			this.txtIntention.Location = new System.Drawing.Point(8, 120);
			this.txtIntention.Multiline = true;
			this.txtIntention.Name = "txtIntention";
			this.txtIntention.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtIntention.Size = new System.Drawing.Size(496, 48);
			this.txtIntention.TabIndex = 5;
			this.txtIntention.Text = "";
			// 
			// lblDesc
			// 
			this.lblDesc.Location = new System.Drawing.Point(8, 176);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(100, 16);
			this.lblDesc.TabIndex = 19;
			this.lblDesc.Text = "* Description:";
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(8, 192);
			this.txtDesc.Multiline = true;
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDesc.Size = new System.Drawing.Size(496, 224);
			this.txtDesc.TabIndex = 6;
			this.txtDesc.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(656, 464);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 23);
			this.btnOK.TabIndex = 41;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chkClosed,
																					this.chkFollowUp});
			this.groupBox1.Location = new System.Drawing.Point(520, 288);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 72);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Journey Flags";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btnNewPoint,
																					this.btnEditPoint,
																					this.btnDelPoint,
																					this.lstPoints});
			this.groupBox2.Location = new System.Drawing.Point(520, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 128);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Journey Points";
			// 
			// btnNewPoint
			// 
			this.btnNewPoint.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNewPoint.Location = new System.Drawing.Point(8, 96);
			this.btnNewPoint.Name = "btnNewPoint";
			this.btnNewPoint.Size = new System.Drawing.Size(56, 23);
			this.btnNewPoint.TabIndex = 21;
			this.btnNewPoint.Text = "New";
			this.btnNewPoint.Click += new System.EventHandler(this.btnNewPoint_Click);
			// 
			// btnEditPoint
			// 
			this.btnEditPoint.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEditPoint.Location = new System.Drawing.Point(72, 96);
			this.btnEditPoint.Name = "btnEditPoint";
			this.btnEditPoint.Size = new System.Drawing.Size(56, 23);
			this.btnEditPoint.TabIndex = 22;
			this.btnEditPoint.Text = "Edit";
			this.btnEditPoint.Click += new System.EventHandler(this.btnEditPoint_Click);
			// 
			// btnDelPoint
			// 
			this.btnDelPoint.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelPoint.Location = new System.Drawing.Point(136, 96);
			this.btnDelPoint.Name = "btnDelPoint";
			this.btnDelPoint.Size = new System.Drawing.Size(56, 23);
			this.btnDelPoint.TabIndex = 23;
			this.btnDelPoint.Text = "Delete";
			this.btnDelPoint.Click += new System.EventHandler(this.btnDelPoint_Click);
			// 
			// lstPoints
			// 
			this.lstPoints.Location = new System.Drawing.Point(8, 16);
			this.lstPoints.Name = "lstPoints";
			this.lstPoints.Size = new System.Drawing.Size(184, 69);
			this.lstPoints.TabIndex = 20;
			// 
			// frmJourney
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(730, 496);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		 this.groupBox2,
																		 this.groupBox1,
																		 this.grpAnimals,
																		 this.btnExit,
																		 this.btnOK,
																		 this.label6,
																		 this.cmbLocation,
																		 this.label2,
																		 this.cmbType,
																		 this.label5,
																		 this.txtName,
																		 this.txtNotes,
																		 this.txtIntention,
																		 this.txtDesc,
																		 this.label4,
																		 this.label3,
																		 this.dteDate,
																		 this.label1,
																		 this.lblDesc});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmJourney";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Journey Recorder";
			this.Load += new System.EventHandler(this.frmJourney_Load);
			this.grpAnimals.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			// Runs the dialog on its own as the application's main window.
			Application.Run(new frmJourney());
		}

		/// <summary>
		/// Order matters here. The combos must be bound before SetSelectedLocation and
		/// SetSelectedType scan their tables. TextChanged handlers are attached only after the
		/// boxes are filled, and UpdateOKButtonEnabled then runs once on the final values.
		/// </summary>
		private void frmJourney_Load(object sender, System.EventArgs e)
		{
			UpdateControlFont();

			// Init the connection object
			cnConnection = new OleDbConnection(strConnection);
			
			// Add DoubleClick Event Handler For the edit point button
			lstPoints.DoubleClick += new System.EventHandler(this.btnEditPoint_Click);

			// Binding the combos fires their SelectedIndexChanged handlers, which were wired in
			// InitializeComponent.
			PopulateLocationList();
			SetSelectedLocation(LocationID);
			PopulateTypeList();
			SetSelectedType(TypeID);
			txtName.Text = JourneyName;		
			txtIntention.Text = Intention;						
			txtDesc.Text = Desc;
			chkClosed.Checked = ClosedOff;
			chkFollowUp.Checked = FollowUp;
			txtNotes.Text = Notes;						
			// A new journey always starts at the current time; StartDate is used only when
			// editing.
			if(Edit)
				dteDate.Value = StartDate;
			else
				dteDate.Value = System.DateTime.Now;
			// A failure while filling either list is shown in a message box, and the form still
			// opens.
			try
			{
				PopulateCastList();
				PopulatePointList();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "frmJourney_Load Error");
			}

			// Add TextChanged Event Handler To Textboxes
			txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// All three required boxes share one handler, since each only needs the OK state
			// re-evaluated.
			txtIntention.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			txtDesc.TextChanged += new System.EventHandler(this.txtName_TextChanged);

			// Add KeyPress handlers to ComboBoxes
			this.cmbLocation.KeyPress += new KeyPressEventHandler(cmb_KeyPress);
			// Both combos swallow every key, so a value can only be picked from the list, never
			// typed.
			this.cmbType.KeyPress += new KeyPressEventHandler(cmb_KeyPress);
			
			UpdateOKButtonEnabled();
			
			// Update the original journeyerID in case the user makes changes
			OriginalJourneyerID = JourneyerID;			
		}

		private void cmb_KeyPress(Object sender, KeyPressEventArgs e)
		{
			// Marking the key handled stops the combo from processing it.
			e.Handled = true;
		}
		//********************************************
        // Update Control Fonts
		//********************************************
		private void UpdateControlFont()
		{
			// No font given means the designer fonts stay.
			if(!(font == null))
			{
				txtIntention.Font = font;
				txtDesc.Font = font;
				txtNotes.Font = font;
			}		
		}

		private void PopulateLocationList()
		{
			// Rows are ordered by name, so combo order follows the display text.
			dtLocation = GetTable("SELECT intLocationID, strLocation FROM tblLocation ORDER BY strLocation", "tblLocation");
			cmbLocation.DataSource = dtLocation;
			cmbLocation.DisplayMember = "strLocation";
			cmbLocation.ValueMember = "intLocationID";
		}

		private void PopulateTypeList()
		{
			dtType = GetTable("SELECT intTypeID, strType FROM tblType ORDER BY strType", "tblType");
			cmbType.DataSource = dtType;
			cmbType.DisplayMember = "strType";
			cmbType.ValueMember = "intTypeID";
		}

		/// <summary>
		/// Linear scan for the row with the given ID. If none matches, for example ID 0 on a new
		/// journey, the combo keeps the selection data binding gave it.
		/// </summary>
		private void SetSelectedLocation(int ID)
		{
			int currentID;

			for(int i = 0; i < dtLocation.Rows.Count; i++)
			{
				// The cast requires the ID column to come back as a 32-bit integer.
				currentID = (int)dtLocation.Rows[i]["intLocationID"];
				if(currentID == ID)
				{
					cmbLocation.SelectedIndex = i;
					break;
				}
			}		
		}

		private void SetSelectedType(int ID)
		{
			int currentID;

			for(int i = 0; i < dtType.Rows.Count; i++)	
			{
				currentID = (int)dtType.Rows[i]["intTypeID"];
				if(currentID == ID)
				{
					cmbType.SelectedIndex = i;
					break;
				}
			}
		}		

		/// <summary>
		/// Lists only members linked to this journey through tblLink_Journey_Cast.
		/// </summary>
		private void PopulateCastList()
		{
			// Build the command string
			string strComm = "SELECT a.intCastID, a.strName, a.strDescription, a.strGender, a.blnPrimary, a.strNotes, a.intCastTypeID " +
					"FROM tblCast a INNER JOIN tblLink_Journey_Cast p ON p.intCastID = a.intCastID WHERE p.intJourneyID = " + this.JourneyID;

			dtCastList = GetTable(strComm, "tblCast");
			lstCast.DataSource = dtCastList;
			lstCast.DisplayMember = "strName";
			lstCast.ValueMember = "intCastID";
		}

		private void PopulatePointList()
		{
			// Build the command string
			string strComm = "SELECT intPointID, intCastID, intJourneyID, intPointTypeID, strName, strPoint, blnClosed, blnImportant FROM tblPoint " +
					"WHERE intJourneyID = " + this.JourneyID + " ORDER BY strName";
			dtPoints = GetTable(strComm, "tblPoint");
			lstPoints.DataSource = dtPoints;
			lstPoints.DisplayMember = "strName";
			lstPoints.ValueMember = "intPointID";

			// Button states depend on both list counts, so they are recomputed after every refill.
			UpdatePointCastButtons();
		}

		/// <summary>
		/// Adds one member link, skipping it if the pair is already linked. Example: JourneyID 7
		/// and ID 3 give VALUES ('7','3').
		/// </summary>
		private void InsertRecord(int JourneyID, int ID)
		{			
			if(DoesCastRecordExist(JourneyID, ID))
				return;

			string strInsert = "INSERT INTO tblLink_Journey_Cast (intJourneyID, intCastID) VALUES ('" + 
													JourneyID.ToString() + "','" + ID.ToString() + "')";
			InsertRecord(strInsert);
		}

		/// <summary>
		/// Shared executor: it opens the connection if it is closed and always closes it in
		/// finally. Errors are shown in a message box rather than thrown.
		/// </summary>
		private void InsertRecord(string strInsert)
		{
			OleDbCommand daCommand = new OleDbCommand(strInsert, cnConnection);

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				daCommand.ExecuteNonQuery();
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "InsertRecord Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// Public and callable before load has run, so it creates the connection itself when
		/// needed.
		/// </summary>
		public void DeleteAllChildRows(int JourneyID)
		{
			if(cnConnection == null)
				cnConnection = new OleDbConnection(strConnection);

			// Member links are removed first, then the journey's points.
			DeleteRecord("DELETE FROM tblLink_Journey_Cast WHERE intJourneyID=" + JourneyID.ToString());
			// The journey's points are its child rows too.
			OleDbCommand cmPoints = new OleDbCommand("DELETE FROM tblPoint WHERE intJourneyID=[id]", cnConnection);
			cmPoints.Parameters.Add("id", JourneyID);
			// Unlike the other helpers, this step runs outside try/finally, so a failure
			// propagates to the caller.
			cnConnection.Open();
			cmPoints.ExecuteNonQuery();
			cmPoints.Dispose();
			cnConnection.Close();
		}

		/// <summary>
		/// The delete is issued only if a matching link is found first.
		/// </summary>
		private void DeleteCastRecord(int JourneyID, int ID)
		{
			if(DoesCastRecordExist(JourneyID, ID))
				DeleteRecord("DELETE FROM tblLink_Journey_Cast WHERE intJourneyID=" + JourneyID.ToString() + " AND intCastID=" + ID.ToString());
		}

		private void DeleteRecord(string strDelete)
		{
			OleDbCommand daCommand = new OleDbCommand(strDelete, cnConnection);

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				daCommand.ExecuteNonQuery();
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "DeleteAnimalRecord Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}
		}

		private bool DoesCastRecordExist(int JourneyID, int ID)
		{
			// Counts rows for this exact journey and member pair; any count above zero means
			// linked.
			int RecordCount = CountRecords("SELECT COUNT(*) FROM tblLink_Journey_Cast WHERE intJourneyID=" + JourneyID.ToString() + " AND intCastID=" + ID.ToString());
			
			if(RecordCount > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns 0 when the query fails, so DoesCastRecordExist then reports false.
		/// </summary>
		private int CountRecords(string strComm)
		{
			OleDbCommand daCommand = new OleDbCommand(strComm, cnConnection);
			int RecordCount = 0;

			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
					
				RecordCount = (int)daCommand.ExecuteScalar();				

			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "CountRecords Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}

			return RecordCount;
		}

		/// <summary>
		/// Fill opens and closes the connection itself when it is closed. After a shown error, an
		/// empty table with the given name is returned.
		/// </summary>
		private DataTable GetTable(string strSelect, string strTableName)
		{
			DataTable dt = new DataTable(strTableName);

			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
				daAdapter.Fill(dt);
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "GetTable Error");
			}
			finally
			{
				daAdapter.SelectCommand.Dispose();
			}
			
			return dt;
		}

		/// <summary>
		/// For a new journey, member links and points added during this session are removed because
		/// the journey is abandoned.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Only delete if we are not editing an exist entry
			if(!Edit)
				this.DeleteAllChildRows(JourneyID);

			Canceled = true;
			this.Close();		
		}

		/// <summary>
		/// Opens the member picker for the current journeyer. After a pick it stores the link,
		/// rebinds the list and refreshes the buttons.
		/// </summary>
		private void btnAddAnimal_Click(object sender, System.EventArgs e)
		{
			frmSelectCast sa = new frmSelectCast();
			sa.OKButtonText = "Select";
			sa.JourneyerID = this.JourneyerID;
			sa.strConnection = this.strConnection;				
			sa.ShowDialog();
			
			if(!sa.Canceled)
			{
				this.InsertRecord(JourneyID, sa.SelectedID);
				this.PopulateCastList();
				this.UpdatePointCastButtons();				
			}
			sa.Dispose();
		}

		private void btnDelAnimal_Click(object sender, System.EventArgs e)
		{
			// With nothing selected there is nothing to remove.
			if(lstCast.SelectedIndex < 0)
				return;

			int ID;			
			DialogResult Res = MessageBox.Show("Are You Sure?\n\n* This does not delete the selected Journey Member,\ninstead only its association with the journey is removed.", "Remove Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			
			if(Res == DialogResult.No)
				return;

			// The list index equals the row index because lstCast is bound directly to dtCastList.
			ID = (int)dtCastList.Rows[lstCast.SelectedIndex]["intCastID"];
			this.DeleteCastRecord(JourneyID, ID);
			this.PopulateCastList();
			this.UpdatePointCastButtons();			
		}

		/// <summary>
		/// These locals shadow the LocationID and TypeID fields, which are reached through this
		/// below. A null SelectedValue leaves a local at 0, and validation then rejects it.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int LocationID = 0, TypeID = 0;			

			// Get the ID's from the combos
			if(cmbLocation.SelectedValue != null) LocationID = (int)cmbLocation.SelectedValue;
			if(cmbType.SelectedValue != null) TypeID = (int)cmbType.SelectedValue;

			// Make sure we catch any missing entries!
			if(txtName.Text == "") txtName.Focus();
			else if(txtIntention.Text == "") txtIntention.Focus();
			else if(txtDesc.Text == "") txtDesc.Focus();
			else if(LocationID <= 0) cmbLocation.Focus();
			else if(TypeID <= 0) cmbType.Focus();
			else // done checking
			{
				// Example: if only Notes was edited, every field is copied back and Canceled is
				// cleared. If nothing differs, the form closes with Canceled still true.
				if(
					// Has the user made changes?
				(OriginalJourneyerID != JourneyerID) ||
				(JourneyName != txtName.Text) ||
				(LocationID != this.LocationID) ||
				(TypeID != this.TypeID) ||
				(Intention != txtIntention.Text) ||
				(Desc != txtDesc.Text) ||
				(Notes != txtNotes.Text) ||
				(chkClosed.Checked != ClosedOff) ||
				(chkFollowUp.Checked != FollowUp) ||					
				(dteDate.Value != StartDate)
				)
				{
					JourneyName = txtName.Text;				
					this.LocationID = LocationID;
					this.TypeID = TypeID;
					Intention = txtIntention.Text;
					Desc = txtDesc.Text;
					ClosedOff = chkClosed.Checked;
					FollowUp = chkFollowUp.Checked;
					StartDate = dteDate.Value; 
					Notes = txtNotes.Text;
					Canceled = false;
				}

				this.Close();
			}
		}

		private void txtName_TextChanged(object sender, System.EventArgs e)
		{
			UpdateOKButtonEnabled();
		}

		/// <summary>
		/// OK is enabled only when all three required boxes have text and both combos have a
		/// selection.
		/// </summary>
		private void UpdateOKButtonEnabled()
		{
			bool Enabled = false;

			if(txtName.Text.Length > 0 && 
				txtIntention.Text.Length > 0 && 
				txtDesc.Text.Length > 0 && 
				cmbLocation.SelectedIndex >= 0 &&
				cmbType.SelectedIndex >= 0) Enabled = true;

			btnOK.Enabled = Enabled;
		}

		private void cmbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateOKButtonEnabled();
		}

		private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateOKButtonEnabled();		
		}

		private void grpAnimals_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Edit and Delete need at least one point. New point and Remove member need at least one
		/// member.
		/// </summary>
		private void UpdatePointCastButtons()
		{
			btnEditPoint.Enabled = lstPoints.Items.Count > 0;
			btnDelPoint.Enabled = btnEditPoint.Enabled;
			btnNewPoint.Enabled = lstCast.Items.Count > 0;
			btnDelAnimal.Enabled = btnNewPoint.Enabled;
		}

		/// <summary>
		/// Creates a point for the selected member. The dialog gets its own copy of the member
		/// table, so this form's bound table is left untouched.
		/// </summary>
		private void btnNewPoint_Click(object sender, System.EventArgs e)
		{
			int ID;

			frmNote fp = new frmNote();
			fp.strConnection = this.strConnection;
			fp.JourneyID = this.JourneyID;
			fp.CastID = (int)lstCast.SelectedValue;
			fp.dtCastList = dtCastList.Copy();
			fp.ShowDialog();

			if(!fp.Canceled)
			{
				// The point is stored here, not by the dialog, and the list is then reloaded with
				// the new point selected.
				ID = this.InsertPointRecord(fp.JourneyID, fp.CastID, fp.PointTypeID, fp.PointName, fp.Desc, fp.PointClosed, fp.Important);
				this.UpdateSelectedPoint(ID);
			}
			fp.Dispose();
		}

		/// <summary>
		/// Also wired to a double-click on lstPoints in load. The dialog is prefilled from the
		/// selected row of dtPoints.
		/// </summary>
		private void btnEditPoint_Click(object sender, System.EventArgs e)
		{
			frmNote fp = new frmNote();
			if(lstPoints.SelectedIndex < 0)
				return;

			int PointID = (int)dtPoints.Rows[lstPoints.SelectedIndex]["intPointID"];			
			fp.dtCastList = dtCastList.Copy();
			fp.strConnection = this.strConnection;			
			fp.Edit = true;			
			fp.JourneyID = (int)dtPoints.Rows[lstPoints.SelectedIndex]["intJourneyID"];			
			fp.CastID = (int)dtPoints.Rows[lstPoints.SelectedIndex]["intCastID"];
			fp.PointTypeID = (int)dtPoints.Rows[lstPoints.SelectedIndex]["intPointTypeID"];
			fp.PointName = (string)dtPoints.Rows[lstPoints.SelectedIndex]["strName"];
			fp.Desc =  (string)dtPoints.Rows[lstPoints.SelectedIndex]["strPoint"];
			fp.PointClosed = (bool)dtPoints.Rows[lstPoints.SelectedIndex]["blnClosed"];
			fp.Important = (bool)dtPoints.Rows[lstPoints.SelectedIndex]["blnImportant"];
			
			fp.ShowDialog();
			if(!fp.Canceled)
			{
				// Writes the edited values back under the same point ID, then reselects that point
				// after reloading.
				this.UpdatePointRecord(PointID, fp.JourneyID, fp.CastID, fp.PointTypeID, fp.PointName, fp.Desc, fp.PointClosed, fp.Important);
				this.UpdateSelectedPoint(PointID);
			}
			fp.Dispose();
		}

		/// <summary>
		/// CanPointRecordBeDeleted asks for confirmation inside DeletePointRecord; the list is
		/// reloaded either way.
		/// </summary>
		private void btnDelPoint_Click(object sender, System.EventArgs e)
		{
			if(lstPoints.SelectedIndex < 0)
				return;
			
			int PointID = (int)dtPoints.Rows[lstPoints.SelectedIndex]["intPointID"];			
			this.DeletePointRecord(PointID);
			this.PopulatePointList();
		}		

		/// <summary>
		/// Reloads the points, then selects the row whose ID matches; the scan does not stop at the
		/// first match.
		/// </summary>
		private void UpdateSelectedPoint(int ID)
		{
			int currentID;

			PopulatePointList();
			for(int i = 0; i < dtPoints.Rows.Count; i++)	
			{
				currentID = (int)dtPoints.Rows[i]["intPointID"];
				if(currentID == ID)
					lstPoints.SelectedIndex = i;
			}
		}

		/// <summary>
		/// Booleans are written as 1 or 0 into the SQL text.
		/// </summary>
		private int ConvertBoolToInt(bool blnBool)
		{
			if(blnBool)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// The new ID is the table's maximum ID plus one, for example 41 becomes 42, or 1 if the
		/// table is empty. The name and text are sent as parameters, and the returned ID is the one
		/// chosen even if the insert failed.
		/// </summary>
		private int InsertPointRecord(int intJourneyID, int intCastID, int intPointTypeID, string strName, string strPoint, bool blnClosed, bool blnImportant)
		{
			int NewID = GetNextUniqueID("intPointID", "tblPoint");

			string strInsert = "INSERT INTO tblPoint (intPointID, intJourneyID, intCastID, intPointTypeID, strName, strPoint, blnClosed, blnImportant) VALUES ('" + 
					NewID.ToString() + "', '" + intJourneyID.ToString() + "', '" + intCastID.ToString() + "', '" + intPointTypeID.ToString() + "', [name], [point], " +
					ConvertBoolToInt(blnClosed) + ", " + ConvertBoolToInt(blnImportant) + ")";
			
			OleDbCommand daCommand = new OleDbCommand(strInsert, cnConnection);
			// These parameters must be added in the same order as [name] and [point] appear in the
			// SQL, because OLE DB binds them by position.
			daCommand.Parameters.Add("name", strName);
			daCommand.Parameters.Add("point", strPoint);

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				daCommand.ExecuteNonQuery();
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "InsertPointRecord Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}

			return NewID;
		}

		private void UpdatePointRecord(int ID, int intJourneyID, int intCastID, int intPointTypeID, string strName, string strPoint, bool blnClosed, bool blnImportant)
		{
			// Same positional [name] and [point] parameters as the insert; the row is matched by
			// intPointID.
			string strUpdate = "UPDATE tblPoint SET intJourneyID = '" + intJourneyID.ToString() + "', intCastID = '" + intCastID.ToString() + "', intPointTypeID = '" + intPointTypeID.ToString() + 
				"', strName = [name], strPoint = [point], blnClosed = " + ConvertBoolToInt(blnClosed) + ", blnImportant = " + ConvertBoolToInt(blnImportant) + " " +			
				"WHERE intPointID=" + ID.ToString();

			OleDbCommand daCommand = new OleDbCommand(strUpdate, cnConnection);
			daCommand.Parameters.Add("name", strName);
			daCommand.Parameters.Add("point", strPoint);

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				daCommand.ExecuteNonQuery();
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "UpdatePointRecord Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}
		}

		private bool CanPointRecordBeDeleted()
		{
			// Returns true for Yes and false for No.
			DialogResult Res = MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			
			if(Res == DialogResult.No)
				return false;
			else
				return true;
		}

		private void DeletePointRecord(int ID)
		{
			if(!CanPointRecordBeDeleted())
				return;

			string strDelete = "DELETE FROM tblPoint WHERE intPointID=" + ID.ToString();
			OleDbCommand daCommand = new OleDbCommand(strDelete, cnConnection);

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				daCommand.ExecuteNonQuery();
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "DeletePointRecord Error");
			}
			finally
			{
				daCommand.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// The row count is checked first because MAX over an empty table returns a null value,
		/// which cannot be cast to int. If the MAX query fails, MaxValue stays 0 and the result is
		/// 1.
		/// </summary>
		private int GetNextUniqueID(string strColumn, string strTable)
		{
			OleDbCommand cmd = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, cnConnection);
			int MaxValue = 0;

			if(GetRecordCount(strTable) == 0)
				return 1;

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				MaxValue = (int)cmd.ExecuteScalar();				
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "GetNextUniqueID Error");
			}
			finally
			{
				cmd.Dispose();
				cnConnection.Close();
			}
						
			return MaxValue + 1;
		}

		private int GetRecordCount(string strTable)
		{
			// Counts all rows of the table; it returns 0 if the query fails.
			OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM " + strTable, cnConnection);
			int Count=0;

			try
			{										
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				Count = (int)cmd.ExecuteScalar();				
			}
			catch(SystemException eSys)
			{
				MessageBox.Show(eSys.Message, "GetRecordCount Error");
			}
			finally
			{
				cmd.Dispose();
				cnConnection.Close();
			}

			return Count;
		}


	}
}
