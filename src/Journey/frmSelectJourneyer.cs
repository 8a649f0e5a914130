/*
 * Load builds the connection from strConnection and fills dtJourneyers, whose rows sit in the same
 * order as the list items, so a list index finds its row. New and Edit show frmJourneyer modally
 * and, unless it was canceled, insert or update through positional OLE DB parameters, then reload
 * and reselect by ID. Delete asks for confirmation and runs one COUNT check per related table and
 * column before the DELETE. Each command helper opens the shared connection only when it is
 * closed, then closes it and disposes the command in finally, and shows errors in a message box
 * instead of throwing them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace Journey
{
	/// <summary>
	/// Lists the people of tblJourneyer, adds and edits them through frmJourneyer, and refuses a
	/// delete while journeys, members, plans, healings or workshops refer to the person.
	/// </summary>
	public class frmSelectJourneyer : System.Windows.Forms.Form
	{
		private Label label1;
		private Button btnOk;
		private Button btnDel;
		private Button btnEdit;
		private Button btnNew;
		private ListBox lstMain;
		public string strConnection;
		/// <summary>
		/// Copied onto the OK button at Load, so the caller sets it before showing the form.
		/// </summary>
		public string OKButtonText;
		/// <summary>
		/// Built at Load from strConnection and shared by every command; the helpers leave it
		/// closed between calls.
		/// </summary>
		private OleDbConnection cnConnection;
		private OleDbDataAdapter daAdapter;
		private DataTable dtJourneyers;
		private Container components = null;

		public frmSelectJourneyer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Reused by GetTable, which gives it a new SelectCommand on each call.
			daAdapter = new OleDbDataAdapter();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.btnOk = new Button();
			this.btnDel = new Button();
			this.btnEdit = new Button();
			this.btnNew = new Button();
			this.lstMain = new ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(192, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Select a Journeyer:";
			// 
			// btnOk
			// 
			this.btnOk.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnOk.Location = new Point(248, 240);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(64, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnDel
			// 
			this.btnDel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnDel.Location = new Point(248, 104);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new Size(64, 23);
			this.btnDel.TabIndex = 3;
			this.btnDel.Text = "Delete";
			this.btnDel.Click += new EventHandler(this.btnDel_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnEdit.Location = new Point(248, 72);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new Size(64, 23);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
			// 
			// btnNew
			// 
			this.btnNew.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnNew.Location = new Point(248, 40);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new Size(64, 23);
			this.btnNew.TabIndex = 1;
			this.btnNew.Text = "New";
			this.btnNew.Click += new EventHandler(this.btnNew_Click);
			// 
			// lstMain
			// 
			this.lstMain.Location = new Point(8, 32);
			this.lstMain.Name = "lstMain";
			this.lstMain.Size = new Size(232, 238);
			this.lstMain.TabIndex = 0;
			// 
			// frmSelectJourneyer
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(320, 280);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.lstMain);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmSelectJourneyer";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Journeyers";
			this.Load += new EventHandler(this.frmSelectJourneyer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectJourneyer_Load(object sender, System.EventArgs e)
		{
			btnOk.Text = OKButtonText;
			cnConnection = new OleDbConnection(strConnection);
			PopulateAvailableList();
			// Double-clicking a name runs the same handler as the Edit button.
			lstMain.DoubleClick += new EventHandler(this.btnEdit_Click);
		}

		private void PopulateAvailableList()
		{
			// Sorted by last name, then first name, though the list shows "First Last": "Ann Zane"
			// comes after "Bob Adams".
			dtJourneyers = GetTable("SELECT intJourneyerID, strFirstName, strLastName, strAddress, strTelephone, strEmail, strGender, strNotes, "
				+ "blnJourneyer, blnHealer, blnTeacher, blnClient FROM tblJourneyer ORDER BY strLastName, strFirstName", "tblJourneyer");
			// List index i matches dtJourneyers row i.
			lstMain.Items.Clear();
			for (int i = 0; i < dtJourneyers.Rows.Count; i++)
				lstMain.Items.Add(dtJourneyers.Rows[i]["strFirstName"] + " " + dtJourneyers.Rows[i]["strLastName"]);
		}

		private int InsertRecord(frmJourneyer frmPerson)
		{
			// The ID is worked out before the insert as one more than the highest: with IDs 1, 2
			// and 5 the new person gets 6.
			int ID = GetNextUniqueID("intJourneyerID", "tblJourneyer");
			OleDbCommand dbCommand = new OleDbCommand("INSERT INTO tblJourneyer (intJourneyerID, strFirstName, strLastName, strAddress, strTelephone, strEmail, strGender, strNotes, "
				+ "blnJourneyer, blnHealer, blnTeacher, blnClient) VALUES ([id], [firstname], [lastname], [address], [tel], [email], [gender], [notes], "
				+ "[journeyer], [healer], [teacher], [client])", cnConnection);
			// Added before the person's fields because [id] comes first in the INSERT text.
			dbCommand.Parameters.Add("id", ID);
			AddParameters(dbCommand, frmPerson);
			ExecuteCommand(dbCommand, "InsertRecord Error");
			return ID;
		}

		private void UpdateRecord(int ID, frmJourneyer frmPerson)
		{
			OleDbCommand dbCommand = new OleDbCommand("UPDATE tblJourneyer SET strFirstName = [firstname], strLastName = [lastname], strAddress = [address], "
				+ "strTelephone = [tel], strEmail = [email], strGender = [gender], strNotes = [notes], "
				+ "blnJourneyer = [journeyer], blnHealer = [healer], blnTeacher = [teacher], blnClient = [client] WHERE intJourneyerID = [id]", cnConnection);
			AddParameters(dbCommand, frmPerson);
			// Added after the person's fields because [id] comes last in the UPDATE text, in its
			// WHERE clause.
			dbCommand.Parameters.Add("id", ID);
			ExecuteCommand(dbCommand, "UpdateRecord Error");
		}

		/// <summary>
		/// OLE DB binds parameters by position, so these stay in the order of the bracketed
		/// names in the INSERT and UPDATE text, the texts before the roles.
		/// </summary>
		private void AddParameters(OleDbCommand dbCommand, frmJourneyer frmPerson)
		{
			dbCommand.Parameters.Add("firstname", frmPerson.FirstName);
			dbCommand.Parameters.Add("lastname", frmPerson.LastName);
			dbCommand.Parameters.Add("address", frmPerson.Address);
			dbCommand.Parameters.Add("tel", frmPerson.Telephone);
			dbCommand.Parameters.Add("email", frmPerson.Email);
			dbCommand.Parameters.Add("gender", frmPerson.Gender);
			dbCommand.Parameters.Add("notes", frmPerson.Notes);
			dbCommand.Parameters.Add("journeyer", frmPerson.blnJourneyer);
			dbCommand.Parameters.Add("healer", frmPerson.blnHealer);
			dbCommand.Parameters.Add("teacher", frmPerson.blnTeacher);
			dbCommand.Parameters.Add("client", frmPerson.blnClient);
		}

		private bool CanRecordBeDeleted(int ID, string strIDColumn, string strRelatedTable, string strError)
		{
			// Only the table and column names are joined into the text; the ID goes in as a
			// parameter.
			OleDbCommand dbCommand = new OleDbCommand("SELECT COUNT(*) FROM " + strRelatedTable + " WHERE " + strIDColumn + " = [id]", cnConnection);
			dbCommand.Parameters.Add("id", ID);
			if (GetScalar(dbCommand) <= 0)
				return true;
			MessageBox.Show(strError, "Related Data Error");
			return false;
		}

		private void DeleteRecord(int ID)
		{
			if (MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				return;
			// The || chain stops at the first check that refuses, so only one message is shown.
			// Healings and workshops are checked under both intJourneyerID and intPartnerID.
			if (!CanRecordBeDeleted(ID, "intJourneyerID", "tblJourney", "Cannot delete Journeyer, there are Journey(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intJourneyerID", "tblCast", "Cannot delete Journeyer, there are Journey Member(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intJourneyerID", "tblFutureJourney", "Cannot delete Journeyer, there are planned Journey(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intJourneyerID", "tblHealing", "Cannot delete Journeyer, there are Healing(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intPartnerID", "tblHealing", "Cannot delete Journeyer, there are Healing(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intJourneyerID", "tblWorkshop", "Cannot delete Journeyer, there are Workshop(s) that require it.")
				|| !CanRecordBeDeleted(ID, "intPartnerID", "tblWorkshop", "Cannot delete Journeyer, there are Workshop(s) that require it."))
				return;
			OleDbCommand dbCommand = new OleDbCommand("DELETE FROM tblJourneyer WHERE intJourneyerID = [id]", cnConnection);
			dbCommand.Parameters.Add("id", ID);
			ExecuteCommand(dbCommand, "DeleteRecord Error");
		}

		private void ExecuteCommand(OleDbCommand dbCommand, string strCaption)
		{
			try
			{
				// A connection that is already open is used as it is; finally closes it either
				// way.
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				dbCommand.ExecuteNonQuery();
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, strCaption);
			}
			finally
			{
				// The command is disposed here, so a caller cannot run it again after this
				// returns.
				dbCommand.Dispose();
				cnConnection.Close();
			}
		}

		private int GetNextUniqueID(string strColumn, string strTable)
		{
			// An empty table has MAX of NULL, so IDs start at 1.
			if (GetScalar(new OleDbCommand("SELECT COUNT(*) FROM " + strTable, cnConnection)) == 0)
				return 1;
			return GetScalar(new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, cnConnection)) + 1;
		}

		private int GetScalar(OleDbCommand dbCommand)
		{
			// Stays 0 when the query or the cast fails, after the error message.
			int intResult = 0;
			try
			{
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				intResult = (int)dbCommand.ExecuteScalar();
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, "GetScalar Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			return intResult;
		}

		private DataTable GetTable(string strSelect, string strTableName)
		{
			DataTable dtTemp = new DataTable(strTableName);
			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
				daAdapter.Fill(dtTemp);
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, "GetTable Error");
			}
			finally
			{
				// Only the select command is disposed; the adapter stays for the next load.
				daAdapter.SelectCommand.Dispose();
			}
			return dtTemp;
		}

		/// <summary>
		/// Reloads the list, then selects the row with the given ID.
		/// </summary>
		private void UpdateSelected(int ID)
		{
			PopulateAvailableList();
			// The loop has no break; if no row carries ID, the selection stays as the reload left
			// it.
			for (int i = 0; i < dtJourneyers.Rows.Count; i++)
				if ((int)dtJourneyers.Rows[i]["intJourneyerID"] == ID)
					lstMain.SelectedIndex = i;
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			frmJourneyer NewJourneyer = new frmJourneyer();
			// Opened from the Journeyers list, a new person starts in the journeyer role, the one
			// the main window lists.
			NewJourneyer.blnJourneyer = true;
			NewJourneyer.ShowDialog();
			// Canceled is read after the modal dialog closes; only a dialog that was not canceled
			// inserts a row.
			if (!NewJourneyer.Canceled)
				UpdateSelected(InsertRecord(NewJourneyer));
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (lstMain.SelectedIndex < 0)
				return;
			// The row is found by list index, which matches the row order PopulateAvailableList
			// used.
			DataRow drRow = dtJourneyers.Rows[lstMain.SelectedIndex];
			int ID = (int)drRow["intJourneyerID"];
			frmJourneyer EditJourneyer = new frmJourneyer();
			// Edit is set before the fields are filled and the dialog is shown.
			EditJourneyer.Edit = true;
			EditJourneyer.FirstName = (string)drRow["strFirstName"];
			EditJourneyer.LastName = (string)drRow["strLastName"];
			EditJourneyer.Address = (string)drRow["strAddress"];
			EditJourneyer.Telephone = (string)drRow["strTelephone"];
			EditJourneyer.Email = (string)drRow["strEmail"];
			EditJourneyer.Gender = (string)drRow["strGender"];
			EditJourneyer.Notes = (string)drRow["strNotes"];
			EditJourneyer.blnJourneyer = (bool)drRow["blnJourneyer"];
			EditJourneyer.blnHealer = (bool)drRow["blnHealer"];
			EditJourneyer.blnTeacher = (bool)drRow["blnTeacher"];
			EditJourneyer.blnClient = (bool)drRow["blnClient"];
			EditJourneyer.ShowDialog();
			if (!EditJourneyer.Canceled)
			{
				// The update runs before the reload, so the list shows the new name; a changed
				// last name can move the person in the sorted list, and UpdateSelected follows
				// them by ID.
				UpdateRecord(ID, EditJourneyer);
				UpdateSelected(ID);
			}
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			if (lstMain.SelectedIndex < 0)
				return;
			DeleteRecord((int)dtJourneyers.Rows[lstMain.SelectedIndex]["intJourneyerID"]);
			// The list is reloaded whether the delete ran, was refused or was not confirmed.
			PopulateAvailableList();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The form closes without setting a DialogResult.
			this.Close();
		}
	}
}
