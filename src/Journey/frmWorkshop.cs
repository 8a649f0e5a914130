/*
 * Edits one workshop: the caller fills the public fields and cnConnection, shows the form, and
 * reads the fields back afterwards. On Load, GetTable fills the type and partner combo boxes from
 * the database, SetSelected picks the rows matching TypeID and PartnerID, and the other fields are
 * copied into the controls. OK needs a name, a type and a partner. It copies the controls back
 * into the fields and clears Canceled only when something differs. Cancel, or OK with no change,
 * leaves Canceled true.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System;

namespace Journey
{
	/// <summary>
	/// Dialog that edits one workshop; the caller sets the public fields and cnConnection first and
	/// reads them back only when Canceled is false. The type comes from tblWorkshopType and the
	/// partner from tblJourneyer; both are required.
	/// </summary>
	public class frmWorkshop : System.Windows.Forms.Form
	{
		private Button btnCancel;
		private Button btnOK;
		private Label lblName;
		private TextBox txtName;
		private Label label1;
		private DateTimePicker dteDate;
		private Label label2;
		private ComboBox cmbType;
		private GroupBox grpReceived;
		private RadioButton radReceived;
		private RadioButton radGiven;
		private Label lblPartner;
		private ComboBox cmbPartner;
		private Label label3;
		private TextBox txtDesc;
		private Label label4;
		private TextBox txtNotes;
		public int JourneyerID;
		public bool Edit;
		public string WorkshopName;
		public string Desc;
		public string Notes;
		public DateTime WorkshopDate;
		public bool Received;
		public int PartnerID;
		public int TypeID;
		/// <summary>
		/// Applied only to the description and notes boxes on Load; null keeps the designer font.
		/// </summary>
		public System.Drawing.Font font;
		public OleDbConnection cnConnection;
		/// <summary>
		/// Stays true unless OK is pressed with a field changed.
		/// </summary>
		public bool Canceled;
		/// <summary>
		/// Shared by both GetTable calls; each call gives it a new SelectCommand and disposes that
		/// command afterwards.
		/// </summary>
		private OleDbDataAdapter daAdapter;
		private DataTable dtTypes, dtPartners;
		private Container components = null;

		public frmWorkshop()
		{
			InitializeComponent();
			daAdapter = new OleDbDataAdapter();
			WorkshopName = "";
			Desc = "";
			Notes = "";
			// A workshop the caller doesn't fill in opens on today's date.
			WorkshopDate = System.DateTime.Today;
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
			this.label2 = new Label();
			this.cmbType = new ComboBox();
			this.grpReceived = new GroupBox();
			this.radReceived = new RadioButton();
			this.radGiven = new RadioButton();
			this.lblPartner = new Label();
			this.cmbPartner = new ComboBox();
			this.label3 = new Label();
			this.txtDesc = new TextBox();
			this.label4 = new Label();
			this.txtNotes = new TextBox();
			this.grpReceived.SuspendLayout();
			SuspendLayout();
			//
			// btnCancel
			//
			this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.btnCancel.Location = new System.Drawing.Point(312, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// btnOK
			//
			this.btnOK.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.btnOK.Location = new System.Drawing.Point(392, 384);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(64, 23);
			this.btnOK.TabIndex = 9;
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
			// label2
			//
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 22;
			this.label2.Text = "* Workshop Type:";
			//
			// cmbType
			//
			this.cmbType.Location = new System.Drawing.Point(8, 72);
			this.cmbType.MaxDropDownItems = 16;
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(272, 21);
			this.cmbType.TabIndex = 2;
			//
			// grpReceived
			//
			this.grpReceived.Controls.Add(this.radGiven);
			this.grpReceived.Controls.Add(this.radReceived);
			this.grpReceived.Location = new System.Drawing.Point(288, 56);
			this.grpReceived.Name = "grpReceived";
			this.grpReceived.Size = new System.Drawing.Size(168, 88);
			this.grpReceived.TabIndex = 3;
			this.grpReceived.TabStop = false;
			this.grpReceived.Text = "Workshop";
			//
			// radReceived
			//
			this.radReceived.Location = new System.Drawing.Point(8, 24);
			this.radReceived.Name = "radReceived";
			this.radReceived.Size = new System.Drawing.Size(96, 24);
			this.radReceived.TabIndex = 0;
			this.radReceived.Text = "Attended";
			//
			// radGiven
			//
			this.radGiven.Checked = true;
			this.radGiven.Location = new System.Drawing.Point(8, 48);
			this.radGiven.Name = "radGiven";
			this.radGiven.Size = new System.Drawing.Size(96, 24);
			this.radGiven.TabIndex = 1;
			this.radGiven.TabStop = true;
			this.radGiven.Text = "Given";
			//
			// lblPartner
			//
			this.lblPartner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblPartner.Location = new System.Drawing.Point(8, 104);
			this.lblPartner.Name = "lblPartner";
			this.lblPartner.Size = new System.Drawing.Size(200, 16);
			this.lblPartner.TabIndex = 23;
			this.lblPartner.Text = "* Partner:";
			//
			// cmbPartner
			//
			this.cmbPartner.Location = new System.Drawing.Point(8, 120);
			this.cmbPartner.MaxDropDownItems = 16;
			this.cmbPartner.Name = "cmbPartner";
			this.cmbPartner.Size = new System.Drawing.Size(272, 21);
			this.cmbPartner.TabIndex = 4;
			//
			// label3
			//
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label3.Location = new System.Drawing.Point(8, 152);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 24;
			this.label3.Text = "Description:";
			//
			// txtDesc
			//
			this.txtDesc.Location = new System.Drawing.Point(8, 168);
			this.txtDesc.Multiline = true;
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDesc.Size = new System.Drawing.Size(448, 96);
			this.txtDesc.TabIndex = 5;
			this.txtDesc.Text = "";
			//
			// label4
			//
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label4.Location = new System.Drawing.Point(8, 272);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(200, 16);
			this.label4.TabIndex = 25;
			this.label4.Text = "Notes:";
			//
			// txtNotes
			//
			this.txtNotes.Location = new System.Drawing.Point(8, 288);
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtNotes.Size = new System.Drawing.Size(448, 88);
			this.txtNotes.TabIndex = 6;
			this.txtNotes.Text = "";
			//
			// frmWorkshop
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(466, 416);
			this.Controls.Add(this.txtNotes);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtDesc);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cmbPartner);
			this.Controls.Add(this.lblPartner);
			this.Controls.Add(this.grpReceived);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dteDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmWorkshop";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workshop";
			this.Load += new System.EventHandler(this.frmWorkshop_Load);
			this.grpReceived.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void frmWorkshop_Load(object sender, System.EventArgs e)
		{
			if (font != null)
			{
				txtDesc.Font = font;
				txtNotes.Font = font;
			}
			// Each table is bound before SetSelected runs, since SelectedIndex can only point at
			// items the combo already holds; the partners below keep the same order.
			dtTypes = GetTable("SELECT intWorkshopTypeID, strType FROM tblWorkshopType ORDER BY strType", "tblWorkshopType");
			cmbType.DataSource = dtTypes;
			cmbType.DisplayMember = "strType";
			cmbType.ValueMember = "intWorkshopTypeID";
			SetSelected(cmbType, dtTypes, "intWorkshopTypeID", TypeID);
			dtPartners = GetTable("SELECT intJourneyerID, strFirstName, strLastName FROM tblJourneyer ORDER BY strLastName, strFirstName", "tblJourneyer");
			// A computed column lets the combo show "First Last" while the rows stay sorted by
			// last name, then first name.
			dtPartners.Columns.Add("strFullName", typeof(string), "strFirstName + ' ' + strLastName");
			cmbPartner.DataSource = dtPartners;
			cmbPartner.DisplayMember = "strFullName";
			cmbPartner.ValueMember = "intJourneyerID";
			SetSelected(cmbPartner, dtPartners, "intJourneyerID", PartnerID);
			txtName.Text = WorkshopName;
			txtDesc.Text = Desc;
			txtNotes.Text = Notes;
			dteDate.Value = WorkshopDate;
			radReceived.Checked = Received;
			radGiven.Checked = !Received;
		}

		/// <summary>
		/// On a failed query the message is shown in a box and the returned table is left empty, so
		/// the combo bound to it gets no rows.
		/// </summary>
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

		private void SetSelected(ComboBox control, DataTable dtTable, string strIDColumn, int ID)
		{
			// With no matching ID the binding's first row stays selected.
			for (int i = 0; i < dtTable.Rows.Count; i++)
			{
				// Row i of the table is item i of the combo because the combo is bound straight to
				// this table, so the loop index can be used as SelectedIndex.
				if ((int)dtTable.Rows[i][strIDColumn] == ID)
				{
					control.SelectedIndex = i;
					break;
				}
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int intTypeID = 0, intPartnerID = 0;
			// SelectedValue is null when the list is empty, which leaves the ID at 0, and the
			// checks below reject 0.
			if (cmbType.SelectedValue != null) intTypeID = (int)cmbType.SelectedValue;
			if (cmbPartner.SelectedValue != null) intPartnerID = (int)cmbPartner.SelectedValue;

			// Only the first missing field gets focus; for example, an empty name with no type
			// focuses the name box. The form stays open and Canceled is unchanged.
			if (txtName.Text == "") txtName.Focus();
			else if (intTypeID <= 0) cmbType.Focus();
			else if (intPartnerID <= 0) cmbPartner.Focus();
			else
			{
				// A single difference is enough, such as moving only the date. OK with nothing
				// changed still closes, but Canceled stays true, so the caller sees no edit.
				if (WorkshopName != txtName.Text || Desc != txtDesc.Text || Notes != txtNotes.Text ||
					WorkshopDate != dteDate.Value || Received != radReceived.Checked || PartnerID != intPartnerID || TypeID != intTypeID)
				{
					WorkshopName = txtName.Text;
					Desc = txtDesc.Text;
					Notes = txtNotes.Text;
					WorkshopDate = dteDate.Value;
					Received = radReceived.Checked;
					PartnerID = intPartnerID;
					TypeID = intTypeID;
					Canceled = false;
				}
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing through the title bar skips this handler, but Canceled is still true from
			// the constructor unless OK found a change.
			Canceled = true;
			this.Close();
		}
	}
}
