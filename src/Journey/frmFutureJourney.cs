/*
 * Edits one planned journey. Load copies the public fields and the optional font into the
 * controls. OK checks that the name and intention are filled in, then copies the controls back to
 * the fields and clears Canceled only when something differs. Both buttons close the form. The
 * public fields must be set before the form loads, because Load is the only place they reach the
 * controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Journey
{
    /// <summary>
    /// Dialog that edits one planned journey; the caller sets the public fields first and reads
    /// them back only when Canceled is false.
    /// </summary>
    public class frmFutureJourney : System.Windows.Forms.Form
    {
        private Button btnCancel;
        private Button btnOK;
        private Label lblName;
        private TextBox txtName;
        private Label label1;
        private DateTimePicker dteDate;
        private CheckBox chkActioned;
        private Label label2;
        private TextBox txtIntention;
        private Label label3;
        private TextBox txtNotes;
        public int JourneyID;
        public int JourneyerID;
        public bool Edit;
        public string JourneyName;
        public string Intention;
        public string Notes;
        public DateTime StartDate;
        public bool Actioned;
        /// <summary>
        /// When set, this font applies only to the two multi-line boxes; the name box and date
        /// picker keep their designer fonts.
        /// </summary>
        public System.Drawing.Font font;
        /// <summary>
        /// Stays true unless OK is pressed with a field changed.
        /// </summary>
        public bool Canceled;
        private Container components = null;

        public frmFutureJourney()
        {
            InitializeComponent();
            JourneyName = "";
            Intention = "";
            Notes = "";
            StartDate = System.DateTime.Today;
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
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.label1 = new Label();
            this.dteDate = new DateTimePicker();
            this.chkActioned = new CheckBox();
            this.label2 = new Label();
            this.txtIntention = new TextBox();
            this.label3 = new Label();
            this.txtNotes = new TextBox();
            SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new System.Drawing.Point(312, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOK.Location = new System.Drawing.Point(392, 336);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // lblName
            //
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblName.Location = new System.Drawing.Point(8, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 16);
            this.lblName.TabIndex = 20;
            this.lblName.Text = "* Name:";
            //
            // txtName
            //
            this.txtName.Location = new System.Drawing.Point(8, 24);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(272, 20);
            this.txtName.TabIndex = 0;
            this.txtName.Text = "";
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(288, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 21;
            this.label1.Text = "* Date:";
            //
            // dteDate
            //
            this.dteDate.Location = new System.Drawing.Point(288, 24);
            this.dteDate.Name = "dteDate";
            this.dteDate.Size = new System.Drawing.Size(168, 20);
            this.dteDate.TabIndex = 1;
            //
            // chkActioned
            //
            this.chkActioned.Location = new System.Drawing.Point(8, 336);
            this.chkActioned.Name = "chkActioned";
            this.chkActioned.Size = new System.Drawing.Size(96, 24);
            this.chkActioned.TabIndex = 4;
            this.chkActioned.Text = "Actioned";
            //
            // label2
            //
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 22;
            this.label2.Text = "* Intention:";
            //
            // txtIntention
            //
            this.txtIntention.Location = new System.Drawing.Point(8, 72);
            this.txtIntention.Multiline = true;
            this.txtIntention.Name = "txtIntention";
            this.txtIntention.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtIntention.Size = new System.Drawing.Size(448, 120);
            this.txtIntention.TabIndex = 2;
            this.txtIntention.Text = "";
            //
            // label3
            //
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(8, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "Notes:";
            //
            // txtNotes
            //
            this.txtNotes.Location = new System.Drawing.Point(8, 216);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(448, 112);
            this.txtNotes.TabIndex = 3;
            this.txtNotes.Text = "";
            //
            // frmFutureJourney
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(466, 368);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtIntention);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkActioned);
            this.Controls.Add(this.dteDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmFutureJourney";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Future Journey";
            this.Load += new System.EventHandler(this.frmFutureJourney_Load);
            this.ResumeLayout(false);
        }

        private void frmFutureJourney_Load(object sender, System.EventArgs e)
        {
            if (font != null)
            {
                txtIntention.Font = font;
                txtNotes.Font = font;
            }
            txtName.Text = JourneyName;
            txtIntention.Text = Intention;
            txtNotes.Text = Notes;
            // The constructor defaults StartDate to today, so a new journey opens on today's date.
            dteDate.Value = StartDate;
            chkActioned.Checked = Actioned;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // An empty name or intention keeps the dialog open and moves focus to the first empty
            // field, checking the name before the intention; Notes may be empty.
            if (txtName.Text == "") txtName.Focus();
            else if (txtIntention.Text == "") txtIntention.Focus();
            else
            {
                // If nothing changed, pressing OK closes the form with Canceled still true, so the
                // caller sees the same result as Cancel.
                if (JourneyName != txtName.Text || Intention != txtIntention.Text || Notes != txtNotes.Text ||
                    StartDate != dteDate.Value || Actioned != chkActioned.Checked)
                {
                    JourneyName = txtName.Text;
                    Intention = txtIntention.Text;
                    Notes = txtNotes.Text;
                    StartDate = dteDate.Value;
                    Actioned = chkActioned.Checked;
                    Canceled = false;
                }
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Canceled = true;
            this.Close();
        }
    }
}
