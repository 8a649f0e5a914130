/*
 * A modal dialog that lists the cast members belonging to one journeyer, optionally filtered by
 * cast type, and lets the user pick one or create, edit and delete members in an OLE DB database.
 * On load it reads the cast types and a per-member summary of journey dates, fills the type combo,
 * and then fills the member list. Edits go through a separate frmCast dialog, and after each
 * change the list is reloaded and the changed row is reselected. Every database helper shares one
 * connection field, opens it only when it is closed, and closes it again in its finally block. The
 * caller reads Canceled and SelectedID after the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;



namespace Journey
{
	public class frmSelectCast : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnDelAnimal;
		private System.Windows.Forms.Button btnEditAnimal;
		private System.Windows.Forms.Button btnNewAnimal;
		private System.Windows.Forms.ListBox lstMain;
		/// <summary>
		/// Must be set before the form loads, because frmSelectCast_Load builds the connection from
		/// it.
		/// </summary>
		public string strConnection;
		/// <summary>
		/// This is meaningful only when Canceled is false after the dialog closes.
		/// </summary>
		public int SelectedID;
		public bool Canceled;
		public string OKButtonText;
		/// <summary>
		/// Every list query and every insert is limited to this journeyer's rows.
		/// </summary>
		public int JourneyerID;
		private OleDbConnection cnConnection;
		private OleDbDataAdapter daAdapter;
		private System.Windows.Forms.ComboBox cmbType;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These are the rows behind lstMain, so a list index is also a row index in this table.
		/// </summary>
		private DataTable dtHelpers;
		private DataTable dtTypes;
		/// <summary>
		/// This holds one row per cast member linked to at least one journey, with the latest
		/// journey date and the number of links.
		/// </summary>
		private DataTable dtCastDates;
		private Label label2;
		private Label lblLastMet;
		/// <summary>
		/// A value of 0 means no type filter; otherwise only members of this type are listed.
		/// </summary>
		public int CastTypeID;
		public frmSelectCast()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			daAdapter = new OleDbDataAdapter();
			// The dialog counts as canceled unless btnOk_Click finds a selection.
			Canceled = true;
			OKButtonText = "OK";
			CastTypeID = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnDelAnimal = new System.Windows.Forms.Button();
			this.btnEditAnimal = new System.Windows.Forms.Button();
			this.btnNewAnimal = new System.Windows.Forms.Button();
			this.lstMain = new System.Windows.Forms.ListBox();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblLastMet = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(248, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 36;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 16);
			this.label1.TabIndex = 35;
			this.label1.Text = "Select a Journey Member:";
			// 
			// btnOk
			// 
			this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOk.Location = new System.Drawing.Point(248, 304);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 23);
			this.btnOk.TabIndex = 34;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnDelAnimal
			// 
			this.btnDelAnimal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelAnimal.Location = new System.Drawing.Point(248, 152);
			this.btnDelAnimal.Name = "btnDelAnimal";
			this.btnDelAnimal.Size = new System.Drawing.Size(64, 23);
			this.btnDelAnimal.TabIndex = 33;
			this.btnDelAnimal.Text = "Delete";
			this.btnDelAnimal.Click += new System.EventHandler(this.btnDelAnimal_Click);
			// 
			// btnEditAnimal
			// 
			this.btnEditAnimal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEditAnimal.Location = new System.Drawing.Point(248, 120);
			this.btnEditAnimal.Name = "btnEditAnimal";
			this.btnEditAnimal.Size = new System.Drawing.Size(64, 23);
			this.btnEditAnimal.TabIndex = 32;
			this.btnEditAnimal.Text = "Edit";
			this.btnEditAnimal.Click += new System.EventHandler(this.btnEditAnimal_Click);
			// 
			// btnNewAnimal
			// 
			this.btnNewAnimal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNewAnimal.Location = new System.Drawing.Point(248, 88);
			this.btnNewAnimal.Name = "btnNewAnimal";
			this.btnNewAnimal.Size = new System.Drawing.Size(64, 23);
			this.btnNewAnimal.TabIndex = 31;
			this.btnNewAnimal.Text = "New";
			this.btnNewAnimal.Click += new System.EventHandler(this.btnNewAnimal_Click);
			// 
			// lstMain
			// 
			this.lstMain.Location = new System.Drawing.Point(8, 80);
			this.lstMain.Name = "lstMain";
			this.lstMain.Size = new System.Drawing.Size(232, 225);
			this.lstMain.TabIndex = 30;
			this.lstMain.SelectedIndexChanged += new System.EventHandler(this.lstMain_SelectedIndexChanged);
			// 
			// cmbType
			// 
			this.cmbType.Location = new System.Drawing.Point(8, 24);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(232, 21);
			this.cmbType.TabIndex = 37;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(192, 16);
			this.label2.TabIndex = 38;
			this.label2.Text = "Select a Journey Member Type:";
			// 
			// lblLastMet
			// 
			this.lblLastMet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLastMet.Location = new System.Drawing.Point(8, 312);
			this.lblLastMet.Name = "lblLastMet";
			this.lblLastMet.Size = new System.Drawing.Size(232, 16);
			this.lblLastMet.TabIndex = 40;
			// 
			// frmSelectCast
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(322, 336);
			this.Controls.Add(this.lblLastMet);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDelAnimal);
			this.Controls.Add(this.btnEditAnimal);
			this.Controls.Add(this.btnNewAnimal);
			this.Controls.Add(this.lstMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmSelectCast";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Journey Member";
			this.Load += new System.EventHandler(this.frmSelectCast_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectCast_Load(object sender, System.EventArgs e)
		{
			btnOk.Text = OKButtonText;
			cnConnection = new OleDbConnection(strConnection);

			// Members with no linked journey produce no row here, so UpdateCurrentCastMember
			// clears the label for them.
			dtCastDates = GetTable("SELECT  c.intCastID, c.strName, MAX(j.dteDate) as dteDate, COUNT(c.intCastID) as [count] " + 
				"FROM (tblJourney j INNER JOIN tblLink_Journey_Cast l ON l.intJourneyID = j.intJourneyID) INNER JOIN tblCast c ON c.intCastID = l.intCastID " + 
				"GROUP BY c.strName, c.intCastID","tblCastDates");
			dtTypes = GetTable("SELECT intCastTypeID, strCastType FROM tblCastType ORDER BY strCastType","tblCastType");
			// Setting SelectedIndex to 0 inside this call raises cmbType_SelectedIndexChanged,
			// which sets CastTypeID to 0 and loads the list.
			FillControlWithNames(dtTypes,cmbType,"strCastType");
			PopulateAvailableList(CastTypeID);


			// When the button keeps its default text, double-clicking opens the editor; with any
			// other text, double-clicking picks the member and closes the dialog.
			if(OKButtonText=="OK")
				lstMain.DoubleClick += new EventHandler(this.btnEditAnimal_Click);
			else
				lstMain.DoubleClick += new EventHandler(this.btnOk_Click);


			cmbType.KeyPress += new KeyPressEventHandler(this.cmb_KeyPress);

		}

		/// <summary>
		/// Marking every key press as handled stops typed text from reaching the combo box, so the
		/// type can only be changed by choosing an item.
		/// </summary>
		void cmb_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled=true;
		}

		/// <summary>
		/// Index 0 is the "&lt;All&gt;" entry, so combo index k matches row k-1 of the table.
		/// </summary>
		private void FillControlWithNames(DataTable dtTable, ComboBox control, string strField)																	  
		{
			control.Items.Clear();
			control.Items.Add("<All>");
			for(int i=0;i<dtTable.Rows.Count;i++)
				control.Items.Add(dtTable.Rows[i][strField]);
			control.SelectedIndex=0;
		
		}


		/// <summary>
		/// The list is rebound to a new table on each call, and the items are shown by strName in
		/// name order.
		/// </summary>
		private void PopulateAvailableList(int TypeID)
		{
			string strCommand;
			
			if(TypeID > 0)
				strCommand = "SELECT intCastID, intJourneyerID, strName, strDescription, strGender, strNotes, intCastTypeID "
					+ "FROM tblCast WHERE intCastTypeID = " + TypeID.ToString() + " AND intJourneyerID = " + JourneyerID.ToString() + " ORDER BY strName";
			else
				strCommand = "SELECT intCastID, intJourneyerID, strName, strDescription, strGender, strNotes, intCastTypeID "
					+ "FROM tblCast WHERE intJourneyerID = " + JourneyerID.ToString() + " ORDER BY strName";

			dtHelpers =  GetTable(strCommand,"tblCast");
			lstMain.DataSource = dtHelpers;
			lstMain.DisplayMember = "strName";
		}

		/// <summary>
		/// The new ID comes from GetNextUniqueID before the insert. The caller gets it back whether
		/// or not the insert succeeds and uses it to reselect the row.
		/// </summary>
		private int InsertRecord(int intCastTypeID, string strName, string strDesc, string strGender, string strNotes)																											  
		{
			int ID;
			string strCommand;
			OleDbCommand dbCommand;
			
			ID = GetNextUniqueID("intCastID","tblCast");
			
			strCommand = "INSERT INTO tblCast (intCastID, intJourneyerID, strName, strDescription, strGender, strNotes, blnPrimary, intCastTypeID) VALUES ('"
				+ ID.ToString() + "', '" + JourneyerID.ToString() + "'," + "[name], [desc], [gender],[notes], '0', " + intCastTypeID.ToString() + ")";  
			dbCommand = new OleDbCommand(strCommand,cnConnection);
			// OLE DB binds these values by position, so the Add calls must follow the order of the
			// bracketed placeholders in the SQL text.
			dbCommand.Parameters.Add("name",strName);
			dbCommand.Parameters.Add("desc",strDesc);
			dbCommand.Parameters.Add("gender",strGender);
			dbCommand.Parameters.Add("notes",strNotes);
			
			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				
				dbCommand.ExecuteNonQuery();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"InsertRecord Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			
			return ID;
		}

		/// <summary>
		/// The four text values bind by position to [name], [desc], [gender] and [notes], in that
		/// order.
		/// </summary>
		private void UpdateRecord(int ID, int intCastTypeID, string strName, string strDesc, string strGender, string strNotes)
		{
			string strCommand;
			OleDbCommand dbCommand;
			
			strCommand = "UPDATE tblCast SET strName = [name], strDescription = [desc], strGender = [gender], intCastTypeID = " + intCastTypeID.ToString() + ", strNotes = [notes] WHERE intCastID=" + ID.ToString();
			dbCommand = new OleDbCommand(strCommand, cnConnection);
			dbCommand.Parameters.Add("name",strName);
			dbCommand.Parameters.Add("desc",strDesc);
			dbCommand.Parameters.Add("gender",strGender);
			dbCommand.Parameters.Add("notes",strNotes);

			
			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				
				dbCommand.ExecuteNonQuery();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"UpdateRecord Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// Returns true only when no row in strRelatedTable refers to ID. It returns false if the
		/// user answers No, if the count query throws, or if related rows exist; related rows also
		/// show strError.
		/// </summary>
		private bool CanRecordBeDeleted(int ID, string strIDColumn, string strRelatedTable, string strError, bool blnPrompt)
		{
			DialogResult dlgResult;
			OleDbCommand dbCommand;
			string strCommand;
			int intRecordCount = 0;
			bool blnCanBeDeleted = false;

			if(blnPrompt)
			{
				dlgResult = MessageBox.Show("Are You Sure?","Delete Warning",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if(dlgResult == DialogResult.No)
					return false;
			}

			strCommand = "SELECT COUNT(*) FROM " + strRelatedTable + " WHERE " + strIDColumn + " = " + ID.ToString();
			dbCommand =  new OleDbCommand(strCommand,cnConnection);

			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				intRecordCount = (int)dbCommand.ExecuteScalar();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"CanRecordBeDeleted Error");
				return false;
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			
			// If the count query fails, the catch has already returned false, so the record is
			// kept.
			blnCanBeDeleted = intRecordCount <= 0 ;

			// if the data isn't related we can delete
			if(!blnCanBeDeleted)
			{
				// if the record was related so we cannot delete
				// show the related data error message
				// to tell the user why the data cannot deleted
				MessageBox.Show(strError,"Related Data Error");
			}
			return blnCanBeDeleted;
		}

		/// <summary>
		/// The user is asked for confirmation only during the first check. The second check runs
		/// silently, so the row is deleted only if both tblLink_Journey_Cast and tblPoint have no
		/// rows that refer to it.
		/// </summary>
		private void DeleteRecord(int ID)
		{
			string strCommand;
			OleDbCommand dbCommand;
			
			// check if the record can be deleted
			// prompt the user first
			if(!CanRecordBeDeleted(ID,"intCastID","tblLink_Journey_Cast", "Cannot delete Spirit Helper, there are Journey(s) that require it.",true))
				return;

			// check if the record can be deleted
			// do not prompt the user
			if(!CanRecordBeDeleted(ID,"intCastID","tblPoint", "Cannot delete Spirit Helper, there are Journey Knowledge record(s) that require it.",false))
				return;
				
			strCommand = "DELETE FROM tblCast WHERE intCastID=" + ID.ToString();
			dbCommand = new OleDbCommand(strCommand, cnConnection);
			
			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				
				dbCommand.ExecuteNonQuery();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"DeleteRecord Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// Computes MAX plus one. For example, if the largest intCastID is 41, the result is 42. An
		/// empty table returns 1 without running the MAX query.
		/// </summary>
		private int GetNextUniqueID(string strColumn, string strTable)
		{
			OleDbCommand dbCommand = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable,cnConnection);
			int nextID = 0;
			
			if(GetRecordCount(strTable) == 0)
				return 1;
			
			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				
				nextID =(int)dbCommand.ExecuteScalar();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"GetNextUniqueID Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			
			
			return ++nextID;
		}

		private int GetRecordCount(string strTable)
		{
			OleDbCommand dbCommand = new OleDbCommand("SELECT COUNT(*) FROM " + strTable,cnConnection);
			int RecordCount = 0;
			
			try
			{
				if(cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				
				RecordCount =(int)dbCommand.ExecuteScalar();
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"GetRecordCount Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			
			return RecordCount;
		}

		/// <summary>
		/// DataAdapter.Fill opens and closes the connection by itself when it is closed. If the
		/// query fails, a message is shown and an empty table with the given name is returned.
		/// </summary>
		private DataTable GetTable(string strSelect, string strTableName)
		{
			DataTable dtTemp = new DataTable(strTableName);
			
			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect,cnConnection);
				daAdapter.Fill(dtTemp);
			}
			catch(System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message,"GetTable Error");
			}
			finally
			{
				daAdapter.SelectCommand.Dispose();
			}
			
			return dtTemp;
		}

		private int ConvertBoolToInt(bool blnBool)
		{
			if(blnBool)
				return 1;
			else
				return 0;		
		}

		/// <summary>
		/// The type list is passed as a copy, so the editor cannot change this form's table.
		/// </summary>
		private void btnNewAnimal_Click(object sender, System.EventArgs e)
		{
			frmCast NewCast = new frmCast();

			NewCast.dtTypes = dtTypes.Copy();
			NewCast.ShowDialog();
			// The list is reloaded under the current type filter, so a new member of another type
			// is not selected when the filter is active.
			if(!NewCast.Canceled)
			{
				int ID = InsertRecord(NewCast.CastTypeID, NewCast.CastName, NewCast.Desc, NewCast.Gender, NewCast.Notes);
				UpdateSelected(ID);
			}
		}

		private void btnEditAnimal_Click(object sender, System.EventArgs e)
		{
			frmCast EditCast = new frmCast();

			if(lstMain.SelectedIndex<0)
				return ;
			// The row is found by the list index, which works because the list is bound directly
			// to dtHelpers.
			int ID = (int)dtHelpers.Rows[lstMain.SelectedIndex]["intCastID"];
			EditCast.Edit=true;
			EditCast.CastTypeID = (int)dtHelpers.Rows[lstMain.SelectedIndex]["intCastTypeID"];
			EditCast.CastName = (string)dtHelpers.Rows[lstMain.SelectedIndex]["strName"];
			EditCast.Desc = (string)dtHelpers.Rows[lstMain.SelectedIndex]["strDescription"];
			EditCast.Gender = (string)dtHelpers.Rows[lstMain.SelectedIndex]["strGender"];
			EditCast.Notes = (string)dtHelpers.Rows[lstMain.SelectedIndex]["strNotes"];
			EditCast.dtTypes = dtTypes.Copy();
			EditCast.ShowDialog();
			if(!EditCast.Canceled)
			{
				UpdateRecord(ID, EditCast.CastTypeID, EditCast.CastName, EditCast.Desc, EditCast.Gender, EditCast.Notes);			        
			    UpdateSelected(ID);
			}
		}

		private void btnDelAnimal_Click(object sender, System.EventArgs e)
		{
			if(lstMain.SelectedIndex<0)
				return ;

			int ID = (int)dtHelpers.Rows[lstMain.SelectedIndex]["intCastID"];
			DeleteRecord(ID);
			// The list is reloaded after every call, even when the delete was declined or blocked.
			PopulateAvailableList(CastTypeID);
		}

		/// <summary>
		/// After the reload, the list selects the row whose intCastID equals ID. If no row matches,
		/// the selection is left as the binding set it.
		/// </summary>
		private void UpdateSelected(int ID)
		{
			PopulateAvailableList(CastTypeID);
			for(int i=0;i<dtHelpers.Rows.Count;i++)
			{
				if((int)dtHelpers.Rows[i]["intCastID"]==ID)
					lstMain.SelectedIndex = i;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Canceled = true;
			this.Close();
		}

		/// <summary>
		/// Without a selection the dialog still closes, but Canceled stays true.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(lstMain.SelectedIndex>=0)
			{
				SelectedID = (int)dtHelpers.Rows[lstMain.SelectedIndex]["intCastID"];
				Canceled=false;
			}
			this.Close();

		}

		/// <summary>
		/// The index is shifted by one to skip the "&lt;All&gt;" entry. For example, index 3 reads
		/// row 2 of dtTypes, and index 0 clears the filter.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbType.SelectedIndex >= 0)
			{
				if(cmbType.SelectedIndex>0)
					CastTypeID = (int)dtTypes.Rows[cmbType.SelectedIndex-1]["intCastTypeID"];
				else
					CastTypeID = 0;

				PopulateAvailableList(CastTypeID);

				
			}
					
		}

		private void lstMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lstMain.SelectedIndex>=0)
			{
				int intCastID = (int)dtHelpers.Rows[lstMain.SelectedIndex]["intCastID"];
				UpdateCurrentCastMember(intCastID);
			}			
			else
				lblLastMet.Text = "";

		}

		/// <summary>
		/// Finds the member's summary row by linear search and shows the last meeting date with a
		/// visit count. For example, a count of 3 shows "(Seen 3 Times)" and a count of 1 shows
		/// "(Seen Once)".
		/// </summary>
		private void UpdateCurrentCastMember(int selectedID)
		{
			int intCount;
			DateTime dteTime;
			int indx = -1;
			string strMet = "";

			// With no summary rows at all, the method returns here and the label keeps its
			// previous text.
			if(dtCastDates.Rows.Count <= 0)
				return;
			for(int i=0; i<dtCastDates.Rows.Count; i++)
			{
				if((int)dtCastDates.Rows[i]["intCastID"] == selectedID)
				{
					indx = i;
					break;
				}

			}

			if(indx < 0)
			{
				lblLastMet.Text = "";
				return;
			}

			dteTime = (DateTime)dtCastDates.Rows[indx]["dteDate"];
			intCount = (int)dtCastDates.Rows[indx]["count"];
			switch(intCount)
			{
				case 0:
					strMet =  "";
					break;
				case 1:
					strMet = "(Seen Once)";
					break;
				default:
					strMet = "(Seen " + intCount.ToString() + " Times)";
					break;
			}
			lblLastMet.Text = "Last Met: " + dteTime.ToShortDateString() + " " + strMet;

		}
	}
}
