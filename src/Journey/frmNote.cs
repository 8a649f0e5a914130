/*
 * Edits one journey point in a modal dialog: its name, its description, its point type, the spirit
 * it came from and two flags. Before showing the dialog, the caller fills the public fields,
 * including dtCastList and strConnection. Load copies those fields into the controls and loads the
 * point types from tblPointType. OK writes the control values back into the public fields and
 * clears Canceled only when something differs from what was passed in, so the caller reads the
 * fields after ShowDialog and checks Canceled.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System;

namespace Journey
{
    public class frmNote : System.Windows.Forms.Form
    {
        private Button btnCancel;
        private Button btnOK;
        private Label lblName;
        private TextBox txtName;
        private Label label1;
        private Label label2;
        private ComboBox cmbCast;
        /// <summary>
        /// Needs intCastID and strName columns. Row i appears as combo item i+1, because item 0 is
        /// the placeholder.
        /// </summary>
        public DataTable dtCastList;
        private DataTable dtTypes;
        public string strConnection;
        public string PointName;
        public string Desc;
        public int JourneyID;
        public int CastID;
        public int PointTypeID;
        public bool PointClosed;
        public bool Important;
        public bool Edit;
        private TextBox txtPoint;
        private Label label3;
        private ComboBox cmbType;
        public bool Canceled;
        private OleDbConnection cnConnection;
        private CheckBox chkClosed;
        private CheckBox chkImportant;
        private OleDbDataAdapter daAdapter;
        private Container components = null;

        public frmNote()
        {
            InitializeComponent();
            daAdapter = new OleDbDataAdapter();
            dtCastList = new DataTable();
            Edit = false;
            PointName = "";
            Desc = "";
            JourneyID = 0;
            PointTypeID = 0;
            CastID = 0;
            // Defaults to true, so closing the dialog any way other than OK with changes counts as
            // cancelled.
            Canceled = true;
            PointClosed = false;
            Important = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.txtPoint = new TextBox();
            this.label1 = new Label();
            this.cmbCast = new ComboBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.cmbType = new ComboBox();
            this.chkClosed = new CheckBox();
            this.chkImportant = new CheckBox();
            SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new System.Drawing.Point(200, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOK.Location = new System.Drawing.Point(280, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // lblName
            //
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblName.Location = new System.Drawing.Point(8, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 16);
            this.lblName.TabIndex = 43;
            this.lblName.Text = "* Name:";
            //
            // txtName
            //
            this.txtName.Location = new System.Drawing.Point(8, 24);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(336, 20);
            this.txtName.TabIndex = 0;
            this.txtName.Text = "";
            //
            // txtPoint
            //
            this.txtPoint.Location = new System.Drawing.Point(8, 168);
            this.txtPoint.Multiline = true;
            this.txtPoint.Name = "txtPoint";
            this.txtPoint.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPoint.Size = new System.Drawing.Size(336, 64);
            this.txtPoint.TabIndex = 3;
            this.txtPoint.Text = "";
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(8, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 47;
            this.label1.Text = "* Point:";
            //
            // cmbCast
            //
            this.cmbCast.Location = new System.Drawing.Point(8, 120);
            this.cmbCast.MaxDropDownItems = 16;
            this.cmbCast.Name = "cmbCast";
            this.cmbCast.Size = new System.Drawing.Size(272, 21);
            this.cmbCast.TabIndex = 2;
            //
            // label2
            //
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(8, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 49;
            this.label2.Text = "* Received From:";
            //
            // label3
            //
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.TabIndex = 51;
            this.label3.Text = "* Point Type:";
            //
            // cmbType
            //
            this.cmbType.Location = new System.Drawing.Point(8, 72);
            this.cmbType.MaxDropDownItems = 16;
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(272, 21);
            this.cmbType.TabIndex = 1;
            //
            // chkClosed
            //
            this.chkClosed.Location = new System.Drawing.Point(8, 240);
            this.chkClosed.Name = "chkClosed";
            this.chkClosed.Size = new System.Drawing.Size(80, 24);
            this.chkClosed.TabIndex = 4;
            this.chkClosed.Text = "Closed";
            //
            // chkImportant
            //
            this.chkImportant.Location = new System.Drawing.Point(88, 240);
            this.chkImportant.Name = "chkImportant";
            this.chkImportant.Size = new System.Drawing.Size(96, 24);
            this.chkImportant.TabIndex = 5;
            this.chkImportant.Text = "Important";
            //
            // frmNote
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(354, 272);
            this.Controls.Add(this.chkImportant);
            this.Controls.Add(this.chkClosed);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbCast);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPoint);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmNote";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Journey Point";
            this.Load += new System.EventHandler(this.frmNote_Load);
            this.ResumeLayout(false);
        }

        private void frmNote_Load(object sender, System.EventArgs e)
        {
            // Marking every key press as handled stops typed text in both combos, so values can
            // only be picked from the lists.
            cmbType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
            cmbCast.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmb_KeyPress);
            cnConnection = new OleDbConnection(strConnection);
            txtName.Text = PointName;
            txtPoint.Text = Desc;
            chkClosed.Checked = PointClosed;
            chkImportant.Checked = Important;
            // The cast combo is filled before UpdateSelectedCastMember runs, because that method
            // sets indexes into these items.
            FillControlWithNames(dtCastList, cmbCast, "strName");
            UpdateSelectedCastMember(CastID);
            PopulateTypeList();
            // The change handlers are attached after the fields have been copied into the
            // controls, so those initial assignments do not fire them. The OK state is then
            // computed once explicitly.
            txtName.TextChanged += new System.EventHandler(txtName_TextChanged);
            txtPoint.TextChanged += new System.EventHandler(txtName_TextChanged);
            cmbCast.SelectedIndexChanged += new System.EventHandler(txtName_TextChanged);
            UpdateOKButtonEnabled();
        }

        private void FillControlWithNames(DataTable dtTable, ComboBox control, string strField)
        {
            control.Items.Clear();
            // Item 0 stands for CastID 0, meaning no specific spirit.
            control.Items.Add("<Not Related To A Specific Spirit>");
            for (int i = 0; i <= dtTable.Rows.Count - 1; i++)
                control.Items.Add(dtTable.Rows[i][strField]);
            control.SelectedIndex = 0;
        }

        private void cmb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void PopulateTypeList()
        {
            dtTypes = GetTable("SELECT intPointTypeID, strPointType FROM tblPointType ORDER BY strPointType", "tblPointType");
            cmbType.DataSource = dtTypes;
            cmbType.DisplayMember = "strPointType";
            cmbType.ValueMember = "intPointTypeID";
            // Binding gives the combo a default selection, which is then moved to the passed
            // PointTypeID when one is set.
            UpdateSelectedType(PointTypeID);
        }

        private DataTable GetTable(string strSelect, string strTableName)
        {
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
                daAdapter.SelectCommand.Dispose();
            }
            return dtReturn;
        }

        private void UpdateSelectedType(int ID)
        {
            // An ID of 0 or less keeps the selection that binding chose.
            if (ID <= 0)
                return;
            for (int i = 0; i <= dtTypes.Rows.Count - 1; i++)
            {
                if ((int)dtTypes.Rows[i]["intPointTypeID"] == ID)
                    cmbType.SelectedIndex = i;
            }
        }

        /// <summary>
        /// An ID of 0 selects the placeholder, and a positive ID selects its row offset by one. For
        /// example, a match in row 3 selects item 4. A negative ID, or no match, leaves the
        /// selection unchanged.
        /// </summary>
        private void UpdateSelectedCastMember(int ID)
        {
            if (ID < 0)
                return;
            if (ID == 0)
                cmbCast.SelectedIndex = 0;
            else
            {
                for (int i = 0; i <= dtCastList.Rows.Count - 1; i++)
                {
                    if ((int)dtCastList.Rows[i]["intCastID"] == ID)
                        cmbCast.SelectedIndex = i + 1;
                }
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            int CastMemberID = 0;
            if (txtName.Text == "")
            {
                txtName.Focus();
                return;
            }
            if (txtPoint.Text == "")
            {
                txtPoint.Focus();
                return;
            }
            // With no point types there is none to choose, so the dialog stays open too.
            if (cmbType.SelectedIndex < 0)
            {
                cmbType.Focus();
                return;
            }
            // The combo index minus one maps back to a dtCastList row, and index 0 keeps
            // CastMemberID at 0.
            if (cmbCast.SelectedIndex > 0)
                CastMemberID = (int)dtCastList.Rows[cmbCast.SelectedIndex - 1]["intCastID"];

            // If every value equals what was passed in, the dialog closes with Canceled unchanged,
            // so the caller saves nothing.
            if (((PointName != txtName.Text || Desc != txtPoint.Text) || (CastID != CastMemberID) || (PointTypeID != (int)cmbType.SelectedValue) || chkClosed.Checked != PointClosed) || chkImportant.Checked != Important)
            {
                PointName = txtName.Text;
                Desc = txtPoint.Text;
                CastID = CastMemberID;
                PointTypeID = (int)cmbType.SelectedValue;
                PointClosed = chkClosed.Checked;
                Important = chkImportant.Checked;
                Canceled = false;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Canceled = true;
            this.Close();
        }

        private void txtName_TextChanged(object sender, System.EventArgs e)
        {
            UpdateOKButtonEnabled();
        }

        private void UpdateOKButtonEnabled()
        {
            bool blnEnabled = false;
            // The non-short-circuit & evaluates all three tests. The placeholder at index 0 counts
            // as a cast choice, and the type selection is checked in btnOK_Click instead.
            if (txtName.Text.Length > 0 & txtPoint.Text.Length > 0 & cmbCast.SelectedIndex >= 0)
                blnEnabled = true;
            btnOK.Enabled = blnEnabled;
        }
    }
}
