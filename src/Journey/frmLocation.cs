/*
 * Edits a location name and its notes. Load copies LocationText and Notes into the text boxes. OK
 * requires a non-empty location and copies both texts back, clearing Canceled, only when either
 * differs. Cancel closes with Canceled set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Journey
{
    /// <summary>
    /// Dialog that edits one location; the caller sets the public fields first and reads them back
    /// only when Canceled is false.
    /// </summary>
    public class frmLocation : System.Windows.Forms.Form
    {
        private Button btnCancel;
        private Button btnOK;
        private Label lblLocation;
        private TextBox txtLocation;
        private Label label1;
        private TextBox txtNotes;
        public string LocationText;
        public string Notes;
        public bool Edit;
        /// <summary>
        /// Stays true unless OK is pressed with a field changed.
        /// </summary>
        public bool Canceled;
        private Container components = null;

        public frmLocation()
        {
            InitializeComponent();
            LocationText = "";
            Notes = "";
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
            this.lblLocation = new Label();
            this.txtLocation = new TextBox();
            this.label1 = new Label();
            this.txtNotes = new TextBox();
            SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new System.Drawing.Point(200, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnOK.Location = new System.Drawing.Point(280, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // lblLocation
            //
            this.lblLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLocation.Location = new System.Drawing.Point(8, 8);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(100, 16);
            this.lblLocation.TabIndex = 10;
            this.lblLocation.Text = "* Location:";
            //
            // txtLocation
            //
            this.txtLocation.Location = new System.Drawing.Point(8, 24);
            this.txtLocation.MaxLength = 50;
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(336, 20);
            this.txtLocation.TabIndex = 0;
            this.txtLocation.Text = "";
            //
            // label1
            //
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 11;
            this.label1.Text = "Notes:";
            //
            // txtNotes
            //
            this.txtNotes.Location = new System.Drawing.Point(8, 72);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(336, 88);
            this.txtNotes.TabIndex = 1;
            this.txtNotes.Text = "";
            //
            // frmLocation
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(354, 200);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLocation);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLocation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Location";
            this.Load += new System.EventHandler(this.frmLocation_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This runs once when the form first loads, so fields set after that point do not reach
        /// the controls.
        /// </summary>
        private void frmLocation_Load(object sender, System.EventArgs e)
        {
            txtLocation.Text = LocationText;
            txtNotes.Text = Notes;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // An empty location keeps the dialog open with focus on that box; notes may be empty.
            if (txtLocation.Text == "")
            {
                txtLocation.Focus();
                return;
            }
            // When neither text changed, the form closes with Canceled still true and the fields
            // untouched.
            if (LocationText != txtLocation.Text || Notes != txtNotes.Text)
            {
                LocationText = txtLocation.Text;
                Notes = txtNotes.Text;
                Canceled = false;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Canceled = true;
            this.Close();
        }
    }
}
