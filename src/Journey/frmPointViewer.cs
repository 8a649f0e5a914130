/*
 * Lists point records from an OleDb database, filtered by cast member, point type, closed state
 * and important state, and lets the user edit the selected point's description and two flags. On
 * load it reads lookup tables for journeys, point types and cast, fills the filter combo boxes,
 * and builds the point list through GetFilterString and PopulateAvailableList. Changes to the
 * preview controls set blnEdited through PreviewEdited. Saving goes through ShouldPreviewBeSaved,
 * which calls UpdateRecord, queries the list again and reselects a point by ID. CurrentIndex marks
 * the row whose edits are pending, and two ignore flags stop list and control events from running
 * that logic again mid-save.
 */
namespace Journey
{
	public class frmPointViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstMain;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.CheckBox chkClosed;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.GroupBox groupBox2;

		/// <summary>
		/// Read in frmPointViewer_Load to create cnConnection, so the caller must set it before the
		/// form loads.
		/// </summary>
		public string strConnection;
		/// <summary>
		/// Zero lists every point; a value above zero limits both the cast combo and the point list
		/// to this journeyer.
		/// </summary>
		public int JourneyerID;
		private System.Data.OleDb.OleDbConnection cnConnection;
		private System.Data.OleDb.OleDbDataAdapter daAdapter;
		/// <summary>
		/// Point rows bound to lstMain; list index i is row i, which UpdatePreview,
		/// ShouldPreviewBeSaved and SetSelectedPoint all rely on.
		/// </summary>
		private System.Data.DataTable dtTable;
		private System.Data.DataTable dtJourneys;
		private System.Data.DataTable dtCast;
		/// <summary>
		/// Holds every cast row, unlike dtCast, so GetNameForRecord can name the cast of any listed
		/// point.
		/// </summary>
		private System.Data.DataTable dtAllCast;
		private System.Windows.Forms.TextBox txtJourney;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtCast;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtType;
		private System.Windows.Forms.Label label4;
		private System.Data.DataTable dtPointType;
		/// <summary>
		/// True once a preview control changes after the last PreviewSaved; ShouldPreviewBeSaved
		/// writes nothing while it is false.
		/// </summary>
		private bool blnEdited;
		/// <summary>
		/// Applied to txtDesc on load when not null.
		/// </summary>
		public System.Drawing.Font font;
		private System.Windows.Forms.ComboBox cmbCast;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.ComboBox cmbClosed;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox chkImportant;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cmbImportant;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Row in dtTable whose values the preview showed when editing began; ShouldPreviewBeSaved
		/// takes the point ID and name from this row, not from the current selection.
		/// </summary>
		private int CurrentIndex = 0;
		/// <summary>
		/// Set around saves so that rebinding and reselecting the list does not reenter
		/// lstMain_SelectedIndexChanged.
		/// </summary>
		private bool blnIgnoreIndexChanges = false;
		/// <summary>
		/// Set while a filter change rebinds the list, so values loaded into the preview are not
		/// counted as user edits.
		/// </summary>
		private bool blnIgnorePreviewEdits = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPointViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Creates DB connection objects
			//
			this.daAdapter = new System.Data.OleDb.OleDbDataAdapter();

			JourneyerID = 0;//no journeyer selected
			blnEdited = false;
		}

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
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
			this.lstMain = new System.Windows.Forms.ListBox();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.chkClosed = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cmbClosed = new System.Windows.Forms.ComboBox();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.cmbCast = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtType = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtCast = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtJourney = new System.Windows.Forms.TextBox();
			this.chkImportant = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cmbImportant = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstMain
			// 
			this.lstMain.Location = new System.Drawing.Point(8, 24);
			this.lstMain.Name = "lstMain";
			this.lstMain.Size = new System.Drawing.Size(232, 212);
			this.lstMain.TabIndex = 4;
			this.lstMain.SelectedIndexChanged += new System.EventHandler(this.lstMain_SelectedIndexChanged);
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(8, 168);
			this.txtDesc.Multiline = true;
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDesc.Size = new System.Drawing.Size(384, 208);
			this.txtDesc.TabIndex = 13;
			this.txtDesc.Text = "";
			// 
			// chkClosed
			// 
			this.chkClosed.Location = new System.Drawing.Point(8, 384);
			this.chkClosed.Name = "chkClosed";
			this.chkClosed.Size = new System.Drawing.Size(88, 24);
			this.chkClosed.TabIndex = 14;
			this.chkClosed.Text = "Closed";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lstMain});
			this.groupBox1.Location = new System.Drawing.Point(8, 176);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 248);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Available Journey Points";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 104);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 16);
			this.label7.TabIndex = 36;
			this.label7.Text = "Closed?";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(216, 16);
			this.label6.TabIndex = 35;
			this.label6.Text = "List points that of this type:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(216, 16);
			this.label5.TabIndex = 34;
			this.label5.Text = "List points that involve:";
			// 
			// cmbClosed
			// 
			this.cmbClosed.Items.AddRange(new object[] {
														   "<All>",
														   "Closed",
														   "Not Closed"});
			this.cmbClosed.Location = new System.Drawing.Point(8, 120);
			this.cmbClosed.Name = "cmbClosed";
			this.cmbClosed.Size = new System.Drawing.Size(104, 21);
			this.cmbClosed.TabIndex = 2;
			this.cmbClosed.Text = "<All>";
			this.cmbClosed.SelectedIndexChanged += new System.EventHandler(this.cmbClosed_SelectedIndexChanged);
			// 
			// cmbType
			// 
			this.cmbType.Location = new System.Drawing.Point(8, 80);
			this.cmbType.MaxDropDownItems = 16;
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(232, 21);
			this.cmbType.TabIndex = 1;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// cmbCast
			// 
			this.cmbCast.Location = new System.Drawing.Point(8, 40);
			this.cmbCast.MaxDropDownItems = 16;
			this.cmbCast.Name = "cmbCast";
			this.cmbCast.Size = new System.Drawing.Size(232, 21);
			this.cmbCast.TabIndex = 0;
			this.cmbCast.SelectedIndexChanged += new System.EventHandler(this.cmbCast_SelectedIndexChanged);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(600, 432);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 23);
			this.btnOK.TabIndex = 20;
			this.btnOK.Text = "Close";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Enabled = false;
			this.btnUpdate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUpdate.Location = new System.Drawing.Point(288, 384);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(104, 23);
			this.btnUpdate.TabIndex = 15;
			this.btnUpdate.Text = "Save Changes";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chkImportant,
																					this.label4,
																					this.label3,
																					this.txtType,
																					this.label2,
																					this.txtCast,
																					this.label1,
																					this.txtJourney,
																					this.txtDesc,
																					this.chkClosed,
																					this.btnUpdate});
			this.groupBox2.Location = new System.Drawing.Point(264, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 416);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Journey Point Preview";
			this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 33;
			this.label4.Text = "Point Description:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 24);
			this.label3.TabIndex = 32;
			this.label3.Text = "Point Type:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtType
			// 
			this.txtType.Location = new System.Drawing.Point(120, 88);
			this.txtType.MaxLength = 50;
			this.txtType.Name = "txtType";
			this.txtType.ReadOnly = true;
			this.txtType.Size = new System.Drawing.Size(264, 20);
			this.txtType.TabIndex = 12;
			this.txtType.Text = "";
			this.txtType.TextChanged += new System.EventHandler(this.txtType_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 24);
			this.label2.TabIndex = 30;
			this.label2.Text = "Source:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCast
			// 
			this.txtCast.Location = new System.Drawing.Point(120, 56);
			this.txtCast.MaxLength = 50;
			this.txtCast.Name = "txtCast";
			this.txtCast.ReadOnly = true;
			this.txtCast.Size = new System.Drawing.Size(264, 20);
			this.txtCast.TabIndex = 11;
			this.txtCast.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 24);
			this.label1.TabIndex = 28;
			this.label1.Text = "Journey Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtJourney
			// 
			this.txtJourney.Location = new System.Drawing.Point(120, 24);
			this.txtJourney.MaxLength = 50;
			this.txtJourney.Name = "txtJourney";
			this.txtJourney.ReadOnly = true;
			this.txtJourney.Size = new System.Drawing.Size(264, 20);
			this.txtJourney.TabIndex = 10;
			this.txtJourney.Text = "";
			// 
			// chkImportant
			// 
			this.chkImportant.Location = new System.Drawing.Point(96, 384);
			this.chkImportant.Name = "chkImportant";
			this.chkImportant.Size = new System.Drawing.Size(128, 24);
			this.chkImportant.TabIndex = 34;
			this.chkImportant.Text = "Important";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(136, 104);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 38;
			this.label8.Text = "Important?";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbImportant
			// 
			this.cmbImportant.Items.AddRange(new object[] {
															  "<All>",
															  "Important",
															  "Not Important"});
			this.cmbImportant.Location = new System.Drawing.Point(136, 120);
			this.cmbImportant.Name = "cmbImportant";
			this.cmbImportant.Size = new System.Drawing.Size(104, 21);
			this.cmbImportant.TabIndex = 3;
			this.cmbImportant.Text = "<All>";
			this.cmbImportant.SelectedIndexChanged += new System.EventHandler(this.cmbImportant_SelectedIndexChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label7,
																					this.label6,
																					this.label5,
																					this.cmbClosed,
																					this.cmbCast,
																					this.cmbImportant,
																					this.label8,
																					this.cmbType});
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(248, 160);
			this.groupBox3.TabIndex = 28;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Journey Point Filter";
			// 
			// frmPointViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(674, 464);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox3,
																		  this.groupBox2,
																		  this.btnOK,
																		  this.groupBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmPointViewer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Journey Point Viewer";
			this.Load += new System.EventHandler(this.frmPointViewer_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmPointViewer_Load(object sender, System.EventArgs e)
		{
			UpdateControlFont();
			
			// The connection is not opened here; the data adapter's Fill opens a closed connection
			// and closes it again itself.
			cnConnection = new System.Data.OleDb.OleDbConnection(strConnection);

			//get the journey data table
			dtJourneys = GetTable("SELECT intJourneyID, strName FROM tblJourney ORDER BY strName", "tblJourney");
			//get the point type data table
			dtPointType = GetTable("SELECT intPointTypeID, strPointType FROM tblPointType ORDER BY strPointType", "tblPointType");
			//get the cast table for the journeyer selected
			dtCast = GetTable("SELECT intCastID, strName FROM tblCast WHERE intJourneyerID = " + JourneyerID.ToString () + " ORDER BY strName", "tblCast");
			// Unfiltered cast table, kept apart from dtCast so points of any journeyer can still
			// be named.
			dtAllCast = GetTable("SELECT intCastID, strName FROM tblCast ORDER BY strName", "tblCast");

			// Setting SelectedIndex inside the fill methods raises SelectedIndexChanged, so these
			// two calls already run UpdateWhenFilterChanged and query the points.
			FillControlWithNames(dtPointType, cmbType, "strPointType");
			FillControlWithMemberNames(dtCast, cmbCast, "strName");

			//fill the journey list box with the Point record with the journeyer selected
			PopulateAvailableList(GetFilterString());

			//attach change events to the preview controls for change tracking
			txtDesc.TextChanged += new System.EventHandler(PreviewEdited);
			// Attached only after the initial population, so values loaded above do not mark the
			// preview as edited.
			chkClosed.CheckedChanged += new System.EventHandler(PreviewEdited);
			chkImportant.CheckedChanged += new System.EventHandler(PreviewEdited);

			// Typed keys are discarded so the filter combos only take their listed items;
			// GetFilterString compares cmbClosed and cmbImportant text to those exact strings.
			cmbCast.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
			cmbType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
			cmbClosed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
			cmbImportant.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);

			UpdatePreview();
			PreviewSaved();
		}
		private void cmb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}
		private void UpdateControlFont() //set the font of the txtDesc
		{
			if (font != null)
				txtDesc.Font = font;
		}
		/// <summary>
		/// Two fixed entries come first, so item index equals dtCast row index plus 2;
		/// GetFilterString subtracts 2, e.g. item 3 reads row 1.
		/// </summary>
		private void FillControlWithMemberNames(System.Data.DataTable dtTable, System.Windows.Forms.ComboBox control, string strField)
		{
			//fill the control with the field from the table
			control.Items.Clear();//clear it to prevent repeat values
			control.Items.Add("<All>");
			control.Items.Add("<Not Related To A Specific Spirit>");
			for (int i=0; i<dtTable.Rows.Count; i++)
				control.Items.Add(dtTable.Rows[i][strField]);
			// Raises SelectedIndexChanged, which reruns the filter with the <All> entry.
			control.SelectedIndex = 0;
		}
		/// <summary>
		/// One fixed entry comes first, so item index equals row index plus 1, the offset
		/// GetFilterString subtracts for cmbType.
		/// </summary>
		private void FillControlWithNames(System.Data.DataTable dtTable, System.Windows.Forms.ComboBox control, string strField)
		{
			//fill the control with the field from the table
			control.Items.Clear();//clear it to prevent repeat values
			control.Items.Add ("<All>");
			for (int i=0; i<dtTable.Rows.Count; i++)
				control.Items.Add(dtTable.Rows[i][strField]);
			control.SelectedIndex = 0;
		}
		/// <summary>
		/// Linear search of a lookup table using column 0 as the ID and column 1 as the name,
		/// matching the SELECT column order in frmPointViewer_Load; returns an empty string when no
		/// row matches, and an unlisted strTable falls back to dtJourneys.
		/// </summary>
		private string GetNameForRecord (string strTable, int ID)
		{
			System.Data.DataTable dt = dtJourneys;
			string strName = "";

			switch (strTable)
			{
				case "tblJourney":
					dt = dtJourneys;
					break;
                case "tblPointType":
					dt = this.dtPointType;
					break;
				case "tblCast":
					// Cast ID 0 marks a point not tied to a member, the same value GetFilterString
					// uses for the second cmbCast entry.
					if (ID == 0)//record is not related to a journeyer
						return "Not Related To A Specific Journey Member";
					dt = this.dtAllCast;
					break;
			}

			for (int i=0; i < dt.Rows.Count; i++)
				if ((int) dt.Rows[i][0] == ID)
				{
					strName = (string) dt.Rows[i][1];
					break;
				}
			return strName;
		}
		/// <summary>
		/// The filter arrives as bare conditions with no leading keyword. It is joined with AND
		/// when the journeyer clause exists, otherwise prefixed with WHERE. For example,
		/// JourneyerID 5 and "p.blnClosed = True" give "... WHERE j.intJourneyerID = 5 AND
		/// p.blnClosed = True ORDER BY p.strName".
		/// </summary>
		private void PopulateAvailableList(string filter)
		{
			string strSelect;
			if (JourneyerID > 0)//a specific journeyer has been selected
			{
				if (filter.Length > 0)//if a filter command is set
					filter = " AND " + filter;
				strSelect = "SELECT p.intPointID, p.intCastID, p.intJourneyID, p.intPointTypeID, p.strName, p.strPoint, p.blnClosed, p.blnImportant"
						+ " FROM tblPoint p INNER JOIN tblJourney j ON p.intJourneyID = j.intJourneyID"
						+ " WHERE j.intJourneyerID = " + JourneyerID.ToString () + filter + " ORDER BY p.strName";
			}
			else
			{
				if (filter.Length > 0)//if a filter command is set
					filter = " WHERE " + filter;
				strSelect = "SELECT p.intPointID, p.intCastID, p.intJourneyID, p.intPointTypeID, p.strName, p.strPoint, p.blnClosed, p.blnImportant"
						+ " FROM tblPoint p" + filter + " ORDER BY p.strName";
			}
			dtTable = GetTable(strSelect, "tblPoint");//fill the dtTable with the records found from the SELECT
			// Rebinding the data source moves the selection, which can raise
			// lstMain_SelectedIndexChanged.
			lstMain.DataSource = dtTable;
			lstMain.DisplayMember = "strName";
			lstMain.ValueMember = "intPointID";					
			UpdatePreview();
		}
		/// <summary>
		/// Selects the row with this point ID; when none matches, for example because the point no
		/// longer passes the filter, the selection is left as it is.
		/// </summary>
		private void SetSelectedPoint (int ID)
		{
			for (int i=0; i < dtTable.Rows.Count; i++)
			{
				if ((int) dtTable.Rows[i]["intPointID"] == ID)
				{
					lstMain.SelectedIndex = i;
					break;
				}
			}
		}
		private void PopulateTable(string strSelect)
		{
			dtTable = GetTable("SELECT intPointID, intCastID, intJourneyID, intPointTypeID, strName, strPoint, blnClosed FROM tblPoint ORDER BY strName"
			    , "tblPoint");//fill the dtTable with the records found from the SELECT
			lstMain.DataSource = dtTable;
			lstMain.DisplayMember = "strName";
			lstMain.ValueMember = "intPointID";
			UpdatePreview();
		}
		/// <summary>
		/// On any SystemException a message is shown and the empty table is returned, so callers
		/// see zero rows rather than an exception. The shared adapter gets a new SelectCommand for
		/// each call, which is disposed in finally.
		/// </summary>
		private System.Data.DataTable GetTable(string strSelect, string strTableName)
		{
			System.Data.DataTable dtGetTable = new System.Data.DataTable(strTableName);
			try
			{
			    // Insert records into each DataTable from tables in the Access database
			    this.daAdapter.SelectCommand = new System.Data.OleDb.OleDbCommand(strSelect, cnConnection);
			    this.daAdapter.Fill(dtGetTable);
			}
			catch (System.SystemException exSys)
			{
			    System.Windows.Forms.MessageBox.Show(exSys.Message, "GetTable Error");
			}
			finally
			{
			    this.daAdapter.SelectCommand.Dispose();
			}
			return dtGetTable;
		}
		/// <summary>
		/// Produces 1 or 0 for embedding a flag in the UPDATE text.
		/// </summary>
		private int ConvertBoolToInt (bool blnBool)
		{
			if (blnBool)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Skipped during saves. Otherwise it offers to save edits of the previous row, then loads
		/// the new row and makes it CurrentIndex.
		/// </summary>
		private void lstMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (blnIgnoreIndexChanges)
				return;
			UpdateListWhenIndexIsChanged();

			PreviewSaved();
			CurrentIndex = lstMain.SelectedIndex;
			blnIgnoreIndexChanges = false;
		}
		/// <summary>
		/// Enables the editable controls only when a row is selected, then fills all six preview
		/// controls from that row, resolving the three read-only names through GetNameForRecord.
		/// </summary>
		private void UpdatePreview()
		{
			//this makes it so the controls are enabled when a row is selected and disabled and cleared when a row is not selected
			bool blnEnable = lstMain.SelectedIndex >= 0;
			
			txtDesc.Enabled = blnEnable;
			chkClosed.Enabled = blnEnable;
			chkImportant.Enabled = blnEnable;

			if (lstMain.SelectedIndex < 0) return;//if there is no item selected then don't let this method go on any further

			// The casts require strPoint, blnClosed and blnImportant to be non-null in the row; a
			// DBNull value would throw here.
			txtDesc.Text = (string)dtTable.Rows[lstMain.SelectedIndex]["strPoint"];
			chkClosed.Checked = (bool)dtTable.Rows[lstMain.SelectedIndex]["blnClosed"];
			chkImportant.Checked = (bool)dtTable.Rows[lstMain.SelectedIndex]["blnImportant"];
			txtJourney.Text = GetNameForRecord("tblJourney", (int) dtTable.Rows[lstMain.SelectedIndex]["intJourneyID"]);
			txtCast.Text = GetNameForRecord("tblCast", (int) dtTable.Rows[lstMain.SelectedIndex]["intCastID"]);
			txtType.Text = GetNameForRecord ("tblPointType", (int) dtTable.Rows[lstMain.SelectedIndex]["intPointTypeID"]);
		}

		private void txtType_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Offers to save pending edits first; the form closes whether the user answers Yes or No.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (CurrentIndex >= 0 && blnEdited)
			{
				blnIgnoreIndexChanges = true;
				ShouldPreviewBeSaved(true);
				blnIgnoreIndexChanges = false;
				PreviewSaved();
			}
			this.Close();
		}

		/// <summary>
		/// Saves without a prompt; ShouldPreviewBeSaved still writes only when blnEdited is set.
		/// </summary>
		private void btnUpdate_Click (object sender, System.EventArgs e)
		{
			if (CurrentIndex < 0) return;
			blnIgnoreIndexChanges = true;
			ShouldPreviewBeSaved(false);//save the changes
			blnIgnoreIndexChanges = false;
			PreviewSaved();
		}
		/// <summary>
		/// With pending edits it prompts and then clears blnEdited whatever the answer, so
		/// answering No drops them. Without edits it just moves CurrentIndex to the new selection.
		/// </summary>
		private bool CheckForPreviewChanges()
		{
			//called when the join point list index changes, then this method checks for changes in the descriptions
			if (blnEdited)
			{
				blnIgnoreIndexChanges = true;
				ShouldPreviewBeSaved(true);
				blnIgnoreIndexChanges = false;
				blnEdited = false;
				return true;
			}
			else
			{
				CurrentIndex = lstMain.SelectedIndex;
				return false;
			}
		}
		/// <summary>
		/// Runs the save prompt only when the new selection is a real row; with no selection the
		/// editable controls are cleared.
		/// </summary>
		private void UpdateListWhenIndexIsChanged ()
		{
			//called when the selected index of the journey list changes
			if (lstMain.SelectedIndex >= 0)
			{
				CheckForPreviewChanges();
				UpdatePreviewControls();
			}
			else
				ClearPreview();
			UpdatePreview();
		}
		/// <summary>
		/// The point's identity comes from CurrentIndex and its new values from the preview
		/// controls, so those controls must still hold the edited values when this runs.
		/// </summary>
		private void ShouldPreviewBeSaved(bool blnWarnUser)
		{
			//if the preview has changed then ask the user if they want to save the changes

			if (this.CurrentIndex < 0) return;//nothing was selected when this happened

			int intPointID = (int) dtTable.Rows[CurrentIndex]["intPointID"];
			string strName = (string) dtTable.Rows[CurrentIndex]["strName"];
			string strPoint = txtDesc.Text;
			bool blnClosed = chkClosed.Checked;
			bool blnImportant = chkImportant.Checked;

			System.Windows.Forms.DialogResult Msg = System.Windows.Forms.DialogResult.Yes;
			if (blnWarnUser)
				Msg = System.Windows.Forms.MessageBox.Show("The Journey Point '" + strName + "' has been modified, do you want to save the changes?",
					"Journey Update Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);

			if (Msg == System.Windows.Forms.DialogResult.Yes && blnEdited)
			{
				UpdateRecord(intPointID, strPoint, blnClosed, blnImportant);
				// Takes the ID of the row selected now, which after a list change is the newly
				// chosen one, so the query below keeps the user's new choice rather than the saved
				// row.
				CurrentIndex = lstMain.SelectedIndex;
				intPointID = (int) dtTable.Rows[CurrentIndex]["intPointID"];
				PopulateAvailableList(this.GetFilterString());
				// Reselects by ID because the point's position can change after the list is
				// queried again.
				SetSelectedPoint(intPointID);
				CurrentIndex = lstMain.SelectedIndex;
				UpdatePreview();
				PreviewSaved();
				UpdatePreviewControls();
			}
		}
		/// <summary>
		/// Refreshes only the three editable controls from the selected row; the read-only names
		/// are left to UpdatePreview.
		/// </summary>
		private void UpdatePreviewControls()
		{
			//used to make the controls display the right values
			if (lstMain.SelectedIndex >= 0)
			{
				txtDesc.Text = (string) dtTable.Rows[lstMain.SelectedIndex]["strPoint"];
				chkClosed.Checked = (bool) dtTable.Rows[lstMain.SelectedIndex]["blnClosed"];
				chkImportant.Checked = (bool) dtTable.Rows[lstMain.SelectedIndex]["blnImportant"];
			}
			else
				ClearPreview();
		}
		private void ClearPreview ()
		{
			txtDesc.Text = "";
			chkClosed.Checked = false;
			chkImportant.Checked = false;
		}
		/// <summary>
		/// The description is passed as a parameter for the [point] placeholder, while the flags
		/// and ID are concatenated as numbers. The connection is opened only when closed and is
		/// closed again in finally.
		/// </summary>
		private void UpdateRecord(int ID, string strPoint, bool blnClose, bool blnImportant)
		{
			string strUpdate = "UPDATE tblPoint SET strPoint = [point], blnClosed = " + ConvertBoolToInt(blnClose) + ", blnImportant = " + ConvertBoolToInt(blnImportant) + " WHERE intPointID=" + ID.ToString();
			System.Data.OleDb.OleDbCommand cm = new System.Data.OleDb.OleDbCommand(strUpdate, this.cnConnection);
			cm.Parameters.Add("point", strPoint);
			try
			{
				if (cnConnection.State == System.Data.ConnectionState.Closed)
					cnConnection.Open();
				cm.ExecuteNonQuery();
			}
			catch (System.SystemException e) {System.Windows.Forms.MessageBox.Show(e.Message, "UpdateAnimalRecord Error");}
			finally 
			{
				cm.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// Ignored while blnIgnorePreviewEdits is set; otherwise marks the preview dirty and
		/// enables Save Changes.
		/// </summary>
		private void PreviewEdited(object sender, System.EventArgs e)
		{
			if (!blnIgnorePreviewEdits)
			{
				blnEdited = true;
				btnUpdate.Enabled = true;
			}
		}
		/// <summary>
		/// Clears the dirty state and disables Save Changes; called after saves, loads and filter
		/// changes.
		/// </summary>
		private void PreviewSaved()
		{
			blnEdited = false;
			btnUpdate.Enabled = false;
		}

		private void cmbCast_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateWhenFilterChanged();
		}
		/// <summary>
		/// Builds bare conditions joined by AND. An ID of -1 means no restriction, and a cast ID of
		/// 0 selects points with no member. For example, cast item 1, type item 0, "Not Closed" and
		/// "&lt;All&gt;" give "p.intCastID = 0 AND p.blnClosed = False".
		/// </summary>
		private string GetFilterString ()
		{
			int intCast = -1;
			int intType = -1;
			string strFilter = "";
			string strClosed = cmbClosed.Text;
			string strImportant = cmbImportant.Text;

			//get the cast id for the filter
			if (cmbCast.SelectedIndex >= 2)//the actual cast members
				intCast = (int) dtCast.Rows[cmbCast.SelectedIndex - 2]["intCastID"];
			else if (cmbCast.SelectedIndex == 1)//not related to a specific cast member
				intCast = 0;
			else//all cast members
				intCast = -1;
			//get the join point type id for the filter
			if (cmbType.SelectedIndex > 0)
				intType = (int) dtPointType.Rows[cmbType.SelectedIndex - 1]["intPointTypeID"];
				
			//construct the filter string
			if (intCast >= 0 || intType >= 0)
			{
				if (intCast >= 0)
					strFilter = strFilter + "p.intCastID = " + intCast.ToString();
				if (intType >= 0)
					if (strFilter.Length > 0)
						strFilter = strFilter + " AND p.intPointTypeID = " + intType.ToString();
					else
						strFilter = strFilter + "p.intPointTypeID = " + intType.ToString();
			}
			// Closed and important are matched on the combo text; "<All>" or any other text adds
			// no condition.
			if (strClosed == "Closed")
				if (strFilter.Length > 0)
					strFilter = strFilter + " AND p.blnClosed = True";
				else
					strFilter = strFilter + "p.blnClosed = True";
			else if (strClosed == "Not Closed")
				if (strFilter.Length > 0)
					strFilter = strFilter + " AND p.blnClosed = False";
				else
					strFilter = strFilter + "p.blnClosed = False";

			if (strImportant == "Important")
				if (strFilter.Length > 0)
					strFilter = strFilter + " AND p.blnImportant = True";
				else
					strFilter = strFilter + "p.blnImportant = True";
			else if (strImportant == "Not Important")
				if (strFilter.Length > 0)
					strFilter = strFilter + " AND p.blnImportant = False";
				else
					strFilter = strFilter + "p.blnImportant = False";
			return strFilter;
		}

		private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateWhenFilterChanged();
		}

		private void cmbClosed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateWhenFilterChanged();
		}
		/// <summary>
		/// First settles pending edits against the old list, then rebinds it under
		/// blnIgnorePreviewEdits and updates CurrentIndex to the new selection, so the next save
		/// targets a row of the new list.
		/// </summary>
		private void UpdateWhenFilterChanged ()
		{
			UpdateListWhenIndexIsChanged();
			PreviewSaved();

			blnIgnorePreviewEdits = true;
			PopulateAvailableList(GetFilterString());
			CurrentIndex = lstMain.SelectedIndex;
			UpdatePreviewControls();
			UpdatePreview();
			blnIgnorePreviewEdits = false;
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		}

		private void cmbImportant_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateWhenFilterChanged();
		}
	}
}
