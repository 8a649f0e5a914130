using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;


namespace Journey
{
	public partial class frmJourneyList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstMain;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.GroupBox grpPreview;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkClosed;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtIntention;
		private System.Windows.Forms.GroupBox grpAvailable;
		private System.Windows.Forms.ComboBox cmbSort;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuExit;

		private System.Windows.Forms.MenuItem mnuLocations;
		private System.Windows.Forms.MenuItem mnuTypes;
		/// <summary>
		/// Pieces of the OLE DB connection string, kept separate so the provider, file path and
		/// password part can be changed on their own.
		/// </summary>
		string strProvider;
		string strDatabaseSetting;
		string strDatabasePassword;
		string strConnectionString;
		/// <summary>
		/// Created in SetupAllConnections and shared by reference with planner, points, healings
		/// and workshops.
		/// </summary>
		System.Data.OleDb.OleDbConnection cnConnection;
		private DataView dvJourneys;

		private string SelectJourneysCommand;
		private System.Data.OleDb.OleDbDataAdapter daAdapter;
		private System.Data.DataTable dtJourneys;
		private System.Data.DataTable dtJourneyer;
		private int SelectedJourneyerID;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.CheckBox chkFollowUp;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnuJourneyers;
		private System.Windows.Forms.MenuItem mnuAnimals;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnFilter;
		private frmSearch frmSearchForm;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.MenuItem mnuJourneys;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuDel;
		private System.Windows.Forms.MenuItem mnuEditMenu;
		private System.Windows.Forms.MenuItem mnuFilter;
		private System.Windows.Forms.MenuItem mnuClear;
		private System.Windows.Forms.MenuItem mnuFind;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuAbout;
		/// <summary>
		/// Set when the preview fields of the current journey have been changed but not saved.
		/// </summary>
		private bool blnEdited = false;
		/// <summary>
		/// The list position last shown, kept so a selection change can be compared with it or
		/// undone.
		/// </summary>
		private int CurrentIndex = 0;
		/// <summary>
		/// Raised while the list is being refilled in code, so the selected-index handlers do not
		/// treat the refill as a user choice.
		/// </summary>
		private bool blnIgnoreIndexChanges = false;
		/// <summary>
		/// Raised while the preview boxes are being filled from the data, so those changes do not
		/// mark the entry as edited.
		/// </summary>
		private bool blnIgnorePreviewEdits = false;
		private System.Windows.Forms.MenuItem mnuPoints;
		private System.Windows.Forms.MenuItem mnuMemberTypes;
		private System.Windows.Forms.MenuItem menuItem2;
		private frmFilter frmFilterForm;
		/// <summary>
		/// Stays an empty string until a journeyer is chosen.
		/// </summary>
		private string Journeyer = "";
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuFont;
		private string Members = "";
		private System.Windows.Forms.MenuItem mnuPrint;
		/// <summary>
		/// One print form is created with the main form and reused for every print, so its settings
		/// carry over between uses.
		/// </summary>
		private frmPrint printForm = new frmPrint();
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuSetup;
		private System.Windows.Forms.MenuItem mnuPreview;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem mnuUpgrade;
		private System.Windows.Forms.SaveFileDialog saveDialog;
		private System.Windows.Forms.MenuItem mnuBackup;
		private System.Windows.Forms.MenuItem mnuRestore;
		private System.Windows.Forms.OpenFileDialog openFile;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tabJourneys;
		private System.Windows.Forms.TabPage tabPlanner;
		private System.Windows.Forms.TabPage tabPoints;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox cmbPlannerFilter;
		private System.Windows.Forms.ComboBox cmbPlannerSort;
		private System.Windows.Forms.GroupBox grpPlannerPreview;
		private System.Windows.Forms.TextBox txtPlannerNotes;
		private System.Windows.Forms.Button btnPlannerSave;
		private System.Windows.Forms.TextBox txtPlannerIntention;
		private System.Windows.Forms.CheckBox chkPlannerActioned;
		private System.Windows.Forms.TextBox txtPlannerDate;
		private System.Windows.Forms.ListBox lstPlannerMain;
		private System.Windows.Forms.Button btnPlannerEdit;
		private System.Windows.Forms.Button btnPlannerAdd;
		private System.Windows.Forms.Button btnPlannerDel;
		private Planner planner = new Planner();
		/// <summary>
		/// Holds the settings read at runtime and starts empty.
		/// </summary>
		private System.Data.DataSet settingsDS = new DataSet();
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.ComboBox cmbPointClosed;
		private System.Windows.Forms.ComboBox cmbPointCast;
		private System.Windows.Forms.ComboBox cmbPointImportant;
		private System.Windows.Forms.ComboBox cmbPointType;
		private System.Windows.Forms.ListBox lstPointMain;
		private System.Windows.Forms.CheckBox chkPointImportant;
		private System.Windows.Forms.TextBox txtPointType;
		private System.Windows.Forms.TextBox txtPointCast;
		private System.Windows.Forms.TextBox txtPointJourney;
		private System.Windows.Forms.TextBox txtPointDesc;
		private System.Windows.Forms.CheckBox chkPointClosed;
		private System.Windows.Forms.Button btnPointSave;
		private Points points = new Points();
		private System.Windows.Forms.TabPage tabHealings;
		private System.Windows.Forms.TabPage tabWorkshops;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ComboBox cmbHealingFilter;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox cmbHealingSort;
		private System.Windows.Forms.GroupBox grpHealing;
		private System.Windows.Forms.ListBox lstHealingMain;
		private System.Windows.Forms.Button btnHealingEdit;
		private System.Windows.Forms.Button btnHealingNew;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Button btnHealingSave;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox txtHealingDesc;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox txtHealingDate;
		private System.Windows.Forms.Button btnHealingDel;
		private System.Windows.Forms.Label lblReceived;
		private System.Windows.Forms.MenuItem mnuHealingTypes;
		private System.Windows.Forms.TextBox txtHealingType;
		private System.Windows.Forms.Label lblReceivedFrom;
		private System.Windows.Forms.TextBox txtReceivedFrom;
		private System.Windows.Forms.TabPage tabWelcome;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label lblJourneyCount;
		private System.Windows.Forms.Label lblJourneyDays;
		private System.Windows.Forms.Label lblPromiseCount;
		private System.Windows.Forms.Label lblPlannerCount;
		private System.Windows.Forms.Label lblHealingsReceived;
		private System.Windows.Forms.Label lblHealingsGiven;
		private System.Windows.Forms.Label lblWorkshopsAttended;
		private System.Windows.Forms.Label lblWorkshopsGiven;
		private System.Windows.Forms.ComboBox cmbJourneyer;
		private System.Windows.Forms.Button btnGoJourneys;
		private System.Windows.Forms.Button btnGoLastJourney;
		private System.Windows.Forms.Button btnGoPromises;
		private System.Windows.Forms.Button btnGoPlanner;
		private System.Windows.Forms.Button btnGoHealingsReceived;
		private System.Windows.Forms.Button btnHealingsGiven;
		private System.Windows.Forms.Button btnGoWorkshopsAttended;
		private System.Windows.Forms.Button btnGoWorkshopsGiven;
		private System.Windows.Forms.TextBox txtClient;
		private System.Windows.Forms.Label lblClient;
		private System.Windows.Forms.Label lblWelcome;
		/// <summary>
		/// Gives the form and every data helper one shared connection object, so each tab's data is
		/// read from and written to the same database file. Must run after strConnectionString is
		/// built and after the helper fields are created. It replaces cnConnection each time it is
		/// called, and the four helpers then point at the new object.
		/// </summary>
		private void SetupAllConnections() {
			cnConnection = new OleDbConnection(strConnectionString);
			planner.cnConnection = cnConnection;
			points.cnConnection = cnConnection;
			// healings and workshops are declared further down the class, but field initializers
			// run before the constructor body, so both objects already exist when this method is
			// called.
			healings.cnConnection = cnConnection;
			workshops.cnConnection = cnConnection;
		}
		private System.Windows.Forms.GroupBox groupBox7;
		private Healing healings = new Healing();
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnWorkshopSave;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox txtWorkshopDesc;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txtWorkshopDate;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.ComboBox cmbWorkshopFilter;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.ComboBox cmbWorkshopSort;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.ListBox lstWorkshopMain;
		private System.Windows.Forms.Button btnEditWorkshop;
		private System.Windows.Forms.Button btnNewWorkshop;
		private System.Windows.Forms.Button btnDelWorkshop;
		private System.Windows.Forms.Label lblWorkshopTeacher;
		private System.Windows.Forms.Label lblWorkshopReceived;
		private System.Windows.Forms.TextBox txtWorkshopNotes;
		private System.Windows.Forms.TextBox txtWorkshopType;
		private System.Windows.Forms.TextBox txtWorkshopTeacher;
		private System.Windows.Forms.MenuItem mnuWorkshops;
		private System.Windows.Forms.MenuItem mnuSave;
		private System.Windows.Forms.MenuItem menuItem7;
		private Workshop workshops = new Workshop();
		private System.Windows.Forms.MenuItem menuItem9;
		private int currentTabIndex = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmJourneyList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			strProvider = "Provider=Microsoft.Jet.OLEDB.4.0;";
			// The database path follows the executable's folder, not the working directory, so the
			// file must sit beside the program. A shortcut that starts the program elsewhere still
			// opens the same file.
			strDatabaseSetting = "Data Source=" + System.Windows.Forms.Application.StartupPath + "\\Journey.mdb;";
			// This fragment is built but never joined into strConnectionString, so the connection
			// opens with no database password.
			strDatabasePassword = "jet OLEDB:Database Password=";
			// Only the provider and the data source make up the connection string. Each part
			// already ends in a semicolon, so more key=value parts can be appended directly.
			strConnectionString = strProvider + strDatabaseSetting;

			// One adapter is created up front and reused. Its select command is assigned later,
			// when the journeys are loaded.
			daAdapter = new OleDbDataAdapter();
			dvJourneys = new DataView();
			// Zero means no journeyer has been chosen yet.
			SelectedJourneyerID = 0;
			// Repeats the field initializer, so the form always starts on the first tab whatever
			// the designer code did.
			currentTabIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null when the designer added nothing that needs it, so it is
				// only disposed when it was created.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
