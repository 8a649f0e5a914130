/*
 * Manages a list of workshop records in a Windows Forms tab. It builds a joined SELECT from the
 * sort and filter combo texts, loads the result into a DataView, and shows each row's name in a
 * list box whose indexes match the view's rows. Selecting a row fills the preview boxes, and
 * typing in the description or notes marks the preview as edited; a later selection change or
 * Update click then saves those edits through UpdateRecord or reverts them. Add, Edit and Delete
 * go through a frmWorkshop dialog or a confirm box, write to tblWorkshop with OleDb commands, and
 * then rebuild the list and reselect the affected ID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;

namespace Journey
{
	#region Workshop Class

	public class Workshop
	{
		#region Variable declaration

		/// <summary>
		/// Zero means every journeyer is listed; a positive value restricts the list to that
		/// journeyer and enables Add.
		/// </summary>
		public int JourneyerID = 0;
		public OleDbConnection cnConnection;

		private OleDbDataAdapter daAdapter = new OleDbDataAdapter();
		/// <summary>
		/// Row i of this view is item i of lstMain, because FillControlWithNames adds names in view
		/// order. Every handler relies on this to turn the list's SelectedIndex into a row.
		/// </summary>
		public DataView dvWorkshops = new DataView();
		private DataTable dtWorkshops;

		/// <summary>
		/// Set when the user types in the description or notes box, and cleared by PreviewSaved.
		/// While it is set, the preview holds text that is not yet in the database.
		/// </summary>
		private bool blnEdited = false;

		public ListBox	lstMain;


		public Button	btnEdit,
						btnAdd,
						btnDel,
						btnUpdate;

		public TextBox	txtDesc,
						txtDate,
						txtWorkshopType;

		public ComboBox	cmbSort,
						cmbFilter;

		public Label	lblReceived,
						lblReceivedFrom;

		public TextBox  txtReceivedFrom,
						txtNotes;
		public MenuItem mnuSave;

		/// <summary>
		/// View index of the row that the preview edits belong to. ShouldPreviewBeSaved reads that
		/// row, not the current selection, so edits are saved to the row they were made on.
		/// </summary>
		private int CurrentIndex = 0;
		/// <summary>
		/// While true, lstMain_SelectedIndexChanged returns at once, so selection changes made by a
		/// reload inside a save do not start another save check.
		/// </summary>
		private bool blnIgnoreIndexChanges = false;
		/// <summary>
		/// While true, PreviewEdited ignores TextChanged, so filling the boxes from the database is
		/// not taken for a user edit.
		/// </summary>
		private bool blnIgnorePreviewEdits = false;

		public string SelectCommand = "";

		#endregion

		#region Setup
		/// <summary>
		/// Attaches handlers with +=, so a second call would attach each handler twice.
		/// </summary>
		public void SetupFirstTime() 
		{
			// Event handlers
			txtDesc.TextChanged += new EventHandler(PreviewEdited);
			txtNotes.TextChanged += new EventHandler(PreviewEdited);
			lstMain.DoubleClick += new EventHandler(lstMain_DoubleClick);

		}

		/// <summary>
		/// Reloads the list with the current combo texts, sets control enablement for the new
		/// selection, and resets the edited state.
		/// </summary>
		public void SetupTabChanged() 
		{
			PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
			UpdatePreview();
			PreviewSaved();
		}
		#endregion

		/// <summary>
		/// When attached to a combo box's KeyPress event, marking every key as handled stops typed
		/// characters from changing the combo's text.
		/// </summary>
		private void cmb_KeyPress(object sender, KeyPressEventArgs e) 
		{
			e.Handled = true;
		}

		#region Populate controls
		/// <summary>
		/// Example: JourneyerID 3, filter "Attended" and sort "Most Recent" give "...WHERE
		/// h.intJourneyerID = 3 AND h.blnReceived = True ORDER BY h.dteDate DESC". The inner joins
		/// drop any workshop whose type ID or partner ID has no matching row.
		/// </summary>
		private void PopulateAvailableList(string sort, string filter) 
		{
			SelectCommand = "SELECT h.intWorkshopID, h.intJourneyerID, h.strName, h.dteDate, h.strDesc, h.strNotes, "
						+ "h.blnReceived, h.intPartnerID, h.intWorkshopTypeID, t.strType, j.strFirstName, j.strLastName "
						+ "FROM (tblWorkshop h INNER JOIN tblWorkshopType t ON h.intWorkshopTypeID = t.intWorkshopTypeID) "
						+ "INNER JOIN tblJourneyer j ON h.intPartnerID = j.intJourneyerID";
			string 	strFilter = GetFilter(filter), 
					strOrder = GetSort(sort);

			// The filter is joined with AND when a journeyer clause exists, and otherwise starts
			// the WHERE clause itself.
			if (this.JourneyerID > 0) 
			{
				SelectCommand += " WHERE h.intJourneyerID = " + this.JourneyerID;
				if (strFilter.Length > 0) 
					SelectCommand += " AND " + strFilter;	
			}
			else 
			{
				if (strFilter.Length > 0) 
					SelectCommand += " WHERE " + strFilter;
			}
			
			if (strOrder.Length > 0) 
				SelectCommand += " ORDER BY " + strOrder;

			dtWorkshops = GetTable(SelectCommand, "tblWorkshop");
			dvWorkshops.Table = dtWorkshops;

			FillControlWithNames(dvWorkshops, lstMain, "strName");
		}

		/// <summary>
		/// An unknown or empty sort text falls back to the name sort, so this never returns an
		/// empty string and ORDER BY is always added.
		/// </summary>
		private string GetSort(string sort) 
		{
			string strOrder = "";
			switch (sort) 
			{
				case "By Name":
					strOrder = "h.strName"; // default sort
					break;
				case "Most Recent":
					strOrder = "h.dteDate DESC";
					break;
				case "Oldest":
					strOrder = "h.dteDate";
					break;
				default:
					strOrder = "h.strName";
					break;
			}
			return strOrder;
		}

		/// <summary>
		/// Any text other than the two listed, such as an "All" choice, gives an empty filter, so
		/// no received condition is applied.
		/// </summary>
		private string GetFilter(string filter) 
		{
			string strFilter = "";
			switch (filter) 
			{
				case "Attended":
					strFilter = "h.blnReceived = True";
					break;
				case "Given":
					strFilter = "h.blnReceived = False";
					break;
				default:
					strFilter =  "";
					break;
			}
			return strFilter;
		}

		/// <summary>
		/// Rebuilds the list from scratch in view order and selects the first item when there is
		/// one.
		/// </summary>
		private void FillControlWithNames(DataView dvView, ListBox control, string strField) 
		{		
			control.Items.Clear();
			for (int intCounter = 0; intCounter < dvView.Count; intCounter++) 
			{
				string strName = (string)dvView[intCounter][strField];
				control.Items.Add(strName);
			}
			if (control.Items.Count > 0) 
				control.SelectedIndex = 0;
		}
		#endregion

		#region Database methods



		/// <summary>
		/// The bracketed [name], [desc] and [notes] take the values of the three parameters. OleDb
		/// binds parameters by position, not by name, so the Add calls must stay in the same order
		/// as the placeholders.
		/// </summary>
		private void InsertRecord(int intNewID, int intJourneyerID, string strName, string strDesc, string strNotes, 
			bool blnReceived, DateTime dteDate, int iPartnerID, int intWorkshopTypeID) 
		{
			string strInsert = "INSERT INTO tblWorkshop (intWorkshopID, intJourneyerID, strName, strDesc, strNotes, " +
				"blnReceived, dteDate, intPartnerID, intWorkshopTypeID) VALUES ('" 
				+ intNewID + "', '" + intJourneyerID + "', [name], [desc], [notes], " 
				+ ConvertBoolToInt(blnReceived) + ", '" 
				+ dteDate.ToShortDateString() + "', '"
				+ iPartnerID + "', '"
				+ intWorkshopTypeID + "')";
			// Each database method opens the shared connection only if it is closed, and closes it
			// in finally, so the connection is closed again once the method returns.
			OleDbCommand cmdInsert = new OleDbCommand(strInsert, cnConnection);
			cmdInsert.Parameters.Add("name", strName);
			cmdInsert.Parameters.Add("desc", strDesc);
			cmdInsert.Parameters.Add("notes", strNotes);
			try 
			{
				// Open the data connection.
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();		
				cmdInsert.ExecuteNonQuery();
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "InsertRecord Error");
			}
			finally 
			{
				cmdInsert.Dispose();
				cnConnection.Close();
			}
		}

		/// <summary>
		/// The row is found by intWorkshopID. The bracketed placeholders are bound by position, as
		/// in InsertRecord.
		/// </summary>
		private void UpdateRecord(int intWorkshopID, int intJourneyerID, string strName, string strDesc, string strNotes,
			bool blnReceived, DateTime dteDate, int iPartnerID, int intWorkshopTypeID) 
		{
			string strUpdate = "UPDATE tblWorkshop SET intJourneyerID = '" + intJourneyerID + "', " 
				+ "strName = [name], strDesc = [desc], strNotes = [notes], blnReceived = '" 
				+ ConvertBoolToInt(blnReceived) + "', " 
				+ "dteDate = '" + dteDate.ToShortDateString() 
				+ "', intPartnerID = '" + iPartnerID + "', intWorkshopTypeID = '"
				+ intWorkshopTypeID + "' "
				+ "WHERE intWorkshopID=" + intWorkshopID;
			OleDbCommand cmdUpdate = new OleDbCommand(strUpdate, cnConnection);
			cmdUpdate.Parameters.Add("name", strName);
			cmdUpdate.Parameters.Add("desc", strDesc);
			cmdUpdate.Parameters.Add("notes", strNotes);
			try 
			{
				// Open the data connection.
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();		
				cmdUpdate.ExecuteNonQuery();
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "UpdateRecord Error");
			}
			finally 
			{
				cmdUpdate.Dispose();
				cnConnection.Close();
			}
		}


		private void DeleteRecord(int intWorkshopID) 
		{
			string strDelete = "DELETE FROM tblWorkshop " +
				"WHERE intWorkshopID=" + intWorkshopID;
			OleDbCommand cmdDelete = new OleDbCommand(strDelete, cnConnection);
			try 
			{
				// Open the data connection.
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();		
				cmdDelete.ExecuteNonQuery();
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "DeleteRecord Error");
			}
			finally 
			{
				cmdDelete.Dispose();
				cnConnection.Close();
			}
		}


		/// <summary>
		/// Returns MAX(column)+1 for the whole table, not just the current journeyer. If the query
		/// fails after the error box, intMaxID stays 0 and 1 is returned.
		/// </summary>
		private int GetNextUniqueID(string strColumn, string strTable) 
		{
			OleDbCommand cmdMaxID = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable
				, cnConnection);

			int intMaxID = 0;
			// True when the table is empty; then MAX would return DBNull and the cast below would
			// throw, so 1 is returned.
			bool blnNoEntries = GetRecordCount(strTable, false) == 0;
			if (blnNoEntries) return 1; // No entries in db
			try 
			{
				// Open the data connection.
				if( cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				intMaxID = (int)cmdMaxID.ExecuteScalar();
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "GetNextUniqueID Error");
			}
			finally 
			{
				cmdMaxID.Dispose();
				cnConnection.Close();
			}

			return intMaxID + 1;
		}

		/// <summary>
		/// With the flag set, only rows of the current JourneyerID are counted. If the query fails,
		/// 0 is returned after the error box.
		/// </summary>
		private int GetRecordCount(string strTable, bool blnWhereJourneyerID) 
		{
			string strCommand;
			if (blnWhereJourneyerID)
				strCommand = "SELECT COUNT(*) FROM " + strTable + " WHERE intJourneyerID = " + JourneyerID;
			else
				strCommand = "SELECT COUNT(*) FROM " + strTable;
			

			OleDbCommand cmdCountRecords = new OleDbCommand(strCommand, cnConnection);
			int intRecordCount = 0;
			try 
			{
				// Open the data connection.
				if ( cnConnection.State == ConnectionState.Closed )
					cnConnection.Open();							

				intRecordCount = (int)cmdCountRecords.ExecuteScalar();
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "GetRecordCount Error");
			}
			finally 
			{
				cmdCountRecords.Dispose();
				cnConnection.Close();
			}                      

			return intRecordCount;    
		}

		/// <summary>
		/// Fill opens and closes the connection itself when it is closed. On error, an empty table
		/// with the given name is returned.
		/// </summary>
		private DataTable GetTable(string strSelect, string strTableName) 
		{
			DataTable dtDataTable = new DataTable(strTableName);

			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
				// Fill the dataset 
				daAdapter.Fill(dtDataTable);
			}
			catch(SystemException err) 
			{
				MessageBox.Show(err.Message, "GetTable Error");
			}
			finally 
			{
				daAdapter.SelectCommand.Dispose();
			}
			return dtDataTable;
		}
		#endregion

		#region Conversions

		private int ConvertBoolToInt(bool blnBool) 
		{
			if (blnBool) return 1;
			else return 0;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Reloads the list, then selects the row with the given ID. If the reload leaves no such
		/// row, for example because the filter hides it, the first row chosen by
		/// FillControlWithNames stays selected.
		/// </summary>
		private void UpdateSelected(int ID) 
		{

			PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
			for (int intCounter = 0; intCounter < dvWorkshops.Count; intCounter++) 
			{
				int id = (int)dvWorkshops[intCounter]["intWorkshopID"];
				if (id == ID) lstMain.SelectedIndex = intCounter;
			}
		}

		/// <summary>
		/// The dialog is loaded from the selected row. The ID is read before the dialog opens, so
		/// the update targets that row even if the dialog changes other fields.
		/// </summary>
		public void btnEdit_Click(object sender, EventArgs e) 
		{
			frmWorkshop frmW = new frmWorkshop();
			
			if (this.lstMain.SelectedIndex < 0) return;
			bool UpdatedPreview = this.CheckForPreviewChanges();
			if (UpdatedPreview) return;

			int id = (int)dvWorkshops[this.lstMain.SelectedIndex]["intWorkshopID"];

			frmW.JourneyerID = (int)dvWorkshops[this.lstMain.SelectedIndex]["intJourneyerID"];
			frmW.Edit = true;
			frmW.WorkshopName = (string)dvWorkshops[this.lstMain.SelectedIndex]["strName"];
			frmW.Desc = (string)dvWorkshops[this.lstMain.SelectedIndex]["strDesc"];
			frmW.Notes = (string)dvWorkshops[this.lstMain.SelectedIndex]["strNotes"];
			frmW.WorkshopDate = (DateTime)dvWorkshops[this.lstMain.SelectedIndex]["dteDate"];
			frmW.Received = (bool)dvWorkshops[this.lstMain.SelectedIndex]["blnReceived"];
			frmW.PartnerID = (int)dvWorkshops[this.lstMain.SelectedIndex]["intPartnerID"];
			frmW.TypeID = (int)dvWorkshops[this.lstMain.SelectedIndex]["intWorkshopTypeID"];

			frmW.font = txtDesc.Font;

			frmW.cnConnection = this.cnConnection;
			frmW.ShowDialog();

			if (frmW.Canceled == false) 
			{
				UpdateRecord(id, frmW.JourneyerID, frmW.WorkshopName, frmW.Desc, frmW.Notes, frmW.Received, frmW.WorkshopDate, frmW.PartnerID, frmW.TypeID);
				UpdateSelected(id);
			}
			frmW.Dispose();
		}

		/// <summary>
		/// Both the count and the new ID are read before the dialog opens. The ID is MAX+1 across
		/// all journeyers.
		/// </summary>
		public void btnAdd_Click(object sender, EventArgs e) 
		{
			bool UpdatedPreview = this.CheckForPreviewChanges();
			if (UpdatedPreview) return;

			int intWorkshopsCount = GetRecordCount("tblWorkshop", true) + 1;		// The count of workshop titles for new workshop
			int intNewID = GetNextUniqueID("intWorkshopID", "tblWorkshop");			// New ID for new entry

			frmWorkshop frmW = new frmWorkshop();
			string strCounter = intWorkshopsCount.ToString();
			// Pads the number to five digits. For a count of 7, reps is 3, so the loop adds four
			// zeros and gives "00007"; for 1234 it adds one zero and gives "01234". Counts of five
			// or more digits are left as they are.
			int intCounter, reps = 4 - strCounter.Length;
			if(strCounter.Length < 5) 
				for(intCounter = 0; intCounter <= reps; intCounter++) strCounter = "0" + strCounter;
			frmW.WorkshopName = "Workshop No. " + strCounter;

			// When no journeyer is chosen, the new workshop goes to journeyer 1 by default.
			if (JourneyerID == 0)
				frmW.JourneyerID = 1; // if all Journeyers were selected
			else
				frmW.JourneyerID = this.JourneyerID;			

			frmW.font = txtDesc.Font;

			frmW.cnConnection = this.cnConnection;
			frmW.ShowDialog();

			if (frmW.Canceled == false) 
			{
				InsertRecord(intNewID, frmW.JourneyerID, frmW.WorkshopName, frmW.Desc, frmW.Notes, frmW.Received, frmW.WorkshopDate, frmW.PartnerID, frmW.TypeID);
				UpdateSelected(intNewID);
			}
			frmW.Dispose();
		}

		public void btnDel_Click(object sender, EventArgs e) 
		{
			if (this.lstMain.SelectedIndex < 0) return;

			// The ID is read before the confirm box, while the selection still maps to the row
			// being deleted.
			int intWorkshopID = (int)dvWorkshops[this.lstMain.SelectedIndex]["intWorkshopID"];
			DialogResult res = MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (res == DialogResult.Yes) 
			{
				// Delete associations
				DeleteRecord(intWorkshopID);
         
				// Clear controls
				this.ClearPreview();

				// Update display
				lstMain.ClearSelected();
				CurrentIndex = this.lstMain.SelectedIndex;		// prevent index changes
				PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
				blnIgnoreIndexChanges = false;
			}
		}

		/// <summary>
		/// Order matters here. CheckForPreviewChanges runs while CurrentIndex still points at the
		/// previous row, so pending edits are saved there. Filling the boxes for the new row fires
		/// PreviewEdited, so PreviewSaved then resets the flag, and only after that does
		/// CurrentIndex move to the new row.
		/// </summary>
		public void lstMain_SelectedIndexChanged(object sender, EventArgs e) 
		{
			if (blnIgnoreIndexChanges) return;
			UpdateListWhenIndexIsChanged();
			PreviewSaved();
			CurrentIndex = lstMain.SelectedIndex;
			blnIgnoreIndexChanges = false;
		}

		private void UpdateListWhenIndexIsChanged() 
		{
			if (this.lstMain.SelectedIndex >= 0) 
			{
				CheckForPreviewChanges();
				UpdatePreviewControls();
			}
			else
				this.ClearPreview();
			
			UpdatePreview();
		}
		#endregion

		/// <summary>
		/// If there are pending edits, it asks the user to save them, with selection handling
		/// suppressed, and clears the flag. If not, it records the current selection as
		/// CurrentIndex. Both branches return false, so callers go on.
		/// </summary>
		public bool CheckForPreviewChanges() 
		{
			if (this.blnEdited) 
			{
				blnIgnoreIndexChanges = true;
				ShouldPreviewBeSaved(true);
				blnIgnoreIndexChanges = false;
				blnEdited = false;
				return false;
			}
			else 
			{
				CurrentIndex = this.lstMain.SelectedIndex;
				return false;
			}
		}

		/// <summary>
		/// Casts each column directly, so the joined row must have a value in every shown field.
		/// </summary>
		private void UpdatePreviewControls() 
		{
			if (this.lstMain.SelectedIndex >= 0) 
			{
				// update description
				txtDesc.Text = (string)dvWorkshops[this.lstMain.SelectedIndex]["strDesc"];

				// updated notes
				txtNotes.Text = (string)dvWorkshops[this.lstMain.SelectedIndex]["strNotes"];

				// update date
				txtDate.Text = ((DateTime)dvWorkshops[this.lstMain.SelectedIndex]["dteDate"]).ToShortDateString();

				// update workshop type
				txtWorkshopType.Text = (string)dvWorkshops[this.lstMain.SelectedIndex]["strType"];

				// update received from
				txtReceivedFrom.Text = (string)dvWorkshops[this.lstMain.SelectedIndex]["strFirstName"] + " " + (string)dvWorkshops[this.lstMain.SelectedIndex]["strLastName"];

				// update received label
				if ((bool)dvWorkshops[this.lstMain.SelectedIndex]["blnReceived"]) 
				{
					lblReceived.Text = "Workshop Attended:";
					lblReceivedFrom.Text = "Teacher:";
					this.txtReceivedFrom.Visible = true;
				}
				else 
				{
					lblReceived.Text = "Workshop Given:";
					lblReceivedFrom.Text = "";
					this.txtReceivedFrom.Visible = false;
				}
			}
			else
				this.ClearPreview();
		}

		/// <summary>
		/// Setting Text here fires PreviewEdited for the description and notes boxes unless
		/// blnIgnorePreviewEdits is set.
		/// </summary>
		private void ClearPreview() 
		{
			txtDesc.Text = "";
			txtDate.Text = "";
			txtWorkshopType.Text = "";
			txtReceivedFrom.Text = "";
			txtNotes.Text = "";
		}

		public void cmbSort_SelectedIndexChanged(object sender, EventArgs e) 
		{
			UpdateWhenFilterOrSortChanged();
		}

		#region Preview Control Updates
		private void PreviewEdited(object sender, EventArgs e) 
		{
			if (!blnIgnorePreviewEdits) 
			{
				this.blnEdited = true;
				btnUpdate.Enabled = true;
				mnuSave.Enabled = true;
			}
		}

		private void PreviewSaved() 
		{
			blnEdited = false;	
			this.btnUpdate.Enabled = false;
			this.mnuSave.Enabled = false;
		}

		/// <summary>
		/// All fields except description and notes come from the row at CurrentIndex, so only the
		/// two preview boxes can change the record. With blnWarnUser false, the answer is taken as
		/// Yes without asking.
		/// </summary>
		private void ShouldPreviewBeSaved(bool blnWarnUser) 
		{
			if (CurrentIndex < 0) return;

			int id = (int)dvWorkshops[CurrentIndex]["intWorkshopID"];
			int JourneyerID = (int)dvWorkshops[CurrentIndex]["intJourneyerID"];
			// The name is passed back unchanged; only description and notes come from the preview
			// boxes.
			string name = (string)dvWorkshops[CurrentIndex]["strName"];
			DateTime dteDate = (DateTime)dvWorkshops[CurrentIndex]["dteDate"];
			bool blnReceived = (bool)dvWorkshops[CurrentIndex]["blnReceived"];
			int intPartnerID = (int)dvWorkshops[CurrentIndex]["intPartnerID"];
			int intWorkshopTypeID = (int)dvWorkshops[CurrentIndex]["intWorkshopTypeID"];

			DialogResult res = DialogResult.Yes;

			if (blnWarnUser) 
			{
				res = MessageBox.Show("The workshop '" + name + "' has been modified, do you want to save the changes?", 
					"Workshop Update Warning", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning); 
			}

			// Saving happens only when blnEdited is set. Answering No reverts the boxes to the
			// stored row instead of writing.
			if (res == DialogResult.Yes) 
			{	
				if (this.blnEdited) //if something was actually changed
				{
					UpdateRecord(id, JourneyerID, name, txtDesc.Text, txtNotes.Text, blnReceived, dteDate, intPartnerID, intWorkshopTypeID);
					// After the update, the ID of the row now selected in the list is used for the
					// reload, so the user's new selection is kept.
					CurrentIndex = this.lstMain.SelectedIndex;
					id = (int)dvWorkshops[CurrentIndex]["intWorkshopID"];
					UpdateSelected(id);
					// The reload may move that row or drop it from the filter, so CurrentIndex
					// follows the new selection.
					CurrentIndex = this.lstMain.SelectedIndex;
					PreviewSaved();
					UpdatePreviewControls();
				}
			}
			else 	//revert preview
			{ 
				PreviewSaved();
				UpdatePreviewControls();
			}
		}

		/// <summary>
		/// Saves the preview without a prompt. Selection handling is suppressed so the reload
		/// inside the save does not start a second save check.
		/// </summary>
		public void btnUpdate_Click(object sender, EventArgs e) 
		{
			if (CurrentIndex < 0) return;
			string name = (string)dvWorkshops[CurrentIndex]["strName"];
			blnIgnoreIndexChanges = true;
			ShouldPreviewBeSaved(false);
			blnIgnoreIndexChanges = false;
			PreviewSaved();
		}
		#endregion

		/// <summary>
		/// Description, notes, Edit and Delete need a selected row; Add needs a specific journeyer.
		/// </summary>
		private void UpdatePreview() 
		{
			
			bool boolHaveSelection = this.lstMain.SelectedIndex >= 0;

			// Update preview controls
			this.txtDesc.Enabled = boolHaveSelection;
			this.txtNotes.Enabled = boolHaveSelection;

			// Enable buttons
			this.btnEdit.Enabled = boolHaveSelection;
			this.btnDel.Enabled = boolHaveSelection;
			this.btnAdd.Enabled = JourneyerID > 0;

			if (!boolHaveSelection) ClearPreview();
		}

		public void cmbFilter_SelectedIndexChanged(object sender, EventArgs e) 
		{
			UpdateWhenFilterOrSortChanged();
		}

		/// <summary>
		/// Pending preview edits are dropped without a prompt before the reload. Edit tracking is
		/// paused while the boxes are filled from the new first row, so the reload is not seen as a
		/// user edit.
		/// </summary>
		private void UpdateWhenFilterOrSortChanged() 
		{
			PreviewSaved();
			blnIgnorePreviewEdits = true;
			PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
			this.CurrentIndex = this.lstMain.SelectedIndex;
			UpdatePreviewControls();
			UpdatePreview();
			blnIgnorePreviewEdits = false;
		}

		/// <summary>
		/// Double-clicking a name does the same as the Edit button.
		/// </summary>
		public void lstMain_DoubleClick(object sender, EventArgs e) 
		{
			btnEdit_Click(sender,e);
		}
	}

	#endregion
}
