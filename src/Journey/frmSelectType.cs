using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace Journey
{
	/// <summary>
	/// Lists the rows of a type table, inserts, renames and deletes them, and refuses a delete
	/// while a row of strRelatedTable still uses the type. It serves tblType as it stands; the
	/// other type lists' constructors, or the main window's menu handlers, set the table fields.
	/// </summary>
	public class frmSelectType : System.Windows.Forms.Form
	{
		private Button btnExit;
		private Label label1;
		private Button btnDel;
		private Button btnEdit;
		private Button btnNew;
		private ListBox lstMain;
		private Label label2;
		private TextBox txtType;
		public string strConnection;
		/// <summary>
		/// The type table, its key and name columns, and the table whose rows refer to the key by
		/// the same column name.
		/// </summary>
		public string strTable = "tblType";
		public string strIDColumn = "intTypeID";
		public string strNameColumn = "strType";
		public string strRelatedTable = "tblJourney";
		public string strError = "Cannot delete Type, there are Journey(s) that require it.";
		private OleDbConnection cnConnection;
		private OleDbDataAdapter daAdapter;
		private DataTable dtTable;
		private Container components = null;

		public frmSelectType()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			daAdapter = new OleDbDataAdapter();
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
			this.btnExit = new Button();
			this.label1 = new Label();
			this.btnDel = new Button();
			this.btnEdit = new Button();
			this.btnNew = new Button();
			this.lstMain = new ListBox();
			this.label2 = new Label();
			this.txtType = new TextBox();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnExit.Location = new Point(248, 272);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new Size(64, 23);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new EventHandler(this.btnExit_Click);
			// 
			// label1
			// 
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(192, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Available Types:";
			// 
			// btnDel
			// 
			this.btnDel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnDel.Location = new Point(248, 104);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new Size(64, 23);
			this.btnDel.TabIndex = 4;
			this.btnDel.Text = "Delete";
			this.btnDel.Click += new EventHandler(this.btnDel_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnEdit.Location = new Point(248, 72);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new Size(64, 23);
			this.btnEdit.TabIndex = 3;
			this.btnEdit.Text = "Rename";
			this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
			// 
			// btnNew
			// 
			this.btnNew.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.btnNew.Location = new Point(248, 40);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new Size(64, 23);
			this.btnNew.TabIndex = 2;
			this.btnNew.Text = "New";
			this.btnNew.Click += new EventHandler(this.btnNew_Click);
			// 
			// lstMain
			// 
			this.lstMain.Location = new Point(8, 32);
			this.lstMain.Name = "lstMain";
			this.lstMain.Size = new Size(232, 212);
			this.lstMain.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(8, 256);
			this.label2.Name = "label2";
			this.label2.Size = new Size(192, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Name for New or Rename:";
			// 
			// txtType
			// 
			this.txtType.Location = new Point(8, 272);
			this.txtType.MaxLength = 50;
			this.txtType.Name = "txtType";
			this.txtType.Size = new Size(232, 20);
			this.txtType.TabIndex = 0;
			this.txtType.Text = "";
			// 
			// frmSelectType
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(320, 304);
			this.Controls.Add(this.txtType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.lstMain);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmSelectType";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Journey Types";
			this.Load += new EventHandler(this.frmSelectType_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectType_Load(object sender, System.EventArgs e)
		{
			cnConnection = new OleDbConnection(strConnection);
			PopulateAvailableList();
		}

		private void PopulateAvailableList()
		{
			// List index i matches dtTable row i, because the list is bound to the table.
			dtTable = GetTable("SELECT " + strIDColumn + ", " + strNameColumn + " FROM " + strTable + " ORDER BY " + strNameColumn, strTable);
			lstMain.DataSource = dtTable;
			lstMain.DisplayMember = strNameColumn;
		}

		private int InsertRecord(string strName)
		{
			int ID = GetNextUniqueID(strIDColumn, strTable);
			OleDbCommand dbCommand = new OleDbCommand("INSERT INTO " + strTable + " (" + strIDColumn + ", " + strNameColumn + ") VALUES ([id], [name])", cnConnection);
			dbCommand.Parameters.Add("id", ID);
			dbCommand.Parameters.Add("name", strName);
			ExecuteCommand(dbCommand, "InsertRecord Error");
			return ID;
		}

		private void UpdateRecord(int ID, string strName)
		{
			OleDbCommand dbCommand = new OleDbCommand("UPDATE " + strTable + " SET " + strNameColumn + " = [name] WHERE " + strIDColumn + " = [id]", cnConnection);
			dbCommand.Parameters.Add("name", strName);
			dbCommand.Parameters.Add("id", ID);
			ExecuteCommand(dbCommand, "UpdateRecord Error");
		}

		private void DeleteRecord(int ID)
		{
			if (MessageBox.Show("Are You Sure?", "Delete Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				return;
			// The related rows name the type by the same column as the type table's key.
			OleDbCommand dbCommand = new OleDbCommand("SELECT COUNT(*) FROM " + strRelatedTable + " WHERE " + strIDColumn + " = [id]", cnConnection);
			dbCommand.Parameters.Add("id", ID);
			if (GetScalar(dbCommand) > 0)
			{
				MessageBox.Show(strError, "Related Data Error");
				return;
			}
			dbCommand = new OleDbCommand("DELETE FROM " + strTable + " WHERE " + strIDColumn + " = [id]", cnConnection);
			dbCommand.Parameters.Add("id", ID);
			ExecuteCommand(dbCommand, "DeleteRecord Error");
		}

		private void ExecuteCommand(OleDbCommand dbCommand, string strCaption)
		{
			try
			{
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				dbCommand.ExecuteNonQuery();
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, strCaption);
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
		}

		private int GetNextUniqueID(string strColumn, string strTable)
		{
			// An empty table has MAX of NULL, so IDs start at 1.
			if (GetRecordCount(strTable) == 0)
				return 1;
			return GetScalar(new OleDbCommand("SELECT MAX(" + strColumn + ") FROM " + strTable, cnConnection)) + 1;
		}

		private int GetRecordCount(string strTable)
		{
			return GetScalar(new OleDbCommand("SELECT COUNT(*) FROM " + strTable, cnConnection));
		}

		private int GetScalar(OleDbCommand dbCommand)
		{
			int intResult = 0;
			try
			{
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				intResult = (int)dbCommand.ExecuteScalar();
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, "GetScalar Error");
			}
			finally
			{
				dbCommand.Dispose();
				cnConnection.Close();
			}
			return intResult;
		}

		private DataTable GetTable(string strSelect, string strTableName)
		{
			DataTable dtTemp = new DataTable(strTableName);
			try
			{
				daAdapter.SelectCommand = new OleDbCommand(strSelect, cnConnection);
				daAdapter.Fill(dtTemp);
			}
			catch (System.SystemException sysEX)
			{
				MessageBox.Show(sysEX.Message, "GetTable Error");
			}
			finally
			{
				daAdapter.SelectCommand.Dispose();
			}
			return dtTemp;
		}

		/// <summary>
		/// Reloads the list, then selects the row with the given ID.
		/// </summary>
		private void UpdateSelected(int ID)
		{
			PopulateAvailableList();
			for (int i = 0; i < dtTable.Rows.Count; i++)
				if ((int)dtTable.Rows[i][strIDColumn] == ID)
					lstMain.SelectedIndex = i;
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// A type needs a name; New adds the text in the box as a new type.
			if (txtType.Text == "")
			{
				txtType.Focus();
				return;
			}
			UpdateSelected(InsertRecord(txtType.Text));
			txtType.Text = "";
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			// Rename gives the selected type the text in the box.
			if (lstMain.SelectedIndex < 0)
				return;
			if (txtType.Text == "")
			{
				txtType.Focus();
				return;
			}
			int ID = (int)dtTable.Rows[lstMain.SelectedIndex][strIDColumn];
			UpdateRecord(ID, txtType.Text);
			UpdateSelected(ID);
			txtType.Text = "";
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			if (lstMain.SelectedIndex < 0)
				return;
			DeleteRecord((int)dtTable.Rows[lstMain.SelectedIndex][strIDColumn]);
			PopulateAvailableList();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
