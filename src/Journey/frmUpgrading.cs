using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Journey
{
	/// <summary>
	/// Modeless notice shown while the database is upgraded; the caller closes it when done.
	/// </summary>
	public class frmUpgrading : System.Windows.Forms.Form
	{
		private Label label1;
		private Container components = null;

		public frmUpgrading()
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
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new Size(304, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "Upgrading the database, please wait...";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// frmUpgrading
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(320, 64);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "frmUpgrading";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Upgrading";
			this.Shown += new EventHandler(this.frmUpgrading_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmUpgrading_Shown(object sender, System.EventArgs e)
		{
			// The upgrade runs on this thread right after Show, so the notice paints itself now.
			Application.DoEvents();
		}
	}
}
