using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Journey
{
	/// <summary>
	/// About box: the program's name and version.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private Label lblName;
		private Label lblVersion;
		private Button btnOK;
		private Container components = null;

		public frmAbout()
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
			// components stays null unless the designer adds components, so it is checked before
			// disposing.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblName = new Label();
			this.lblVersion = new Label();
			this.btnOK = new Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblName.Location = new Point(8, 16);
			this.lblName.Name = "lblName";
			this.lblName.Size = new Size(264, 24);
			this.lblName.TabIndex = 1;
			this.lblName.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblVersion.Location = new Point(8, 48);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(264, 16);
			this.lblVersion.TabIndex = 2;
			this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnOK.Location = new Point(108, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(64, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(280, 112);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Name and version come from the assembly attributes and are read when the form loads.
			lblName.Text = Application.ProductName;
			lblVersion.Text = "Version " + Application.ProductVersion;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
