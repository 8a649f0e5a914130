using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Journey
{
	/// <summary>
	/// Dialog that edits one journey member. The caller fills the public fields and dtTypes (rows of
	/// tblCastType) before showing it and reads them back only when Canceled is false.
	/// </summary>
	public class frmCast : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.GroupBox grpGender;
		private System.Windows.Forms.RadioButton radMale;
		private System.Windows.Forms.RadioButton radFemale;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtNotes;

		public DataTable dtTypes;
		public bool Edit;
		public int CastTypeID;
		public string CastName;
		public string Desc;
		public string Gender;
		public string Notes;
		public bool Canceled;

		private System.ComponentModel.Container components = null;

		public frmCast()
		{
			InitializeComponent();

			CastName = "";
			Desc = "";
			Gender = "";
			Notes = "";
			// The dialog starts canceled; only OK with some field changed clears this.
			Canceled = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.grpGender = new System.Windows.Forms.GroupBox();
			this.radMale = new System.Windows.Forms.RadioButton();
			this.radFemale = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.grpGender.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(240, 296);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(320, 296);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 23);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.txtName.Size = new System.Drawing.Size(256, 20);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "* Member Type:";
			// 
			// cmbType
			// 
			this.cmbType.Location = new System.Drawing.Point(8, 72);
			this.cmbType.MaxDropDownItems = 16;
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(256, 21);
			this.cmbType.TabIndex = 1;
			// 
			// grpGender
			// 
			this.grpGender.Controls.Add(this.radFemale);
			this.grpGender.Controls.Add(this.radMale);
			this.grpGender.Location = new System.Drawing.Point(272, 8);
			this.grpGender.Name = "grpGender";
			this.grpGender.Size = new System.Drawing.Size(112, 88);
			this.grpGender.TabIndex = 2;
			this.grpGender.TabStop = false;
			this.grpGender.Text = "Gender";
			// 
			// radMale
			// 
			this.radMale.Checked = true;
			this.radMale.Location = new System.Drawing.Point(8, 24);
			this.radMale.Name = "radMale";
			this.radMale.Size = new System.Drawing.Size(96, 24);
			this.radMale.TabIndex = 0;
			this.radMale.TabStop = true;
			this.radMale.Text = "Male";
			// 
			// radFemale
			// 
			this.radFemale.Location = new System.Drawing.Point(8, 48);
			this.radFemale.Name = "radFemale";
			this.radFemale.Size = new System.Drawing.Size(96, 24);
			this.radFemale.TabIndex = 1;
			this.radFemale.Text = "Female";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 22;
			this.label2.Text = "Description:";
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(8, 120);
			this.txtDesc.Multiline = true;
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDesc.Size = new System.Drawing.Size(376, 72);
			this.txtDesc.TabIndex = 3;
			this.txtDesc.Text = "";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.txtNotes.Size = new System.Drawing.Size(376, 72);
			this.txtNotes.TabIndex = 4;
			this.txtNotes.Text = "";
			// 
			// frmCast
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 328);
			this.Controls.Add(this.txtNotes);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtDesc);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.grpGender);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmCast";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Journey Member";
			this.Load += new System.EventHandler(this.frmCast_Load);
			this.grpGender.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmCast_Load(object sender, System.EventArgs e)
		{
			// dtTypes must be set before the form loads. It needs an int column intCastTypeID and
			// a column strCastType.
			cmbType.DataSource = dtTypes;
			cmbType.DisplayMember = "strCastType";
			cmbType.ValueMember = "intCastTypeID";
			// With no matching ID the binding's first type stays selected.
			for(int i = 0; i < dtTypes.Rows.Count; i++)
			{
				if((int)dtTypes.Rows[i]["intCastTypeID"] == CastTypeID)
				{
					cmbType.SelectedIndex = i;
					break;
				}
			}
			txtName.Text = CastName;
			txtDesc.Text = Desc;
			txtNotes.Text = Notes;
			if(Gender == "F")
				radFemale.Checked = true;
			else
				radMale.Checked = true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int TypeID = 0;
			// Gender is stored as "M" or "F". On load, anything but "F" shows as Male.
			string gender = "M";

			// SelectedValue is null when dtTypes has no rows. TypeID then stays 0, and OK only
			// focuses the list.
			if(cmbType.SelectedValue != null) TypeID = (int)cmbType.SelectedValue;
			if(radFemale.Checked) gender = "F";

			if(txtName.Text == "") txtName.Focus();
			else if(TypeID <= 0) cmbType.Focus();
			else
			{
				// OK with nothing changed closes the dialog but leaves Canceled true, so the
				// caller keeps its values.
				if((CastName != txtName.Text) ||
					(CastTypeID != TypeID) ||
					(Desc != txtDesc.Text) ||
					(Notes != txtNotes.Text) ||
					(Gender != gender))
				{
					CastName = txtName.Text;
					CastTypeID = TypeID;
					Desc = txtDesc.Text;
					Notes = txtNotes.Text;
					Gender = gender;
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
