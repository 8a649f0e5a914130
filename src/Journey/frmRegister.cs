using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Journey
{
	/// <summary>
	/// Registration check. The caller sets RegisterCode (the stored RegCode setting) and asks
	/// IsRegistered. No registration rule is known, so no code is recognised and the check never
	/// passes.
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form
	{
		private Label label1;
		private TextBox txtCode;
		private Button btnOK;
		private Button btnCancel;
		public string RegisterCode;
		public bool Canceled;
		private Container components = null;

		public frmRegister()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			RegisterCode = "";
			Canceled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.label1 = new Label();
			this.txtCode = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new Size(192, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Registration Code:";
			// 
			// txtCode
			// 
			this.txtCode.Location = new Point(8, 24);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new Size(304, 20);
			this.txtCode.TabIndex = 0;
			this.txtCode.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnOK.Location = new Point(248, 56);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(64, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new Point(176, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(64, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// frmRegister
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(320, 88);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmRegister";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Register";
			this.Load += new EventHandler(this.frmRegister_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmRegister_Load(object sender, System.EventArgs e)
		{
			txtCode.Text = RegisterCode;
		}

		/// <summary>
		/// No registration rule is known, so no code is recognised: always false.
		/// </summary>
		public bool IsRegistered()
		{
			return false;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			RegisterCode = txtCode.Text;
			Canceled = false;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
