/*
 * Shows a fixed dialog that lists the rows of tblLocation by name and lets the user add, edit and
 * delete them through a separate frmLocation dialog. Each change is written with OleDb commands.
 * The caller sets strConnection before the form loads, and the Load handler builds the single
 * shared connection from it and fills the list. Each command helper opens that connection only if
 * it is closed and closes it again in its finally block, so the helpers run one after another on
 * the same connection. After a change the table is fetched again, and for new or edited rows the
 * list selection is moved back to the affected ID.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System;

namespace Journey
{
    public class frmLocationList : System.Windows.Forms.Form
    {
        private Button btnExit;
        private Label label1;
        private Button btnDel;
        private Button btnEdit;
        private Button btnNew;
        private ListBox lstMain;
        /// <summary>
        /// Must be set by the caller before the form is shown, because the Load handler builds
        /// cnConnection from it.
        /// </summary>
        public string strConnection;
        public int SelectedID;
        public bool Canceled;
        private OleDbConnection cnConnection;
        private OleDbDataAdapter daAdapter;
        /// <summary>
        /// Holds the rows bound to lstMain, one list item per row in the same order, which is how
        /// the handlers turn SelectedIndex into an intLocationID.
        /// </summary>
        private DataTable dtTable;
        private Container components = null;

        public frmLocationList()
        {
            InitializeComponent();
            daAdapter = new OleDbDataAdapter();
            Canceled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnExit = new Button();
            this.label1 = new Label();
            this.btnDel = new Button();
            this.btnEdit = new Button();
            this.btnNew = new Button();
            this.lstMain = new ListBox();
            SuspendLayout();
            //
            // btnExit
            //
            this.btnExit.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnExit.Location = new System.Drawing.Point(248, 232);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(64, 23);
            this.btnExit.TabIndex = 43;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 16);
            this.label1.TabIndex = 42;
            this.label1.Text = "Available Locations:";
            //
            // btnDel
            //
            this.btnDel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnDel.Location = new System.Drawing.Point(248, 104);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(64, 23);
            this.btnDel.TabIndex = 40;
            this.btnDel.Text = "Delete";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            //
            // btnEdit
            //
            this.btnEdit.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnEdit.Location = new System.Drawing.Point(248, 72);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(64, 23);
            this.btnEdit.TabIndex = 39;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            //
            // btnNew
            //
            this.btnNew.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnNew.Location = new System.Drawing.Point(248, 40);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(64, 23);
            this.btnNew.TabIndex = 38;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            //
            // lstMain
            //
            this.lstMain.Location = new System.Drawing.Point(8, 32);
            this.lstMain.Name = "lstMain";
            this.lstMain.Size = new System.Drawing.Size(232, 225);
            this.lstMain.TabIndex = 37;
            //
            // frmLocationList
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(320, 270);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.lstMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLocationList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Locations";
            this.Load += new System.EventHandler(this.frmLocationList_Load);
            this.ResumeLayout(false);
        }

        private void frmLocationList_Load(object sender, System.EventArgs e)
        {
            cnConnection = new OleDbConnection(strConnection);
            PopulateAvailableList();
            // Double-clicking an item runs the same path as the Edit button. It is attached only
            // after the first fill.
            lstMain.DoubleClick += new System.EventHandler(btnEdit_Click);
        }

        private void PopulateAvailableList()
        {
            // Sorting by strLocation orders the list alphabetically, and row i of dtTable stays
            // item i of lstMain.
            dtTable = GetTable("SELECT intLocationID, strLocation, strNotes FROM tblLocation ORDER BY strLocation", "tblLocation");
            lstMain.DataSource = dtTable;
            lstMain.DisplayMember = "strLocation";
        }

        private int InsertRecord(string strLocation, string strNotes)
        {
            // The new ID is the current maximum plus one, or 1 for an empty table. For example,
            // existing IDs 3 and 7 give 8. GetNextUniqueID closes the connection when it finishes,
            // so the check below reopens it.
            int ID = GetNextUniqueID("intLocationID", "tblLocation");
            string strInsert = "INSERT INTO tblLocation (intLocationID, strLocation, strNotes) VALUES (" + "'" + ID + "'" + ",[location], [notes])";
            OleDbCommand cmd = new OleDbCommand(strInsert, cnConnection);
            // OleDb binds parameters by position, not by name, so these Add calls must follow the
            // order of the placeholders in the SQL text: location first, then notes.
            cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("location", strLocation));
            cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("notes", strNotes));
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (System.SystemException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "InsertRecord Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
            // The computed ID is returned in every case, and the caller uses it to reselect the
            // row after refreshing.
            return ID;
        }

        private void UpdateRecord(int ID, string strLocation, string strNotes)
        {
            string strUpdate;
            // The ID goes into the text as a number, while the two user-entered strings travel as
            // positional parameters in the same order as above.
            strUpdate = "UPDATE tblLocation SET strLocation = [location], strNotes = [notes] WHERE intLocationID=" + ID;
            OleDbCommand cmd = new OleDbCommand(strUpdate, cnConnection);
            cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("location", strLocation));
            cmd.Parameters.Add(new System.Data.OleDb.OleDbParameter("notes", strNotes));
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (System.SystemException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "UpdateRecord Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
        }

        /// <summary>
        /// Asks for confirmation first, and answering No returns false without running a query.
        /// Otherwise it counts the rows of strRelatedTable whose strIDColumn equals ID. A count of
        /// 0 allows the delete; a count such as 2 shows a message and refuses.
        /// </summary>
        private bool CanRecordBeDeleted(int ID, string strIDColumn, string strRelatedTable)
        {
            DialogResult Result;
            Result = MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (Result == DialogResult.No)
                return false;
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM " + strRelatedTable + " WHERE " + strIDColumn + " = " + ID.ToString(), cnConnection);
            int i = 0;
            bool Success = false;
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                i = (int)cmd.ExecuteScalar();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message, "CanRecordBeDeleted Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
            Success = i <= 0;
            if (Success == false)
                MessageBox.Show("Cannot delete Location, there are Journey(s) that require it.", "Related Data Error");
            return Success;
        }

        private void DeleteRecord(int ID)
        {
            // Both the confirmation prompt and the tblJourney reference check happen inside
            // CanRecordBeDeleted, and either one stops the delete here.
            if (CanRecordBeDeleted(ID, "intLocationID", "tblJourney") == false)
                return;
            string strDelete;
            strDelete = "DELETE FROM tblLocation WHERE intLocationID=" + ID;
            OleDbCommand cmd = new OleDbCommand(strDelete, cnConnection);
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message, "DeleteRecord Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
        }

        private int GetNextUniqueID(string strColumn, string strTable)
        {
            OleDbCommand cmd = new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, cnConnection);
            int i = 0;
            // An empty table returns 1 straight away, because MAX over no rows yields a database
            // null that the int cast below cannot take.
            if (GetRecordCount(strTable) == 0)
                return 1;
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                i = (int)cmd.ExecuteScalar();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message, "GetNextUniqueID Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
            // For example, a maximum of 12 gives 13.
            return i + 1;
        }

        private int GetRecordCount(string strTable)
        {
            OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM " + strTable, cnConnection);
            int i = 0;
            try
            {
                if (cnConnection.State == System.Data.ConnectionState.Closed)
                    cnConnection.Open();
                i = (int)cmd.ExecuteScalar();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message, "GetRecordCount Error");
            }
            finally
            {
                cmd.Dispose();
                cnConnection.Close();
            }
            return i;
        }

        private DataTable GetTable(string strSelect, string strTableName)
        {
            // The table takes strTableName as its name. Fill opens the connection itself if it is
            // closed and puts it back in that state afterwards.
            DataTable dtReturn = new DataTable(strTableName);
            try
            {
                daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
                daAdapter.Fill(dtReturn);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message, "GetTable Error");
            }
            finally
            {
                // The adapter is shared across calls, so each call installs a fresh SelectCommand
                // and disposes it afterwards.
                daAdapter.SelectCommand.Dispose();
            }
            return dtReturn;
        }

        private int ConvertBoolToInt(bool blnBool)
        {
            if ((blnBool) == true)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Fetches the list again, then scans the rows for ID and selects the matching index. For
        /// example, if ID 8 sits in row 2, item 2 is selected. With no match, the selection stays
        /// wherever data binding put it.
        /// </summary>
        private void UpdateSelected(int ID)
        {
            PopulateAvailableList();
            for (int i = 0; i <= dtTable.Rows.Count - 1; i++)
            {
                if ((int)dtTable.Rows[i]["intLocationID"] == ID)
                    lstMain.SelectedIndex = i;
            }
        }

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // The dialog is modal, and only Canceled == false leads to an insert. A form shown
            // with ShowDialog is not disposed when it closes, so it is disposed explicitly below.
            frmLocation frmLocation = new frmLocation();
            frmLocation.ShowDialog();
            if (frmLocation.Canceled == false)
            {
                int ID = InsertRecord(frmLocation.LocationText, frmLocation.Notes);
                UpdateSelected(ID);
            }
            frmLocation.Dispose();
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            frmLocation frmLocation = new frmLocation();
            // An index of -1 means nothing is selected, so there is nothing to edit.
            if (lstMain.SelectedIndex < 0)
                return;
            int ID = (int)dtTable.Rows[lstMain.SelectedIndex]["intLocationID"];

            frmLocation.Edit = true;
            frmLocation.LocationText = (string)dtTable.Rows[lstMain.SelectedIndex]["strLocation"];
            // ToString turns a database null note into an empty string, whereas strLocation is
            // cast directly.
            frmLocation.Notes = dtTable.Rows[lstMain.SelectedIndex]["strNotes"].ToString();
            frmLocation.ShowDialog();
            if (frmLocation.Canceled == false)
            {
                UpdateRecord(ID, frmLocation.LocationText, frmLocation.Notes);
                UpdateSelected(ID);
            }
            frmLocation.Dispose();
        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (lstMain.SelectedIndex < 0)
                return;
            int ID = (int)dtTable.Rows[lstMain.SelectedIndex]["intLocationID"];
            DeleteRecord(ID);
            // The list is refetched whether or not the delete went ahead, and no selection is
            // restored afterwards.
            PopulateAvailableList();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

    }
}
