/*
 * Edits one person's details in a fixed dialog. The caller fills the public fields, shows the
 * form, and reads the fields back afterwards. Load copies the fields into the controls, and OK
 * copies the controls back. Canceled is set true on every load and becomes false only when OK is
 * pressed with both names filled and some value differing from what was loaded. The OK button
 * stays disabled while either name box is empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Journey
{

	public class frmJourneyer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.TextBox txtFirstName;
		private System.Windows.Forms.GroupBox grpGender;
		private System.Windows.Forms.RadioButton radFemale;
		private System.Windows.Forms.RadioButton radMale;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtLastName;

		/// <summary>
		/// Values exchanged with the caller: set them before showing the form and read them after
		/// it closes.
		/// </summary>
		public string FirstName;
		public string LastName;
		public string Address;
		public string Telephone;
		public string Email;
		public string Gender;
		public string Notes;
		public bool blnJourneyer;
		public bool blnHealer;
		public bool blnTeacher;
		public bool blnClient;

		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtTelephone;
		private System.Windows.Forms.Label label5;
		public bool Edit = false;

		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.GroupBox grpStatus;
		private CheckBox chkJourneyer;
		private CheckBox chkHealer;
		private CheckBox chkTeacher;
		private CheckBox chkClient;

		/// <summary>
		/// Stays true when the dialog closes through Cancel, the close box, or an OK with no
		/// changes.
		/// </summary>
		public bool Canceled;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmJourneyer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			btnCancel = new Button();
			btnOK = new Button();
			label2 = new Label();
			label1 = new Label();
			lblName = new Label();
			txtNotes = new TextBox();
			txtAddress = new TextBox();
			txtFirstName = new TextBox();
			grpGender = new GroupBox();
			radFemale = new RadioButton();
			radMale = new RadioButton();
			label3 = new Label();
			txtLastName = new TextBox();
			label4 = new Label();
			txtTelephone = new TextBox();
			label5 = new Label();
			txtEmail = new TextBox();
			grpStatus = new GroupBox();
			chkClient = new CheckBox();
			chkTeacher = new CheckBox();
			chkHealer = new CheckBox();
			chkJourneyer = new CheckBox();
			grpGender.SuspendLayout();
			grpStatus.SuspendLayout();
			SuspendLayout();

			// btnCancel

			btnCancel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			btnCancel.Location = new Point(312, 352);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(72, 23);
			btnCancel.TabIndex = 20;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// btnOK

			btnOK.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			btnOK.Location = new Point(392, 352);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(64, 23);
			btnOK.TabIndex = 21;
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// label2

			label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new Point(8, 256);
			label2.Name = "label2";
			label2.Size = new Size(100, 16);
			label2.TabIndex = 36;
			label2.Text = "Notes:";
			// 
			// label1

			label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label1.Location = new Point(8, 48);
			label1.Name = "label1";
			label1.Size = new Size(100, 16);
			label1.TabIndex = 35;
			label1.Text = "Address:";
			// 
			// lblName

			lblName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			lblName.Location = new Point(8, 8);
			lblName.Name = "lblName";
			lblName.Size = new Size(100, 16);
			lblName.TabIndex = 34;
			lblName.Text = "* First Name:";
			// 
			// txtNotes

			txtNotes.Location = new Point(8, 272);
			txtNotes.Multiline = true;
			txtNotes.Name = "txtNotes";
			txtNotes.ScrollBars = ScrollBars.Vertical;
			txtNotes.Size = new Size(456, 72);
			txtNotes.TabIndex = 5;
			txtNotes.Text = "";
			// 
			// txtAddress

			txtAddress.Location = new Point(8, 64);
			txtAddress.Multiline = true;
			txtAddress.Name = "txtAddress";
			txtAddress.ScrollBars = ScrollBars.Vertical;
			txtAddress.Size = new Size(336, 88);
			txtAddress.TabIndex = 2;
			txtAddress.Text = "";
			// 
			// txtFirstName

			txtFirstName.Location = new Point(8, 24);
			txtFirstName.MaxLength = 50;
			txtFirstName.Name = "txtFirstName";
			txtFirstName.Size = new Size(160, 20);
			txtFirstName.TabIndex = 0;
			txtFirstName.Text = "";
			// 
			// grpGender

			grpGender.Controls.Add(radFemale);
			grpGender.Controls.Add(radMale);
			grpGender.Location = new Point(352, 16);
			grpGender.Name = "grpGender";
			grpGender.Size = new Size(112, 88);
			grpGender.TabIndex = 32;
			grpGender.TabStop = false;
			grpGender.Text = "Gender";
			// 
			// radFemale

			radFemale.Location = new Point(8, 48);
			radFemale.Name = "radFemale";
			radFemale.Size = new Size(96, 24);
			radFemale.TabIndex = 11;
			radFemale.Text = "Female";
			// 
			// radMale

			radMale.Checked = true;
			radMale.Location = new Point(8, 24);
			radMale.Name = "radMale";
			radMale.Size = new Size(96, 24);
			radMale.TabIndex = 10;
			radMale.TabStop = true;
			radMale.Text = "Male";
			// 
			// label3

			label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label3.Location = new Point(184, 8);
			label3.Name = "label3";
			label3.Size = new Size(100, 16);
			label3.TabIndex = 40;
			label3.Text = "* Last Name:";
			// 
			// txtLastName

			txtLastName.Location = new Point(184, 24);
			txtLastName.MaxLength = 50;
			txtLastName.Name = "txtLastName";
			txtLastName.Size = new Size(160, 20);
			txtLastName.TabIndex = 1;
			txtLastName.Text = "";
			// 
			// label4

			label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label4.Location = new Point(8, 160);
			label4.Name = "label4";
			label4.Size = new Size(100, 16);
			label4.TabIndex = 42;
			label4.Text = "Telephone:";
			// 
			// txtTelephone

			txtTelephone.Location = new Point(8, 176);
			txtTelephone.MaxLength = 30;
			txtTelephone.Name = "txtTelephone";
			txtTelephone.ScrollBars = ScrollBars.Vertical;
			txtTelephone.Size = new Size(184, 20);
			txtTelephone.TabIndex = 3;
			txtTelephone.Text = "";
			// 
			// label5

			label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			label5.Location = new Point(8, 208);
			label5.Name = "label5";
			label5.Size = new Size(100, 16);
			label5.TabIndex = 44;
			label5.Text = "Email:";
			// 
			// txtEmail

			txtEmail.Location = new Point(8, 224);
			txtEmail.MaxLength = 100;
			txtEmail.Name = "txtEmail";
			txtEmail.ScrollBars = ScrollBars.Vertical;
			txtEmail.Size = new Size(328, 20);
			txtEmail.TabIndex = 4;
			txtEmail.Text = "";
			// 
			// grpStatus

			grpStatus.Controls.Add(chkClient);
			grpStatus.Controls.Add(chkTeacher);
			grpStatus.Controls.Add(chkHealer);
			grpStatus.Controls.Add(chkJourneyer);
			grpStatus.Location = new Point(352, 120);
			grpStatus.Name = "grpStatus";
			grpStatus.Size = new Size(112, 128);
			grpStatus.TabIndex = 45;
			grpStatus.TabStop = false;
			grpStatus.Text = "Role";
			// 
			// chkClient

			chkClient.Location = new Point(8, 96);
			chkClient.Name = "chkClient";
			chkClient.Size = new Size(96, 24);
			chkClient.TabIndex = 18;
			chkClient.Text = "Client";
			// 
			// chkTeacher

			chkTeacher.Location = new Point(8, 24);
			chkTeacher.Name = "chkTeacher";
			chkTeacher.Size = new Size(96, 24);
			chkTeacher.TabIndex = 17;
			chkTeacher.Text = "Teacher";
			// 
			// chkHealer

			chkHealer.Location = new Point(8, 48);
			chkHealer.Name = "chkHealer";
			chkHealer.Size = new Size(96, 24);
			chkHealer.TabIndex = 16;
			chkHealer.Text = "Healer";
			// 
			// chkJourneyer

			chkJourneyer.Location = new Point(8, 72);
			chkJourneyer.Name = "chkJourneyer";
			chkJourneyer.Size = new Size(96, 24);
			chkJourneyer.TabIndex = 15;
			chkJourneyer.Text = "Journeyer";
			// 
			// frmJourneyer
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(474, 382);
			Controls.Add(grpStatus);
			Controls.Add(label5);
			Controls.Add(txtEmail);
			Controls.Add(txtTelephone);
			Controls.Add(txtLastName);
			Controls.Add(txtNotes);
			Controls.Add(txtAddress);
			Controls.Add(txtFirstName);
			Controls.Add(label4);
			Controls.Add(label3);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(lblName);
			Controls.Add(grpGender);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			Name = "frmJourneyer";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Shamanic Person Details";
			Load += new EventHandler(frmJourneyer_Load);
			grpGender.ResumeLayout(false);
			grpStatus.ResumeLayout(false);
			ResumeLayout(false);

			// End of generated code
		}
		#endregion

		/// <summary>
		/// A Gender of "F" selects Female, and any other value, including null, selects Male. The
		/// name handlers are attached only after the boxes are filled, so the button state is then
		/// set once explicitly.
		/// </summary>
		private void frmJourneyer_Load(object sender, System.EventArgs e)
		{
			txtFirstName.Text = FirstName;
			txtLastName.Text = LastName;
			txtAddress.Text = Address;
			txtTelephone.Text = Telephone;
			txtEmail.Text = Email;
			txtNotes.Text = Notes;
			chkJourneyer.Checked = blnJourneyer;
			chkHealer.Checked = blnHealer;
			chkTeacher.Checked = blnTeacher;
			chkClient.Checked = blnClient;
			switch (Gender)
			{
				case "F":
					radFemale.Checked = true;
					break;
				default:
					radMale.Checked = true;
					break;
			}
			Canceled = true;
			txtFirstName.TextChanged += new EventHandler(txtName_TextChanged);
			txtLastName.TextChanged += new EventHandler(txtName_TextChanged);
			UpdateOKButtonEnabled();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string gender = "";
			// An empty name moves focus to that box and keeps the dialog open. The first name is
			// checked before the last name.
			if (txtFirstName.Text == "")
			{
				txtFirstName.Focus();
			}
			else if (txtLastName.Text == "")
			{
				txtLastName.Focus();
			}
			else
			{
				// Gender is always written back as "M" or "F". For example, a null Gender loads as
				// Male and OK yields "M", which differs from null, so Canceled becomes false even
				// if nothing was touched.
				if (radMale.Checked)
				{
					gender = "M";
				}
				else
				{
					gender = "F";
				}
				// Fields are overwritten only when something differs, so an unchanged OK closes
				// with Canceled still true.
				if (FirstName != txtFirstName.Text ||
					LastName != txtLastName.Text ||
					Address != txtAddress.Text ||
					Telephone != txtTelephone.Text ||
					Email != txtEmail.Text ||
					Notes != txtNotes.Text ||
					gender != Gender ||
					blnJourneyer != chkJourneyer.Checked ||
					blnHealer != chkHealer.Checked ||
					blnTeacher != chkTeacher.Checked ||
					blnClient != chkClient.Checked)
				{
					FirstName = txtFirstName.Text;
					LastName = txtLastName.Text;
					Address = txtAddress.Text;
					Telephone = txtTelephone.Text;
					Email = txtEmail.Text;
					Notes = txtNotes.Text;
					Gender = gender;
					blnJourneyer = chkJourneyer.Checked;
					blnHealer = chkHealer.Checked;
					blnTeacher = chkTeacher.Checked;
					blnClient = chkClient.Checked;
					Canceled = false;
				}
				Close();
			}
		}


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void txtName_TextChanged(object sender, EventArgs e)
		{
			UpdateOKButtonEnabled();
		}

		/// <summary>
		/// Whitespace-only names count as filled here.
		/// </summary>
		private void UpdateOKButtonEnabled()
		{
			bool okEnabled = false;
			if (txtFirstName.Text.Length > 0 && txtLastName.Text.Length > 0)
			{
				okEnabled = true;
			}
			btnOK.Enabled = okEnabled;
		}
	}
}
