/*
 * Shows, adds, edits and deletes healing records for one journeyer, or for every journeyer when
 * JourneyerID is 0, in a WinForms list with a preview pane, backed by an OLE DB database. Callers
 * must assign the public controls and connection, call SetupFirstTime once to hook text and
 * double-click events, and call SetupTabChanged to load the list; the public click and selection
 * handlers are not hooked in this class. PopulateAvailableList builds a joined SELECT from the
 * sort and filter combo text, fills dvHealings and copies its strName column into lstMain, so list
 * index i is view row i. Typing in the description or client box sets blnEdited, and
 * ShouldPreviewBeSaved writes those two texts back to the row at CurrentIndex and refills the
 * list. The two blnIgnore flags mute the selection and text-change handlers while the code itself
 * changes those controls.
 */
namespace Journey
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data;

	public class Healing
	{
        /// <summary>
        /// Zero means no journeyer: the query gets no journeyer condition, Add is disabled by
        /// UpdatePreview, and btnAdd_Click gives a new record journeyer 1.
        /// </summary>
        public int JourneyerID;
        /// <summary>
        /// Each command method opens this only if it is closed and closes it again in its finally
        /// block.
        /// </summary>
        public OleDbConnection cnConnection;
        /// <summary>
        /// Shared by every GetTable call, which replaces its SelectCommand each time.
        /// </summary>
        private OleDbDataAdapter daAdapter;
        /// <summary>
        /// Its rows are in query order, and FillControlWithNames adds list items in that same
        /// order, which is why list indexes are used directly as view row indexes.
        /// </summary>
        public DataView dvHealings;
        private DataTable dtHealings;
        /// <summary>
        /// Row of dvHealings that pending preview edits belong to, or -1 with no selection; it can
        /// lag behind lstMain.SelectedIndex until the selection handler catches it up.
        /// </summary>
        private int CurrentIndex = 0;
        private bool blnEdited;
        /// <summary>
        /// While true, lstMain_SelectedIndexChanged returns at once, so list refills made during a
        /// save do not re-enter the save logic.
        /// </summary>
        private bool blnIgnoreIndexChanges = false;
        /// <summary>
        /// While true, text changes are not counted as user edits; set while UpdatePreviewControls
        /// loads the boxes after a sort or filter change.
        /// </summary>
        private bool blnIgnorePreviewEdits = false;
        /// <summary>
        /// Holds the last query built by PopulateAvailableList.
        /// </summary>
        public string SelectCommand = "";

        public ListBox lstMain;
        public Button btnEdit, btnAdd, btnDel, btnUpdate;
        public TextBox txtDesc, txtDate, txtHealingType;
        public ComboBox cmbSort, cmbFilter;
        public Label lblReceived, lblReceivedFrom, lblClient;
        public TextBox txtReceivedFrom, txtClient;
        public MenuItem mnuSave;

        /// <summary>
        /// Adapter and view exist before any query; the connection and JourneyerID must be set by
        /// the caller before data is loaded.
        /// </summary>
        public Healing()
        {
            daAdapter = new OleDbDataAdapter();
            dvHealings = new DataView();
            JourneyerID = 0;
            blnEdited = false;
        }

        public void SetupFirstTime()
        {
            // Only these two boxes count as edits, because ShouldPreviewBeSaved takes just their
            // text from the preview and every other field from the view row.
            txtDesc.TextChanged += new System.EventHandler(this.PreviewEdited);
            txtClient.TextChanged += new System.EventHandler(this.PreviewEdited);

            lstMain.DoubleClick += new System.EventHandler(this.lstMain_DoubleClick);
        }

        public void SetupTabChanged()
        {
            //fill the list on the form
            PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
            // Enables or greys the preview and Edit and Delete buttons to match whether the reload
            // left a row selected.
            UpdatePreview();
            // The list was just reloaded from the database, so any edited flag is cleared and
            // Update and Save are disabled.
            PreviewSaved();
        }

        private void cmb_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Marks every key handled, so keys typed into a combo using this handler do not change
            // its text.
            e.Handled = true;
        }

        #region Database Set Up
        private void PopulateAvailableList(string sort, string filter)
        {
            // Inner joins to the type table and to the journeyer table on intPartnerID supply
            // strType and the partner's names for the preview; a record with no matching type or
            // partner row is not listed.
            SelectCommand = @"SELECT h.intHealingID, h.intJourneyerID, h.strName, h.dteDate, h.strDesc, h.strClient, h.blnReceived, h.intPartnerID, h.intHealingTypeID, t.strType, j.strFirstName, j.strLastName " +
                "FROM (tblHealing h INNER JOIN tblHealingType t ON h.intHealingTypeID = t.intHealingTypeID) INNER JOIN tblJourneyer j ON h.intPartnerID = j.intJourneyerID";
            string strFilter = GetFilter(filter);
            string strSort = GetSort(sort);

            // Example: JourneyerID 3 with filter "Given" gives "WHERE h.intJourneyerID = 3 AND
            // h.blnReceived = False"; JourneyerID 0 with "All" adds no WHERE clause.
            if (JourneyerID > 0)
            {
                SelectCommand += " WHERE h.intJourneyerID = " + JourneyerID.ToString();
                if (strFilter.Length > 0) SelectCommand += " AND " + strFilter;
            }
            else if (strFilter.Length > 0) SelectCommand += " WHERE " + strFilter;

            // GetSort never returns an empty string, so an ORDER BY is always appended.
            if (strSort.Length > 0) SelectCommand += " ORDER BY " + strSort;

            dtHealings = GetTable(SelectCommand, "tblHealing");
            // The view must point at the new table before the list is filled from it.
            dvHealings.Table = dtHealings;
            FillControlWithNames(dvHealings, lstMain, "strName");
        }

        /// <summary>
        /// Maps sort combo text to an ORDER BY expression; any unrecognised text, empty included,
        /// falls back to name order.
        /// </summary>
        private string GetSort(string sort)
        {
            string strSort = "";
            switch (sort)
            {
                case "By Name":
                    strSort = "h.strName";
                    break;
                case "Most Recent":
                    strSort = "h.dteDate DESC";
                    break;
                case "Oldest":
                    strSort = "h.dteDate";
                    break;
                default:
                    strSort = "h.strName";
                    break;
            }
            return strSort;
        }

        /// <summary>
        /// Maps filter combo text to a condition on blnReceived; "All" and any other text give an
        /// empty string, meaning no condition.
        /// </summary>
        private string GetFilter(string filter)
        {
            string strFilter = "";
            switch (filter)
            {
                case "Received":
                    strFilter = "h.blnReceived = True";
                    break;
                case "Given":
                    strFilter = "h.blnReceived = False";
                    break;
                case "All":
                    strFilter = "";
                    break;
                default:
                    strFilter = "";
                    break;
            }
            return strFilter;
        }

        /// <summary>
        /// Each value of strField is cast to string; clearing the items leaves no selection, and
        /// when rows exist the first one is then selected.
        /// </summary>
        private void FillControlWithNames(System.Data.DataView dvView, System.Windows.Forms.ListBox control, string strField)
        {
            control.Items.Clear();
            for (int row = 0; row < dvView.Count; ++row)
            {
                string strName = (string)dvView[row][strField];
                control.Items.Add(strName);
            }
            if (control.Items.Count > 0) control.SelectedIndex = 0;
        }

        /// <summary>
        /// Numeric and date values are written into the SQL as quoted literals, with the date as
        /// the current culture's short date and the flag as 1 or 0.
        /// </summary>
        private void InsertRecord(int intNewID, int intJourneyerID, string strName, string strDesc, string strClient, bool blnReceived, DateTime dteDate, int iPartnerID, int intHealingTypeID)
        {
            string strCommand = "INSERT INTO tblHealing (intHealingID, intJourneyerID, strName, strDesc, strClient, blnReceived, dteDate, intPartnerID, intHealingTypeID) VALUES ('" +
                intNewID.ToString() + "', '" + intJourneyerID.ToString() + "', [name], [desc], [client], " + ConvertBoolToInt(blnReceived) + ", '" +
                dteDate.ToShortDateString() + "', '" + iPartnerID.ToString() + "', '" + intHealingTypeID.ToString() + "')";
            OleDbCommand cmdInsert = new OleDbCommand(strCommand, cnConnection);
            // The bracketed names in the SQL act as parameters, and OleDb binds parameters by
            // position, so these three Add calls must stay in the order the names appear in the
            // text.
            cmdInsert.Parameters.Add("name", strName);
            cmdInsert.Parameters.Add("desc", strDesc);
            cmdInsert.Parameters.Add("client", strClient);
            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmdInsert.ExecuteNonQuery();
            }
            catch (System.SystemException e)
            {
                // Errors are shown in a message box and not rethrown, so the caller carries on
                // after a failed insert.
                MessageBox.Show(e.Message, "InsertRecord Error");
            }
            finally
            {
                cmdInsert.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Rewrites every column of the row with this intHealingID; the same positional rule
        /// applies to the name, desc and client parameters.
        /// </summary>
        private void UpdateRecord(int intHealingID, int intJourneyerID, string strName, string strDesc, string strClient, bool blnReceived, DateTime dteDate, int iPartnerID, int intHealingTypeID)
        {
            string strCommand = "UPDATE tblHealing SET intJourneyerID = '" +
                intJourneyerID.ToString() + "', strName = [name], strDesc = [desc], strClient = [client], blnReceived = '" + ConvertBoolToInt(blnReceived) + "', dteDate = '" +
                dteDate.ToShortDateString() + "', intPartnerID = '" + iPartnerID.ToString() + "', intHealingTypeID = '" + intHealingTypeID.ToString() + "' WHERE intHealingID=" +
                intHealingID.ToString();
            OleDbCommand cmdUpdate = new OleDbCommand(strCommand, cnConnection);
            cmdUpdate.Parameters.Add("name", strName);
            cmdUpdate.Parameters.Add("desc", strDesc);
            cmdUpdate.Parameters.Add("client", strClient);
            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmdUpdate.ExecuteNonQuery();
            }
            catch (System.SystemException e)
            {
                MessageBox.Show(e.Message, "UpdateRecord Error");
            }
            finally
            {
                cmdUpdate.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Removes the single row with this ID; errors are reported the same way as in
        /// InsertRecord.
        /// </summary>
        private void DeleteRecord(int intHealingID)
        {
            string strCommand = "DELETE FROM tblHealing WHERE intHealingID=" + intHealingID.ToString();
            OleDbCommand cmdDelete = new OleDbCommand(strCommand, cnConnection);
            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                cmdDelete.ExecuteNonQuery();
            }
            catch (SystemException e)
            {
                MessageBox.Show(e.Message, "DeleteRecord Error");
            }
            finally
            {
                cmdDelete.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Returns 1 for an empty table, else the largest existing value plus one; example: IDs 1,
        /// 2 and 7 give 8. If the MAX query throws, maxIndex stays 0 and 1 is returned.
        /// </summary>
        private int GetNextUniqueID(string strColumn, string strTable)
        {
            OleDbCommand cmdMax = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, cnConnection);
            int maxIndex = 0;
            // GetRecordCount opens and closes the connection on its own, so the MAX query below
            // reopens it.
            if (GetRecordCount(strTable, false) == 0) return 1;
            else
            {
                try
                {
                    if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                    maxIndex = (int)cmdMax.ExecuteScalar();
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show(e.Message, "GetNextUniqueID Error");
                }
                finally
                {
                    cmdMax.Dispose();
                    cnConnection.Close();
                }
                return maxIndex + 1;
            }
        }

        /// <summary>
        /// Counts all rows of the table, or with the flag set only the current journeyer's rows;
        /// returns 0 if the query throws.
        /// </summary>
        private int GetRecordCount(string strTable, bool blnWhereJourneyerID)
        {
            string strCommand;
            if (blnWhereJourneyerID) strCommand = "SELECT COUNT(*) FROM " + strTable + " WHERE intJourneyerID = " + JourneyerID.ToString();
            else strCommand = "SELECT COUNT(*) FROM " + strTable;
            OleDbCommand cmdCount = new OleDbCommand(strCommand, cnConnection);
            int recordCount = 0;

            try
            {
                if (cnConnection.State == ConnectionState.Closed) cnConnection.Open();
                recordCount = (int)cmdCount.ExecuteScalar();
            }
            catch (System.SystemException e)
            {
                MessageBox.Show(e.Message, "GetRecordCount Error");
            }
            finally
            {
                cmdCount.Dispose();
                cnConnection.Close();
            }
            return recordCount;
        }

        /// <summary>
        /// The adapter's Fill opens and closes the connection itself when it is closed; on failure
        /// the named but empty table is returned, so the list just shows nothing.
        /// </summary>
        private DataTable GetTable(string strSelect, string strTableName)
        {
            DataTable tblResult = new DataTable(strTableName);
            try
            {
                daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
                daAdapter.Fill(tblResult);
            }
            catch (SystemException e)
            {
                MessageBox.Show(e.Message, "GetTable Error");
            }
            finally
            {
                daAdapter.SelectCommand.Dispose();
            }
            return tblResult;
        }

        /// <summary>
        /// Gives the 1 or 0 written for blnReceived in InsertRecord and UpdateRecord.
        /// </summary>
        private int ConvertBoolToInt(bool blnBool)
        {
            int i;
            if (blnBool) i = 1;
            else i = 0;
            return i;
        }


        #endregion

        //refills the list and selects the item with the given ID
        private void UpdateSelected(int ID)
        {
            // If the ID is not in the refilled view, for example because the current filter hides
            // it, the selection stays on the first row set by FillControlWithNames, or none when
            // the list is empty.
            PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
            for (int row = 0; row < dvHealings.Count; ++row)
            {
                int intRowID = (int)dvHealings[row]["intHealingID"];
                if (intRowID == ID) lstMain.SelectedIndex = row;
            }
        }

        /// <summary>
        /// Copies every field of the selected view row into the dialog, then after a non-canceled
        /// close writes the dialog values back under the same intHealingID and reselects it.
        /// </summary>
        public void btnEdit_Click(object sender, System.EventArgs e)
        {
            frmHealing frmHealing = new frmHealing();
            // With nothing selected there is no row to edit.
            if (lstMain.SelectedIndex < 0) return;

            //check for unsaved changes
            if (CheckForPreviewChanges()) return;

            int intID = (int)dvHealings[lstMain.SelectedIndex]["intHealingID"];
            frmHealing.JourneyerID = (int)dvHealings[lstMain.SelectedIndex]["intJourneyerID"];
            frmHealing.Edit = true;
            frmHealing.HealingName = (string)dvHealings[lstMain.SelectedIndex]["strName"];
            frmHealing.Desc = (string)dvHealings[lstMain.SelectedIndex]["strDesc"];
            frmHealing.ClientComments = (string)dvHealings[lstMain.SelectedIndex]["strClient"];
            frmHealing.HealingDate = (DateTime)dvHealings[lstMain.SelectedIndex]["dteDate"];
            frmHealing.Received = (bool)dvHealings[lstMain.SelectedIndex]["blnReceived"];
            frmHealing.PartnerID = (int)dvHealings[lstMain.SelectedIndex]["intPartnerID"];
            frmHealing.TypeID = (int)dvHealings[lstMain.SelectedIndex]["intHealingTypeID"];
            frmHealing.font = txtDesc.Font;
            // The dialog gets the shared connection and the preview font.
            frmHealing.cnConnection = cnConnection;
            frmHealing.ShowDialog();
            if (!frmHealing.Canceled)
            {
                UpdateRecord(intID, frmHealing.JourneyerID, frmHealing.HealingName, frmHealing.Desc, frmHealing.ClientComments, frmHealing.Received, frmHealing.HealingDate, frmHealing.PartnerID, frmHealing.TypeID);
                UpdateSelected(intID);
            }
        }

        public void btnAdd_Click(object sender, System.EventArgs e)
        {
            //check for unsaved changes
            if (CheckForPreviewChanges()) return;

            // The name number counts only this journeyer's records, while the new key is the
            // table-wide maximum plus one.
            int iRecordCount = GetRecordCount("tblHealing", true) + 1;
            int intNewID = GetNextUniqueID("intHealingID", "tblHealing");
            frmHealing frmHealing = new frmHealing();

            //get the record number with leading zeros
            string strNumber = iRecordCount.ToString();
            // Pads to five digits: count 12 gives iPadCount 2, the loop runs for i = 0, 1, 2 and
            // yields "00012"; count 1234 gains one zero, and five-digit counts are left as they
            // are.
            int iPadCount = 4 - strNumber.Length;
            if (strNumber.Length < 5) for (int i = 0; i <= iPadCount; i++) strNumber = "0" + strNumber;

            frmHealing.HealingName = "Healing No. " + strNumber;
            // JourneyerID 0 falls back to journeyer 1 for the new record.
            if (JourneyerID == 0) frmHealing.JourneyerID = 1;
            else frmHealing.JourneyerID = JourneyerID;
            frmHealing.font = txtDesc.Font;
            frmHealing.cnConnection = cnConnection;
            frmHealing.ShowDialog();
            if (!frmHealing.Canceled)
            {
                InsertRecord(intNewID, frmHealing.JourneyerID, frmHealing.HealingName, frmHealing.Desc, frmHealing.ClientComments, frmHealing.Received, frmHealing.HealingDate, frmHealing.PartnerID, frmHealing.TypeID);
                UpdateSelected(intNewID);
            }
        }

        /// <summary>
        /// After a confirmed delete the preview is cleared, CurrentIndex takes the cleared
        /// selection of -1, and the list is reloaded, which selects the first remaining row.
        /// </summary>
        public void btnDel_Click(object sender, System.EventArgs e)
        {
            if (lstMain.SelectedIndex < 0) return;
            int intID = (int)dvHealings[lstMain.SelectedIndex]["intHealingID"];

            DialogResult dlgResult = MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dlgResult == DialogResult.Yes)
            {
                DeleteRecord(intID);
                ClearPreview();
                lstMain.ClearSelected();
                CurrentIndex = lstMain.SelectedIndex;
                PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
                blnIgnoreIndexChanges = false;
            }
        }

        //when the user clicks a new line in the list box
        public void lstMain_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // Order matters: the old preview is handled and the new row loaded first, then
            // PreviewSaved clears the edited flag that loading the text raised, and only then does
            // CurrentIndex move to the new row.
            if (blnIgnoreIndexChanges) return;
            UpdateListWhenIndexIsChanged();
            PreviewSaved();
            CurrentIndex = lstMain.SelectedIndex;
            blnIgnoreIndexChanges = false;
        }

        //if an item is selected that is not the same item as was selected before
        private void UpdateListWhenIndexIsChanged()
        {
            // CheckForPreviewChanges runs while CurrentIndex and the text boxes still hold the
            // previous row and its edits, so a save goes to the old record before
            // UpdatePreviewControls overwrites the boxes.
            if (lstMain.SelectedIndex >= 0)
            {
                CheckForPreviewChanges();
                UpdatePreviewControls();
            }
            else ClearPreview();
            UpdatePreview();
        }

        //this checks whether changes have been made to the preview window, and asks the user if they want to save them
        public bool CheckForPreviewChanges()
        {
            // Offers to save with index changes muted, so the refill inside the save does not
            // recurse into the selection handler; both branches return false.
            if (blnEdited)
            {
                blnIgnoreIndexChanges = true;
                ShouldPreviewBeSaved(true);
                blnIgnoreIndexChanges = false;
                //reset the changed flag
                blnEdited = false;
                return false;
            }
            else 
            { 
                // With nothing pending, CurrentIndex just catches up with the current selection.
                CurrentIndex = lstMain.SelectedIndex;
                return false;
            }
        }
        
        //fills the preview
        private void UpdatePreviewControls()
        {
            // Writing txtDesc and txtClient raises TextChanged and so marks the preview edited
            // unless blnIgnorePreviewEdits is set; callers clear the flag afterwards.
            if (lstMain.SelectedIndex >= 0)
            {
                txtDesc.Text = (string)dvHealings[lstMain.SelectedIndex]["strDesc"];
                txtClient.Text = (string)dvHealings[lstMain.SelectedIndex]["strClient"];
                txtDate.Text = ((DateTime)dvHealings[lstMain.SelectedIndex]["dteDate"]).ToShortDateString();
                txtHealingType.Text = (string)dvHealings[lstMain.SelectedIndex]["strType"];
                txtReceivedFrom.Text = (string)dvHealings[lstMain.SelectedIndex]["strFirstName"] + " " + (string)dvHealings[lstMain.SelectedIndex]["strLastName"];
                // The labels switch between received and given wording from blnReceived, while the
                // partner's name always fills txtReceivedFrom.
                if ((bool)dvHealings[lstMain.SelectedIndex]["blnReceived"])
                {
                    lblReceived.Text = "Healing Received:";
                    lblReceivedFrom.Text = "Received From:";
                    lblClient.Text = "My Comments:";
                }
                else
                {
                    lblReceived.Text = "Healing Given:";
                    lblReceivedFrom.Text = "Client Name:";
                    lblClient.Text = "Client Comments:";
                }
            }
            else ClearPreview();
        }

        //clears the preview
        private void ClearPreview()
        {
            // Only the text boxes are emptied; the labels keep their last wording.
            txtDesc.Text = "";
            txtDate.Text = "";
            txtHealingType.Text = "";
            txtReceivedFrom.Text = "";
            txtClient.Text = "";
        }

        
        public void cmbSort_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            UpdateWhenFilterOrSortChanged();
        }

        //called when the contents of the preview window are changed
        private void PreviewEdited(System.Object sender, System.EventArgs e)
        {
            // Any change to the watched boxes, outside a sort or filter reload, enables Update and
            // the Save menu.
            if (!blnIgnorePreviewEdits)
            {
                blnEdited = true;
                btnUpdate.Enabled = true;
                mnuSave.Enabled = true;
            }
        }

        //called when changes are saved in the preview window
        private void PreviewSaved()
        {
            // Clears the edited flag and disables both save commands; it writes nothing to the
            // database.
            blnEdited = false;
            btnUpdate.Enabled = false;
            mnuSave.Enabled = false;
        }

        //if changes have been made in the preview window, we will save them
        private void ShouldPreviewBeSaved(bool blnWarnUser)
        {
            // With CurrentIndex -1 there is no row to save, and the edited flag is left as it was.
            if (CurrentIndex < 0) return;

            //get the record from the table
            int ID = (int)dvHealings[CurrentIndex]["intHealingID"];
            int iJourneyerID = (int)dvHealings[CurrentIndex]["intJourneyerID"];
            string strName = (string)dvHealings[CurrentIndex]["strName"];
            DateTime dteDate = (DateTime)dvHealings[CurrentIndex]["dteDate"];
            bool blnReceived = (bool)dvHealings[CurrentIndex]["blnReceived"];
            int iPartnerID = (int)dvHealings[CurrentIndex]["intPartnerID"];
            int iHealingTypeID = (int)dvHealings[CurrentIndex]["intHealingTypeID"];
            
            DialogResult dlgResult = DialogResult.Yes;
            // Without a warning the answer is taken as Yes.
            if (blnWarnUser) dlgResult = MessageBox.Show("The healing '" + strName + "' has been modified, do you want to save the changes?", "Healing Update Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dlgResult == DialogResult.Yes)
            {
                if (blnEdited)
                {
                    // Writes the preview text under the ID read from CurrentIndex before the list
                    // is refilled.
                    UpdateRecord(ID, iJourneyerID, strName, txtDesc.Text, txtClient.Text, blnReceived, dteDate, iPartnerID, iHealingTypeID);
                    CurrentIndex = lstMain.SelectedIndex;//ensure the currentIndex has been updated corectly
                    ID = (int)dvHealings[CurrentIndex]["intHealingID"];
                    UpdateSelected(ID);
                    // The refill may move that row or drop it from the filter, so CurrentIndex
                    // follows the new selection.
                    CurrentIndex = lstMain.SelectedIndex;
                    PreviewSaved();
                    UpdatePreviewControls();
                }
            }
            else 
            { 
                // On No the edits are dropped and the boxes reloaded from the view row,
                // overwriting the typed text.
                PreviewSaved();
                UpdatePreviewControls();
            }
        }

        public void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Saves the preview into the row at CurrentIndex without asking the user.
            if (CurrentIndex < 0) return; //if there is not a current selection then don't do anything

            string strName = (string)dvHealings[CurrentIndex]["strName"];

            // Index changes are muted while the save refills and reselects the list.
            blnIgnoreIndexChanges = true;
            ShouldPreviewBeSaved(false);
            blnIgnoreIndexChanges = false;
            // Runs even when ShouldPreviewBeSaved returned early, so the Update button is always
            // disabled afterwards.
            PreviewSaved();
        }

        //make the preview visible or greyed depending on the selection
        private void UpdatePreview()
        {
            // The preview and the Edit and Delete buttons follow the selection, while Add follows
            // JourneyerID alone.
            bool blnEnabled = (lstMain.SelectedIndex >= 0);
            txtDesc.Enabled = blnEnabled;
            txtClient.Enabled = blnEnabled;
            btnEdit.Enabled = blnEnabled;
            btnDel.Enabled = blnEnabled;
            btnAdd.Enabled = JourneyerID > 0; //this prevents someone without a selected journeyer from adding a new item
            if (!blnEnabled) ClearPreview();
        }

        public void cmbFilter_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            UpdateWhenFilterOrSortChanged();
        }

        //this function is called when either of the combo boxes changes
        private void UpdateWhenFilterOrSortChanged()
        {
            // Pending preview edits are discarded here: the flag is cleared without writing
            // anything to the database.
            PreviewSaved();

            // Loading the new first row into the boxes must not count as an edit, so the flag
            // brackets both the reload and UpdatePreviewControls.
            blnIgnorePreviewEdits = true;
            PopulateAvailableList(cmbSort.Text, cmbFilter.Text);
            CurrentIndex = lstMain.SelectedIndex;
            UpdatePreviewControls();
            UpdatePreview();
            blnIgnorePreviewEdits = false;
        }

        public void lstMain_DoubleClick(System.Object sender, System.EventArgs e)
        {
            // Double-clicking a list item behaves exactly like clicking Edit.
            btnEdit_Click(sender, e);
        }
	}
}
