/*
 * Provides a fixed-size dialog for filtering journey records held in an OLE DB database. On load
 * it fills three drop-down lists (locations, types and cast members, the last optionally limited
 * to one journeyer). On OK it turns the ticked options into a WHERE clause over tblJourney, joins
 * it with journeyerFilterString, and stores the matching rows in ResultTable, which stays null
 * when no option is ticked. The caller must set strConnection, and optionally JourneyerID and
 * journeyerFilterString, before the form loads, because frmFilter_Load reads them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace Journey
{
    public class frmFilter : System.Windows.Forms.Form
    {
        #region Controls And Variables
        // Form elements
        private System.Windows.Forms.ComboBox cmbAnimal;
        private System.Windows.Forms.CheckBox chkAnimal;
        private System.Windows.Forms.CheckBox chkLocation;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.CheckBox chkType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dteStart;
        private System.Windows.Forms.DateTimePicker dteEnd;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox chkDate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// When greater than zero, PopulateAnimalList shows only cast rows belonging to this
		/// journeyer; zero or less shows every cast member.
		/// </summary>
		public int JourneyerID;

        /// <summary>
        /// Hold the IDs last read from the combo boxes by ApplyFilter, or -1 for no selection; the
        /// Populate methods use them to reselect those entries.
        /// </summary>
        private int MemberID = -1;
        private int LocationID = -1;
        private int TypeID = -1;

		/// <summary>
		/// Must be set before the form loads, since frmFilter_Load builds the connection from it.
		/// </summary>
		public string strConnection;
		private System.Data.OleDb.OleDbConnection cnConnection;
		private System.Data.OleDb.OleDbDataAdapter daAdapter;
		private System.Data.DataTable dtLocation;
		private System.Data.DataTable dtType;
        private System.Data.DataTable dtAnimal;
        
		#endregion

		private System.Windows.Forms.Button btnClear;
		/// <summary>
		/// Null means no filter is in force; otherwise it holds the tblJourney rows from the last
		/// ApplyFilter, which may be empty.
		/// </summary>
		public System.Data.DataTable ResultTable;
		public frmFilter()
		{
			InitializeComponent();
			this.daAdapter = new System.Data.OleDb.OleDbDataAdapter();
			this.ResultTable = null;
			this.journeyerFilterString = "";
            this.JourneyerID = 0;
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkClosedOpt;
		private System.Windows.Forms.CheckBox chkFollowUpOpt;
		private System.Windows.Forms.CheckBox chkClosed;
		private System.Windows.Forms.CheckBox chkFollowUp;
		/// <summary>
		/// Appended as-is after the other conditions, so it must be empty or start with " AND ".
		/// </summary>
		public string journeyerFilterString;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cmbAnimal = new System.Windows.Forms.ComboBox();
            this.chkAnimal = new System.Windows.Forms.CheckBox();
            this.chkLocation = new System.Windows.Forms.CheckBox();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.chkType = new System.Windows.Forms.CheckBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.chkDate = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dteStart = new System.Windows.Forms.DateTimePicker();
            this.dteEnd = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkFollowUp = new System.Windows.Forms.CheckBox();
            this.chkClosed = new System.Windows.Forms.CheckBox();
            this.chkFollowUpOpt = new System.Windows.Forms.CheckBox();
            this.chkClosedOpt = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbAnimal
            // 
            this.cmbAnimal.Enabled = false;
            this.cmbAnimal.Location = new System.Drawing.Point(168, 16);
            this.cmbAnimal.MaxDropDownItems = 16;
            this.cmbAnimal.Name = "cmbAnimal";
            this.cmbAnimal.Size = new System.Drawing.Size(224, 21);
            this.cmbAnimal.TabIndex = 10;
            // 
            // chkAnimal
            // 
            this.chkAnimal.Location = new System.Drawing.Point(8, 16);
            this.chkAnimal.Name = "chkAnimal";
            this.chkAnimal.Size = new System.Drawing.Size(160, 24);
            this.chkAnimal.TabIndex = 0;
            this.chkAnimal.Text = "Involved Journey Member";
            this.chkAnimal.CheckedChanged += new System.EventHandler(this.chkAnimal_CheckedChanged);
            // 
            // chkLocation
            // 
            this.chkLocation.Location = new System.Drawing.Point(8, 40);
            this.chkLocation.Name = "chkLocation";
            this.chkLocation.Size = new System.Drawing.Size(160, 24);
            this.chkLocation.TabIndex = 3;
            this.chkLocation.Text = "Took Place in Location";
            this.chkLocation.CheckedChanged += new System.EventHandler(this.chkLocation_CheckedChanged);
            // 
            // cmbLocation
            // 
            this.cmbLocation.Enabled = false;
            this.cmbLocation.Location = new System.Drawing.Point(168, 40);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(224, 21);
            this.cmbLocation.TabIndex = 13;
            // 
            // chkType
            // 
            this.chkType.Location = new System.Drawing.Point(8, 64);
            this.chkType.Name = "chkType";
            this.chkType.Size = new System.Drawing.Size(160, 24);
            this.chkType.TabIndex = 4;
            this.chkType.Text = "Are of this Type";
            this.chkType.CheckedChanged += new System.EventHandler(this.chkType_CheckedChanged);
            // 
            // cmbType
            // 
            this.cmbType.Enabled = false;
            this.cmbType.Location = new System.Drawing.Point(168, 64);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(224, 21);
            this.cmbType.TabIndex = 14;
            // 
            // chkDate
            // 
            this.chkDate.Location = new System.Drawing.Point(8, 16);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(144, 24);
            this.chkDate.TabIndex = 20;
            this.chkDate.Text = "Between Date Range";
            this.chkDate.CheckedChanged += new System.EventHandler(this.chkDate_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(152, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 23);
            this.label6.TabIndex = 15;
            this.label6.Text = "Start Date:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dteStart
            // 
            this.dteStart.Enabled = false;
            this.dteStart.Location = new System.Drawing.Point(216, 16);
            this.dteStart.Name = "dteStart";
            this.dteStart.Size = new System.Drawing.Size(176, 20);
            this.dteStart.TabIndex = 21;
            // 
            // dteEnd
            // 
            this.dteEnd.Enabled = false;
            this.dteEnd.Location = new System.Drawing.Point(216, 40);
            this.dteEnd.Name = "dteEnd";
            this.dteEnd.Size = new System.Drawing.Size(176, 20);
            this.dteEnd.TabIndex = 22;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(152, 40);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 23);
            this.label7.TabIndex = 18;
            this.label7.Text = "End Date:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(416, 216);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 32;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(416, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClear
            // 
            this.btnClear.Enabled = false;
            this.btnClear.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(416, 128);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 23);
            this.btnClear.TabIndex = 30;
            this.btnClear.Text = "Clear Filter";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkFollowUp);
            this.groupBox1.Controls.Add(this.chkClosed);
            this.groupBox1.Controls.Add(this.chkFollowUpOpt);
            this.groupBox1.Controls.Add(this.chkClosedOpt);
            this.groupBox1.Controls.Add(this.chkType);
            this.groupBox1.Controls.Add(this.cmbLocation);
            this.groupBox1.Controls.Add(this.chkLocation);
            this.groupBox1.Controls.Add(this.chkAnimal);
            this.groupBox1.Controls.Add(this.cmbAnimal);
            this.groupBox1.Controls.Add(this.cmbType);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 152);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Include Journeys That ...";
            // 
            // chkFollowUp
            // 
            this.chkFollowUp.Enabled = false;
            this.chkFollowUp.Location = new System.Drawing.Point(104, 120);
            this.chkFollowUp.Name = "chkFollowUp";
            this.chkFollowUp.Size = new System.Drawing.Size(144, 24);
            this.chkFollowUp.TabIndex = 19;
            this.chkFollowUp.Text = "Followed Up";
            // 
            // chkClosed
            // 
            this.chkClosed.Enabled = false;
            this.chkClosed.Location = new System.Drawing.Point(104, 96);
            this.chkClosed.Name = "chkClosed";
            this.chkClosed.Size = new System.Drawing.Size(144, 24);
            this.chkClosed.TabIndex = 18;
            this.chkClosed.Text = "Closed";
            // 
            // chkFollowUpOpt
            // 
            this.chkFollowUpOpt.Location = new System.Drawing.Point(8, 120);
            this.chkFollowUpOpt.Name = "chkFollowUpOpt";
            this.chkFollowUpOpt.Size = new System.Drawing.Size(96, 24);
            this.chkFollowUpOpt.TabIndex = 17;
            this.chkFollowUpOpt.Text = "Should be ...";
            this.chkFollowUpOpt.CheckedChanged += new System.EventHandler(this.chkFollowUpOpt_CheckedChanged);
            // 
            // chkClosedOpt
            // 
            this.chkClosedOpt.Location = new System.Drawing.Point(8, 96);
            this.chkClosedOpt.Name = "chkClosedOpt";
            this.chkClosedOpt.Size = new System.Drawing.Size(96, 24);
            this.chkClosedOpt.TabIndex = 15;
            this.chkClosedOpt.Text = "Are ...";
            this.chkClosedOpt.CheckedChanged += new System.EventHandler(this.chkClosedOpt_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkDate);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dteEnd);
            this.groupBox2.Controls.Add(this.dteStart);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(8, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 72);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Which Dates Should Be Selected?";
            // 
            // frmFilter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(506, 248);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Journey Filter";
            this.Load += new System.EventHandler(this.frmFilter_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Form Loading/Populating Methods
		private void frmFilter_Load(object sender, System.EventArgs e)
		{
			// for some reason, keypress event does not work properly.
			// to disable keypress, I will disable through form inits...
			this.cmbAnimal.KeyPress+=new KeyPressEventHandler(this.cmb_KeyPress);
			this.cmbLocation.KeyPress+=new KeyPressEventHandler(this.cmb_KeyPress);
			this.cmbType.KeyPress+=new KeyPressEventHandler(this.cmb_KeyPress);

			// create db connection and populate lists
			this.cnConnection = new OleDbConnection(strConnection);
			this.PopulateLocationList();
			this.PopulateTypeList();
			this.PopulateAnimalList();
		}
        /// <summary>
        /// Marking every key as handled throws away typed characters, so an entry can only be
        /// picked from the list.
        /// </summary>
        private void cmb_KeyPress(object sender, KeyPressEventArgs e) { e.Handled = true; }
		#region Fill From Database Methods
		private void PopulateLocationList()
		{
			this.dtLocation = this.GetTable("SELECT intLocationID, strLocation FROM tblLocation ORDER BY strLocation", "tblLocation");
			this.cmbLocation.DataSource = this.dtLocation;
			this.cmbLocation.DisplayMember = "strLocation";
			this.cmbLocation.ValueMember = "intLocationID";
			// A stored ID of -1 skips this step, so the combo keeps the default selection that
			// comes with binding.
			if (this.LocationID >= 0)
				this.SetSelectedForID(this.dtLocation, this.cmbLocation, this.LocationID, "intLocationID");
		}
		private void PopulateTypeList()
		{
			this.dtType = this.GetTable("SELECT intTypeID, strType FROM tblType ORDER BY strType", "tblType");
			this.cmbType.DataSource = this.dtType;
			this.cmbType.DisplayMember = "strType";
			this.cmbType.ValueMember = "intTypeID";
			if (this.TypeID >= 0)
				this.SetSelectedForID(this.dtType, this.cmbType, this.TypeID, "intTypeID");
		}
		private void PopulateAnimalList()
		{
			string sqlString;
            // JourneyerID is an int, so putting it straight into the SQL text adds only digits.
            if (JourneyerID > 0)
                sqlString = "SELECT intCastID, strName FROM tblCast WHERE intJourneyerID = " + JourneyerID.ToString() + " ORDER BY strName";
            else
                sqlString = "SELECT intCastID, strName FROM tblCast ORDER BY strName";
			this.dtAnimal = GetTable(sqlString, "tblCast");
			this.cmbAnimal.DataSource = this.dtAnimal;
			this.cmbAnimal.DisplayMember = "strName";
			this.cmbAnimal.ValueMember = "intCastID";
			if (this.MemberID >= 0)
				this.SetSelectedForID(this.dtAnimal, this.cmbAnimal, this.MemberID, "intCastID");
		}
		/// <summary>
		/// Scans the rows in order and selects the first one whose field equals ID. The field must
		/// hold an int for the cast to succeed. If nothing matches, the selection is left as it
		/// was.
		/// </summary>
		private void SetSelectedForID(System.Data.DataTable dtTemp, System.Windows.Forms.ComboBox cBox, int ID, string fieldName)
		{
			for (int cnt = 0; cnt < dtTemp.Rows.Count; cnt++)
			{
				if ((int)dtTemp.Rows[cnt][fieldName] == ID)
				{
					cBox.SelectedIndex = cnt;
					break;
				}
			}
		}
		/// <summary>
		/// Shows any error in a message box and still returns the table, so callers get an empty
		/// table rather than null when a query fails.
		/// </summary>
		private System.Data.DataTable GetTable(string strSelect, string strTableName)
		{
			System.Data.DataTable DT = new System.Data.DataTable(strTableName);
			try
			{
				this.daAdapter.SelectCommand = new OleDbCommand(strSelect, this.cnConnection);
				this.daAdapter.Fill(DT);
			}
			catch (System.SystemException se)
			{
				MessageBox.Show(se.Message, "GetTable Error");
			}
			finally
			{
				this.daAdapter.SelectCommand.Dispose();
			}
			return DT;
		}
		#endregion

		#region global helper function
		/// <summary>
		/// Counts only the option ticks; the Closed and Followed Up value boxes just supply the
		/// value when their option box is ticked.
		/// </summary>
		public bool IsFilterApplied()
		{
			if (this.chkDate.Checked || this.chkLocation.Checked || this.chkType.Checked || this.chkAnimal.Checked || this.chkClosedOpt.Checked || this.chkFollowUpOpt.Checked)
				return true;
			return false;
		}
		#endregion
		#endregion

		#region btnOK_Click and Helper Functions
		/// <summary>
		/// A null ResultTable means no filter, and ApplyFilter has already closed the form in that
		/// case. An empty result keeps the dialog open so the user can change the criteria.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.ApplyFilter();
			if (this.ResultTable != null && this.ResultTable.Rows.Count <= 0)
				MessageBox.Show("No journeys were found that match the specified filter criteria.", "No Journeys Found");
			else
				this.Close();
		}
		/// <summary>
		/// For example, with location 5 ticked, "Are ..." ticked with Closed unticked, and an empty
		/// journeyerFilterString, strFilter becomes " AND intLocationID = 5 AND blnClosed = False".
		/// Once the leading " AND " is removed, the query is "SELECT * FROM tblJourney WHERE
		/// intLocationID = 5 AND blnClosed = False".
		/// </summary>
		public void ApplyFilter()
		{
			// get the current value of the combo boxes
			if (this.cmbAnimal.SelectedIndex >= 0)
				MemberID = (int)this.cmbAnimal.SelectedValue;
			else
				MemberID = -1;
			if (this.cmbLocation.SelectedIndex >= 0)
				LocationID = (int)this.cmbLocation.SelectedValue;
			else
				LocationID = -1;
			if (this.cmbType.SelectedIndex >= 0)
				TypeID = (int)this.cmbType.SelectedValue;
			else
				TypeID = -1;

			// With nothing ticked, the old result is dropped and the dialog closes, which signals
			// "show everything" to the caller.
			if (!this.IsFilterApplied())
			{
				// no filter is applied; return everything
				if (this.ResultTable != null)
					this.ResultTable.Dispose();
				this.ResultTable = null;
				this.Close();
			}
			else
			{
				if (this.ResultTable != null)
					this.ResultTable.Rows.Clear();

				// find all Journeys that match the filter criteria
				string strSQL;
				string strFilter = GetSQLFilter("");
				if (this.chkLocation.Checked)
					strFilter = strFilter + " AND intLocationID = " + LocationID.ToString();
				if (this.chkType.Checked)
					strFilter = strFilter + " AND intTypeID = " + TypeID.ToString();
                if (this.chkClosedOpt.Checked)
                    strFilter = strFilter + " AND blnClosed = " + this.chkClosed.Checked.ToString();
                if (this.chkFollowUpOpt.Checked)
                    strFilter = strFilter + " AND blnFollowUp = " + this.chkFollowUp.Checked.ToString();
				if (chkAnimal.Checked)
					strFilter = strFilter + " AND intJourneyID IN (SELECT intJourneyID FROM tblLink_Journey_Cast WHERE intCastID = " + MemberID.ToString() + ")";
				// The dates go between # delimiters as date literals. Both ends are inclusive and
				// carry no time of day.
				if (this.chkDate.Checked)
					strFilter = strFilter + " AND dteDate >= #" + GetFriendlyDate(dteStart.Value) + "# AND dteDate <= #" + GetFriendlyDate(dteEnd.Value) + "#";

                // create the select using the filter; with no journeyer condition the first " AND " goes
                strSQL = "SELECT * FROM tblJourney WHERE " + (strFilter.StartsWith(" AND ") ? strFilter.Substring(5) : strFilter);
				
				// get a new table, discarding the old one
				if (this.ResultTable != null)
					this.ResultTable.Dispose();
				this.ResultTable = this.GetTable(strSQL, "tblJourney");
			}
		}
		/// <summary>
		/// Builds year-month-day without zero padding and drops the time part of the picker value.
		/// </summary>
		private string GetFriendlyDate(System.DateTime dt)
		{ return dt.Year.ToString() + "-" + dt.Month.ToString() + "-" + dt.Day.ToString(); }
		/// <summary>
		/// Returns " AND (" followed by "intJourneyID = n" for each row of ResultTable, joined with
		/// " OR ", then ")" and journeyerFilterString; with rows 3 and 8 it gives " AND
		/// (intJourneyID = 3 OR intJourneyID = 8)". With a null or empty ResultTable it returns
		/// only journeyerFilterString. tablePrefix is put before each column name.
		/// </summary>
		private string GetSQLFilter(string tablePrefix)
		{
			string strTemp = " AND (";
			if (this.ResultTable == null)
				return journeyerFilterString;
			if (this.ResultTable.Rows.Count <= 0)
				return journeyerFilterString;
			else
			{
				for (int cnt = 0; cnt < this.ResultTable.Rows.Count; cnt++)
				{
					if (cnt > 0)
						strTemp = strTemp + " OR ";
					strTemp = strTemp + tablePrefix + "intJourneyID = " + ((int)this.ResultTable.Rows[cnt]["intJourneyID"]).ToString();
				}
				strTemp = strTemp + ")" + journeyerFilterString;
				return strTemp;
			}
		}
		private int ConvertBoolToInt(bool blnBool)
		{
			if (blnBool == true)
				return 1;
			else
				return 0;
		}
		#endregion
		/// <summary>
		/// Only an empty last result is discarded and its ticks cleared; a non-empty ResultTable is
		/// kept, so the caller keeps the filter it had before.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// if we have a valid table that we're not going to pass back... discard everything
			if (this.ResultTable != null && this.ResultTable.Rows.Count <= 0)
			{
				this.ResultTable.Dispose();
				this.ClearFilter();
				this.ResultTable = null;
			}
			this.Close();
		}

		#region UI visible state changes
		private void chkAnimal_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmbAnimal.Enabled = this.chkAnimal.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}
		private void chkLocation_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmbLocation.Enabled = this.chkLocation.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}
		private void chkType_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmbType.Enabled = this.chkType.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}
		private void chkDate_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dteStart.Enabled = this.chkDate.Checked;
			this.dteEnd.Enabled = this.chkDate.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}
		#endregion
		/// <summary>
		/// Only the ticks are cleared; ResultTable stays as it is until OK or ResetFilter is used.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			this.ClearFilter();
			this.btnClear.Enabled = false;
		}
		/// <summary>
		/// Lets the caller remove the filter entirely: the result is disposed and the ticks are
		/// cleared, leaving the "no filter" state.
		/// </summary>
		public void ResetFilter()
		{
			if (this.ResultTable != null)
				this.ResultTable.Dispose();
			this.ClearFilter();
			this.ResultTable = null;
		}
		/// <summary>
		/// Each unticking fires that box's CheckedChanged handler, which disables the linked
		/// controls and updates btnClear.
		/// </summary>
		private void ClearFilter()
		{
			this.chkType.Checked = false;
			this.chkDate.Checked = false;
			this.chkLocation.Checked = false;
			this.chkAnimal.Checked = false;
			this.chkClosedOpt.Checked = false;
			this.chkFollowUpOpt.Checked = false;
		}

		/// <summary>
		/// The value box can be changed only while its option box is ticked, and it is read only in
		/// that case.
		/// </summary>
		private void chkClosedOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			this.chkClosed.Enabled = this.chkClosedOpt.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}

		private void chkFollowUpOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			this.chkFollowUp.Enabled = this.chkFollowUpOpt.Checked;
			this.btnClear.Enabled = this.IsFilterApplied();
		}
	}
}
