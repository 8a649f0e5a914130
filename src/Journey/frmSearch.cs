using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Journey
{
	/// <summary>
	/// Modeless find box of the main window. The owner sets TableName and CurrentView and calls
	/// ReDisplay; Find Next searches one text column of CurrentView from StartRecord/StartIndex and
	/// hands each match to the owner's SearchFound, which moves the start position on.
	/// </summary>
	public class frmSearch : System.Windows.Forms.Form
	{
		private Label label1;
		private TextBox txtSearch;
		private Label label2;
		private ComboBox cmbLocation;
		private Button btnFind;
		private Button btnClose;
		public string strConnection;
		public string TableName;
		public DataView CurrentView;
		public int StartIndex;
		public int StartRecord;
		/// <summary>
		/// The search locations of TableName as SearchFound names them, and their columns.
		/// </summary>
		private string[] strLocations = new string[0];
		private string[] strColumns = new string[0];
		private Container components = null;

		public frmSearch()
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
			this.txtSearch = new TextBox();
			this.label2 = new Label();
			this.cmbLocation = new ComboBox();
			this.btnFind = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new Size(192, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Find What:";
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new Point(8, 24);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new Size(232, 20);
			this.txtSearch.TabIndex = 0;
			this.txtSearch.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new Size(192, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Look In:";
			// 
			// cmbLocation
			// 
			this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbLocation.Location = new Point(8, 72);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new Size(232, 21);
			this.cmbLocation.TabIndex = 1;
			this.cmbLocation.SelectedIndexChanged += new EventHandler(this.cmbLocation_SelectedIndexChanged);
			// 
			// btnFind
			// 
			this.btnFind.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnFind.Location = new Point(248, 24);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new Size(80, 23);
			this.btnFind.TabIndex = 2;
			this.btnFind.Text = "Find Next";
			this.btnFind.Click += new EventHandler(this.btnFind_Click);
			// 
			// btnClose
			// 
			this.btnClose.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnClose.Location = new Point(248, 72);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(80, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// frmSearch
			// 
			this.AcceptButton = this.btnFind;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(336, 104);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbLocation);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Find";
			this.FormClosing += new FormClosingEventHandler(this.frmSearch_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the locations of TableName, puts the search back at the first record and shows
		/// the form.
		/// </summary>
		public void ReDisplay()
		{
			string[] strCaptions;
			switch (TableName)
			{
				case "tblJourney":
					strLocations = new string[] { "Intention", "Desc" };
					strColumns = new string[] { "strIntention", "strDescription" };
					strCaptions = new string[] { "Intention", "Description" };
					break;
				case "tblPoint":
					strLocations = new string[] { "Point" };
					strColumns = new string[] { "strPoint" };
					strCaptions = new string[] { "Journey Point" };
					break;
				case "tblFutureJourney":
					strLocations = new string[] { "FutureIntention", "FutureNotes" };
					strColumns = new string[] { "strIntention", "strNotes" };
					strCaptions = new string[] { "Intention", "Notes" };
					break;
				case "tblHealing":
					strLocations = new string[] { "HealingDesc", "HealingNotes" };
					strColumns = new string[] { "strDesc", "strClient" };
					strCaptions = new string[] { "Description", "Client Comments" };
					break;
				default:
					strLocations = new string[] { "WorkshopDesc", "WorkshopNotes" };
					strColumns = new string[] { "strDesc", "strNotes" };
					strCaptions = new string[] { "Description", "Notes" };
					break;
			}
			cmbLocation.Items.Clear();
			cmbLocation.Items.AddRange(strCaptions);
			// The index may already be 0, when no change event fires, so the start is reset here too.
			cmbLocation.SelectedIndex = 0;
			StartRecord = 0;
			StartIndex = 0;
			this.Show();
			this.Activate();
			txtSearch.Focus();
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			string strSearch = txtSearch.Text;
			if (strSearch == "" || CurrentView == null || cmbLocation.SelectedIndex < 0)
				return;
			string strColumn = strColumns[cmbLocation.SelectedIndex];
			for (int i = StartRecord; i < CurrentView.Count; i++)
			{
				string strText = CurrentView[i][strColumn].ToString();
				int intStart = (i == StartRecord) ? StartIndex : 0;
				if (intStart >= strText.Length)
					continue;
				int intFound = strText.IndexOf(strSearch, intStart, StringComparison.CurrentCultureIgnoreCase);
				if (intFound >= 0)
				{
					// SearchFound moves StartIndex/StartRecord on from the matched record.
					StartRecord = i;
					((frmJourneyList)this.Owner).SearchFound(this, strLocations[cmbLocation.SelectedIndex], i, intFound, strSearch);
					return;
				}
			}
			MessageBox.Show("No more matches for \"" + strSearch + "\". The next search starts at the top.", "Find");
			StartRecord = 0;
			StartIndex = 0;
		}

		private void cmbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			StartRecord = 0;
			StartIndex = 0;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// The owner keeps this one form for all its searches, so closing it by hand only hides it.
		/// </summary>
		private void frmSearch_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}
	}
}
