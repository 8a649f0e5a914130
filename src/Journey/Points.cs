/*
 * Drives one form tab that lists journey points from an OleDb database, filters them by cast
 * member, point type, closed and important state, and lets the user edit the selected point's
 * description and flags. The form must first assign the public controls, cnConnection and
 * JourneyerID, then call SetupFirstTime once and SetupTabChanged each time the tab is shown. Every
 * list reload goes through PopulateAvailableList with a WHERE fragment from GetFilterString. Two
 * ignore flags stop the event handlers from reacting while code is changing controls. A pending
 * edit is saved through ShouldPreviewBeSaved before the selection or the filter moves away from
 * the edited row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;


namespace Journey
{
	public class Points
	{
		//=========================================
		//objects held by form
		//=========================================
		public ListBox lstMain;
		public TextBox txtDesc;
		public CheckBox chkClosed;
		public Button btnUpdate;
		public TextBox txtJourney;
		public TextBox txtCast;
		public TextBox txtType;
		public ComboBox cmbCast;
		public ComboBox cmbType;
		public ComboBox cmbClosed;
		public CheckBox chkImportant;
		public ComboBox cmbImportant;
		public MenuItem mnuSave;
		//=========================================

		public int JourneyerID=0;
		/// <summary>
		/// Used both by the adapter in GetTable and by UpdateRecord.
		/// </summary>
		public OleDbConnection cnConnection;
		private OleDbDataAdapter daAdapter;
		/// <summary>
		/// Position in dvView of the row whose values the preview holds; during a selection change
		/// it still points at the old row, so pending edits are saved against that row.
		/// </summary>
		private int CurrentIndex=0;
		/// <summary>
		/// While true, the list and combo SelectedIndexChanged handlers return at once, so
		/// rebinding or refilling controls does not start a refilter or a save prompt.
		/// </summary>
		private bool blnIgnoreIndexChanges=false;
		/// <summary>
		/// While true, PreviewEdited ignores TextChanged/CheckedChanged, so values loaded by code
		/// are not taken as user edits.
		/// </summary>
		private bool blnIgnorePreviewEdits=false;
		public DataView dvView;
		private DataTable dtTable;
		private DataTable dtCast;
		private DataTable dtPointType;
		/// <summary>
		/// Set by PreviewEdited, cleared by PreviewSaved; ShouldPreviewBeSaved writes to the
		/// database only while it is true.
		/// </summary>
		private bool blnEdited=false;
		/// <summary>
		/// Name of the point type that FillControlWithNames selects in cmbType; "&lt;All&gt;" keeps
		/// or sets the first entry instead.
		/// </summary>
		public string DefaultTypeSelect = "<All>";
		/// <summary>
		/// Keeps the last full SELECT built by PopulateAvailableList.
		/// </summary>
		public string SelectCommand="";
		public Font font;
		//======================================================
		public Points()
		{
			dvView=new DataView();
			daAdapter=new OleDbDataAdapter();
		}
		//======================================================

		//======================================================
		public void SetupFirstTime()
		{
			// Both flags stay set while handlers are attached and cmbClosed is preset, so that
			// preset does not trigger a refilter.
			blnIgnorePreviewEdits=true;
			blnIgnoreIndexChanges=true;

			//hook up events
			txtDesc.TextChanged+=new EventHandler(PreviewEdited);
			chkClosed.CheckedChanged+=new EventHandler(PreviewEdited);
			chkImportant.CheckedChanged+=new EventHandler(PreviewEdited);
			// Marking every key as handled stops typing into the filter combos, so they change
			// only through the drop-down.
			cmbCast.KeyPress+=new KeyPressEventHandler(cmb_KeyPress);
			cmbType.KeyPress+=new KeyPressEventHandler(cmb_KeyPress);
			cmbClosed.KeyPress+=new KeyPressEventHandler(cmb_KeyPress);
			cmbImportant.KeyPress+=new KeyPressEventHandler(cmb_KeyPress);
			cmbClosed.SelectedIndex=2;		//Not Closed

			blnIgnorePreviewEdits=false;
			blnIgnoreIndexChanges=false;

		}
		//======================================================
		private void cmb_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled=true;
		}
		//======================================================

		//======================================================
		public void SetupTabChanged()
		{
			blnIgnorePreviewEdits=true;
			blnIgnoreIndexChanges=true;

			// Lookup tables are reloaded on every tab change; GetFilterString maps combo positions
			// back to rows of these same tables, so they must stay in step with the combo items.
			dtPointType=GetTable("SELECT intPointTypeID, strPointType FROM tblPointType ORDER BY strPointType","tblPointType");
			dtCast=GetTable("SELECT intCastID, strName FROM tblCast WHERE intJourneyerID = " + JourneyerID.ToString() + " ORDER BY strName","tblCast");
			// The flags set above make the combo handlers ignore the SelectedIndexChanged raised
			// while the combos are refilled.
			FillControlWithNames(dtPointType,cmbType,"strPointType");
			FillControlWithMemberNames(dtCast,cmbCast,"strName");
			PopulateAvailableList(GetFilterString());
			UpdatePreview();
			PreviewSaved();

			blnIgnorePreviewEdits=false;
			blnIgnoreIndexChanges=false;
		}
		//======================================================

		//======================================================
		private void FillControlWithMemberNames(DataTable dtTempTable, ComboBox control, string strField)
		{
			// Item 0 is "<All>" and item 1 the no-specific-member entry, so table row r lands at
			// item r+2; GetFilterString depends on this offset.
			control.Items.Clear();
			control.Items.Add("<All>");
			control.Items.Add("<Not Related To A Specific Spirit>");
			for(int r=0; r<dtTempTable.Rows.Count; r++)
				control.Items.Add(dtTempTable.Rows[r][strField]);
			control.SelectedIndex=0;
		}
		//======================================================
		//======================================================
		private void FillControlWithNames(DataTable dtTempTable, ComboBox control, string strField)
		{
			// Row r lands at item r+1 after "<All>". If DefaultTypeSelect names no row, no item is
			// selected here.
			control.Items.Clear();
			control.Items.Add("<All>");
			int r=0;
			for(; r<dtTempTable.Rows.Count; r++)
				control.Items.Add(dtTempTable.Rows[r][strField]);
			if(DefaultTypeSelect!="<All>")
			{
				for(r=0; r<dtTempTable.Rows.Count; r++)
				{
					string strName = (string)dtTempTable.Rows[r][strField];
					if(DefaultTypeSelect==strName)
					{
						control.SelectedIndex=r+1;
						break;
					}
				}
			}
			else
			{
				if(control.SelectedIndex<0)
					control.SelectedIndex=0;
			}

		}
		//======================================================

		//======================================================
		private string GetNameForRecord(string strTable, int ID)
		{
			// Looks an ID up in column 0 and returns column 1; an unknown table name falls back to
			// dtPointType, cast ID 0 returns fixed text, and an ID with no row returns "".
			DataTable dtTempTable=dtPointType;
			string strName="";

			switch(strTable)
			{
				case "tblPointType":
					dtTempTable=dtPointType;	
					break;
				case "tblCast":
					if(ID==0)
						return "Not Related To A Specific Journey Member";
					dtTempTable=dtCast;
					break;
			}

				for(int r=0; r<dtTempTable.Rows.Count; r++)
					if(((int)dtTempTable.Rows[r][0])==ID)
					{
						strName=(string)dtTempTable.Rows[r][1];
						break;
					}
			return strName;
		}
		//======================================================


		//======================================================
		private void PopulateAvailableList(string filter)
		{
			// GetFilterString returns a fragment with no leading AND, so it is joined here.
			// Because all joins are inner joins, a point whose cast, journey or type ID has no
			// matching row is not listed.
			if(filter.Length>0)
				filter=" AND "+filter;
			string strSelect="SELECT p.intPointID, p.intCastID, p.intJourneyID, p.intPointTypeID, "+
				"p.strName, p.strPoint, p.blnClosed, p.blnImportant, j.strName AS strJourneyName"
				+", c.strName AS strCastName, pt.strPointType "
				+"FROM ( (tblPoint p INNER JOIN tblJourney j ON p.intJourneyID = j.intJourneyID) INNER JOIN tblCast c ON p.intCastID = c.intCastID) "
				+"INNER JOIN tblPointType pt ON p.intPointTypeID = pt.intPointTypeID "
				+"WHERE j.intJourneyerID = "+JourneyerID.ToString()+filter+" ORDER BY p.strName";
			// Rebinding the list raises SelectedIndexChanged; the flag keeps that from running the
			// save and preview logic.
			blnIgnoreIndexChanges=true;

			SelectCommand=strSelect;
			dtTable=GetTable(strSelect,"tblPoint");
			dvView.Table=dtTable;
			lstMain.DataSource=dvView;
			lstMain.DisplayMember="strName";
			lstMain.ValueMember="intPointID";
			UpdatePreview();
			blnIgnoreIndexChanges=false;
		}
		//==========================================================

		//==========================================================
		private void SetSelectedPoint(int ID)
		{
			int tempID;
			// Linear search by ID because reloading can shift a record's position; if the ID is
			// not in the view, the selection is left unchanged.
			for(int r=0; r<dvView.Count; r++)
			{
				tempID=(int)dvView[r]["intPointID"];
				if(tempID==ID)
				{
					lstMain.SelectedIndex=r;
					break;
				}
			}
		}
		//======================================================

		//======================================================
		private DataTable GetTable(string strSelect, string strTableName)
		{
			DataTable dtTempTable=new DataTable(strTableName);
			try
			{
				// A fresh command per call, disposed in finally. On a SystemException the user
				// sees a message and the table is still returned, possibly with no rows.
				daAdapter.SelectCommand=new OleDbCommand(strSelect,this.cnConnection);
				daAdapter.Fill(dtTempTable);
			}
			catch(SystemException e)
			{
				MessageBox.Show(e.Message,"GetTable Error");
			}
			finally
			{
				daAdapter.SelectCommand.Dispose();
			}
			return dtTempTable;
		}
		//======================================================

		//======================================================
		private int ConvertBoolToInt(bool blnBool)
		{
			// The result is written straight into the UPDATE text as 1 or 0.
			if(blnBool)
				return(1);
			else
				return(0);
		}
		//======================================================

		//======================================================
		//======================================================
		//button and multifunction field stuff follows
		//======================================================
		//======================================================
		//*****************************************************
		//list box event
		public void lstMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(blnIgnoreIndexChanges) return;

			// Runs before CurrentIndex is updated, so a pending edit is offered for saving against
			// the row being left, not the new one.
			UpdateListWhenIndexIsChanged();
			PreviewSaved();
			this.CurrentIndex=lstMain.SelectedIndex;

			blnIgnoreIndexChanges=false;
		}
		//***********************************************
		//call to update the preview fields
		private void UpdatePreview()
		{
			// With no selection the edit controls are disabled and the read-only journey, cast and
			// type boxes keep their old text.
			bool blnEnable = (lstMain.SelectedIndex>=0);

			txtDesc.Enabled=blnEnable;
			chkClosed.Enabled=blnEnable;
			chkImportant.Enabled=blnEnable;

			if(lstMain.SelectedIndex<0) return;
			txtDesc.Text=(string)dvView[lstMain.SelectedIndex]["strPoint"];
			chkClosed.Checked=(bool)dvView[lstMain.SelectedIndex]["blnClosed"];
			chkImportant.Checked=(bool)dvView[lstMain.SelectedIndex]["blnImportant"];
			txtJourney.Text=(string)dvView[lstMain.SelectedIndex]["strJourneyName"];
			txtCast.Text=(string)dvView[lstMain.SelectedIndex]["strCastName"];
			txtType.Text=(string)dvView[lstMain.SelectedIndex]["strPointType"];

		}
		//***********************************************

		public void btnUpdate_Click(object sender, EventArgs e)
		{
			// Saves without a prompt; ShouldPreviewBeSaved still does nothing unless blnEdited is
			// set.
			if(CurrentIndex<0) return;
			blnIgnoreIndexChanges=true;
			blnIgnorePreviewEdits=true;
			ShouldPreviewBeSaved(false);
			PreviewSaved();
			blnIgnoreIndexChanges=false;
			blnIgnorePreviewEdits=false;
		}
		//***********************************************
		private void UpdateListWhenIndexIsChanged()
		{
			if(lstMain.SelectedIndex>=0)
			{
				CheckForPreviewChanges();
				UpdatePreviewControls();
			}
			else
				ClearPreview();
			// Called for a valid or empty selection alike, so the enabled state of the edit
			// controls always follows the list.
			UpdatePreview();
		}
		//======================================================
		//if the detail box has been changed, then prompts the use
		//to save the changes. If no, then it just records the new
		//index. If yes, then it saves the change and records the new index
		//and returns true. If no change made, then just re-records index
		//and returns false;
		public bool CheckForPreviewChanges()
		{
			if(blnEdited)
			{
				blnIgnoreIndexChanges=true;
				ShouldPreviewBeSaved(true);
				blnIgnoreIndexChanges=false;
				blnEdited=false;
				return true;
			}
			else
			{
				CurrentIndex=lstMain.SelectedIndex;
				return false;
			}
		}
		//======================================================
		//asks to make sure
		//if yes, then update db and check to see if record should 
		//show up in list
		//******************************************************
		private void ShouldPreviewBeSaved(bool blnWarnUser)
		{
			if(CurrentIndex<0) return;

			// ID and name come from the row at CurrentIndex, while description and flags come from
			// the controls, which still hold the user's edits for that row.
			int tempID=(int)dvView[CurrentIndex]["intPointID"];
			string tempName=(string)dvView[CurrentIndex]["strName"];
			string tempDesc=txtDesc.Text;
			bool tempClose=chkClosed.Checked;
			bool tempImportant=chkImportant.Checked;

			DialogResult resp=DialogResult.Yes;
			if(blnWarnUser)
				resp=MessageBox.Show("The Journey Point '" + tempName +
					"' has been modified, do you want to save the changes?",
					"Journey Update Warning",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation);
			if(resp==DialogResult.Yes && blnEdited)
			{
				blnEdited=false;
				UpdateRecord(tempID,tempDesc,tempClose,tempImportant);
				// Captures the ID of the row now selected, which differs from the saved one when a
				// selection change triggered the save. Example: edit row 2 and click row 5; row 2
				// is saved, row 5's ID is kept, the list reloads, and row 5's record is found
				// again by ID even if row 2 has left the filter and positions shifted.
				CurrentIndex=lstMain.SelectedIndex;
				tempID=(int)dvView[CurrentIndex]["intPointID"];
					
				//call the populate routine then
				//select the related table entry as the current one
				PopulateAvailableList(GetFilterString());
				SetSelectedPoint(tempID);
				CurrentIndex=lstMain.SelectedIndex;
				UpdatePreview();
				PreviewSaved();
				UpdatePreviewControls();
			}
		}
		//***************************************
		//**************************************
		private void UpdatePreviewControls()
		{
			// Both flags are set because writing the controls raises change events that must not
			// mark the preview as edited.
			blnIgnorePreviewEdits=true;
			blnIgnoreIndexChanges=true;
			if(lstMain.SelectedIndex>=0)
			{
				txtDesc.Text=(string)dvView[lstMain.SelectedIndex]["strPoint"];
				chkClosed.Checked=(bool)dvView[lstMain.SelectedIndex]["blnClosed"];
				chkImportant.Checked=(bool)dvView[lstMain.SelectedIndex]["blnImportant"];
			}
			else
				ClearPreview();
			blnIgnorePreviewEdits=false;
			blnIgnoreIndexChanges=false;
		}
		//***************************************
		private void ClearPreview()
		{
			txtDesc.Text="";
			chkClosed.Checked=false;
			chkImportant.Checked=false;
		}
		//**************************************
		private void UpdateRecord(int ID, string strPoint, bool blnClose, bool blnImportant)
		{
			// The description travels as a command parameter and is never joined into the SQL
			// text; the flags and ID are inserted as numbers.
			string strUpdate="UPDATE tblPoint SET strPoint = [point], blnClosed = "+
				ConvertBoolToInt(blnClose)+", blnImportant = "+
				ConvertBoolToInt(blnImportant)+" WHERE intPointID=" + ID.ToString();

			OleDbCommand cmUpdate=new OleDbCommand(strUpdate,cnConnection);
			cmUpdate.Parameters.Add("point", strPoint);
			try
			{
				// The connection is opened only if closed, but finally closes it whether or not
				// this method opened it.
				if(cnConnection.State==ConnectionState.Closed)
					cnConnection.Open();
				cmUpdate.ExecuteNonQuery();
			}
			catch(SystemException e)
			{
				MessageBox.Show(e.Message,"UpdateAnimalRecord Error");
			}
			finally
			{
				cmUpdate.Dispose();
				cnConnection.Close();
			}
		}
		//***********************************************
		private void PreviewEdited(object sender, EventArgs e)
		{
			if(!blnIgnorePreviewEdits) 
			{
				blnEdited=true;
				btnUpdate.Enabled=true;
				mnuSave.Enabled=true;
			}
		}
		//**********************************************
		private void PreviewSaved()
		{
			blnEdited=false;
			btnUpdate.Enabled=false;
			mnuSave.Enabled=false;
		}
		//***********************************************
		//cmbCast cmbType cmbClosed filtering
		//***********************************************
		public void cmbCast_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(blnIgnoreIndexChanges) return;
			UpdateWhenFilterChanged();
		}
		//**********************************************
		private string GetFilterString()
		{
			// -1 means no cast or type condition, and 0 selects points with cast ID 0. Example:
			// cast item 1, type "<All>", closed text "Not Closed" gives "p.intCastID = 0 AND
			// p.blnClosed = False". cmbCast item k≥2 maps to dtCast row k-2.
			int CastID=-1;
			int TypeID=-1;
			string filter="";
			string strClose = cmbClosed.Text;
			string strImportant = cmbImportant.Text;

			if(cmbCast.SelectedIndex>=2)
				CastID=(int)dtCast.Rows[cmbCast.SelectedIndex-2]["intCastID"];
			else if(cmbCast.SelectedIndex==1)
				CastID=0;
			else
				CastID=-1;
			if(cmbType.SelectedIndex>0)
				TypeID=(int)dtPointType.Rows[cmbType.SelectedIndex-1]["intPointTypeID"];
			
			if(CastID>=0 || TypeID>=0)
			{
				if(CastID>=0)
					filter = filter + "p.intCastID = " + CastID.ToString();
				if(TypeID>=0)
					if(filter.Length>0)
						filter=filter  + " AND p.intPointTypeID = " + TypeID.ToString();
					else
						filter=filter + "p.intPointTypeID = " + TypeID.ToString();
			}
			// Closed and important conditions are matched on the combo text; any other text, such
			// as an all entry, adds no condition.
			if(strClose=="Closed")
				if(filter.Length>0)
					filter=filter+" AND p.blnClosed = True";
				else
					filter=filter+"p.blnClosed = True";
			else if(strClose=="Not Closed")
				if(filter.Length>0)
					filter=filter+" AND p.blnClosed = False";
				else
					filter=filter+"p.blnClosed = False";
			if(strImportant=="Important")
				if(filter.Length>0)
					filter=filter+" AND p.blnImportant = True";
				else
					filter=filter+"p.blnImportant = True";
			else if(strImportant=="Not Important")
				if(filter.Length>0)
					filter=filter+" AND p.blnImportant = False";
				else
					filter=filter+"p.blnImportant = False";
			
			return filter;
		}
		//**********************************************
		public void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(blnIgnoreIndexChanges) return;

			UpdateWhenFilterChanged();
		}
		//**********************************************
		public void cmbClosed_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(blnIgnoreIndexChanges) return;
			UpdateWhenFilterChanged();
		}
		//**********************************************
		private void UpdateWhenFilterChanged()
		{
			// Offers to save pending edits for the current row before the list changes;
			// PreviewSaved then drops the edit state whatever the answer was.
			UpdateListWhenIndexIsChanged();
			PreviewSaved();

			blnIgnorePreviewEdits=true;

			PopulateAvailableList(GetFilterString());
			// The reload may select another row or none, so CurrentIndex is reset and the preview
			// is refreshed from the new selection.
			this.CurrentIndex=lstMain.SelectedIndex;
			UpdatePreviewControls();
			UpdatePreview();
			blnIgnorePreviewEdits=false;
		}
		//**********************************************
		public void cmbImportant_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(blnIgnoreIndexChanges) return;
			UpdateWhenFilterChanged();
		}

		//======================================================
	}
}
