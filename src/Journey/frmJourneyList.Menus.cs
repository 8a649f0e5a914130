/*
 * Handles the menu and toolbar actions of the main journey form. It routes Add, Edit, Delete,
 * Filter, Find and Print to the handler for the current tab, selects search hits, applies a font
 * kept in an XML settings file, and upgrades an old database file. Settings flow through
 * settingsDS: LoadSettingsFile fills it, GetSetting and SetSetting read and change rows by Key,
 * and WriteSettingsFile saves it back. CheckVersionUpdates reads tblSystem and, for a version
 * 1.0.0 file, copies each old table row by row into a blank database over one shared adapter, then
 * swaps the files and reconnects. Print and preview share printForm, which SetupPrintForm points
 * at the table, view and row of the open tab.
 */
namespace Journey
{
    #region namespaces

    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    #endregion namespaces

    public partial class frmJourneyList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Called with a hit found by the search form. It selects the hit's record in the list for
        /// searchLocation, highlights the matched text in the matching text box, and moves the
        /// search form's StartIndex and StartRecord on so the next search continues after this hit.
        /// </summary>
        public void SearchFound( frmSearch form, string searchLocation, int matchedRecordIndex, int matchedIndex, string searchString )
        {
            // matched the whole searchable string in the search location

            // select founded text and set cursor in the location
            int length = 0;
            // A negative record or text index means there is no hit, so nothing is selected and
            // the search position is left as it was.
            if ( matchedRecordIndex < 0 || matchedIndex < 0 )
                return ;

            // Each location names one list and one text box, and length keeps that box's text
            // length for the next-position step; an unknown location leaves length at 0. Example:
            // a hit at 3 in a 10-character box makes the next search start at 4. A hit at 9, the
            // last character, resets StartIndex to 0 and moves to the next record, as does any hit
            // when the location is unknown.
            switch ( searchLocation )
            {
                case "Intention":
                    lstMain.SelectedIndex = matchedRecordIndex;
                    txtIntention.Focus();
                    txtIntention.Select( matchedIndex, searchString.Length );
                    length = txtIntention.Text.Length;
                    break;
                case "Desc":
                    lstMain.SelectedIndex = matchedRecordIndex;
                    txtDesc.Focus();
                    txtDesc.Select( matchedIndex, searchString.Length );
                    length = txtDesc.Text.Length;
                    break;
                // Point hits select in the points list, while both planner locations below share
                // lstPlannerMain and differ only in the text box highlighted.
                case "Point":
                    lstPointMain.SelectedIndex = matchedRecordIndex;
                    txtPointDesc.Focus();
                    txtPointDesc.Select( matchedIndex, searchString.Length );
                    length = txtPointDesc.Text.Length;
                    break;
                case "FutureNotes":
                    lstPlannerMain.SelectedIndex = matchedRecordIndex;
                    txtPlannerNotes.Focus();
                    txtPlannerNotes.Select( matchedIndex, searchString.Length );
                    length = txtPlannerNotes.Text.Length;
                    break;
                case "FutureIntention":
                    lstPlannerMain.SelectedIndex = matchedRecordIndex;
                    txtPlannerIntention.Focus();
                    txtPlannerIntention.Select( matchedIndex, searchString.Length );
                    length = txtPlannerIntention.Text.Length;
                    break;
                case "HealingNotes":
                    lstHealingMain.SelectedIndex = matchedRecordIndex;
                    txtClient.Focus();
                    txtClient.Select( matchedIndex, searchString.Length );
                    length = txtClient.Text.Length;
                    break;
                case "HealingDesc":
                    lstHealingMain.SelectedIndex = matchedRecordIndex;
                    txtHealingDesc.Focus();
                    txtHealingDesc.Select( matchedIndex, searchString.Length );
                    length = txtHealingDesc.Text.Length;
                    break;
                case "WorkshopNotes":
                    lstWorkshopMain.SelectedIndex = matchedRecordIndex;
                    txtWorkshopNotes.Focus();
                    txtWorkshopNotes.Select( matchedIndex, searchString.Length );
                    length = txtWorkshopNotes.Text.Length;
                    break;
                case "WorkshopDesc":
                    lstWorkshopMain.SelectedIndex = matchedRecordIndex;
                    txtWorkshopDesc.Focus();
                    txtWorkshopDesc.Select( matchedIndex, searchString.Length );
                    length = txtWorkshopDesc.Text.Length;
                    break;
            }

            // handle next button start point
            if ( matchedIndex < length - 1 )
            {
                // move to next character
                form.StartIndex = matchedIndex + 1;
            }
            else
            {
                // restart location
                form.StartIndex = 0;

                // move to next record
                form.StartRecord++;
            }
        }

        /// <summary>
        /// Re-filters the journey list: pending changes are handled first, the filter dialog runs
        /// modally for the selected journeyer, then the list is rebuilt with the current sort and
        /// the preview is refreshed.
        /// </summary>
        private void btnFilter_Click( object sender, System.EventArgs e )
        {
            // These calls come before the dialog, while the old list and selection still exist.
            UpdateListWhenIndexIsChanged();
            PreviewSaved();

            // Raised for the whole rebuild below and cleared only as the last step, after the list
            // and preview controls have been refilled.
            blnIgnorePreviewEdits = true;
            frmFilterForm.JourneyerID = SelectedJourneyerID;
            frmFilterForm.ShowDialog();
            PopulateAvailableList( cmbSort.Text );
            // The stored index is re-read from the list after repopulating, because the rebuilt
            // list may hold a different set or order of rows.
            CurrentIndex = lstMain.SelectedIndex;
            UpdatePreviewControls();
            UpdatePreview();
            // Clear on the toolbar and Clear in the menu are both set from whether a filter is now
            // active, so the two stay matched.
            btnClear.Enabled = frmFilterForm.IsFilterApplied();
            mnuClear.Enabled = btnClear.Enabled;
            blnIgnorePreviewEdits = false;
        }

        /// <summary>
        /// Drops the filter with the same steps as btnFilter_Click, but resets the filter instead
        /// of showing the dialog. It disables both Clear controls, since no filter remains.
        /// </summary>
        private void btnClear_Click( object sender, System.EventArgs e )
        {
            UpdateListWhenIndexIsChanged();
            PreviewSaved();

            blnIgnorePreviewEdits = true;
            frmFilterForm.ResetFilter();
            PopulateAvailableList( cmbSort.Text );
            CurrentIndex = lstMain.SelectedIndex;
            UpdatePreviewControls();
            UpdatePreview();
            btnClear.Enabled = false;
            mnuClear.Enabled = false;
            blnIgnorePreviewEdits = false;
        }

        /// <summary>
        /// Tab indexes map to pages: 1 is journeys, 3 planner, 4 healing and 5 workshop. On any
        /// other tab, such as 0 or the points tab at 2, the menu item does nothing.
        /// </summary>
        private void mnuAdd_Click( object sender, System.EventArgs e )
        {
            switch ( tabMain.SelectedIndex )
            {
                case 1:
                    btnAdd_Click_1( sender, e );
                    break;
                case 3:
                    btnPlannerAdd_Click( sender, e );
                    break;
                case 4:
                    btnHealingNew_Click( sender, e );
                    break;
                case 5:
                    btnNewWorkshop_Click( sender, e );
                    break;
            }
        }

        /// <summary>
        /// Uses the same tab mapping as mnuAdd_Click; tabs 0 and 2 are ignored.
        /// </summary>
        private void mnuEdit_Click( object sender, System.EventArgs e )
        {
            switch ( tabMain.SelectedIndex )
            {
                case 1:
                    btnEdit_Click( sender, e );
                    break;
                case 3:
                    btnPlannerEdit_Click( sender, e );
                    break;
                case 4:
                    btnHealingEdit_Click( sender, e );
                    break;
                case 5:
                    btnEditWorkshop_Click( sender, e );
                    break;
            }
        }

        /// <summary>
        /// Same tab mapping again, so a page that gains add, edit and delete support needs a case
        /// here, in mnuAdd_Click and in mnuEdit_Click.
        /// </summary>
        private void mnuDel_Click( object sender, System.EventArgs e )
        {
            switch ( tabMain.SelectedIndex )
            {
                case 1:
                    btnDel_Click_1( sender, e );
                    break;
                case 3:
                    btnPlannerDel_Click( sender, e );
                    break;
                case 4:
                    btnHealingDel_Click( sender, e );
                    break;
                case 5:
                    btnDelWorkshop_Click( sender, e );
                    break;
            }
        }

        /// <summary>
        /// The Filter, Clear and Find menu items reuse the toolbar handlers, so both paths run the
        /// same code.
        /// </summary>
        private void mnuFilter_Click( object sender, System.EventArgs e )
        {
            btnFilter_Click( sender, e );
        }

        private void mnuClear_Click( object sender, System.EventArgs e )
        {
            btnClear_Click( sender, e );
        }

        private void mnuFind_Click( object sender, System.EventArgs e )
        {
            btnSearch_Click( sender, e );
        }
        private void mnuAbout_Click( object sender, System.EventArgs e )
        {
            frmAbout formAbout = new frmAbout();
            formAbout.ShowDialog();
        }

        /// <summary>
        /// The point type editor is handed the connection string rather than the open connection;
        /// the dialog is modal, so this returns only after it closes.
        /// </summary>
        private void mnuPoints_Click( object sender, System.EventArgs e )
        {
            frmSelectPointType selectForm = new frmSelectPointType();
            selectForm.strConnection = this.strConnectionString;
            selectForm.ShowDialog();
        }

        /// <summary>
        /// Same pattern as mnuPoints_Click, for the member type editor.
        /// </summary>
        private void mnuMemberTypes_Click( object sender, System.EventArgs e )
        {
            frmSelectCastType selectForm = new frmSelectCastType();
            selectForm.strConnection = this.strConnectionString;
            selectForm.ShowDialog();
        }

        /// <summary>
        /// Applies the stored font to every note and description text box. When no usable font is
        /// stored, GetFont returns null and the boxes keep their current fonts.
        /// </summary>
        private void UpdateControlFont()
        {
            Font f = GetFont();
            if ( f != null )
            {
                txtIntention.Font = f;
                txtDesc.Font = f;
                txtPlannerIntention.Font = f;
                txtPlannerNotes.Font = f;
                txtPointDesc.Font = f;
                txtHealingDesc.Font = f;
                txtClient.Font = f;
                txtWorkshopDesc.Font = f;
                txtWorkshopNotes.Font = f;
            }
        }

        /// <summary>
        /// Replaces the contents of settingsDS with Settings.xml, a relative path resolved against
        /// the process's current directory. The schema is inferred from the file, so the Key and
        /// Value columns exist only if the file has them.
        /// </summary>
        private void LoadSettingsFile()
        {
            settingsDS.Clear();
            settingsDS.ReadXml( "Settings.xml", XmlReadMode.InferSchema );
        }

        /// <summary>
        /// Saves without a schema; LoadSettingsFile infers it again on the next read.
        /// </summary>
        private void WriteSettingsFile()
        {
            settingsDS.WriteXml( "Settings.xml", XmlWriteMode.IgnoreSchema );
        }

        /// <summary>
        /// Each value is stored as text: the size in the current culture's number format, and the
        /// flags as True or False from bool.ToString, which GetFont compares after ToLower. The
        /// file is written once, after all five keys are set.
        /// </summary>
        private void UpdateStoredFontSettings( string name, float size, bool bold, bool italic, bool underline )
        {
            SetSetting( "Font", name );
            SetSetting( "Size", size.ToString() );
            SetSetting( "Bold", bold.ToString() );
            SetSetting( "Italic", italic.ToString() );
            SetSetting( "Underline", underline.ToString() );
            WriteSettingsFile();
        }

        /// <summary>
        /// Builds a font from the stored Font, Size, Bold, Italic and Underline settings. Returns
        /// null when the name or size is empty, or when parsing or font creation fails; in that
        /// case the error is shown first.
        /// </summary>
        private Font GetFont()
        {
            // A new FontStyle is Regular, value 0, so each flag set below adds to a plain style.
            // With Bold and Italic stored as True, the result is Bold | Italic.
            FontStyle fstyle = new FontStyle();
            string name = GetSetting( "Font" );
            string size = GetSetting( "Size" );

            Font f = null;
            try
            {
                if ( name.Length > 0 && size.Length > 0 )
                {
                    if ( GetSetting( "Bold" ).ToLower() == "true" )
                        fstyle = fstyle | FontStyle.Bold;

                    if ( GetSetting( "Italic" ).ToLower() == "true" )
                        fstyle = fstyle | FontStyle.Italic;

                    if ( GetSetting( "Underline" ).ToLower() == "true" )
                        fstyle = fstyle | FontStyle.Underline;

                    // float.Parse uses the current culture, matching how UpdateStoredFontSettings
                    // wrote the size. A size of 9.75 is written and read as "9.75" or "9,75"
                    // depending on the culture, so a file moved between cultures can fail to parse
                    // and land in the catch.
                    f = new Font( name, float.Parse( size ), fstyle );
                }
            }
            catch ( Exception e )
            {
                MessageBox.Show( e.ToString(), "Font Settings Error, name='" + name + "', size = '" + size + "'" );
            }
            return f;
        }

        /// <summary>
        /// Opens the font dialog on the stored font, then stores the dialog's font and applies it.
        /// The dialog result is not checked, so after Cancel the font the dialog started with is
        /// stored again.
        /// </summary>
        private void mnuFont_Click( object sender, System.EventArgs e )
        {
            FontDialog diag = new FontDialog();
            try
            {
                diag.Font = GetFont();
                diag.ShowDialog();
                UpdateStoredFontSettings( diag.Font.Name, diag.Font.Size, diag.Font.Bold, diag.Font.Italic, diag.Font.Underline );
                UpdateControlFont();
            }
            catch ( Exception excp )
            {
                MessageBox.Show( excp.ToString(), "Font Settings Error" );
            }
        }

        /// <summary>
        /// Searches the first settings table row by row for a Key equal to key, using exact,
        /// case-sensitive comparison. Returns an empty string when no row matches. Any failure,
        /// such as a missing table or a non-text cell, is shown in a message box and also yields an
        /// empty string.
        /// </summary>
        private string GetSetting( string key )
        {
            string val = "";
            try
            {
                for ( int i = 0;i < settingsDS.Tables[0].Rows.Count;i++ )
                    if ( (string)settingsDS.Tables[0].Rows[i]["Key"] == key )
                    {
                        val = (string)settingsDS.Tables[0].Rows[i]["Value"];
                        break;
                    }
            }
            catch ( Exception e )
            {
                MessageBox.Show( e.ToString(), "Settings Error" );
            }
            return val;
        }

        /// <summary>
        /// Updates the Value of the first row whose Key matches. When no row has that key nothing
        /// is added, so a key missing from Settings.xml is not stored. An error is shown in a
        /// message box and leaves earlier rows as they were.
        /// </summary>
        private void SetSetting( string key, string val )
        {
            try
            {
                for ( int i = 0;i < settingsDS.Tables[0].Rows.Count;i++ )
                    if ( (string)settingsDS.Tables[0].Rows[i]["Key"] == key )
                    {
                        settingsDS.Tables[0].Rows[i]["Value"] = val;
                        break;
                    }
            }
            catch ( Exception e )
            {
                MessageBox.Show( e.ToString(), "Write Settings Error" );
            }
        }

        private void menuItem1_Click( object sender, System.EventArgs e )
        {

        }

        /// <summary>
        /// Print and preview differ only in the preview flag. Both take the font name from
        /// txtIntention, which UpdateControlFont keeps in step with the stored font.
        /// </summary>
        private void menuItem4_Click( object sender, System.EventArgs e )
        {
            // print
            printForm.InitPrint( txtIntention.Font.Name );
            printForm.Journeyer = Journeyer;
            printForm.preview = false;
            // SetupPrintForm runs after Journeyer and preview are set and before the dialog opens,
            // so the dialog sees the current tab's table and row.
            SetupPrintForm();
            printForm.ShowDialog();
        }

        private void mnuPreview_Click( object sender, System.EventArgs e )
        {
            // preview
            printForm.InitPrint( txtIntention.Font.Name );
            printForm.Journeyer = Journeyer;
            printForm.preview = true;
            SetupPrintForm();
            printForm.ShowDialog();
        }

        /// <summary>
        /// Points printForm at the table, data view and selected row of the open tab. On tab 0
        /// nothing is set, so printForm keeps whatever the previous print used.
        /// </summary>
        private void SetupPrintForm()
        {
            switch ( tabMain.SelectedIndex )
            {
                case 1:
                    printForm.TableName = "tblJourney";
                    printForm.dvPrinting = dvJourneys;
                    printForm.currentIndex = lstMain.SelectedIndex;
                    break;
                case 2:
                    printForm.TableName = "tblPoint";
                    printForm.dvPrinting = points.dvView;
                    printForm.currentIndex = lstPointMain.SelectedIndex;
                    break;
                case 3:
                    printForm.TableName = "tblFutureJourney";
                    printForm.dvPrinting = planner.dvJourneys;
                    printForm.currentIndex = lstPlannerMain.SelectedIndex;
                    break;
                case 4:
                    printForm.TableName = "tblHealing";
                    printForm.dvPrinting = healings.dvHealings;
                    printForm.currentIndex = lstHealingMain.SelectedIndex;
                    break;
                case 5:
                    printForm.TableName = "tblWorkshop";
                    printForm.dvPrinting = workshops.dvWorkshops;
                    printForm.currentIndex = lstWorkshopMain.SelectedIndex;
                    break;
            }
        }

        private void mnuSetup_Click( object sender, System.EventArgs e )
        {
            // print setup
            printForm.PageSetup();
        }

        /// <summary>
        /// Only a database reporting version 1.0.0 is upgraded. After the check, the upgrade menu
        /// item is disabled whatever the version.
        /// </summary>
        private void CheckVersionUpdates()
        {
            string dbVersion = GetDatabaseVersion();
            if ( dbVersion == "1.0.0" )
                CheckV100toV110();

            // disable upgrade menu item
            this.mnuUpgrade.Enabled = false;
        }

        /// <summary>
        /// Reads the version from the strValue column of the first row of tblSystem. Any
        /// SystemException, such as a missing tblSystem table, an empty table or a null value,
        /// makes it report 1.0.0, so a file without this table is treated as the oldest format.
        /// </summary>
        private string GetDatabaseVersion()
        {
            DataTable systemDataTable = new DataTable();
            string version = "1.0.0";
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblSystem", this.cnConnection );
                this.daAdapter.Fill( systemDataTable );
                version = (string)systemDataTable.Rows[0]["strValue"];
            }
            catch ( SystemException )
            {
                version = "1.0.0";
            }
            finally
            {
                // The adapter's SelectCommand is disposed here while the adapter still holds it;
                // each later query assigns a new command before filling.
                this.daAdapter.SelectCommand.Dispose();
            }
            return version;
        }

        /// <summary>
        /// Copies every table of the open database into Journey_blank.mdb in the startup folder. It
        /// then backs up the old file as Backups\Journey100.mdb, puts the filled blank file in
        /// place as Journey.mdb and reconnects. A progress form stays on screen for the whole run.
        /// </summary>
        private void CheckV100toV110()
        {
            string sFilename;

            // stays open until form.close() call
            frmUpgrading upgrading = new frmUpgrading();
            // Show is non-modal, so the copying below runs while this form is visible; it is
            // closed at the end of the method.
            upgrading.Show();

            // create a new db file
            System.Data.OleDb.OleDbConnection cnNewDBConnection = new System.Data.OleDb.OleDbConnection( strProvider + "Data Source=" + Application.StartupPath + "\\Journey_blank.mdb;" );

            // copy all old data over
            CopyOldCastTableToNewDB( cnNewDBConnection );
            // Each copy method opens the new connection if it is closed and closes it again in its
            // finally block, so the calls can run one after another on the same connection object.
            // A failed table shows its error, and the next table is still copied.
            CopyOldCastTypeTableToNewDB( cnNewDBConnection );
            CopyOldJourneyTableToNewDB( cnNewDBConnection );
            CopyOldJourneyerTableToNewDB( cnNewDBConnection );
            CopyOldLinkJourneyCastTableToNewDB( cnNewDBConnection );
            CopyOldLocationTableToNewDB( cnNewDBConnection );
            CopyOldPointTableToNewDB( cnNewDBConnection );
            CopyOldPointTypeTableToNewDB( cnNewDBConnection );
            CopyOldTypeTableToNewDB( cnNewDBConnection );

            // close new db conn
            cnNewDBConnection.Dispose();

            // close off old db conn
            this.cnConnection.Dispose();

            // rename old file
            sFilename = Application.StartupPath + "\\Backups\\" + "Journey100.mdb";
            // File.Move throws when the target exists, so an older backup of the same name is
            // deleted first. The Backups folder must already exist for the move to succeed.
            if ( System.IO.File.Exists( sFilename ) )
                System.IO.File.Delete( sFilename );
            // Both connections were disposed above, so neither database file is held open when
            // moved. After the next move, Journey_blank.mdb no longer exists under that name.
            System.IO.File.Move( Application.StartupPath + "\\Journey.mdb", sFilename );

            // rename new one
            System.IO.File.Move( Application.StartupPath + "\\Journey_blank.mdb", Application.StartupPath + "\\Journey.mdb" );

            // re-open DB with newly added tables
            SetupAllConnections();

            // init data
            InitAfterLoad();

            upgrading.Close();

        }

        /// <summary>
        /// Copies each tblJourney row to the new database with one INSERT per row. Ids go in as
        /// quoted literals left to the database to convert, the date as the current culture's short
        /// date string, and the four text columns as parameters.
        /// </summary>
        private void CopyOldJourneyTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblJourney", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                // The new connection is opened only if closed, because each copy method closes it
                // in its finally block.
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    // These casts need non-null values. A DBNull in any of these columns throws
                    // InvalidCastException, which the catch turns into a message, and the
                    // remaining rows of this table are then not copied.
                    int id = (int)tblSource.Rows[i]["intJourneyID"];
                    int journeyerID = (int)tblSource.Rows[i]["intJourneyerID"];
                    int locationID = (int)tblSource.Rows[i]["intLocationID"];
                    int typeID = (int)tblSource.Rows[i]["intTypeID"];
                    bool closed = (bool)tblSource.Rows[i]["blnClosed"];
                    bool followup = (bool)tblSource.Rows[i]["blnFollowUp"];
                    DateTime date = (DateTime)tblSource.Rows[i]["dteDate"];

                    // OleDb binds parameters by position, not by name. The bracketed [name],
                    // [intention], [desc] and [notes] are placeholders filled in the order the
                    // parameters are added below, so the Add calls must follow the placeholder
                    // order of this statement.
                    command = "INSERT INTO tblJourney (intJourneyID, intJourneyerID, strName, intLocationID, intTypeID, strIntention, strDescription, blnClosed, blnFollowUp, dteDate, strNotes)"
                        + " VALUES ('" + id.ToString() + "', '" + journeyerID.ToString() + "', [name], '" + locationID.ToString() + "', '" + typeID.ToString() + "', [intention], [desc], " 
                        + ConvertBoolToInt( closed ) + ", " + ConvertBoolToInt( followup )
                        + ", '" + date.ToShortDateString() + "',[notes])";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    // A DBNull in a text column goes in as an empty text.
                    cmdInsert.Parameters.Add( "name", tblSource.Rows[i]["strName"].ToString() );
                    cmdInsert.Parameters.Add( "intention", tblSource.Rows[i]["strIntention"].ToString() );
                    cmdInsert.Parameters.Add( "desc", tblSource.Rows[i]["strDescription"].ToString() );
                    cmdInsert.Parameters.Add( "notes", tblSource.Rows[i]["strNotes"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                // The message names the failing table; rows inserted before the error stay in the
                // new database.
                MessageBox.Show( e1.Message, "CopyOldJourneyTableToNewDB Error" );
            }
            finally
            {
                // Runs even on failure, closing the new connection so the next copy method finds
                // it closed and reopens it.
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies tblCast rows the same way; the placeholders name, desc, gender and notes match
        /// the order of the Add calls below.
        /// </summary>
        private void CopyOldCastTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblCast", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int id = (int)tblSource.Rows[i]["intCastID"];
                    int journeyerID = (int)tblSource.Rows[i]["intJourneyerID"];
                    string gender = tblSource.Rows[i]["strGender"].ToString();
                    int castTypeID = (int)tblSource.Rows[i]["intCastTypeID"];
                    bool primary = (bool)tblSource.Rows[i]["blnPrimary"];

                    command = "INSERT INTO tblCast (intCastID, intJourneyerID, strName, strDescription, strGender, strNotes, intCastTypeID, blnPrimary)"
                        + " VALUES ('" + id.ToString() + "', '" + journeyerID.ToString() + "', [name], [desc], [gender], [notes], '" + castTypeID.ToString() + "', " + ConvertBoolToInt( primary ) + ")";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.Parameters.Add( "name", tblSource.Rows[i]["strName"].ToString() );
                    cmdInsert.Parameters.Add( "desc", tblSource.Rows[i]["strDescription"].ToString() );
                    cmdInsert.Parameters.Add( "gender", gender );
                    cmdInsert.Parameters.Add( "notes", tblSource.Rows[i]["strNotes"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldCastTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies tblCastType: each row's id as a literal and its type text through the single name
        /// parameter.
        /// </summary>
        private void CopyOldCastTypeTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblCastType", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int id = (int)tblSource.Rows[i]["intCastTypeID"];

                    command = "INSERT INTO tblCastType (intCastTypeID, strCastType)"
                        + " VALUES ('" + id.ToString() + "', [name])";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.Parameters.Add( "name", tblSource.Rows[i]["strCastType"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldCastTypeTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies tblJourneyer with the id as a literal and seven text columns as parameters, added
        /// in the same order as the seven placeholders.
        /// </summary>
        private void CopyOldJourneyerTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblJourneyer", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int id = (int)tblSource.Rows[i]["intJourneyerID"];

                    command = "INSERT INTO tblJourneyer (intJourneyerID, strFirstName, strLastName, strAddress, strTelephone, strEmail, strGender, strNotes)"
                        + " VALUES ('" + id.ToString() + "', [firstname], [lastname], [address], [tel], [email], [gender], [notes])";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.Parameters.Add( "firstname", tblSource.Rows[i]["strFirstName"].ToString() );
                    cmdInsert.Parameters.Add( "lastname", tblSource.Rows[i]["strLastName"].ToString() );
                    cmdInsert.Parameters.Add( "address", tblSource.Rows[i]["strAddress"].ToString() );
                    cmdInsert.Parameters.Add( "tel", tblSource.Rows[i]["strTelephone"].ToString() );
                    cmdInsert.Parameters.Add( "email", tblSource.Rows[i]["strEmail"].ToString() );
                    cmdInsert.Parameters.Add( "gender", tblSource.Rows[i]["strGender"].ToString() );
                    cmdInsert.Parameters.Add( "notes", tblSource.Rows[i]["strNotes"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldJourneyerTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies the journey-to-cast link rows. Both columns are ids, so the statement uses
        /// literals only and no parameters.
        /// </summary>
        private void CopyOldLinkJourneyCastTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblLink_Journey_Cast", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int journeyID = (int)tblSource.Rows[i]["intJourneyID"];
                    int castID = (int)tblSource.Rows[i]["intCastID"];

                    command = "INSERT INTO tblLink_Journey_Cast (intJourneyID, intCastID) VALUES ('" + journeyID.ToString() + "', '" + castID.ToString() + "')";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldLinkJourneyCastTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies tblLocation: the id as a literal, and the location text and notes as the name and
        /// notes parameters, in that order.
        /// </summary>
        private void CopyOldLocationTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblLocation", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int id = (int)tblSource.Rows[i]["intLocationID"];

                    command = "INSERT INTO tblLocation (intLocationID, strLocation, strNotes) VALUES ('" + id.ToString() + "', [name], [notes])";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.Parameters.Add( "name", tblSource.Rows[i]["strLocation"].ToString() );
                    cmdInsert.Parameters.Add( "notes", tblSource.Rows[i]["strNotes"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldLocationTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }

        /// <summary>
        /// Copies tblPoint rows: four ids and the closed flag come from the source row, and the
        /// name and point text go in as parameters in placeholder order.
        /// </summary>
        private void CopyOldPointTableToNewDB( System.Data.OleDb.OleDbConnection cnNewDBConnection )
        {
            string command;
            DataTable tblSource = new DataTable();
            try
            {
                this.daAdapter.SelectCommand = new OleDbCommand( "SELECT * FROM tblPoint", this.cnConnection );
                this.daAdapter.Fill( tblSource );
                if ( cnNewDBConnection.State == ConnectionState.Closed )
                    cnNewDBConnection.Open();
                for ( int i = 0;i < tblSource.Rows.Count;i++ )
                {
                    int id = (int)tblSource.Rows[i]["intPointID"];
                    int castID = (int)tblSource.Rows[i]["intCastID"];
                    int journeyID = (int)tblSource.Rows[i]["intJourneyID"];
                    int pointTypeID = (int)tblSource.Rows[i]["intPointTypeID"];
                    bool closed = (bool)tblSource.Rows[i]["blnClosed"];
                    // blnImportant is not read from the source row, so every copied point is
                    // inserted with it false.
                    bool important = false;

                    command = "INSERT INTO tblPoint (intPointID, intCastID, intJourneyID, intPointTypeID, strName, strPoint, blnClosed, blnImportant)"
                        + " VALUES ('" + id.ToString() + "', '" + castID.ToString() + "', '" + journeyID.ToString() + "', '" + pointTypeID.ToString() 
                        + "', [name], [point], " + ConvertBoolToInt( closed ) + ", " + ConvertBoolToInt( important ) + ")";
                    OleDbCommand cmdInsert = new OleDbCommand( command, cnNewDBConnection );
                    cmdInsert.Parameters.Add( "name", tblSource.Rows[i]["strName"].ToString() );
                    cmdInsert.Parameters.Add( "point", tblSource.Rows[i]["strPoint"].ToString() );
                    cmdInsert.ExecuteNonQuery();
                    cmdInsert.Dispose();
                }
            }
            catch ( SystemException e1 )
            {
                MessageBox.Show( e1.Message, "CopyOldPointTableToNewDB Error" );
            }
            finally
            {
                this.daAdapter.SelectCommand.Dispose();
                cnNewDBConnection.Close();
            }
        }
    }
}
