/*
 * Drives a list-and-preview view of future-journey rows in an OLE DB table, using form controls
 * assigned from outside. PopulateAvailableList builds a SELECT from the chosen sort, filter and
 * JourneyerID, loads it into dvJourneys and fills lstMain in the same row order, so a list index
 * is also a view index. Selecting an item copies that row into the preview controls. Typing there
 * marks the preview edited, and the edit is written back through UpdateRecord, either from the
 * update button or after a prompt when the selection moves. Add, edit and delete each go through a
 * dialog or confirmation, run one SQL command and then reload the list.
 */
using System; 
using System.Windows.Forms; 
using System.Data; 
using System.Data.OleDb;


namespace Journey
{
    public class Planner
    {
        public System.Windows.Forms.ListBox lstMain;
        public System.Windows.Forms.Button btnEdit;
        public System.Windows.Forms.Button btnAdd;
        public System.Windows.Forms.Button btnDel;
        public System.Windows.Forms.Button btnUpdate;
        public System.Windows.Forms.TextBox txtIntention;
        public System.Windows.Forms.TextBox txtDate;
        public System.Windows.Forms.CheckBox chkActioned;
        public System.Windows.Forms.ComboBox cmbSort;
        public System.Windows.Forms.ComboBox cmbFilter;
        public System.Windows.Forms.TextBox txtNotes;
        public System.Windows.Forms.MenuItem mnuSave;

        /// <summary>
        /// Zero means no journeyer condition: the list shows rows of every journeyer and
        /// UpdatePreview disables adding.
        /// </summary>
        public int JourneyerID;
        /// <summary>
        /// Each command opens this connection when it is closed and closes it in its finally block,
        /// so it is left closed between calls.
        /// </summary>
        public OleDbConnection cnConnection;
        private OleDbDataAdapter daAdapter;
        /// <summary>
        /// Holds rows in the same order as the lstMain items; every lookup by lstMain.SelectedIndex
        /// or CurrentIndex indexes into this view.
        /// </summary>
        public DataView dvJourneys;
        private DataTable dtJourneys;
        
        /// <summary>
        /// Set by PreviewEdited when the preview text or check box changes and cleared by
        /// PreviewSaved; CheckForPreviewChanges uses it to decide whether to prompt.
        /// </summary>
        private bool blnEdited;
        /// <summary>
        /// Index of the row whose values the preview controls hold; it lags the list selection
        /// during a selection change, so the previously shown row can still be saved.
        /// </summary>
        private int CurrentIndex = 0;
        /// <summary>
        /// While true, lstMain_SelectedIndexChanged returns at once, so selection changes made
        /// while saving and reloading do not restart the preview update.
        /// </summary>
        private bool blnIgnoreIndexChanges = false;
        /// <summary>
        /// While true, PreviewEdited ignores change events; it is set while the code itself refills
        /// the preview controls.
        /// </summary>
        private bool blnIgnorePreviewEdits = false;

        public string SelectCommand = "";

        public Planner()
        {
            this.daAdapter = new OleDbDataAdapter();
            this.dvJourneys = new DataView();
            this.JourneyerID = 0;
            this.blnEdited = false;
        }

        /// <summary>
        /// Call once after the controls are assigned; the preview controls' change events feed
        /// PreviewEdited, which is how edits are detected.
        /// </summary>
        public void SetupFirstTime()
        {
            this.txtIntention.TextChanged += new EventHandler(PreviewEdited);
            this.txtNotes.TextChanged += new EventHandler(PreviewEdited);
            this.chkActioned.CheckedChanged += new EventHandler(PreviewEdited);
            this.cmbSort.KeyPress += new KeyPressEventHandler(cmb_KeyPress);
            this.cmbFilter.KeyPress += new KeyPressEventHandler(cmb_KeyPress);
            this.lstMain.DoubleClick += new EventHandler(lstMain_DoubleClick);
            this.cmbFilter.SelectedIndex = 1;
        }

        /// <summary>
        /// Reloads the list, sets which controls are enabled and clears the edited flag, so a
        /// freshly shown view starts with nothing to save.
        /// </summary>
        public void SetupTabChanged()
        {
            PopulateAvailableList(this.cmbSort.Text, this.cmbFilter.Text);
            UpdatePreview();
            PreviewSaved();
        }

        /// <summary>
        /// Marking every key press handled stops typed text, so the sort and filter combos change
        /// only by picking an item, and their text keeps matching a GetSort or GetFilter case.
        /// </summary>
        private void cmb_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Builds the query step by step. For example, JourneyerID 3, filter "Actioned" and sort
        /// "Most Recent" give "... WHERE intJourneyerID = 3 AND blnActioned = True ORDER BY dteDate
        /// DESC"; with JourneyerID 0 the filter alone follows WHERE.
        /// </summary>
        private void PopulateAvailableList(string sort, string filter)
        {
            SelectCommand = "SELECT intFutureJourneyID, intJourneyerID, strName, strIntention, blnActioned, dteDate, strNotes FROM tblFutureJourney";

            string strFilter = GetFilter(filter);
            string strSort = GetSort(sort);
            if (JourneyerID > 0)
            {
                SelectCommand += " WHERE intJourneyerID = " + JourneyerID.ToString();
                if (strFilter.Length > 0) SelectCommand += " AND " + strFilter; 
            }
            else if (strFilter.Length > 0) SelectCommand += " WHERE " + strFilter;
            if (strSort.Length > 0) SelectCommand += " ORDER BY " + strSort;

            this.dtJourneys = GetTable(SelectCommand, "tblFutureJourney");
            // Pointing the view at the new table before filling the list keeps the view and list
            // indexes aligned.
            dvJourneys.Table = dtJourneys;

            FillControlWithNames(dvJourneys, this.lstMain, "strName");
        }

        /// <summary>
        /// Any text other than the three named choices falls back to ordering by name.
        /// </summary>
        private string GetSort(string sort)
        {
            string strSort = "";
            switch(sort)
            {
                case("By Name"):
                    strSort = "strName";
                    break;
                case("Most Recent"):
                    strSort = "dteDate DESC";
                    break;
                case("Oldest"):
                    strSort = "dteDate";
                    break;
                default:
                    strSort = "strName";
                    break;
            }
            return strSort;
        }

        /// <summary>
        /// Unknown text gives an empty filter, which PopulateAvailableList treats as no condition
        /// at all.
        /// </summary>
        private string GetFilter(string filter)
        {
            string strFilter = "";
            switch(filter)
            {
                case("Not Actioned"):
                    strFilter = "blnActioned = False";
                    break;
                case("Actioned"):
                    strFilter = "blnActioned = True";
                    break;
                default:
                    strFilter = "";
                    break;
            }
            return strFilter;
        }

        /// <summary>
        /// Adds one item per view row in view order and selects the first item when there is one,
        /// which raises the list's SelectedIndexChanged event; an empty view leaves SelectedIndex
        /// at -1.
        /// </summary>
        private void FillControlWithNames(DataView dvView, ListBox control, string strField)
        {
            control.Items.Clear();

            for (int i = 0; i < dvView.Count; i++)
            {
                string stritem = (string)dvView[i][strField];
                control.Items.Add(stritem);
            }
            if(control.Items.Count>0)control.SelectedIndex = 0;
        }

        /// <summary>
        /// The three text values go in as bracketed parameters, while the numbers, the flag and the
        /// short date string are written into the SQL text; the flag becomes 1 or 0 through
        /// ConvertBoolToInt.
        /// </summary>
        private void InsertRecord(int intNewID, int intJourneyerID, string strName, string strIntention, bool blnActioned, DateTime dteDate, string strNotes)
        {
            string strSQl = "INSERT INTO tblFutureJourney (intFutureJourneyID, intJourneyerID, strName, strIntention, blnActioned, dteDate, strNotes) " +
                            "VALUES ('" + intNewID.ToString() + "', '" + intJourneyerID.ToString() + "', [name], [intention], " + ConvertBoolToInt(blnActioned) + ", '" + dteDate.ToShortDateString() + "',[notes])";

            OleDbCommand cmInsert = new OleDbCommand(strSQl, this.cnConnection);

            // OLE DB binds parameters by position, so they must be added in the order name,
            // intention, notes, as they appear in the statement.
            cmInsert.Parameters.Add("name", strName);
            cmInsert.Parameters.Add("intention", strIntention);
            cmInsert.Parameters.Add("notes", strNotes);

            try
            {
                // The connection is opened only when closed; the finally block closes it and
                // disposes the command whether or not the insert succeeded, and a failure is shown
                // in a message box instead of being thrown.
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmInsert.ExecuteNonQuery();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "InsertRecord Error");
            }
            finally
            {
                cmInsert.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Rewrites every column of the row matching intJourneyID, with the same parameter scheme
        /// and parameter order as InsertRecord.
        /// </summary>
        private void UpdateRecord(int intJourneyID, int intJourneyerID, string strName, string strIntention, bool blnActioned, DateTime dteDate, string strNotes)
        {
            string strSQl = "UPDATE tblFutureJourney SET intJourneyerID = '" + intJourneyerID.ToString() + "', strName = [name], " + "strIntention = [intention], " + "blnActioned = '" + ConvertBoolToInt(blnActioned) + "', " + "dteDate = '" + dteDate.ToShortDateString() + "', " + "strNotes = [notes] " + "WHERE intFutureJourneyID=" + intJourneyID.ToString();

            OleDbCommand cmUpdate = new OleDbCommand(strSQl, this.cnConnection);
            cmUpdate.Parameters.Add("name", strName);
            cmUpdate.Parameters.Add("intention", strIntention);
            cmUpdate.Parameters.Add("notes", strNotes);

            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmUpdate.ExecuteNonQuery();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "UpdateRecord Error");
            }
            finally
            {
                cmUpdate.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Removes the row with the given key; errors are reported in a message box and not passed
        /// to the caller.
        /// </summary>
        private void DeleteRecord(int intJourneyID)
        {
            string strSQl = "DELETE FROM tblFutureJourney WHERE intFutureJourneyID=" + intJourneyID.ToString();
            OleDbCommand cmDelete = new OleDbCommand(strSQl, this.cnConnection);

            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmDelete.ExecuteNonQuery();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "DeleteRecord Error");
            }
            finally
            {
                cmDelete.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Returns the column's maximum plus one, for example 42 when the largest key is 41.
        /// GetRecordCount opens and closes the connection on its own first; an empty table returns
        /// 1 without querying the maximum, and a failed query leaves iResult at 0, so 1 is
        /// returned.
        /// </summary>
        private int GetNextUniqueID(string strColumn, string strTable)
        {
            OleDbCommand cmSelect = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, this.cnConnection);
            int iResult = 0;

            // if no records return 1
            if (GetRecordCount(strTable, false) == 0) return 1;

            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                iResult = (int)cmSelect.ExecuteScalar();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "GetNextUniqueID Error");
            }
            finally
            {
                cmSelect.Dispose();
                cnConnection.Close();
            }

            return iResult + 1;
        }

        /// <summary>
        /// Counts rows in the whole table, or only the current journeyer's rows when
        /// blnWhereJourneyerID is true; it returns 0 if the query fails.
        /// </summary>
        private int GetRecordCount(string strTable, bool blnWhereJourneyerID)
        {
            string strSQL;
            if (blnWhereJourneyerID) strSQL = "SELECT COUNT(*) FROM " + strTable + " WHERE intJourneyerID = " + JourneyerID.ToString();
            else strSQL = "SELECT COUNT(*) FROM " + strTable; 

            OleDbCommand cmSelect = new OleDbCommand(strSQL, this.cnConnection);
            int iResult = 0;

            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                iResult = (int)cmSelect.ExecuteScalar();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "GetRecordCount Error");
            }
            finally
            {
                cmSelect.Dispose();
                cnConnection.Close();
            }

            return iResult;
        }

        /// <summary>
        /// DataAdapter.Fill opens a closed connection and closes it again itself, so no explicit
        /// Open is needed here; on failure the table comes back empty rather than null.
        /// </summary>
        private DataTable GetTable(string strSelect, string strTableName)
        {
            DataTable dtTable = new DataTable(strTableName);

            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand(strSelect, this.cnConnection);
                this.daAdapter.Fill(dtTable);
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message, "GetTable Error");
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
            }

            return dtTable;
        }

        private int ConvertBoolToInt(bool blnBool)
        {
            if (blnBool) return 1;
            else return 0;
        }

        /// <summary>
        /// Reloads the list, then selects the row whose key equals ID. If the reloaded view no
        /// longer contains that row, for instance because the filter excludes it, the first item
        /// chosen by FillControlWithNames stays selected.
        /// </summary>
        private void UpdateSelected(int ID)
        {
            this.PopulateAvailableList(this.cmbSort.Text, this.cmbFilter.Text);
            for (int i = 0; i < this.dvJourneys.Count; i++)
            {
                int iID = (int)this.dvJourneys[i]["intFutureJourneyID"];
                if (iID == ID) this.lstMain.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Copies the selected row into the dialog. Unless the dialog was canceled, it writes all
        /// fields back and reloads with the same row reselected by key, since a new name or date
        /// can move the row in the sorted list.
        /// </summary>
        public void btnEdit_Click(object sender, EventArgs e)
        {
            frmFutureJourney dialog = new frmFutureJourney();

            if (this.lstMain.SelectedIndex < 0) return;

            // Offers to save pending preview edits first; a save reloads dvJourneys, so the dialog
            // then reads the stored values.
            if (CheckForPreviewChanges()) return;

            int iID = 0;

            iID = (int)this.dvJourneys[lstMain.SelectedIndex]["intFutureJourneyID"];
            dialog.JourneyID = (int)this.dvJourneys[lstMain.SelectedIndex]["intFutureJourneyID"];
            dialog.JourneyerID = (int)this.dvJourneys[lstMain.SelectedIndex]["intJourneyerID"];
            dialog.Edit = true;
            dialog.JourneyName = (string)this.dvJourneys[lstMain.SelectedIndex]["strName"];
            dialog.Intention = (string)this.dvJourneys[lstMain.SelectedIndex]["strIntention"];
            dialog.StartDate = (DateTime)this.dvJourneys[lstMain.SelectedIndex]["dteDate"];
            dialog.Actioned = (bool)this.dvJourneys[lstMain.SelectedIndex]["blnActioned"];
            dialog.Notes = (string)this.dvJourneys[lstMain.SelectedIndex]["strNotes"];
            dialog.font = this.txtIntention.Font;
            dialog.ShowDialog();
            if (!dialog.Canceled)
            {
                UpdateRecord(iID, dialog.JourneyerID, dialog.JourneyName, dialog.Intention, dialog.Actioned, dialog.StartDate, dialog.Notes);
                UpdateSelected(iID);
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Creates a key with GetNextUniqueID and a default name from the journeyer's row count
        /// plus one, shows the dialog, and inserts the row only if the dialog was not canceled.
        /// </summary>
        public void btnAdd_Click(object sender, EventArgs e)
        {
            if (CheckForPreviewChanges()) return;
            int iRecords = GetRecordCount("tblFutureJourney", true) + 1;
            int iID = GetNextUniqueID("intFutureJourneyID", "tblFutureJourney");
            frmFutureJourney dialog = new frmFutureJourney();
            string strI = iRecords.ToString();
            // Pads the count to five digits: for 7, strI is "7" and x is 3, so the loop runs four
            // times and gives "00007"; for 12 it runs three times and gives "00012".
            int x = 4 - strI.Length;
            if (strI.Length < 5)
            {
                for (int i = 0; i <= x; i++) strI = "0" + strI;
            }

            dialog.JourneyID = iID;
            dialog.JourneyName = "Future Journey No. " + strI;
            if (this.JourneyerID == 0) dialog.JourneyerID = 1; // Place New Journey in first Journey
            else dialog.JourneyerID = this.JourneyerID;
            dialog.font = this.txtIntention.Font;
            dialog.ShowDialog();
            if (!dialog.Canceled)
            {
                InsertRecord(iID, dialog.JourneyerID, dialog.JourneyName, dialog.Intention, dialog.Actioned, dialog.StartDate, dialog.Notes);
                UpdateSelected(iID);
            }
            dialog.Dispose();
        }

        /// <summary>
        /// After confirmation, deletes the selected row and clears the preview and selection first,
        /// so CurrentIndex becomes -1 and no later save reads the deleted row; the reload then
        /// selects the first remaining item.
        /// </summary>
        public void btnDel_Click(object sender, EventArgs e)
        {
            if (this.lstMain.SelectedIndex < 0) return;

            int iID = (int)this.dvJourneys[lstMain.SelectedIndex]["intFutureJourneyID"];
            DialogResult dlgRes = MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dlgRes == DialogResult.Yes)
            {
                DeleteRecord(iID);
                ClearPreview();
                this.lstMain.ClearSelected();
                this.CurrentIndex = this.lstMain.SelectedIndex;
                PopulateAvailableList(this.cmbSort.Text, this.cmbFilter.Text);
                blnIgnoreIndexChanges = false;
            }
        }

        /// <summary>
        /// Order matters here. Filling the preview fires PreviewEdited, so PreviewSaved must come
        /// afterwards to clear that flag, and CurrentIndex moves to the new selection only after
        /// the old row has had its chance to be saved.
        /// </summary>
        public void lstMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blnIgnoreIndexChanges) return;

            UpdateListWhenIndexIsChanged();

            PreviewSaved();
            this.CurrentIndex = this.lstMain.SelectedIndex;
            blnIgnoreIndexChanges = false;
        }

        private void UpdateListWhenIndexIsChanged()
        {
            if (lstMain.SelectedIndex >= 0)
            {
                // Runs while CurrentIndex still points at the previously shown row, so that row's
                // unsaved edits are offered for saving before the controls are overwritten.
                CheckForPreviewChanges();
                UpdatePreviewControls();
            }
            else ClearPreview();
            UpdatePreview();
        }

        /// <summary>
        /// When the preview was edited, prompts to save it with selection handling suspended and
        /// clears the flag; otherwise it just syncs CurrentIndex to the list selection.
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
                this.CurrentIndex = this.lstMain.SelectedIndex;
                return false;
            }
        }

        /// <summary>
        /// Loads the selected row's intention, notes, date and actioned flag into the preview; with
        /// no selection the controls are cleared.
        /// </summary>
        private void UpdatePreviewControls()
        {
            if (lstMain.SelectedIndex >= 0)
            {
                txtIntention.Text = (string)dvJourneys[lstMain.SelectedIndex]["strIntention"];
                txtNotes.Text = (string)dvJourneys[lstMain.SelectedIndex]["strNotes"];
                txtDate.Text = ((DateTime)dvJourneys[lstMain.SelectedIndex]["dteDate"]).ToShortDateString();
                chkActioned.Checked = (bool)dvJourneys[lstMain.SelectedIndex]["blnActioned"];
            }
            else ClearPreview();
        }

        private void ClearPreview()
        {
            txtIntention.Text = "";
            txtNotes.Text = "";
            txtDate.Text = "";
            chkActioned.Checked = false;
        }

        public void cmbSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateWhenFilterOrSortChanged();
        }

        /// <summary>
        /// Handles the change events of the preview text boxes and check box; it enables saving
        /// only when the change did not come from the code's own refill.
        /// </summary>
        private void PreviewEdited(object sender, EventArgs e)
        {
            if (!blnIgnorePreviewEdits)
            {
                this.blnEdited = true;
                this.btnUpdate.Enabled = true;
                this.mnuSave.Enabled = true;
            }
        }
        private void PreviewSaved()
        {
            this.blnEdited = false;
            this.btnUpdate.Enabled = false;
            this.mnuSave.Enabled = false;
        }

        /// <summary>
        /// Saves the preview into the row at CurrentIndex, keeping that row's key, journeyer, name
        /// and date and taking intention, notes and the actioned flag from the controls. With
        /// blnWarnUser false the answer counts as yes; answering no drops the edits and reloads the
        /// preview from the selected row.
        /// </summary>
        private void ShouldPreviewBeSaved(bool blnWarnUser)
        {
            if (this.CurrentIndex < 0) return;

            int iID = (int)dvJourneys[CurrentIndex]["intFutureJourneyID"];
            int iJourneyerID = (int)dvJourneys[CurrentIndex]["intJourneyerID"];
            string strName = (string)dvJourneys[CurrentIndex]["strName"];
            DateTime dteDate = (DateTime)dvJourneys[CurrentIndex]["dteDate"];
            DialogResult dlgResult = DialogResult.Yes;

            if (blnWarnUser) dlgResult = MessageBox.Show("The future journey '" + strName +
                                                        "' has been modified, do you want to save the changes?",
                                                        "Future Journey Update Warning",
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Exclamation);
            if (dlgResult == DialogResult.Yes)
            {
                if (blnEdited)
                {
                    UpdateRecord(iID, iJourneyerID, strName, this.txtIntention.Text, this.chkActioned.Checked, dteDate, this.txtNotes.Text);

                    // The key of the row now selected is read before the reload and reselected
                    // afterwards, since the reload resets the selection to the first item.
                    this.CurrentIndex = this.lstMain.SelectedIndex;
                    iID = (int)dvJourneys[CurrentIndex]["intFutureJourneyID"];
                    UpdateSelected(iID);
                    this.CurrentIndex = this.lstMain.SelectedIndex;
                    PreviewSaved();
                    UpdatePreviewControls();
                }
            }
            else
            {
                PreviewSaved();
                UpdatePreviewControls();
            }
        }

        /// <summary>
        /// Saves the preview without asking; selection changes during the reload are ignored, and
        /// the edited state is cleared afterwards.
        /// </summary>
        public void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.CurrentIndex < 0) return;

            string strName = (string)dvJourneys[CurrentIndex]["strName"];

            blnIgnoreIndexChanges = true;
            ShouldPreviewBeSaved(false);
            blnIgnoreIndexChanges = false;
            PreviewSaved();
        }

        /// <summary>
        /// Enables the preview controls and the edit and delete buttons only while a row is
        /// selected; adding needs a specific journeyer.
        /// </summary>
        private void UpdatePreview()
        {
            bool blnRecords = (this.lstMain.SelectedIndex >= 0);
            this.txtIntention.Enabled = blnRecords;
            this.txtNotes.Enabled = blnRecords;
            this.chkActioned.Enabled = blnRecords;
            this.btnEdit.Enabled = blnRecords;
            this.btnDel.Enabled = blnRecords;
            this.btnAdd.Enabled = (this.JourneyerID > 0);
            if (!blnRecords) ClearPreview();
        }

        public void cmbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateWhenFilterOrSortChanged();
        }

        /// <summary>
        /// Clearing the edited flag first means a change of sort or filter drops pending preview
        /// edits without a prompt. The reload and refill then run with change events suppressed, so
        /// the refill is not counted as an edit.
        /// </summary>
        private void UpdateWhenFilterOrSortChanged()
        {
            PreviewSaved();
            blnIgnorePreviewEdits = true;
            PopulateAvailableList(this.cmbSort.Text, this.cmbFilter.Text);
            this.CurrentIndex = this.lstMain.SelectedIndex;
            UpdatePreviewControls();
            UpdatePreview();
            blnIgnorePreviewEdits = false;
        }

        /// <summary>
        /// Double-clicking an item behaves like the edit button.
        /// </summary>
        public void lstMain_DoubleClick(object sender, EventArgs e)
        {
            this.btnEdit_Click(sender, e);
        }
    }
}
