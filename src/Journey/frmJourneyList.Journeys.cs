/*
 * Runs the journeys tab of the main window. It loads journey rows for the selected journeyer into
 * a DataTable, sorts them in a DataView and lists their names in lstMain, whose item indexes match
 * the view's rows. Selecting a row fills the preview controls, and edits there set blnEdited. A
 * later selection change, journeyer change, save click or close routes through
 * ShouldPreviewBeSaved, which writes those edits back. Add, edit and delete go through a
 * frmJourney dialog and OleDb helpers; the list is then rebuilt and the affected ID reselected,
 * while blnIgnoreIndexChanges and blnIgnorePreviewEdits mute event handling during code-driven
 * changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms.VisualStyles;
using System.Resources;

namespace Journey
{
	public partial class frmJourneyList : System.Windows.Forms.Form
	{
		/// <summary>
		/// STAThread puts the UI thread in a single-threaded apartment, which Windows Forms needs
		/// for COM-based features such as common dialogs and the clipboard.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Application.Run returns only once this form closes, so the Closing handler has run
			// before the process ends.
			Application.Run(new frmJourneyList());
		}

		/// <summary>
		/// The order here matters: connections exist before any query, each page object gets its
		/// control references before its SetupFirstTime call, and InitAfterLoad fills the journeys
		/// list before the edit-tracking handlers are attached.
		/// </summary>
		private void frmJourneyList_Load(object sender, System.EventArgs e)
		{
			//set up the connection string and the connection object
			SetupAllConnections();

			//set up search form
			frmSearchForm = new frmSearch();
			frmSearchForm.TopMost = true;
			frmSearchForm.strConnection = strConnectionString;
			// The search form is created once here and reused by btnSearch_Click, which only swaps
			// its table name and view before redisplaying it.
			frmSearchForm.Owner = this;

			//set up primary filter form
			frmFilterForm = new frmFilter();
			// PopulateAvailableList later writes this form's journeyerFilterString and reads its
			// ResultTable in place of the default query.
			frmFilterForm.strConnection = strConnectionString;

			//set up journey planner page
			planner.btnAdd = btnPlannerAdd;
			planner.btnDel = btnPlannerDel;
			planner.btnEdit = btnPlannerEdit;
			planner.btnUpdate = btnPlannerSave;
			planner.cmbSort = cmbPlannerSort;
			planner.cmbFilter = cmbPlannerFilter;
			planner.lstMain = lstPlannerMain;
			planner.txtIntention = txtPlannerIntention;
			planner.txtNotes = txtPlannerNotes;
			planner.txtDate = txtPlannerDate;
			planner.chkActioned = chkPlannerActioned;			
			// The single mnuSave item is handed to every page object, so it is the same item that
			// PreviewEdited and PreviewSaved toggle for this tab.
			planner.mnuSave = mnuSave;

			//initialize the fields in the planner page
			planner.SetupFirstTime();

			//set up journey points page
			points.btnUpdate = btnPointSave;
			points.chkClosed = chkPointClosed;
			points.chkImportant = chkPointImportant;
			points.cmbCast = cmbPointCast;
			points.cmbClosed = cmbPointClosed;
			points.cmbImportant = cmbPointImportant;
			points.cmbType = cmbPointType;
			points.lstMain = lstPointMain;
			points.txtCast = txtPointCast;
			points.txtDesc = txtPointDesc;
			points.txtJourney = txtPointJourney;
			points.txtType = txtPointType;
			points.mnuSave = mnuSave;

			//initialize the fields in the points page
			points.SetupFirstTime();

			//set up healings page
			healings.btnAdd = btnHealingNew;
			healings.btnDel = btnHealingDel;
			healings.btnEdit = btnHealingEdit;
			healings.btnUpdate = btnHealingSave;
			healings.cmbSort = cmbHealingSort;
			healings.cmbFilter = cmbHealingFilter;
			healings.lstMain = lstHealingMain;
			healings.txtDesc = txtHealingDesc;
			healings.txtClient = txtClient;
			healings.txtDate = txtHealingDate;
			healings.lblReceived = lblReceived;
			healings.txtHealingType = txtHealingType;
			healings.lblReceivedFrom = lblReceivedFrom;
			healings.txtReceivedFrom = txtReceivedFrom;
			healings.lblClient = lblClient;
			healings.mnuSave = mnuSave;

			//initialize the fields in the healings page
			healings.SetupFirstTime();

			//set up workshops page
			workshops.btnAdd = btnNewWorkshop;
			workshops.btnDel = btnDelWorkshop;
			workshops.btnEdit = btnEditWorkshop;
			workshops.btnUpdate = btnWorkshopSave;
			workshops.cmbSort = cmbWorkshopSort;
			workshops.cmbFilter = cmbWorkshopFilter;
			workshops.lstMain = lstWorkshopMain;
			workshops.txtDesc = txtWorkshopDesc;
			workshops.txtNotes = txtWorkshopNotes;
			workshops.txtDate = txtWorkshopDate;
			workshops.lblReceived = lblWorkshopReceived;
			workshops.txtWorkshopType = txtWorkshopType;
			workshops.lblReceivedFrom = lblWorkshopTeacher;
			workshops.txtReceivedFrom = txtWorkshopTeacher;
			workshops.mnuSave = mnuSave;

			//initialize the fields in the workshops page
			workshops.SetupFirstTime();

			//initalize fields on main form
			InitAfterLoad();

			//set up preview edit tracking
			txtIntention.TextChanged += new System.EventHandler(this.PreviewEdited);
			// These handlers are attached only after InitAfterLoad, so filling the preview during
			// startup does not flag the record as edited.
			txtDesc.TextChanged += new System.EventHandler(this.PreviewEdited);
			chkClosed.CheckedChanged += new System.EventHandler(this.PreviewEdited);
			chkFollowUp.CheckedChanged += new EventHandler(this.PreviewEdited);
			// Hooked here, the settings write on close happens only for a form whose Load has
			// completed.
			this.Closing += new CancelEventHandler(this.frmJourneyList_Closing);

			//disable keypresses in the comboboxes
			cmbJourneyer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
			// Typed characters are swallowed, so the text of these combos always comes from their
			// items; cmbSort.Text is passed straight to PopulateAvailableList as the sort key.
			cmbSort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);	

			//check for software updates
			CheckVersionUpdates();

			//set up recent journey menu items
			UpdateJourneysMenu();
		}

		/// <summary>
		/// Restores the last journeyer from the settings file and fills both lists while
		/// blnIgnoreIndexChanges is true, so the selection made by FillControlWithNames does not
		/// run lstMain_SelectedIndexChanged; Int32.Parse throws if the stored UserID is not an
		/// integer string.
		/// </summary>
		private void InitAfterLoad()
		{
			//load settings file
			LoadSettingsFile();

			//apply user font settings
			UpdateControlFont();

			//set up last settings
			SelectedJourneyerID = Int32.Parse(GetSetting("UserID"));
			// A CurrentIndex of -1 means no record has been shown yet, so ShouldPreviewBeSaved
			// returns at once until a row is selected.
			CurrentIndex = -1;
			blnIgnoreIndexChanges = true;

			//fill all the Lists
			PopulateAvailableList("");
			// The journeyer combo is filled after the journeys list; SetSelectedJourneyer then
			// selects the stored ID if it is among the loaded rows.
			PopulateJourneyerList();

			//update the contols
			UpdatePreview();
			// PreviewSaved clears blnEdited and disables Save, so the form starts in an unedited
			// state.
			PreviewSaved();
			// Index-change handling resumes only once the lists and preview are in their initial
			// state.
			blnIgnoreIndexChanges = false;

			//check registration
			CheckRegistration();

			//modify the welcome page
			UpdateWelcomePage();
		}

		/// <summary>
		/// Builds a frmRegister only to test the stored code, then enables or disables every
		/// control on tab pages 4 and 5 together with that result; UpdatePreview reads the state
		/// back through the first control of the shown tab.
		/// </summary>
		private void CheckRegistration()
		{
			frmRegister frmRegisterForm = new frmRegister();
			frmRegisterForm.RegisterCode = GetSetting("RegCode");
			bool blnRegistered = frmRegisterForm.IsRegistered();
			foreach(Control c in tabMain.TabPages[4].Controls)
				c.Enabled = blnRegistered;
			foreach(Control c in tabMain.TabPages[5].Controls)
				c.Enabled = blnRegistered;
		}
		
		private void cmb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) 
		{
			//stop the user from entering any text in the comboboxes
			e.Handled = true;
		}

		/// <summary>
		/// Nothing here sets e.Cancel, so the form closes after the unsaved-edit prompt; the answer
		/// only decides whether the record is written.
		/// </summary>
		void frmJourneyList_Closing(object sender, CancelEventArgs e)
		{
			//check for preview modifications
			CheckForPreviewChanges();

			//save user default settings
			SetSetting("UserID", SelectedJourneyerID.ToString());
			// SetSetting runs before WriteSettingsFile so the current journeyer is persisted and
			// picked up by InitAfterLoad on the next start.
			WriteSettingsFile();
		}

		//setup preview controls
		private void UpdatePreview()
		{
			// Every preview and record action depends on lstMain having a selection, while Add
			// depends only on a journeyer being chosen in cmbJourneyer.
			bool blnEnabled = (lstMain.SelectedIndex >= 0);

			//disable all the preview fields
			txtIntention.Enabled = blnEnabled;
			txtDesc.Enabled = blnEnabled;
			chkClosed.Enabled = blnEnabled;
			chkFollowUp.Enabled = blnEnabled;

			//disable and enable other buttons and menu
			btnSearch.Enabled = blnEnabled;
			// Find, Filter, Preview and Print also require tab 1, which btnSearch_Click maps to
			// tblJourney.
			mnuFind.Enabled = blnEnabled && (tabMain.SelectedIndex == 1);
			btnFilter.Enabled = blnEnabled;
			mnuFilter.Enabled = blnEnabled && (tabMain.SelectedIndex == 1);
			btnEdit.Enabled = blnEnabled;
			mnuEdit.Enabled = blnEnabled;			
			btnDel.Enabled = blnEnabled;
			mnuDel.Enabled = blnEnabled;
			mnuPreview.Enabled = blnEnabled && (tabMain.SelectedIndex == 1);
			mnuPrint.Enabled = blnEnabled && (tabMain.SelectedIndex == 1);
			btnAdd.Enabled = (cmbJourneyer.SelectedIndex >= 0);
			mnuAdd.Enabled = btnAdd.Enabled;

			//planner page
			btnPlannerAdd.Enabled = btnAdd.Enabled;
			btnPlannerEdit.Enabled = btnAdd.Enabled;
			btnPlannerDel.Enabled = btnAdd.Enabled;
			txtPlannerIntention.Enabled = btnAdd.Enabled;
			txtPlannerNotes.Enabled = btnAdd.Enabled;
			chkPlannerActioned.Enabled = btnAdd.Enabled;

			// CheckRegistration locks the controls of the healings and workshops tabs; the Journeys
			// menu follows that lock on the tab shown.
			if (tabMain.SelectedIndex >= 0 && !tabMain.SelectedTab.Controls[0].Enabled)
			{
				mnuAdd.Enabled = false;
				mnuEdit.Enabled = false;
				mnuDel.Enabled = false;
			}
		}

		//populate list control
		private void PopulateAvailableList(string sort)
		{
			// The default query inner-joins tblJourneyer, so a journey whose journeyer row is
			// missing is not listed.
			string strSelect = "SELECT j.intJourneyerID, j.intJourneyID, j.strName, j.intLocationID, j.intTypeID, j.strIntention, j.strDescription, j.blnClosed, j.blnFollowUp, j.dteDate, j.strNotes "
							 + "FROM tblJourney j INNER JOIN tblJourneyer l ON j.intJourneyerID = l.intJourneyerID";
			string strSort = "";
			string strWhere = "";

			//set sort field
			switch(sort)
			{
				// Sort strings are DataView.Sort expressions; any text not matched below sorts by
				// name, the same as 'By Name'.
				case "By Name":
					strSort = "strName";
					break;
				case "Most Recent":
					strSort = "dteDate DESC";
					break;
				case "Oldest":
					strSort = "dteDate";
					break;
				default:
					strSort = "strName";
					break;
			}

			//only select the current journeyer unless we are searching
			frmFilterForm.journeyerFilterString = "";
			if ((SelectedJourneyerID > 0))
			{
				//update filter string
				frmFilterForm.journeyerFilterString = "intJourneyerID = " + SelectedJourneyerID.ToString();
				strWhere = " WHERE j.intJourneyerID = " + SelectedJourneyerID.ToString();
			}

			//populate the datatable
			if (frmFilterForm.ResultTable != null)
				dtJourneys = frmFilterForm.ResultTable.Copy();
			else
			{
				//no filter had been applied so perform the default search
				SelectJourneysCommand = strSelect + strWhere;
				// SelectJourneysCommand keeps the text of the last default query and is updated
				// only on this path.
				dtJourneys = GetTable(SelectJourneysCommand, "tblJourney");
			}

			//populate the dataview
			dvJourneys.Table = dtJourneys;
			
			//sort the dataview
			dvJourneys.Sort = strSort;

			//populate the list control
			FillControlWithNames(dvJourneys, lstMain, "strName");
		}

		//populate list control
		private void FillControlWithNames(DataView dvView, ListBox control, string strField)
		{
			// Items are added in view order, so ListBox item i is dvView[i]; every handler uses
			// lstMain.SelectedIndex as a row index into dvJourneys.
			control.Items.Clear();
			for (int i = 0; i < dvView.Count; i++)
			{
				// Casts expect strField and blnFollowUp to be non-null; a journey named 'Journey
				// No. 00003' with follow-up set is listed as 'Journey No. 00003 [*]', so item text
				// can differ from strName.
				string strTemp = (string)dvView[i][strField];
				if ((bool)dvView[i]["blnFollowUp"])
					strTemp = strTemp + " [*]";
				control.Items.Add(strTemp);
			}
			// Selecting index 0 raises SelectedIndexChanged; callers that must not react set
			// blnIgnoreIndexChanges first.
			if (control.Items.Count > 0)
				control.SelectedIndex = 0;
		}
		
		//populate list control
		private void PopulateJourneyerList()
		{
			// Only rows with blnJourneyer true are loaded, ordered by last name; dtJourneyer is
			// kept so combo index i maps to row i.
			dtJourneyer = GetTable("SELECT intJourneyerID, strFirstName, strLastName FROM tblJourneyer WHERE blnJourneyer = True ORDER BY strLastName", "tblJourneyer");
			FillControlWithNames(dtJourneyer, cmbJourneyer);

			//set selected index
			SetSelectedJourneyer(SelectedJourneyerID);
		}

		//populate list control
		private void FillControlWithNames(DataTable dtTable, ComboBox control)
		{
			// Unlike the ListBox overload this one leaves the selection to SetSelectedJourneyer; a
			// null name column concatenates as empty text.
			control.Items.Clear();
			for (int i=0; i<dtTable.Rows.Count; i++)
			{
				string strTemp = dtTable.Rows[i]["strFirstName"] + " " + dtTable.Rows[i]["strLastName"];
				control.Items.Add(strTemp);
			}
		}

		/// <summary>
		/// Linear scan for the matching intJourneyerID; if none matches, for example an ID of 0,
		/// the combo keeps its current selection.
		/// </summary>
		private void SetSelectedJourneyer(int ID)
		{
			int intTemp;
			for (int i = 0; i < dtJourneyer.Rows.Count; i++)
			{
				intTemp = (int)dtJourneyer.Rows[i]["intJourneyerID"];
				if (intTemp == ID)
				{
					cmbJourneyer.SelectedIndex = i;
					break;
				}
			}
		}

		//insert into the back-end datastore
		private void InsertRecord(int intNewID, int intJourneyerID, string strName, int intLocationID, int intTypeID, 
								  string strIntention, string strDesc, bool blnClosed, bool blnFollowUp, DateTime dteDate, string strNotes)
		{
			// The four text fields use bracketed placeholders bound as OleDb parameters, and OleDb
			// binds by position, so the Add calls must follow the placeholders' order. IDs, flags
			// and the date go into the SQL text, the date in the current culture's short format.
			System.Data.OleDb.OleDbCommand Command;
			string strInsert;

			strInsert = "INSERT INTO tblJourney (intJourneyID, intJourneyerID, strName, intLocationID, intTypeID, strIntention, strDescription, blnClosed, blnFollowUp, dteDate, strNotes) " +
				"VALUES ('" + intNewID.ToString() + "', " +
						"'" + intJourneyerID.ToString() + "', " +
						"[name], " +
						"'" + intLocationID.ToString() + "', " +
						"'" + intTypeID.ToString() + "', " +
						"[intention], " +
						"[desc], " +
						ConvertBoolToInt(blnClosed) + ", " +
						ConvertBoolToInt(blnFollowUp) + ", " +
						"'" + dteDate.ToShortDateString() + "'," +
						"[notes])";

			Command = new OleDbCommand(strInsert, cnConnection);

			//add the parameters
			Command.Parameters.Add("name", strName);
			Command.Parameters.Add("intention", strIntention);
			Command.Parameters.Add("desc", strDesc);
			Command.Parameters.Add("notes", strNotes);

			// Errors are shown and swallowed, so callers go on to refresh the list whether or not
			// the insert succeeded; the finally block closes the connection even if it was open on
			// entry.
			try
			{
				//open the connection
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				//execute the update
				Command.ExecuteNonQuery();
			}
			catch(System.SystemException e)
			{
				//error catching
				MessageBox.Show(e.Message, "InsertAnimalRecord Error");
			}
			finally
			{
				//clean up
				Command.Dispose();
				cnConnection.Close();
			}
		}

		//update the back-end datastore
		private void UpdateRecord(int intJourneyID, int intJourneyerID, string strName, int intLocationID, int intTypeID,
								  string strIntention, string strDesc, bool blnClosed, bool blnFollowUp, DateTime dteDate, string strNotes)
		{
			// Placeholder binding works as in InsertRecord. The WHERE clause on intJourneyID
			// limits the write to one row, and an unknown ID changes nothing without raising an
			// error.
			System.Data.OleDb.OleDbCommand Command;
			string strUpdate;

			strUpdate =
				"UPDATE tblJourney " +
				"SET intJourneyerID = '" + intJourneyerID.ToString() + "', " +

				"strName = [name], " +
				"intLocationID = '" + intLocationID.ToString() + "', " +
				"intTypeID = '" + intTypeID.ToString() + "', " +
				"strIntention = [intention], " +
				"strDescription = [desc], " +
				"blnClosed = '" + ConvertBoolToInt(blnClosed) + "', " +
				"blnFollowUp = '" + ConvertBoolToInt(blnFollowUp) + "', " +
				"dteDate = '" + dteDate.ToShortDateString() + "', " +
				"strNotes = [notes] " +
				"WHERE intJourneyID=" + intJourneyID.ToString();

			Command = new OleDbCommand(strUpdate, cnConnection);

			//add the parameters in the order they appear in the statement
			Command.Parameters.Add("name", strName);
			Command.Parameters.Add("intention", strIntention);
			Command.Parameters.Add("desc", strDesc);
			Command.Parameters.Add("notes", strNotes);

			// Failures surface only as a message box; ShouldPreviewBeSaved, for one, still marks
			// the preview saved afterwards.
			try
			{
				//open the connection
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				//execute the update
				Command.ExecuteNonQuery();
			}
			catch(System.SystemException e)
			{
				//error catching
				MessageBox.Show(e.Message, "UpdateAnimalRecord Error");
			}
			finally
			{
				//clean up
				Command.Dispose();
				cnConnection.Close();
			}
		}

		//delete from the back-end datastore
		private void DeleteRecord(int intJourneyID)
		{
			// Removes only the tblJourney row; btnDel_Click_1 clears dependent rows through
			// frmJourney.DeleteAllChildRows beforehand.
			System.Data.OleDb.OleDbCommand Command;
			string strDelete = "DELETE FROM tblJourney WHERE intJourneyID=" + intJourneyID.ToString();

			Command = new OleDbCommand(strDelete, cnConnection);
			
			try
			{
				//open the connection
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				//execute the update
				Command.ExecuteNonQuery();
			}
			catch(System.SystemException e)
			{
				//error catching
				MessageBox.Show(e.Message, "DeleteAnimalRecord Error");
			}
			finally
			{
				//clean up
				Command.Dispose();
				cnConnection.Close();
			}
		}

		//give back the next unique id value
		private int GetNextUniqueID(string strColumn, string strTable)
		{
			// Returns MAX plus one, so existing IDs 3, 8 and 5 give 9. If the MAX query fails,
			// intReturn stays 0 and 1 is returned.
			string strSelect = "SELECT MAX(" + strColumn + ") FROM " + strTable;
			System.Data.OleDb.OleDbCommand Command = new OleDbCommand(strSelect, cnConnection);
			int intReturn = 0;

			// The count is over the whole table, not one journeyer, so only a completely empty
			// table short-circuits to 1 without running MAX.
			if (GetRecordCount(strTable, false) == 0)
				return 1;

			try
			{
				//open the connection
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				//get the value
				intReturn = (int)Command.ExecuteScalar();
			}
			catch(System.SystemException e)
			{
				//error catching
				MessageBox.Show(e.Message, "GetNextUniqueID Error");
			}
			finally
			{
				//clean up
				Command.Dispose();
				cnConnection.Close();
			}

			//return nextUniqueID
			return intReturn + 1;
		}

		//give back the record number
		private int GetRecordCount(string strTable, bool blnWhereJourneyerID)
		{
			// With blnWhereJourneyerID true the count is limited to SelectedJourneyerID, which
			// btnAdd_Click_1 uses to number new journeys; a failed query returns 0.
			string strSelect;

			if (blnWhereJourneyerID)
				strSelect = "SELECT COUNT(*) FROM " + strTable + " WHERE intJourneyerID = " + SelectedJourneyerID.ToString();
			else
				strSelect = "SELECT COUNT(*) FROM " + strTable;

			System.Data.OleDb.OleDbCommand Command = new OleDbCommand(strSelect, cnConnection);
			int intReturn = 0;

			try
			{
				//open the connection
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();

				//get the value
				intReturn = (int)Command.ExecuteScalar();
			}
			catch(System.SystemException e)
			{
				//error catching
				MessageBox.Show(e.Message, "GetRecordCount Error");
			}
			finally
			{
				//clean up
				Command.Dispose();
				cnConnection.Close();
			}

			//return the record count
			return intReturn;
		}

		//give back the data in the form of a data table
		private DataTable GetTable(string strSelect, string strTableName)
		{
			// Reuses the shared daAdapter, replacing its SelectCommand on each call; Fill opens
			// and closes the connection itself when it is closed. On error the empty table, still
			// named strTableName, is returned, so callers get zero rows rather than null.
			DataTable dtTemp = new DataTable(strTableName);
			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
				daAdapter.Fill(dtTemp);
			}
			catch(System.SystemException e)
			{
				MessageBox.Show(e.Message, "GetTable Error");
			}
			finally
			{
				// The command is disposed after every fill; the next call assigns a fresh one.
				daAdapter.SelectCommand.Dispose();
			}
			return dtTemp;
		}

		//convert bool to int
		private int ConvertBoolToInt(bool blnBool)
		{
			// Gives the 1 or 0 written into the SQL text for blnClosed and blnFollowUp.
			if (blnBool)
				return 1;
			else
				return 0;
		}

		//update the selected record
		private void UpdateSelected(int ID)
		{
			//refresh the current view
			PopulateAvailableList(cmbSort.Text);

			//get the index of the current record
			int intTemp;
			// The list was just reloaded with the current sort text; the scan has no break, so the
			// last match wins, and an absent ID leaves the row 0 selection made by
			// FillControlWithNames.
			for (int i=0; i<dvJourneys.Count; i++)
			{
				intTemp = (int)dvJourneys[i]["intJourneyID"];
				if (intTemp == ID)
					lstMain.SelectedIndex = i;
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			frmJourney frmJourneyForm = new frmJourney();
			if(lstMain.SelectedIndex < 0)
				return;
			//check for preview modifications
			if (CheckForPreviewChanges())
				return;
			// The ID is taken before the dialog opens, and every field of the selected view row is
			// copied into it; the casts expect no null columns.
			int ID = (int)dvJourneys[lstMain.SelectedIndex]["intJourneyID"];
			frmJourneyForm.JourneyID = (int)dvJourneys[lstMain.SelectedIndex]["intJourneyID"];
			frmJourneyForm.JourneyerID = (int)dvJourneys[lstMain.SelectedIndex]["intJourneyerID"];
			frmJourneyForm.Edit = true;
			frmJourneyForm.LocationID = (int)dvJourneys[lstMain.SelectedIndex]["intLocationID"];
			frmJourneyForm.TypeID = (int)dvJourneys[lstMain.SelectedIndex]["intTypeID"];
			frmJourneyForm.JourneyName = (string)dvJourneys[lstMain.SelectedIndex]["strName"];
			frmJourneyForm.Intention = (string)dvJourneys[lstMain.SelectedIndex]["strIntention"];
			frmJourneyForm.Desc = (string)dvJourneys[lstMain.SelectedIndex]["strDescription"];
			frmJourneyForm.StartDate = (DateTime)dvJourneys[lstMain.SelectedIndex]["dteDate"];
			frmJourneyForm.ClosedOff = (bool)dvJourneys[lstMain.SelectedIndex]["blnClosed"];
			frmJourneyForm.FollowUp = (bool)dvJourneys[lstMain.SelectedIndex]["blnFollowUp"];			
			frmJourneyForm.Notes = (string)dvJourneys[lstMain.SelectedIndex]["strNotes"];
			frmJourneyForm.strConnection = strConnectionString;
			frmJourneyForm.font = GetFont();						
			frmJourneyForm.ShowDialog();
			// On confirmation the row is rewritten under the original ID and reselected after the
			// reload, since a changed name or date can move it in the sort order.
			if (!frmJourneyForm.Canceled)
			{
				UpdateRecord(ID, frmJourneyForm.JourneyerID, frmJourneyForm.JourneyName, 
					frmJourneyForm.LocationID, frmJourneyForm.TypeID, frmJourneyForm.Intention, 
					frmJourneyForm.Desc, frmJourneyForm.ClosedOff, frmJourneyForm.FollowUp,
					frmJourneyForm.StartDate, frmJourneyForm.Notes);
				UpdateSelected(ID);
			}
			frmJourneyForm.Dispose();
		}

		private void btnAdd_Click_1(object sender, System.EventArgs e)
		{
			//check for preview modifications
			if (CheckForPreviewChanges())
				return;

			// count numbers the journey within the current journeyer's rows, while ID comes from
			// the maximum over all journeys, so the two can differ.
			int count = GetRecordCount("tblJourney", true) + 1;
			int ID = GetNextUniqueID("intJourneyID", "tblJourney");
			frmJourney frmJourneyForm = new frmJourney();
			string strCount = count.ToString();
			// The loop runs intPadding plus one times: count 7 gives intPadding 3, four zeros and
			// 'Journey No. 00007'; count 123 gives 'Journey No. 00123'; a count of five or more
			// digits gets no zeros.
			int intPadding = 4 - strCount.Length;
			for (int i = 0; i <= intPadding; i++)
			{
				strCount = "0" + strCount;
			}
			frmJourneyForm.JourneyID = ID;
			frmJourneyForm.JourneyName = "Journey No. " + strCount;
			// With SelectedJourneyerID 0 the new journey defaults to journeyer 1.
			if (SelectedJourneyerID == 0)
				frmJourneyForm.JourneyerID = 1;
			else
				frmJourneyForm.JourneyerID = SelectedJourneyerID;
			frmJourneyForm.strConnection = strConnectionString;
			frmJourneyForm.font = GetFont();
			frmJourneyForm.ShowDialog();
			if (!frmJourneyForm.Canceled)
			{
				InsertRecord(ID, frmJourneyForm.JourneyerID, frmJourneyForm.JourneyName, 
					frmJourneyForm.LocationID, frmJourneyForm.TypeID, frmJourneyForm.Intention, 
					frmJourneyForm.Desc, frmJourneyForm.ClosedOff, frmJourneyForm.FollowUp,
					frmJourneyForm.StartDate, frmJourneyForm.Notes);
				UpdateSelected(ID);
			}
			frmJourneyForm.Dispose();
		}

		private void btnDel_Click_1(object sender, System.EventArgs e)
		{
			int intJourneyID;
			DialogResult resAns;

			frmJourney frmJourneyForm = new frmJourney();
			//check for a selected record
			if(lstMain.SelectedIndex < 0)
				return;

			intJourneyID = (int)dvJourneys[lstMain.SelectedIndex]["intJourneyID"];
			resAns = MessageBox.Show(
				"Are You Sure?", 
				"Delete Warning", 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Exclamation);
			if (resAns == DialogResult.Yes)
			{
				// The frmJourney here only supplies DeleteAllChildRows, which runs before the
				// parent row is deleted.
				frmJourneyForm.strConnection = strConnectionString;
				frmJourneyForm.DeleteAllChildRows(intJourneyID);
				DeleteRecord(intJourneyID);
				ClearPreview();
				// ClearSelected sets SelectedIndex to -1, so CurrentIndex becomes -1 and
				// ShouldPreviewBeSaved ignores the deleted row; the reload then selects row 0 if
				// any rows remain.
				lstMain.ClearSelected();
				CurrentIndex = lstMain.SelectedIndex;
				//reload combobox
				PopulateAvailableList(cmbSort.Text);
				blnIgnoreIndexChanges = false;
			}
		}

		#region combobox button methods

		// search button for the current tab
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// The tab index decides which table and view the shared search form works on; tab 0
			// and any index past 5 return without showing it.
			switch (tabMain.SelectedIndex)
			{
				case 1:
					frmSearchForm.TableName = "tblJourney";
					frmSearchForm.CurrentView = dvJourneys;
					break;
				case 2:
					frmSearchForm.TableName = "tblPoint";
					frmSearchForm.CurrentView = points.dvView;
					break;
				case 3:
					frmSearchForm.TableName = "tblFutureJourney";
					frmSearchForm.CurrentView = planner.dvJourneys;
					break;
				case 4:
					frmSearchForm.TableName = "tblHealing";
					frmSearchForm.CurrentView = healings.dvHealings;
					break;
				case 5:
					frmSearchForm.TableName = "tblWorkshop";
					frmSearchForm.CurrentView = workshops.dvWorkshops;
					break;
				default:
					return;
			}
			frmSearchForm.ReDisplay();
		}

		#endregion

		/// <summary>
		/// Code-driven selection changes are skipped while blnIgnoreIndexChanges is set. Otherwise
		/// CurrentIndex must keep the old row until UpdateListWhenIndexIsChanged has offered to
		/// save edits, because ShouldPreviewBeSaved reads the edited record through CurrentIndex;
		/// only then does it move to the new selection.
		/// </summary>
		private void lstMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (blnIgnoreIndexChanges)
				return;

			//detect change to index
			UpdateListWhenIndexIsChanged();
			//discard changes of internal edit status
			PreviewSaved();

			//save selected record on form
			CurrentIndex = lstMain.SelectedIndex;
			blnIgnoreIndexChanges = false;
		}

		/// <summary>
		/// With a selection, pending edits to the previous record are offered for saving before the
		/// preview is overwritten; with none the preview is cleared; UpdatePreview then sets
		/// control availability for the new state.
		/// </summary>
		private void UpdateListWhenIndexIsChanged()
		{
			if (lstMain.SelectedIndex >= 0)
			{
				//check for preview modifications
				CheckForPreviewChanges();

				//fill the preview controls with the selected record
				UpdatePreviewControls();
			}
			else
			{
				ClearPreview();
			}
			UpdatePreview();
		}

		/// <summary>
		/// With edits pending, index events are muted while ShouldPreviewBeSaved writes and reloads
		/// the list, then blnEdited is cleared; without edits CurrentIndex simply follows the list
		/// selection.
		/// </summary>
		private bool CheckForPreviewChanges()
		{
			if (blnEdited)
			{
				//warn the user that the record has been edited
				blnIgnoreIndexChanges = true;
				ShouldPreviewBeSaved(true);
				blnIgnoreIndexChanges = false;
				blnEdited = false;
				return false;
			}
			else
			{
				//save current selected index
				CurrentIndex = lstMain.SelectedIndex;
				return false;
			}
		}

		/// <summary>
		/// Changes to the intention, description and the two check boxes can raise PreviewEdited
		/// unless blnIgnorePreviewEdits is set; txtDate has no such handler.
		/// </summary>
		private void UpdatePreviewControls()
		{
			if (lstMain.SelectedIndex >= 0)
			{
				txtIntention.Text = (string)dvJourneys[lstMain.SelectedIndex]["strIntention"];
				txtDesc.Text = (string)dvJourneys[lstMain.SelectedIndex]["strDescription"];
				txtDate.Text = ((DateTime)dvJourneys[lstMain.SelectedIndex]["dteDate"]).ToShortDateString();
				chkClosed.Checked = (bool)dvJourneys[lstMain.SelectedIndex]["blnClosed"];
				chkFollowUp.Checked = (bool)dvJourneys[lstMain.SelectedIndex]["blnFollowUp"];				
			}
			else
			{
				ClearPreview();
			}
		}

		//clear the preview controls
		private void ClearPreview()
		{
			txtIntention.Text = "";
			txtDesc.Text = "";
			txtDate.Text = "";
			chkClosed.Checked = false;
			chkFollowUp.Checked = false;
		}

		private void cmbSort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads with the chosen sort text; an active filter result is re-sorted, not
			// re-queried.
			PopulateAvailableList(cmbSort.Text);
		}

		private void cmbSort_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking the sort combo runs the Edit button's handler with its same
			// selection check.
			btnEdit_Click(sender, e);
		}

		private void PreviewEdited(object sender, System.EventArgs e)
		{
			// blnIgnorePreviewEdits is raised while cmbJourneyer_SelectedIndexChanged reloads the
			// preview, so those code-driven changes leave blnEdited false.
			if (!blnIgnorePreviewEdits)
			{
				blnEdited = true;
				btnUpdate.Enabled = true;
				mnuSave.Enabled = true;
			}
		}

		private void PreviewSaved()
		{
			blnEdited = false;
			btnUpdate.Enabled = false;
			mnuSave.Enabled = false;
		}

		private void ShouldPreviewBeSaved(bool blnWarnUser)
		{
			// A CurrentIndex of -1 means no record was shown, so there is nothing to write.
			if (CurrentIndex < 0)
				return;

			// Only intention, description and the two flags come from the preview controls; IDs,
			// name, location, type, date and notes are taken unchanged from the row at
			// CurrentIndex.
			int intJourneyID = (int)dvJourneys[CurrentIndex]["intJourneyID"];
			int intJourneyerID = (int)dvJourneys[CurrentIndex]["intJourneyerID"];
			int intLocationID = (int)dvJourneys[CurrentIndex]["intLocationID"];
			int intTypeID = (int)dvJourneys[CurrentIndex]["intTypeID"];
			string strName = (string)dvJourneys[CurrentIndex]["strName"];
			DateTime dteDate = (DateTime)dvJourneys[CurrentIndex]["dteDate"];
			string strNotes = (string)dvJourneys[CurrentIndex]["strNotes"];
			// Defaulting to Yes makes a call with blnWarnUser false a silent save, which is how
			// btnUpdate_Click uses it.
			DialogResult resAns = DialogResult.Yes;

			//ask the user if they would like to save
			if (blnWarnUser)
			{
				resAns = MessageBox.Show(
					"The journey '" + strName + "' has been modified, do you want to save the changes?", 
					"Journey Update Warning", 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Exclamation);
			}

			if (resAns == DialogResult.Yes)
			{
				//check for db changes
				if (blnEdited)
				{
					UpdateRecord(
						intJourneyID,
						intJourneyerID,
						strName,
						intLocationID,
						intTypeID,
						txtIntention.Text,
						txtDesc.Text,
						chkClosed.Checked,
						chkFollowUp.Checked,
						dteDate,
						strNotes);

					//save current selected record on form
					CurrentIndex = lstMain.SelectedIndex;

					//reget information from db
					intJourneyID = (int)dvJourneys[CurrentIndex]["intJourneyID"];

					//update the current view
					if (frmFilterForm.ResultTable != null)
						frmFilterForm.ApplyFilter();
					// After the write CurrentIndex moves to the list's current selection and that
					// row's ID is read before the reload, so UpdateSelected restores the user's
					// new selection rather than the saved record; with a filter in use,
					// ApplyFilter runs first.
					UpdateSelected(intJourneyID);
					CurrentIndex = lstMain.SelectedIndex;
					PreviewSaved();
					UpdatePreviewControls();
				}
			}
			else
			{
				//set preview settings to saved since it cant be saved anymore
				PreviewSaved();
				// Answering No discards the edits by reloading the preview from the stored row of
				// the current selection.
				UpdatePreviewControls();
			}
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			// Index events stay muted during the save because it repopulates lstMain; PreviewSaved
			// afterwards disables Save even when nothing was written.
			if (CurrentIndex < 0)
				return;

			string strName = (string)dvJourneys[CurrentIndex]["strName"];
			blnIgnoreIndexChanges = true;
			ShouldPreviewBeSaved(false);
			blnIgnoreIndexChanges = false;
			PreviewSaved();
		}

		#region menu item clicks

		/// <summary>
		/// Each of these menu items opens a modal editor with the connection string; only the
		/// journeyers editor is followed by a refresh here.
		/// </summary>
		private void mnuLocations_Click(object sender, System.EventArgs e)
		{
			frmLocationList frmLocationForm = new frmLocationList();
			frmLocationForm.strConnection = strConnectionString;
			frmLocationForm.ShowDialog();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuTypes_Click(object sender, System.EventArgs e)
		{
			frmSelectType frmSelectTypeForm = new frmSelectType();
			frmSelectTypeForm.strConnection = strConnectionString;
			frmSelectTypeForm.ShowDialog();
		}

		private void mnuAnimals_Click(object sender, System.EventArgs e)
		{
			frmSelectCast frmSelectCastForm = new frmSelectCast();
			frmSelectCastForm.OKButtonText = "OK";
			frmSelectCastForm.strConnection = strConnectionString;
			// The cast editor is scoped to the current journeyer;
			// cmbJourneyer_SelectedIndexChanged disables this item when none is selected.
			frmSelectCastForm.JourneyerID = SelectedJourneyerID;
			frmSelectCastForm.ShowDialog();
		}

		private void mnuJourneyers_Click(object sender, System.EventArgs e)
		{
			frmSelectJourneyer frmSelectJourneyerForm = new frmSelectJourneyer();
			frmSelectJourneyerForm.OKButtonText = "OK";
			frmSelectJourneyerForm.strConnection = strConnectionString;
			frmSelectJourneyerForm.ShowDialog();

			//refresh journeyers
			PopulateJourneyerList();
			// The combo is rebuilt from the table after the dialog, and UpdatePreview recomputes
			// Add availability from its new selection.
			UpdatePreview();
		}
		#endregion

		/// <summary>
		/// The order matters: pending edits are offered against the old list first, then preview
		/// edits are ignored while SelectedJourneyerID, the title, the journeys list and the
		/// preview are rebuilt for the new journeyer, and tracking resumes at the end.
		/// </summary>
		private void cmbJourneyer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateListWhenIndexIsChanged();
			
			PreviewSaved();
			blnIgnorePreviewEdits = true;
			if (cmbJourneyer.SelectedIndex >= 0)
			{
				mnuAnimals.Enabled = true;
				// The combo index maps straight to the dtJourneyer row because both were filled in
				// the same order.
				SelectedJourneyerID = (int)dtJourneyer.Rows[cmbJourneyer.SelectedIndex]["intJourneyerID"];

				if (dtJourneyer.Rows.Count > 0)
				{
					Journeyer = (string)dtJourneyer.Rows[cmbJourneyer.SelectedIndex]["strFirstName"] + " " +
						(string)dtJourneyer.Rows[cmbJourneyer.SelectedIndex]["strLastName"];
					this.Text = "Shamans Notebook - " + Journeyer;
				}
			}
			else
			{
				mnuAnimals.Enabled = false;
				// With no filter applied, SelectedJourneyerID 0 makes PopulateAvailableList load
				// every journeyer's journeys.
				SelectedJourneyerID = 0;
			}
			PopulateAvailableList(cmbSort.Text);
			UpdateJourneysMenu();
			// CurrentIndex follows the reloaded list so a later save targets a row of the new
			// journeyer.
			CurrentIndex = lstMain.SelectedIndex;
			UpdatePreviewControls();
			UpdatePreview();
			blnIgnorePreviewEdits = false;

			//update welcome page
			UpdateWelcomePage();
		}
	}
}
