/*
 * Builds the main window of a journey notebook kept in an Access database, and fills its Welcome,
 * Journeys, Points, Planner, Healings and Workshops tabs for one selected journeyer. The form owns
 * a single OleDbConnection and hands it to four helper objects (planner, points, healings,
 * workshops), whose handlers are wired straight to their tab's controls. Tab changes pass the
 * selected journeyer ID to the helpers, give the tab being left a chance to keep unsaved preview
 * edits, and then load the tab being entered. Welcome counts go through GetScalar, which opens the
 * shared connection, runs one command and closes the connection again. Backup and restore copy the
 * .mdb file itself, and the two copy routines move type tables into a second database with their
 * IDs kept.
 */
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
		/// Connection string parts. The constructor joins only strProvider and strDatabaseSetting
		/// into strConnectionString.
		/// </summary>
		string strProvider;
		string strDatabaseSetting;
		string strDatabasePassword;
		string strConnectionString;
		/// <summary>
		/// The one connection shared with planner, points, healings and workshops through
		/// SetupAllConnections; GetScalar leaves it closed after each call.
		/// </summary>
		System.Data.OleDb.OleDbConnection cnConnection;
		private DataView dvJourneys;

		private string SelectJourneysCommand;
		private System.Data.OleDb.OleDbDataAdapter daAdapter;
		private System.Data.DataTable dtJourneys;
		private System.Data.DataTable dtJourneyer;
		/// <summary>
		/// ID of the journeyer the tabs show; it is bound into the welcome page queries and copied
		/// to each helper's JourneyerID on every tab change.
		/// </summary>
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
		private bool blnEdited = false;
		private int CurrentIndex = 0;
		private bool blnIgnoreIndexChanges = false;
		private bool blnIgnorePreviewEdits = false;
		private System.Windows.Forms.MenuItem mnuPoints;
		private System.Windows.Forms.MenuItem mnuMemberTypes;
		private System.Windows.Forms.MenuItem menuItem2;
		private frmFilter frmFilterForm;
		/// <summary>
		/// Name shown after "Welcome " on the welcome page.
		/// </summary>
		private string Journeyer = "";
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuFont;
		private string Members = "";
		private System.Windows.Forms.MenuItem mnuPrint;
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
		/// <summary>
		/// Field initializers run before the constructor body, so planner, points, healings and
		/// workshops already exist when InitializeComponent binds their handlers to the tab
		/// controls.
		/// </summary>
		private Planner planner = new Planner();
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
		private void SetupAllConnections() {
			// Creates a new connection and hands the same instance to all four helpers, so after a
			// restore none of them keeps the disposed one. Code that queries cnConnection needs
			// this to have run first.
			cnConnection = new OleDbConnection(strConnectionString);
			planner.cnConnection = cnConnection;
			points.cnConnection = cnConnection;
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
		/// <summary>
		/// Index of the tab shown before the latest change. tabMain_SelectedIndexChanged reads it
		/// before overwriting it, so it knows which preview is being left.
		/// </summary>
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
			// Points the data source at Journey.mdb in the startup folder; with a startup folder
			// of X the result is "Data Source=X\Journey.mdb;", whose "Data Source=" prefix and
			// trailing ';' are stripped again by backup and restore.
			strDatabaseSetting = "Data Source=" + System.Windows.Forms.Application.StartupPath + "\\Journey.mdb;";
			strDatabasePassword = "jet OLEDB:Database Password=";
			strConnectionString = strProvider + strDatabaseSetting;

			daAdapter = new OleDbDataAdapter();
			dvJourneys = new DataView();
			SelectedJourneyerID = 0;
			currentTabIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.lstMain = new System.Windows.Forms.ListBox();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.grpPreview = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chkClosed = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtIntention = new System.Windows.Forms.TextBox();
			this.grpAvailable = new System.Windows.Forms.GroupBox();
			this.cmbSort = new System.Windows.Forms.ComboBox();
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuLocations = new System.Windows.Forms.MenuItem();
			this.mnuTypes = new System.Windows.Forms.MenuItem();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.chkFollowUp = new System.Windows.Forms.CheckBox();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuJourneyers = new System.Windows.Forms.MenuItem();
			this.mnuAnimals = new System.Windows.Forms.MenuItem();
			this.label5 = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnFilter = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnClear = new System.Windows.Forms.Button();
			this.mnuJourneys = new System.Windows.Forms.MenuItem();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuDel = new System.Windows.Forms.MenuItem();
			this.mnuEditMenu = new System.Windows.Forms.MenuItem();
			this.mnuFilter = new System.Windows.Forms.MenuItem();
			this.mnuClear = new System.Windows.Forms.MenuItem();
			this.mnuFind = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.mnuPoints = new System.Windows.Forms.MenuItem();
			this.mnuMemberTypes = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuFont = new System.Windows.Forms.MenuItem();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuSetup = new System.Windows.Forms.MenuItem();
			this.mnuPreview = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuUpgrade = new System.Windows.Forms.MenuItem();
			this.saveDialog = new System.Windows.Forms.SaveFileDialog();
			this.mnuBackup = new System.Windows.Forms.MenuItem();
			this.mnuRestore = new System.Windows.Forms.MenuItem();
			this.openFile = new System.Windows.Forms.OpenFileDialog();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tabJourneys = new System.Windows.Forms.TabPage();
			this.tabPlanner = new System.Windows.Forms.TabPage();
			this.tabPoints = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmbPlannerFilter = new System.Windows.Forms.ComboBox();
			this.cmbPlannerSort = new System.Windows.Forms.ComboBox();
			this.grpPlannerPreview = new System.Windows.Forms.GroupBox();
			this.txtPlannerNotes = new System.Windows.Forms.TextBox();
			this.btnPlannerSave = new System.Windows.Forms.Button();
			this.txtPlannerIntention = new System.Windows.Forms.TextBox();
			this.chkPlannerActioned = new System.Windows.Forms.CheckBox();
			this.txtPlannerDate = new System.Windows.Forms.TextBox();
			this.lstPlannerMain = new System.Windows.Forms.ListBox();
			this.btnPlannerEdit = new System.Windows.Forms.Button();
			this.btnPlannerAdd = new System.Windows.Forms.Button();
			this.btnPlannerDel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.cmbPointClosed = new System.Windows.Forms.ComboBox();
			this.cmbPointCast = new System.Windows.Forms.ComboBox();
			this.cmbPointImportant = new System.Windows.Forms.ComboBox();
			this.cmbPointType = new System.Windows.Forms.ComboBox();
			this.lstPointMain = new System.Windows.Forms.ListBox();
			this.chkPointImportant = new System.Windows.Forms.CheckBox();
			this.txtPointType = new System.Windows.Forms.TextBox();
			this.txtPointCast = new System.Windows.Forms.TextBox();
			this.txtPointJourney = new System.Windows.Forms.TextBox();
			this.txtPointDesc = new System.Windows.Forms.TextBox();
			this.chkPointClosed = new System.Windows.Forms.CheckBox();
			this.btnPointSave = new System.Windows.Forms.Button();
			this.tabHealings = new System.Windows.Forms.TabPage();
			this.tabWorkshops = new System.Windows.Forms.TabPage();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.label19 = new System.Windows.Forms.Label();
			this.cmbHealingFilter = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.cmbHealingSort = new System.Windows.Forms.ComboBox();
			this.grpHealing = new System.Windows.Forms.GroupBox();
			this.lstHealingMain = new System.Windows.Forms.ListBox();
			this.btnHealingEdit = new System.Windows.Forms.Button();
			this.btnHealingNew = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.btnHealingSave = new System.Windows.Forms.Button();
			this.label22 = new System.Windows.Forms.Label();
			this.txtHealingDesc = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.txtHealingDate = new System.Windows.Forms.TextBox();
			this.btnHealingDel = new System.Windows.Forms.Button();
			this.lblReceived = new System.Windows.Forms.Label();
			this.mnuHealingTypes = new System.Windows.Forms.MenuItem();
			this.txtHealingType = new System.Windows.Forms.TextBox();
			this.lblReceivedFrom = new System.Windows.Forms.Label();
			this.txtReceivedFrom = new System.Windows.Forms.TextBox();
			this.tabWelcome = new System.Windows.Forms.TabPage();
			this.label21 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.lblJourneyCount = new System.Windows.Forms.Label();
			this.lblJourneyDays = new System.Windows.Forms.Label();
			this.lblPromiseCount = new System.Windows.Forms.Label();
			this.lblPlannerCount = new System.Windows.Forms.Label();
			this.lblHealingsReceived = new System.Windows.Forms.Label();
			this.lblHealingsGiven = new System.Windows.Forms.Label();
			this.lblWorkshopsAttended = new System.Windows.Forms.Label();
			this.lblWorkshopsGiven = new System.Windows.Forms.Label();
			this.cmbJourneyer = new System.Windows.Forms.ComboBox();
			this.btnGoJourneys = new System.Windows.Forms.Button();
			this.btnGoLastJourney = new System.Windows.Forms.Button();
			this.btnGoPromises = new System.Windows.Forms.Button();
			this.btnGoPlanner = new System.Windows.Forms.Button();
			this.btnGoHealingsReceived = new System.Windows.Forms.Button();
			this.btnHealingsGiven = new System.Windows.Forms.Button();
			this.btnGoWorkshopsAttended = new System.Windows.Forms.Button();
			this.btnGoWorkshopsGiven = new System.Windows.Forms.Button();
			this.txtClient = new System.Windows.Forms.TextBox();
			this.lblClient = new System.Windows.Forms.Label();
			this.lblWelcome = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnWorkshopSave = new System.Windows.Forms.Button();
			this.label34 = new System.Windows.Forms.Label();
			this.txtWorkshopDesc = new System.Windows.Forms.TextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.txtWorkshopDate = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.cmbWorkshopFilter = new System.Windows.Forms.ComboBox();
			this.label37 = new System.Windows.Forms.Label();
			this.cmbWorkshopSort = new System.Windows.Forms.ComboBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.lstWorkshopMain = new System.Windows.Forms.ListBox();
			this.btnEditWorkshop = new System.Windows.Forms.Button();
			this.btnNewWorkshop = new System.Windows.Forms.Button();
			this.btnDelWorkshop = new System.Windows.Forms.Button();
			this.lblWorkshopTeacher = new System.Windows.Forms.Label();
			this.lblWorkshopReceived = new System.Windows.Forms.Label();
			this.txtWorkshopNotes = new System.Windows.Forms.TextBox();
			this.txtWorkshopType = new System.Windows.Forms.TextBox();
			this.txtWorkshopTeacher = new System.Windows.Forms.TextBox();
			this.mnuWorkshops = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.grpPreview.SuspendLayout();
			this.grpAvailable.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.tabJourneys.SuspendLayout();
			this.tabPlanner.SuspendLayout();
			this.tabPoints.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.grpPlannerPreview.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabHealings.SuspendLayout();
			this.tabWorkshops.SuspendLayout();
			this.grpHealing.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tabWelcome.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem1, this.mnuEditMenu, this.mnuJourneys, this.mnuView, this.mnuHelp});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuSave, this.menuItem7, this.mnuBackup, this.mnuRestore, this.mnuUpgrade, this.menuItem6, this.mnuPrint, this.menuItem9, this.mnuExit});
			this.menuItem1.Text = "&File";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 8;
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuLocations
			// 
			this.mnuLocations.Index = 3;
			this.mnuLocations.Text = "&Locations...";
			this.mnuLocations.Click += new System.EventHandler(this.mnuLocations_Click);
			// 
			// mnuTypes
			// 
			this.mnuTypes.Index = 4;
			this.mnuTypes.Text = "Journey &Types...";
			this.mnuTypes.Click += new System.EventHandler(this.mnuTypes_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 3;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuJourneyers, this.mnuAnimals, this.menuItem8, this.mnuLocations, this.mnuTypes, this.mnuPoints, this.mnuMemberTypes, this.menuItem5, this.mnuHealingTypes, this.mnuWorkshops});
			this.mnuView.Text = "&View";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "-";
			// 
			// mnuJourneyers
			// 
			this.mnuJourneyers.Index = 0;
			this.mnuJourneyers.Text = "&Journeyers...";
			this.mnuJourneyers.Click += new System.EventHandler(this.mnuJourneyers_Click);
			// 
			// mnuAnimals
			// 
			this.mnuAnimals.Index = 1;
			this.mnuAnimals.Text = "Journey &Members...";
			this.mnuAnimals.Click += new System.EventHandler(this.mnuAnimals_Click);
			// 
			// mnuJourneys
			// 
			this.mnuJourneys.Index = 2;
			this.mnuJourneys.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuAdd, this.mnuEdit, this.mnuDel, this.menuItem2});
			this.mnuJourneys.Text = "&Journeys";
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.mnuAdd.Text = "&Add...";
			this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.Text = "&Edit...";
			this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
			// 
			// mnuDel
			// 
			this.mnuDel.Index = 2;
			this.mnuDel.Text = "&Delete";
			this.mnuDel.Click += new System.EventHandler(this.mnuDel_Click);
			// 
			// mnuEditMenu
			// 
			this.mnuEditMenu.Index = 1;
			this.mnuEditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuFind, this.mnuFilter, this.mnuClear, this.menuItem3, this.mnuFont});
			this.mnuEditMenu.Text = "&Edit";
			// 
			// mnuFilter
			// 
			this.mnuFilter.Index = 1;
			this.mnuFilter.Text = "F&ilter...";
			this.mnuFilter.Click += new System.EventHandler(this.mnuFilter_Click);
			// 
			// mnuClear
			// 
			this.mnuClear.Enabled = false;
			this.mnuClear.Index = 2;
			this.mnuClear.Text = "&Clear Filter";
			this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
			// 
			// mnuFind
			// 
			this.mnuFind.Index = 0;
			this.mnuFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.mnuFind.Text = "&Find...";
			this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 4;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuAbout});
			this.mnuHelp.Text = "&Help";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 0;
			this.mnuAbout.Text = "&About...";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// mnuPoints
			// 
			this.mnuPoints.Index = 5;
			this.mnuPoints.Text = "&Point Types...";
			this.mnuPoints.Click += new System.EventHandler(this.mnuPoints_Click);
			// 
			// mnuMemberTypes
			// 
			this.mnuMemberTypes.Index = 6;
			this.mnuMemberTypes.Text = "M&ember Types...";
			this.mnuMemberTypes.Click += new System.EventHandler(this.mnuMemberTypes_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// mnuFont
			// 
			this.mnuFont.Index = 4;
			this.mnuFont.Text = "F&ont...";
			this.mnuFont.Click += new System.EventHandler(this.mnuFont_Click);
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 6;
			this.mnuPrint.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuSetup, this.mnuPreview, this.menuItem4});
			this.mnuPrint.Text = "&Print";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "&Print...";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// mnuSetup
			// 
			this.mnuSetup.Index = 0;
			this.mnuSetup.Text = "Page Set&up...";
			this.mnuSetup.Click += new System.EventHandler(this.mnuSetup_Click);
			// 
			// mnuPreview
			// 
			this.mnuPreview.Index = 1;
			this.mnuPreview.Text = "Print Pre&view...";
			this.mnuPreview.Click += new System.EventHandler(this.mnuPreview_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// mnuUpgrade
			// 
			this.mnuUpgrade.Index = 4;
			this.mnuUpgrade.Text = "&Upgrade Database";
			// 
			// mnuBackup
			// 
			this.mnuBackup.Index = 2;
			this.mnuBackup.Text = "&Backup...";
			this.mnuBackup.Click += new System.EventHandler(this.mnuBackup_Click);
			// 
			// mnuRestore
			// 
			this.mnuRestore.Index = 3;
			this.mnuRestore.Text = "&Restore...";
			this.mnuRestore.Click += new System.EventHandler(this.mnuRestore_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 7;
			this.menuItem5.Text = "-";
			// 
			// mnuHealingTypes
			// 
			this.mnuHealingTypes.Index = 8;
			this.mnuHealingTypes.Text = "&Healing Types...";
			this.mnuHealingTypes.Click += new System.EventHandler(this.mnuHealingTypes_Click);
			// 
			// mnuWorkshops
			// 
			this.mnuWorkshops.Index = 9;
			this.mnuWorkshops.Text = "&Workshop Types...";
			this.mnuWorkshops.Click += new System.EventHandler(this.mnuWorkshops_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 0;
			this.mnuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuSave.Text = "&Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "-";
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 7;
			this.menuItem9.Text = "-";
			// 
			// saveDialog
			// 
			this.saveDialog.DefaultExt = "mdb";
			this.saveDialog.Filter = "Journal Backup (*.mdb)|*.mdb";
			// 
			// openFile
			// 
			this.openFile.DefaultExt = "mdb";
			this.openFile.Filter = "Journal Backup (*.mdb)|*.mdb";
			// 
			// lstMain
			// 
			this.lstMain.Location = new System.Drawing.Point(8, 44);
			this.lstMain.Name = "lstMain";
			this.lstMain.Size = new System.Drawing.Size(264, 316);
			this.lstMain.TabIndex = 2;
			this.lstMain.SelectedIndexChanged += new System.EventHandler(this.lstMain_SelectedIndexChanged);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(80, 362);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(64, 23);
			this.btnEdit.TabIndex = 4;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 362);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(64, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click_1);
			// 
			// btnDel
			// 
			this.btnDel.Location = new System.Drawing.Point(152, 362);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(64, 23);
			this.btnDel.TabIndex = 5;
			this.btnDel.Text = "Delete";
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click_1);
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(8, 204);
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(312, 196);
			this.txtDesc.TabIndex = 7;
			this.txtDesc.Multiline = true;
			this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// grpPreview
			// 
			this.grpPreview.Controls.Add(this.label1);
			this.grpPreview.Controls.Add(this.txtDate);
			this.grpPreview.Controls.Add(this.chkClosed);
			this.grpPreview.Controls.Add(this.chkFollowUp);
			this.grpPreview.Controls.Add(this.label4);
			this.grpPreview.Controls.Add(this.txtIntention);
			this.grpPreview.Controls.Add(this.label2);
			this.grpPreview.Controls.Add(this.txtDesc);
			this.grpPreview.Controls.Add(this.btnUpdate);
			this.grpPreview.Location = new System.Drawing.Point(296, 8);
			this.grpPreview.Name = "grpPreview";
			this.grpPreview.Size = new System.Drawing.Size(328, 440);
			this.grpPreview.Text = "Preview";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.Text = "Date:";
			// 
			// txtDate
			// 
			this.txtDate.Location = new System.Drawing.Point(56, 16);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(100, 20);
			this.txtDate.TabIndex = 1;
			this.txtDate.ReadOnly = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 188);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.Text = "Description:";
			// 
			// chkClosed
			// 
			this.chkClosed.Location = new System.Drawing.Point(168, 16);
			this.chkClosed.Name = "chkClosed";
			this.chkClosed.Size = new System.Drawing.Size(64, 20);
			this.chkClosed.TabIndex = 2;
			this.chkClosed.Text = "Closed";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 44);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.Text = "Intention:";
			// 
			// txtIntention
			// 
			this.txtIntention.Location = new System.Drawing.Point(8, 60);
			this.txtIntention.Name = "txtIntention";
			this.txtIntention.Size = new System.Drawing.Size(312, 120);
			this.txtIntention.TabIndex = 5;
			this.txtIntention.Multiline = true;
			this.txtIntention.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// grpAvailable
			// 
			this.grpAvailable.Controls.Add(this.label5);
			this.grpAvailable.Controls.Add(this.cmbSort);
			this.grpAvailable.Controls.Add(this.lstMain);
			this.grpAvailable.Controls.Add(this.btnAdd);
			this.grpAvailable.Controls.Add(this.btnEdit);
			this.grpAvailable.Controls.Add(this.btnDel);
			this.grpAvailable.Location = new System.Drawing.Point(8, 8);
			this.grpAvailable.Name = "grpAvailable";
			this.grpAvailable.Size = new System.Drawing.Size(280, 392);
			this.grpAvailable.Text = "Journeys";
			// 
			// cmbSort
			// 
			this.cmbSort.Location = new System.Drawing.Point(56, 16);
			this.cmbSort.Name = "cmbSort";
			this.cmbSort.Size = new System.Drawing.Size(216, 21);
			this.cmbSort.TabIndex = 1;
			this.cmbSort.Items.AddRange(new object[] {"By Name", "Most Recent", "Oldest"});
			this.cmbSort.SelectedIndexChanged += new System.EventHandler(this.cmbSort_SelectedIndexChanged);
			this.cmbSort.DoubleClick += new System.EventHandler(this.cmbSort_DoubleClick);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(256, 408);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(64, 23);
			this.btnUpdate.TabIndex = 8;
			this.btnUpdate.Text = "Save";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// chkFollowUp
			// 
			this.chkFollowUp.Location = new System.Drawing.Point(240, 16);
			this.chkFollowUp.Name = "chkFollowUp";
			this.chkFollowUp.Size = new System.Drawing.Size(80, 20);
			this.chkFollowUp.TabIndex = 3;
			this.chkFollowUp.Text = "Follow Up";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 16);
			this.label5.Text = "Sort:";
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(8, 16);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(80, 23);
			this.btnSearch.TabIndex = 0;
			this.btnSearch.Text = "Find";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnFilter
			// 
			this.btnFilter.Location = new System.Drawing.Point(96, 16);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Size = new System.Drawing.Size(80, 23);
			this.btnFilter.TabIndex = 1;
			this.btnFilter.Text = "Filter";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnSearch);
			this.groupBox1.Controls.Add(this.btnFilter);
			this.groupBox1.Controls.Add(this.btnClear);
			this.groupBox1.Location = new System.Drawing.Point(8, 400);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 48);
			this.groupBox1.Text = "Search";
			// 
			// btnClear
			// 
			this.btnClear.Enabled = false;
			this.btnClear.Location = new System.Drawing.Point(184, 16);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(80, 23);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tabWelcome);
			this.tabMain.Controls.Add(this.tabJourneys);
			this.tabMain.Controls.Add(this.tabPoints);
			this.tabMain.Controls.Add(this.tabPlanner);
			this.tabMain.Controls.Add(this.tabHealings);
			this.tabMain.Controls.Add(this.tabWorkshops);
			this.tabMain.Name = "tabMain";
			this.tabMain.Size = new System.Drawing.Size(640, 496);
			this.tabMain.TabIndex = 0;
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			// 
			// tabJourneys
			// 
			this.tabJourneys.Controls.Add(this.grpAvailable);
			this.tabJourneys.Controls.Add(this.groupBox1);
			this.tabJourneys.Controls.Add(this.grpPreview);
			this.tabJourneys.Name = "tabJourneys";
			this.tabJourneys.Size = new System.Drawing.Size(632, 470);
			this.tabJourneys.TabIndex = 1;
			this.tabJourneys.Text = "Journeys";
			// 
			// tabPlanner
			// 
			this.tabPlanner.Controls.Add(this.groupBox3);
			this.tabPlanner.Controls.Add(this.grpPlannerPreview);
			this.tabPlanner.Name = "tabPlanner";
			this.tabPlanner.Size = new System.Drawing.Size(632, 470);
			this.tabPlanner.TabIndex = 3;
			this.tabPlanner.Text = "Planner";
			// 
			// tabPoints
			// 
			this.tabPoints.Controls.Add(this.groupBox2);
			this.tabPoints.Controls.Add(this.groupBox5);
			this.tabPoints.Controls.Add(this.groupBox4);
			this.tabPoints.Name = "tabPoints";
			this.tabPoints.Size = new System.Drawing.Size(632, 470);
			this.tabPoints.TabIndex = 2;
			this.tabPoints.Text = "Points";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 16);
			this.label6.Text = "Filter:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 16);
			this.label7.Text = "Sort:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 20);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 16);
			this.label8.Text = "Date:";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 16);
			this.label9.Text = "Intention:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 208);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 16);
			this.label10.Text = "Notes:";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.cmbPlannerFilter);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.cmbPlannerSort);
			this.groupBox3.Controls.Add(this.lstPlannerMain);
			this.groupBox3.Controls.Add(this.btnPlannerAdd);
			this.groupBox3.Controls.Add(this.btnPlannerEdit);
			this.groupBox3.Controls.Add(this.btnPlannerDel);
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(280, 440);
			this.groupBox3.Text = "Planned Journeys";
			// 
			// cmbPlannerFilter
			// 
			this.cmbPlannerFilter.Location = new System.Drawing.Point(56, 16);
			this.cmbPlannerFilter.Name = "cmbPlannerFilter";
			this.cmbPlannerFilter.Size = new System.Drawing.Size(216, 21);
			this.cmbPlannerFilter.TabIndex = 1;
			this.cmbPlannerFilter.Items.AddRange(new object[] {"All", "Not Actioned", "Actioned"});
			this.cmbPlannerFilter.SelectedIndexChanged += new System.EventHandler(this.planner.cmbFilter_SelectedIndexChanged);
			// 
			// cmbPlannerSort
			// 
			this.cmbPlannerSort.Location = new System.Drawing.Point(56, 44);
			this.cmbPlannerSort.Name = "cmbPlannerSort";
			this.cmbPlannerSort.Size = new System.Drawing.Size(216, 21);
			this.cmbPlannerSort.TabIndex = 3;
			this.cmbPlannerSort.Items.AddRange(new object[] {"By Name", "Most Recent", "Oldest"});
			this.cmbPlannerSort.SelectedIndexChanged += new System.EventHandler(this.planner.cmbSort_SelectedIndexChanged);
			// 
			// grpPlannerPreview
			// 
			this.grpPlannerPreview.Controls.Add(this.label8);
			this.grpPlannerPreview.Controls.Add(this.txtPlannerDate);
			this.grpPlannerPreview.Controls.Add(this.chkPlannerActioned);
			this.grpPlannerPreview.Controls.Add(this.label9);
			this.grpPlannerPreview.Controls.Add(this.txtPlannerIntention);
			this.grpPlannerPreview.Controls.Add(this.label10);
			this.grpPlannerPreview.Controls.Add(this.txtPlannerNotes);
			this.grpPlannerPreview.Controls.Add(this.btnPlannerSave);
			this.grpPlannerPreview.Location = new System.Drawing.Point(296, 8);
			this.grpPlannerPreview.Name = "grpPlannerPreview";
			this.grpPlannerPreview.Size = new System.Drawing.Size(328, 440);
			this.grpPlannerPreview.Text = "Preview";
			// 
			// txtPlannerNotes
			// 
			this.txtPlannerNotes.Location = new System.Drawing.Point(8, 224);
			this.txtPlannerNotes.Name = "txtPlannerNotes";
			this.txtPlannerNotes.Size = new System.Drawing.Size(312, 176);
			this.txtPlannerNotes.TabIndex = 6;
			this.txtPlannerNotes.Multiline = true;
			this.txtPlannerNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// btnPlannerSave
			// 
			this.btnPlannerSave.Location = new System.Drawing.Point(256, 408);
			this.btnPlannerSave.Name = "btnPlannerSave";
			this.btnPlannerSave.Size = new System.Drawing.Size(64, 23);
			this.btnPlannerSave.TabIndex = 7;
			this.btnPlannerSave.Text = "Save";
			this.btnPlannerSave.Click += new System.EventHandler(this.planner.btnUpdate_Click);
			// 
			// txtPlannerIntention
			// 
			this.txtPlannerIntention.Location = new System.Drawing.Point(8, 60);
			this.txtPlannerIntention.Name = "txtPlannerIntention";
			this.txtPlannerIntention.Size = new System.Drawing.Size(312, 140);
			this.txtPlannerIntention.TabIndex = 4;
			this.txtPlannerIntention.Multiline = true;
			this.txtPlannerIntention.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// chkPlannerActioned
			// 
			this.chkPlannerActioned.Location = new System.Drawing.Point(168, 16);
			this.chkPlannerActioned.Name = "chkPlannerActioned";
			this.chkPlannerActioned.Size = new System.Drawing.Size(80, 20);
			this.chkPlannerActioned.TabIndex = 2;
			this.chkPlannerActioned.Text = "Actioned";
			// 
			// txtPlannerDate
			// 
			this.txtPlannerDate.Location = new System.Drawing.Point(56, 16);
			this.txtPlannerDate.Name = "txtPlannerDate";
			this.txtPlannerDate.Size = new System.Drawing.Size(100, 20);
			this.txtPlannerDate.TabIndex = 1;
			this.txtPlannerDate.ReadOnly = true;
			// 
			// lstPlannerMain
			// 
			this.lstPlannerMain.Location = new System.Drawing.Point(8, 72);
			this.lstPlannerMain.Name = "lstPlannerMain";
			this.lstPlannerMain.Size = new System.Drawing.Size(264, 329);
			this.lstPlannerMain.TabIndex = 4;
			this.lstPlannerMain.SelectedIndexChanged += new System.EventHandler(this.planner.lstMain_SelectedIndexChanged);
			// 
			// btnPlannerEdit
			// 
			this.btnPlannerEdit.Location = new System.Drawing.Point(80, 408);
			this.btnPlannerEdit.Name = "btnPlannerEdit";
			this.btnPlannerEdit.Size = new System.Drawing.Size(64, 23);
			this.btnPlannerEdit.TabIndex = 6;
			this.btnPlannerEdit.Text = "Edit";
			this.btnPlannerEdit.Click += new System.EventHandler(this.btnPlannerEdit_Click);
			// 
			// btnPlannerAdd
			// 
			this.btnPlannerAdd.Location = new System.Drawing.Point(8, 408);
			this.btnPlannerAdd.Name = "btnPlannerAdd";
			this.btnPlannerAdd.Size = new System.Drawing.Size(64, 23);
			this.btnPlannerAdd.TabIndex = 5;
			this.btnPlannerAdd.Text = "Add";
			this.btnPlannerAdd.Click += new System.EventHandler(this.btnPlannerAdd_Click);
			// 
			// btnPlannerDel
			// 
			this.btnPlannerDel.Location = new System.Drawing.Point(152, 408);
			this.btnPlannerDel.Name = "btnPlannerDel";
			this.btnPlannerDel.Size = new System.Drawing.Size(64, 23);
			this.btnPlannerDel.TabIndex = 7;
			this.btnPlannerDel.Text = "Delete";
			this.btnPlannerDel.Click += new System.EventHandler(this.btnPlannerDel_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.cmbPointCast);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.cmbPointType);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.cmbPointClosed);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.cmbPointImportant);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(616, 72);
			this.groupBox2.Text = "Filter";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 16);
			this.label11.Text = "Member:";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(304, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 16);
			this.label12.Text = "Type:";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 16);
			this.label13.Text = "Closed:";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(304, 48);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 16);
			this.label14.Text = "Important:";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.txtPointJourney);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.txtPointCast);
			this.groupBox4.Controls.Add(this.label17);
			this.groupBox4.Controls.Add(this.txtPointType);
			this.groupBox4.Controls.Add(this.label18);
			this.groupBox4.Controls.Add(this.txtPointDesc);
			this.groupBox4.Controls.Add(this.chkPointClosed);
			this.groupBox4.Controls.Add(this.chkPointImportant);
			this.groupBox4.Controls.Add(this.btnPointSave);
			this.groupBox4.Location = new System.Drawing.Point(256, 88);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(368, 360);
			this.groupBox4.Text = "Preview";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 20);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(64, 16);
			this.label15.Text = "Journey:";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 44);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(64, 16);
			this.label16.Text = "Member:";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 68);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(64, 16);
			this.label17.Text = "Type:";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 92);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(64, 16);
			this.label18.Text = "Point:";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.lstPointMain);
			this.groupBox5.Location = new System.Drawing.Point(8, 88);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(240, 360);
			this.groupBox5.Text = "Points";
			// 
			// cmbPointClosed
			// 
			this.cmbPointClosed.Location = new System.Drawing.Point(72, 44);
			this.cmbPointClosed.Name = "cmbPointClosed";
			this.cmbPointClosed.Size = new System.Drawing.Size(216, 21);
			this.cmbPointClosed.TabIndex = 5;
			this.cmbPointClosed.Items.AddRange(new object[] {"<All>", "Closed", "Not Closed"});
			this.cmbPointClosed.SelectedIndexChanged += new System.EventHandler(this.points.cmbClosed_SelectedIndexChanged);
			// 
			// cmbPointCast
			// 
			this.cmbPointCast.Location = new System.Drawing.Point(72, 16);
			this.cmbPointCast.Name = "cmbPointCast";
			this.cmbPointCast.Size = new System.Drawing.Size(216, 21);
			this.cmbPointCast.TabIndex = 1;
			this.cmbPointCast.SelectedIndexChanged += new System.EventHandler(this.points.cmbCast_SelectedIndexChanged);
			// 
			// cmbPointImportant
			// 
			this.cmbPointImportant.Location = new System.Drawing.Point(376, 44);
			this.cmbPointImportant.Name = "cmbPointImportant";
			this.cmbPointImportant.Size = new System.Drawing.Size(232, 21);
			this.cmbPointImportant.TabIndex = 7;
			this.cmbPointImportant.Items.AddRange(new object[] {"<All>", "Important", "Not Important"});
			this.cmbPointImportant.SelectedIndexChanged += new System.EventHandler(this.points.cmbImportant_SelectedIndexChanged);
			// 
			// cmbPointType
			// 
			this.cmbPointType.Location = new System.Drawing.Point(376, 16);
			this.cmbPointType.Name = "cmbPointType";
			this.cmbPointType.Size = new System.Drawing.Size(232, 21);
			this.cmbPointType.TabIndex = 3;
			this.cmbPointType.SelectedIndexChanged += new System.EventHandler(this.points.cmbType_SelectedIndexChanged);
			// 
			// lstPointMain
			// 
			this.lstPointMain.Location = new System.Drawing.Point(8, 16);
			this.lstPointMain.Name = "lstPointMain";
			this.lstPointMain.Size = new System.Drawing.Size(224, 329);
			this.lstPointMain.TabIndex = 0;
			this.lstPointMain.SelectedIndexChanged += new System.EventHandler(this.points.lstMain_SelectedIndexChanged);
			// 
			// chkPointImportant
			// 
			this.chkPointImportant.Location = new System.Drawing.Point(88, 328);
			this.chkPointImportant.Name = "chkPointImportant";
			this.chkPointImportant.Size = new System.Drawing.Size(88, 20);
			this.chkPointImportant.TabIndex = 9;
			this.chkPointImportant.Text = "Important";
			// 
			// txtPointType
			// 
			this.txtPointType.Location = new System.Drawing.Point(72, 64);
			this.txtPointType.Name = "txtPointType";
			this.txtPointType.Size = new System.Drawing.Size(288, 20);
			this.txtPointType.TabIndex = 5;
			this.txtPointType.ReadOnly = true;
			// 
			// txtPointCast
			// 
			this.txtPointCast.Location = new System.Drawing.Point(72, 40);
			this.txtPointCast.Name = "txtPointCast";
			this.txtPointCast.Size = new System.Drawing.Size(288, 20);
			this.txtPointCast.TabIndex = 3;
			this.txtPointCast.ReadOnly = true;
			// 
			// txtPointJourney
			// 
			this.txtPointJourney.Location = new System.Drawing.Point(72, 16);
			this.txtPointJourney.Name = "txtPointJourney";
			this.txtPointJourney.Size = new System.Drawing.Size(288, 20);
			this.txtPointJourney.TabIndex = 1;
			this.txtPointJourney.ReadOnly = true;
			// 
			// txtPointDesc
			// 
			this.txtPointDesc.Location = new System.Drawing.Point(8, 108);
			this.txtPointDesc.Name = "txtPointDesc";
			this.txtPointDesc.Size = new System.Drawing.Size(352, 212);
			this.txtPointDesc.TabIndex = 7;
			this.txtPointDesc.Multiline = true;
			this.txtPointDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// chkPointClosed
			// 
			this.chkPointClosed.Location = new System.Drawing.Point(8, 328);
			this.chkPointClosed.Name = "chkPointClosed";
			this.chkPointClosed.Size = new System.Drawing.Size(72, 20);
			this.chkPointClosed.TabIndex = 8;
			this.chkPointClosed.Text = "Closed";
			// 
			// btnPointSave
			// 
			this.btnPointSave.Location = new System.Drawing.Point(296, 328);
			this.btnPointSave.Name = "btnPointSave";
			this.btnPointSave.Size = new System.Drawing.Size(64, 23);
			this.btnPointSave.TabIndex = 10;
			this.btnPointSave.Text = "Save";
			this.btnPointSave.Click += new System.EventHandler(this.points.btnUpdate_Click);
			// 
			// tabHealings
			// 
			this.tabHealings.Controls.Add(this.grpHealing);
			this.tabHealings.Controls.Add(this.groupBox6);
			this.tabHealings.Name = "tabHealings";
			this.tabHealings.Size = new System.Drawing.Size(632, 470);
			this.tabHealings.TabIndex = 4;
			this.tabHealings.Text = "Healings";
			// 
			// tabWorkshops
			// 
			this.tabWorkshops.Controls.Add(this.groupBox8);
			this.tabWorkshops.Controls.Add(this.groupBox7);
			this.tabWorkshops.Name = "tabWorkshops";
			this.tabWorkshops.Size = new System.Drawing.Size(632, 470);
			this.tabWorkshops.TabIndex = 5;
			this.tabWorkshops.Text = "Workshops";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 20);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(40, 16);
			this.label19.Text = "Filter:";
			// 
			// cmbHealingFilter
			// 
			this.cmbHealingFilter.Location = new System.Drawing.Point(56, 16);
			this.cmbHealingFilter.Name = "cmbHealingFilter";
			this.cmbHealingFilter.Size = new System.Drawing.Size(216, 21);
			this.cmbHealingFilter.TabIndex = 1;
			this.cmbHealingFilter.Items.AddRange(new object[] {"All", "Received", "Given"});
			this.cmbHealingFilter.SelectedIndexChanged += new System.EventHandler(this.healings.cmbFilter_SelectedIndexChanged);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 48);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(40, 16);
			this.label20.Text = "Sort:";
			// 
			// cmbHealingSort
			// 
			this.cmbHealingSort.Location = new System.Drawing.Point(56, 44);
			this.cmbHealingSort.Name = "cmbHealingSort";
			this.cmbHealingSort.Size = new System.Drawing.Size(216, 21);
			this.cmbHealingSort.TabIndex = 3;
			this.cmbHealingSort.Items.AddRange(new object[] {"By Name", "Most Recent", "Oldest"});
			this.cmbHealingSort.SelectedIndexChanged += new System.EventHandler(this.healings.cmbSort_SelectedIndexChanged);
			// 
			// grpHealing
			// 
			this.grpHealing.Controls.Add(this.label19);
			this.grpHealing.Controls.Add(this.cmbHealingFilter);
			this.grpHealing.Controls.Add(this.label20);
			this.grpHealing.Controls.Add(this.cmbHealingSort);
			this.grpHealing.Controls.Add(this.lstHealingMain);
			this.grpHealing.Controls.Add(this.btnHealingNew);
			this.grpHealing.Controls.Add(this.btnHealingEdit);
			this.grpHealing.Controls.Add(this.btnHealingDel);
			this.grpHealing.Location = new System.Drawing.Point(8, 8);
			this.grpHealing.Name = "grpHealing";
			this.grpHealing.Size = new System.Drawing.Size(280, 440);
			this.grpHealing.Text = "Healings";
			// 
			// lstHealingMain
			// 
			this.lstHealingMain.Location = new System.Drawing.Point(8, 72);
			this.lstHealingMain.Name = "lstHealingMain";
			this.lstHealingMain.Size = new System.Drawing.Size(264, 329);
			this.lstHealingMain.TabIndex = 4;
			this.lstHealingMain.SelectedIndexChanged += new System.EventHandler(this.healings.lstMain_SelectedIndexChanged);
			// 
			// btnHealingEdit
			// 
			this.btnHealingEdit.Location = new System.Drawing.Point(80, 408);
			this.btnHealingEdit.Name = "btnHealingEdit";
			this.btnHealingEdit.Size = new System.Drawing.Size(64, 23);
			this.btnHealingEdit.TabIndex = 6;
			this.btnHealingEdit.Text = "Edit";
			this.btnHealingEdit.Click += new System.EventHandler(this.btnHealingEdit_Click);
			// 
			// btnHealingNew
			// 
			this.btnHealingNew.Location = new System.Drawing.Point(8, 408);
			this.btnHealingNew.Name = "btnHealingNew";
			this.btnHealingNew.Size = new System.Drawing.Size(64, 23);
			this.btnHealingNew.TabIndex = 5;
			this.btnHealingNew.Text = "New";
			this.btnHealingNew.Click += new System.EventHandler(this.btnHealingNew_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label23);
			this.groupBox6.Controls.Add(this.txtHealingDate);
			this.groupBox6.Controls.Add(this.lblReceived);
			this.groupBox6.Controls.Add(this.txtHealingType);
			this.groupBox6.Controls.Add(this.lblReceivedFrom);
			this.groupBox6.Controls.Add(this.txtReceivedFrom);
			this.groupBox6.Controls.Add(this.label22);
			this.groupBox6.Controls.Add(this.txtHealingDesc);
			this.groupBox6.Controls.Add(this.lblClient);
			this.groupBox6.Controls.Add(this.txtClient);
			this.groupBox6.Controls.Add(this.btnHealingSave);
			this.groupBox6.Location = new System.Drawing.Point(296, 8);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(328, 440);
			this.groupBox6.Text = "Preview";
			// 
			// btnHealingSave
			// 
			this.btnHealingSave.Location = new System.Drawing.Point(256, 408);
			this.btnHealingSave.Name = "btnHealingSave";
			this.btnHealingSave.Size = new System.Drawing.Size(64, 23);
			this.btnHealingSave.TabIndex = 10;
			this.btnHealingSave.Text = "Save";
			this.btnHealingSave.Click += new System.EventHandler(this.healings.btnUpdate_Click);
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 92);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(100, 16);
			this.label22.Text = "Description:";
			// 
			// txtHealingDesc
			// 
			this.txtHealingDesc.Location = new System.Drawing.Point(8, 108);
			this.txtHealingDesc.Name = "txtHealingDesc";
			this.txtHealingDesc.Size = new System.Drawing.Size(312, 140);
			this.txtHealingDesc.TabIndex = 7;
			this.txtHealingDesc.Multiline = true;
			this.txtHealingDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 20);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(40, 16);
			this.label23.Text = "Date:";
			// 
			// txtHealingDate
			// 
			this.txtHealingDate.Location = new System.Drawing.Point(56, 16);
			this.txtHealingDate.Name = "txtHealingDate";
			this.txtHealingDate.Size = new System.Drawing.Size(100, 20);
			this.txtHealingDate.TabIndex = 1;
			this.txtHealingDate.ReadOnly = true;
			// 
			// btnHealingDel
			// 
			this.btnHealingDel.Location = new System.Drawing.Point(152, 408);
			this.btnHealingDel.Name = "btnHealingDel";
			this.btnHealingDel.Size = new System.Drawing.Size(64, 23);
			this.btnHealingDel.TabIndex = 7;
			this.btnHealingDel.Text = "Delete";
			this.btnHealingDel.Click += new System.EventHandler(this.btnHealingDel_Click);
			// 
			// lblReceived
			// 
			this.lblReceived.Location = new System.Drawing.Point(8, 44);
			this.lblReceived.Name = "lblReceived";
			this.lblReceived.Size = new System.Drawing.Size(120, 16);
			this.lblReceived.Text = "Healing Received:";
			// 
			// txtHealingType
			// 
			this.txtHealingType.Location = new System.Drawing.Point(128, 40);
			this.txtHealingType.Name = "txtHealingType";
			this.txtHealingType.Size = new System.Drawing.Size(192, 20);
			this.txtHealingType.TabIndex = 3;
			this.txtHealingType.ReadOnly = true;
			// 
			// lblReceivedFrom
			// 
			this.lblReceivedFrom.Location = new System.Drawing.Point(8, 68);
			this.lblReceivedFrom.Name = "lblReceivedFrom";
			this.lblReceivedFrom.Size = new System.Drawing.Size(120, 16);
			this.lblReceivedFrom.Text = "Received From:";
			// 
			// txtReceivedFrom
			// 
			this.txtReceivedFrom.Location = new System.Drawing.Point(128, 64);
			this.txtReceivedFrom.Name = "txtReceivedFrom";
			this.txtReceivedFrom.Size = new System.Drawing.Size(192, 20);
			this.txtReceivedFrom.TabIndex = 5;
			this.txtReceivedFrom.ReadOnly = true;
			// 
			// tabWelcome
			// 
			this.tabWelcome.Controls.Add(this.lblWelcome);
			this.tabWelcome.Controls.Add(this.label21);
			this.tabWelcome.Controls.Add(this.cmbJourneyer);
			this.tabWelcome.Controls.Add(this.label24);
			this.tabWelcome.Controls.Add(this.lblJourneyCount);
			this.tabWelcome.Controls.Add(this.btnGoJourneys);
			this.tabWelcome.Controls.Add(this.label25);
			this.tabWelcome.Controls.Add(this.lblJourneyDays);
			this.tabWelcome.Controls.Add(this.btnGoLastJourney);
			this.tabWelcome.Controls.Add(this.label26);
			this.tabWelcome.Controls.Add(this.lblPromiseCount);
			this.tabWelcome.Controls.Add(this.btnGoPromises);
			this.tabWelcome.Controls.Add(this.label27);
			this.tabWelcome.Controls.Add(this.lblPlannerCount);
			this.tabWelcome.Controls.Add(this.btnGoPlanner);
			this.tabWelcome.Controls.Add(this.label28);
			this.tabWelcome.Controls.Add(this.lblHealingsReceived);
			this.tabWelcome.Controls.Add(this.btnGoHealingsReceived);
			this.tabWelcome.Controls.Add(this.label29);
			this.tabWelcome.Controls.Add(this.lblHealingsGiven);
			this.tabWelcome.Controls.Add(this.btnHealingsGiven);
			this.tabWelcome.Controls.Add(this.label30);
			this.tabWelcome.Controls.Add(this.lblWorkshopsAttended);
			this.tabWelcome.Controls.Add(this.btnGoWorkshopsAttended);
			this.tabWelcome.Controls.Add(this.label31);
			this.tabWelcome.Controls.Add(this.lblWorkshopsGiven);
			this.tabWelcome.Controls.Add(this.btnGoWorkshopsGiven);
			this.tabWelcome.Name = "tabWelcome";
			this.tabWelcome.Size = new System.Drawing.Size(632, 470);
			this.tabWelcome.TabIndex = 0;
			this.tabWelcome.Text = "Welcome";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(16, 60);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(176, 16);
			this.label21.Text = "Journeyer:";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(16, 104);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(176, 16);
			this.label24.Text = "Journeys:";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(16, 136);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(176, 16);
			this.label25.Text = "Days since the last journey:";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(16, 168);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(176, 16);
			this.label26.Text = "Open promises:";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(16, 200);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(176, 16);
			this.label27.Text = "Planned journeys:";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(16, 232);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(176, 16);
			this.label28.Text = "Healings received:";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(16, 264);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(176, 16);
			this.label29.Text = "Healings given:";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(16, 296);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(176, 16);
			this.label30.Text = "Workshops attended:";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(16, 328);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(176, 16);
			this.label31.Text = "Workshops given:";
			// 
			// lblJourneyCount
			// 
			this.lblJourneyCount.Location = new System.Drawing.Point(200, 104);
			this.lblJourneyCount.Name = "lblJourneyCount";
			this.lblJourneyCount.Size = new System.Drawing.Size(64, 16);
			this.lblJourneyCount.Text = "0";
			// 
			// lblJourneyDays
			// 
			this.lblJourneyDays.Location = new System.Drawing.Point(200, 136);
			this.lblJourneyDays.Name = "lblJourneyDays";
			this.lblJourneyDays.Size = new System.Drawing.Size(64, 16);
			this.lblJourneyDays.Text = "0";
			// 
			// lblPromiseCount
			// 
			this.lblPromiseCount.Location = new System.Drawing.Point(200, 168);
			this.lblPromiseCount.Name = "lblPromiseCount";
			this.lblPromiseCount.Size = new System.Drawing.Size(64, 16);
			this.lblPromiseCount.Text = "0";
			// 
			// lblPlannerCount
			// 
			this.lblPlannerCount.Location = new System.Drawing.Point(200, 200);
			this.lblPlannerCount.Name = "lblPlannerCount";
			this.lblPlannerCount.Size = new System.Drawing.Size(64, 16);
			this.lblPlannerCount.Text = "0";
			// 
			// lblHealingsReceived
			// 
			this.lblHealingsReceived.Location = new System.Drawing.Point(200, 232);
			this.lblHealingsReceived.Name = "lblHealingsReceived";
			this.lblHealingsReceived.Size = new System.Drawing.Size(64, 16);
			this.lblHealingsReceived.Text = "0";
			// 
			// lblHealingsGiven
			// 
			this.lblHealingsGiven.Location = new System.Drawing.Point(200, 264);
			this.lblHealingsGiven.Name = "lblHealingsGiven";
			this.lblHealingsGiven.Size = new System.Drawing.Size(64, 16);
			this.lblHealingsGiven.Text = "0";
			// 
			// lblWorkshopsAttended
			// 
			this.lblWorkshopsAttended.Location = new System.Drawing.Point(200, 296);
			this.lblWorkshopsAttended.Name = "lblWorkshopsAttended";
			this.lblWorkshopsAttended.Size = new System.Drawing.Size(64, 16);
			this.lblWorkshopsAttended.Text = "0";
			// 
			// lblWorkshopsGiven
			// 
			this.lblWorkshopsGiven.Location = new System.Drawing.Point(200, 328);
			this.lblWorkshopsGiven.Name = "lblWorkshopsGiven";
			this.lblWorkshopsGiven.Size = new System.Drawing.Size(64, 16);
			this.lblWorkshopsGiven.Text = "0";
			// 
			// cmbJourneyer
			// 
			this.cmbJourneyer.Location = new System.Drawing.Point(200, 56);
			this.cmbJourneyer.Name = "cmbJourneyer";
			this.cmbJourneyer.Size = new System.Drawing.Size(240, 21);
			this.cmbJourneyer.TabIndex = 2;
			this.cmbJourneyer.SelectedIndexChanged += new System.EventHandler(this.cmbJourneyer_SelectedIndexChanged);
			// 
			// btnGoJourneys
			// 
			this.btnGoJourneys.Location = new System.Drawing.Point(272, 100);
			this.btnGoJourneys.Name = "btnGoJourneys";
			this.btnGoJourneys.Size = new System.Drawing.Size(48, 23);
			this.btnGoJourneys.TabIndex = 5;
			this.btnGoJourneys.Text = "Go";
			this.btnGoJourneys.Click += new System.EventHandler(this.btnGoJourneys_Click);
			// 
			// btnGoLastJourney
			// 
			this.btnGoLastJourney.Location = new System.Drawing.Point(272, 132);
			this.btnGoLastJourney.Name = "btnGoLastJourney";
			this.btnGoLastJourney.Size = new System.Drawing.Size(48, 23);
			this.btnGoLastJourney.TabIndex = 8;
			this.btnGoLastJourney.Text = "Go";
			this.btnGoLastJourney.Click += new System.EventHandler(this.btnGoLastJourney_Click);
			// 
			// btnGoPromises
			// 
			this.btnGoPromises.Location = new System.Drawing.Point(272, 164);
			this.btnGoPromises.Name = "btnGoPromises";
			this.btnGoPromises.Size = new System.Drawing.Size(48, 23);
			this.btnGoPromises.TabIndex = 11;
			this.btnGoPromises.Text = "Go";
			this.btnGoPromises.Click += new System.EventHandler(this.btnGoPromises_Click);
			// 
			// btnGoPlanner
			// 
			this.btnGoPlanner.Location = new System.Drawing.Point(272, 196);
			this.btnGoPlanner.Name = "btnGoPlanner";
			this.btnGoPlanner.Size = new System.Drawing.Size(48, 23);
			this.btnGoPlanner.TabIndex = 14;
			this.btnGoPlanner.Text = "Go";
			this.btnGoPlanner.Click += new System.EventHandler(this.btnGoPlanner_Click);
			// 
			// btnGoHealingsReceived
			// 
			this.btnGoHealingsReceived.Location = new System.Drawing.Point(272, 228);
			this.btnGoHealingsReceived.Name = "btnGoHealingsReceived";
			this.btnGoHealingsReceived.Size = new System.Drawing.Size(48, 23);
			this.btnGoHealingsReceived.TabIndex = 17;
			this.btnGoHealingsReceived.Text = "Go";
			this.btnGoHealingsReceived.Click += new System.EventHandler(this.btnGoHealingsReceived_Click);
			// 
			// btnHealingsGiven
			// 
			this.btnHealingsGiven.Location = new System.Drawing.Point(272, 260);
			this.btnHealingsGiven.Name = "btnHealingsGiven";
			this.btnHealingsGiven.Size = new System.Drawing.Size(48, 23);
			this.btnHealingsGiven.TabIndex = 20;
			this.btnHealingsGiven.Text = "Go";
			this.btnHealingsGiven.Click += new System.EventHandler(this.btnHealingsGiven_Click);
			// 
			// btnGoWorkshopsAttended
			// 
			this.btnGoWorkshopsAttended.Location = new System.Drawing.Point(272, 292);
			this.btnGoWorkshopsAttended.Name = "btnGoWorkshopsAttended";
			this.btnGoWorkshopsAttended.Size = new System.Drawing.Size(48, 23);
			this.btnGoWorkshopsAttended.TabIndex = 23;
			this.btnGoWorkshopsAttended.Text = "Go";
			this.btnGoWorkshopsAttended.Click += new System.EventHandler(this.btnGoWorkshopsAttended_Click);
			// 
			// btnGoWorkshopsGiven
			// 
			this.btnGoWorkshopsGiven.Location = new System.Drawing.Point(272, 324);
			this.btnGoWorkshopsGiven.Name = "btnGoWorkshopsGiven";
			this.btnGoWorkshopsGiven.Size = new System.Drawing.Size(48, 23);
			this.btnGoWorkshopsGiven.TabIndex = 26;
			this.btnGoWorkshopsGiven.Text = "Go";
			this.btnGoWorkshopsGiven.Click += new System.EventHandler(this.btnGoWorkshopsGiven_Click);
			// 
			// txtClient
			// 
			this.txtClient.Location = new System.Drawing.Point(8, 272);
			this.txtClient.Name = "txtClient";
			this.txtClient.Size = new System.Drawing.Size(312, 128);
			this.txtClient.TabIndex = 9;
			this.txtClient.Multiline = true;
			this.txtClient.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// lblClient
			// 
			this.lblClient.Location = new System.Drawing.Point(8, 256);
			this.lblClient.Name = "lblClient";
			this.lblClient.Size = new System.Drawing.Size(120, 16);
			this.lblClient.Text = "My Comments:";
			// 
			// lblWelcome
			// 
			this.lblWelcome.Location = new System.Drawing.Point(16, 16);
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.Size = new System.Drawing.Size(520, 24);
			this.lblWelcome.Text = "Welcome";
			this.lblWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.label35);
			this.groupBox7.Controls.Add(this.txtWorkshopDate);
			this.groupBox7.Controls.Add(this.lblWorkshopReceived);
			this.groupBox7.Controls.Add(this.txtWorkshopType);
			this.groupBox7.Controls.Add(this.lblWorkshopTeacher);
			this.groupBox7.Controls.Add(this.txtWorkshopTeacher);
			this.groupBox7.Controls.Add(this.label34);
			this.groupBox7.Controls.Add(this.txtWorkshopDesc);
			this.groupBox7.Controls.Add(this.label3);
			this.groupBox7.Controls.Add(this.txtWorkshopNotes);
			this.groupBox7.Controls.Add(this.btnWorkshopSave);
			this.groupBox7.Location = new System.Drawing.Point(296, 8);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(328, 440);
			this.groupBox7.Text = "Preview";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 256);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.Text = "Notes:";
			// 
			// btnWorkshopSave
			// 
			this.btnWorkshopSave.Location = new System.Drawing.Point(256, 408);
			this.btnWorkshopSave.Name = "btnWorkshopSave";
			this.btnWorkshopSave.Size = new System.Drawing.Size(64, 23);
			this.btnWorkshopSave.TabIndex = 10;
			this.btnWorkshopSave.Text = "Save";
			this.btnWorkshopSave.Click += new System.EventHandler(this.workshops.btnUpdate_Click);
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 92);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(100, 16);
			this.label34.Text = "Description:";
			// 
			// txtWorkshopDesc
			// 
			this.txtWorkshopDesc.Location = new System.Drawing.Point(8, 108);
			this.txtWorkshopDesc.Name = "txtWorkshopDesc";
			this.txtWorkshopDesc.Size = new System.Drawing.Size(312, 140);
			this.txtWorkshopDesc.TabIndex = 7;
			this.txtWorkshopDesc.Multiline = true;
			this.txtWorkshopDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(8, 20);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(40, 16);
			this.label35.Text = "Date:";
			// 
			// txtWorkshopDate
			// 
			this.txtWorkshopDate.Location = new System.Drawing.Point(56, 16);
			this.txtWorkshopDate.Name = "txtWorkshopDate";
			this.txtWorkshopDate.Size = new System.Drawing.Size(100, 20);
			this.txtWorkshopDate.TabIndex = 1;
			this.txtWorkshopDate.ReadOnly = true;
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(8, 20);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(40, 16);
			this.label36.Text = "Filter:";
			// 
			// cmbWorkshopFilter
			// 
			this.cmbWorkshopFilter.Location = new System.Drawing.Point(56, 16);
			this.cmbWorkshopFilter.Name = "cmbWorkshopFilter";
			this.cmbWorkshopFilter.Size = new System.Drawing.Size(216, 21);
			this.cmbWorkshopFilter.TabIndex = 1;
			this.cmbWorkshopFilter.Items.AddRange(new object[] {"All", "Attended", "Given"});
			this.cmbWorkshopFilter.SelectedIndexChanged += new System.EventHandler(this.workshops.cmbFilter_SelectedIndexChanged);
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(8, 48);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(40, 16);
			this.label37.Text = "Sort:";
			// 
			// cmbWorkshopSort
			// 
			this.cmbWorkshopSort.Location = new System.Drawing.Point(56, 44);
			this.cmbWorkshopSort.Name = "cmbWorkshopSort";
			this.cmbWorkshopSort.Size = new System.Drawing.Size(216, 21);
			this.cmbWorkshopSort.TabIndex = 3;
			this.cmbWorkshopSort.Items.AddRange(new object[] {"By Name", "Most Recent", "Oldest"});
			this.cmbWorkshopSort.SelectedIndexChanged += new System.EventHandler(this.workshops.cmbSort_SelectedIndexChanged);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.label36);
			this.groupBox8.Controls.Add(this.cmbWorkshopFilter);
			this.groupBox8.Controls.Add(this.label37);
			this.groupBox8.Controls.Add(this.cmbWorkshopSort);
			this.groupBox8.Controls.Add(this.lstWorkshopMain);
			this.groupBox8.Controls.Add(this.btnNewWorkshop);
			this.groupBox8.Controls.Add(this.btnEditWorkshop);
			this.groupBox8.Controls.Add(this.btnDelWorkshop);
			this.groupBox8.Location = new System.Drawing.Point(8, 8);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(280, 440);
			this.groupBox8.Text = "Workshops";
			// 
			// lstWorkshopMain
			// 
			this.lstWorkshopMain.Location = new System.Drawing.Point(8, 72);
			this.lstWorkshopMain.Name = "lstWorkshopMain";
			this.lstWorkshopMain.Size = new System.Drawing.Size(264, 329);
			this.lstWorkshopMain.TabIndex = 4;
			this.lstWorkshopMain.SelectedIndexChanged += new System.EventHandler(this.workshops.lstMain_SelectedIndexChanged);
			// 
			// btnEditWorkshop
			// 
			this.btnEditWorkshop.Location = new System.Drawing.Point(80, 408);
			this.btnEditWorkshop.Name = "btnEditWorkshop";
			this.btnEditWorkshop.Size = new System.Drawing.Size(64, 23);
			this.btnEditWorkshop.TabIndex = 6;
			this.btnEditWorkshop.Text = "Edit";
			this.btnEditWorkshop.Click += new System.EventHandler(this.btnEditWorkshop_Click);
			// 
			// btnNewWorkshop
			// 
			this.btnNewWorkshop.Location = new System.Drawing.Point(8, 408);
			this.btnNewWorkshop.Name = "btnNewWorkshop";
			this.btnNewWorkshop.Size = new System.Drawing.Size(64, 23);
			this.btnNewWorkshop.TabIndex = 5;
			this.btnNewWorkshop.Text = "New";
			this.btnNewWorkshop.Click += new System.EventHandler(this.btnNewWorkshop_Click);
			// 
			// btnDelWorkshop
			// 
			this.btnDelWorkshop.Location = new System.Drawing.Point(152, 408);
			this.btnDelWorkshop.Name = "btnDelWorkshop";
			this.btnDelWorkshop.Size = new System.Drawing.Size(64, 23);
			this.btnDelWorkshop.TabIndex = 7;
			this.btnDelWorkshop.Text = "Delete";
			this.btnDelWorkshop.Click += new System.EventHandler(this.btnDelWorkshop_Click);
			// 
			// lblWorkshopTeacher
			// 
			this.lblWorkshopTeacher.Location = new System.Drawing.Point(8, 68);
			this.lblWorkshopTeacher.Name = "lblWorkshopTeacher";
			this.lblWorkshopTeacher.Size = new System.Drawing.Size(120, 16);
			this.lblWorkshopTeacher.Text = "Teacher:";
			// 
			// lblWorkshopReceived
			// 
			this.lblWorkshopReceived.Location = new System.Drawing.Point(8, 44);
			this.lblWorkshopReceived.Name = "lblWorkshopReceived";
			this.lblWorkshopReceived.Size = new System.Drawing.Size(120, 16);
			this.lblWorkshopReceived.Text = "Workshop Attended:";
			// 
			// txtWorkshopNotes
			// 
			this.txtWorkshopNotes.Location = new System.Drawing.Point(8, 272);
			this.txtWorkshopNotes.Name = "txtWorkshopNotes";
			this.txtWorkshopNotes.Size = new System.Drawing.Size(312, 128);
			this.txtWorkshopNotes.TabIndex = 9;
			this.txtWorkshopNotes.Multiline = true;
			this.txtWorkshopNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// txtWorkshopType
			// 
			this.txtWorkshopType.Location = new System.Drawing.Point(128, 40);
			this.txtWorkshopType.Name = "txtWorkshopType";
			this.txtWorkshopType.Size = new System.Drawing.Size(192, 20);
			this.txtWorkshopType.TabIndex = 3;
			this.txtWorkshopType.ReadOnly = true;
			// 
			// txtWorkshopTeacher
			// 
			this.txtWorkshopTeacher.Location = new System.Drawing.Point(128, 64);
			this.txtWorkshopTeacher.Name = "txtWorkshopTeacher";
			this.txtWorkshopTeacher.Size = new System.Drawing.Size(192, 20);
			this.txtWorkshopTeacher.TabIndex = 5;
			this.txtWorkshopTeacher.ReadOnly = true;
			// 
			// frmJourneyList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 496);
			this.Controls.Add(this.tabMain);
			this.Menu = this.mnuMain;
			this.Name = "frmJourneyList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Shamans Notebook";
			this.Load += new System.EventHandler(this.frmJourneyList_Load);
			this.grpPreview.ResumeLayout(false);
			this.grpAvailable.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.tabJourneys.ResumeLayout(false);
			this.tabPlanner.ResumeLayout(false);
			this.tabPoints.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.grpPlannerPreview.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabHealings.ResumeLayout(false);
			this.tabWorkshops.ResumeLayout(false);
			this.grpHealing.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.tabWelcome.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Lists the most recent journeys of the journeyer below the separator of the Journeys
		/// menu, after taking away the ones listed before.
		/// </summary>
		private void UpdateJourneysMenu()
		{
			// Recent items sit after the separator menuItem2, which the designer places at index
			// 3, so removal starts at index 4 and Add, Edit, Delete and the separator stay.
			int intFirst = mnuJourneys.MenuItems.IndexOf(menuItem2) + 1;
			while (mnuJourneys.MenuItems.Count > intFirst)
				mnuJourneys.MenuItems.RemoveAt(intFirst);
			// Newest first by dteDate. The loop takes at most five rows, so 8 journeys give 5
			// items and an empty table gives none; each item's Tag keeps the intJourneyID that
			// mnuRecentJourney_Click reads.
			DataView dvRecent = new DataView(dtJourneys, "", "dteDate DESC", DataViewRowState.CurrentRows);
			for (int i = 0; i < dvRecent.Count && i < 5; i++)
				mnuJourneys.MenuItems.Add((string)dvRecent[i]["strName"], new System.EventHandler(this.mnuRecentJourney_Click)).Tag = dvRecent[i]["intJourneyID"];
		}

		/// <summary>
		/// Shows the counts of the selected journeyer; promises are the open points of the point
		/// type "Promise".
		/// </summary>
		private void UpdateWelcomePage()
		{
			// MAX over no rows gives DBNull rather than a date, so a journeyer with no journeys
			// gets an empty days label from the type test below.
			OleDbCommand cmdLast = new OleDbCommand("SELECT MAX(dteDate) FROM tblJourney WHERE intJourneyerID = [id]", cnConnection);
			cmdLast.Parameters.Add("id", SelectedJourneyerID);
			object objLast = GetScalar(cmdLast);
			lblWelcome.Text = "Welcome " + Journeyer;
			lblJourneyCount.Text = GetRecordCount("tblJourney", true).ToString();
			lblJourneyDays.Text = "";
			if (objLast is System.DateTime)
				lblJourneyDays.Text = (System.DateTime.Today - (System.DateTime)objLast).Days.ToString();
			// The flag false counts Promise points that are not closed. The later calls use true
			// for received healings and attended workshops, and false for given ones and for
			// planned journeys not yet actioned.
			lblPromiseCount.Text = GetJourneyerCount("SELECT COUNT(*) FROM (tblPoint p INNER JOIN tblJourney j ON p.intJourneyID = j.intJourneyID) INNER JOIN tblPointType t ON p.intPointTypeID = t.intPointTypeID"
				+ " WHERE p.blnClosed = [flag] AND t.strPointType = 'Promise' AND j.intJourneyerID = [id]", false);
			lblPlannerCount.Text = GetJourneyerCount("SELECT COUNT(*) FROM tblFutureJourney WHERE blnActioned = [flag] AND intJourneyerID = [id]", false);
			lblHealingsReceived.Text = GetJourneyerCount("SELECT COUNT(*) FROM tblHealing WHERE blnReceived = [flag] AND intJourneyerID = [id]", true);
			lblHealingsGiven.Text = GetJourneyerCount("SELECT COUNT(*) FROM tblHealing WHERE blnReceived = [flag] AND intJourneyerID = [id]", false);
			lblWorkshopsAttended.Text = GetJourneyerCount("SELECT COUNT(*) FROM tblWorkshop WHERE blnReceived = [flag] AND intJourneyerID = [id]", true);
			lblWorkshopsGiven.Text = GetJourneyerCount("SELECT COUNT(*) FROM tblWorkshop WHERE blnReceived = [flag] AND intJourneyerID = [id]", false);
		}

		/// <summary>
		/// The count of a welcome page select: its Yes/No value goes in as [flag], then the
		/// selected journeyer as [id].
		/// </summary>
		private string GetJourneyerCount(string strSelect, bool blnFlag)
		{
			OleDbCommand cmdCount = new OleDbCommand(strSelect, cnConnection);
			// OleDb binds parameters by position, not by name, so they are added in the order the
			// select uses them: [flag] before [id].
			cmdCount.Parameters.Add("flag", blnFlag);
			cmdCount.Parameters.Add("id", SelectedJourneyerID);
			// GetScalar returns null after an error it has already shown, and ?? turns that into
			// "0" on the label.
			return (GetScalar(cmdCount) ?? 0).ToString();
		}

		/// <summary>
		/// Runs one scalar command on the shared connection. It opens the connection only if it is
		/// closed, then always disposes the command and closes the connection. Any SystemException
		/// is shown in a message box and the result is null.
		/// </summary>
		private object GetScalar(OleDbCommand Command)
		{
			object objReturn = null;
			try
			{
				if (cnConnection.State == ConnectionState.Closed)
					cnConnection.Open();
				objReturn = Command.ExecuteScalar();
			}
			catch (System.SystemException e)
			{
				MessageBox.Show(e.Message, "GetScalar Error");
			}
			finally
			{
				Command.Dispose();
				cnConnection.Close();
			}
			return objReturn;
		}

		/// <summary>
		/// The Planner, Healings and Workshops Add, Edit and Delete buttons only forward to the
		/// matching helper object. Their Save buttons and list events are bound to the helpers
		/// directly in InitializeComponent.
		/// </summary>
		private void btnPlannerAdd_Click(object sender, System.EventArgs e)
		{
			planner.btnAdd_Click(sender, e);
		}

		private void btnPlannerEdit_Click(object sender, System.EventArgs e)
		{
			planner.btnEdit_Click(sender, e);
		}

		private void btnPlannerDel_Click(object sender, System.EventArgs e)
		{
			planner.btnDel_Click(sender, e);
		}

		private void btnHealingNew_Click(object sender, System.EventArgs e)
		{
			healings.btnAdd_Click(sender, e);
		}

		private void btnHealingEdit_Click(object sender, System.EventArgs e)
		{
			healings.btnEdit_Click(sender, e);
		}

		private void btnHealingDel_Click(object sender, System.EventArgs e)
		{
			healings.btnDel_Click(sender, e);
		}

		private void btnNewWorkshop_Click(object sender, System.EventArgs e)
		{
			workshops.btnAdd_Click(sender, e);
		}

		private void btnEditWorkshop_Click(object sender, System.EventArgs e)
		{
			workshops.btnEdit_Click(sender, e);
		}

		private void btnDelWorkshop_Click(object sender, System.EventArgs e)
		{
			workshops.btnDel_Click(sender, e);
		}

		/// <summary>
		/// The tab being left offers its unsaved preview; the tab shown is filled for the
		/// selected journeyer.
		/// </summary>
		private void tabMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// currentTabIndex still holds the tab being left here, so its preview is checked
			// before the new index is stored. The Welcome tab has no preview and is skipped.
			switch (currentTabIndex)
			{
				case 1:
					CheckForPreviewChanges();
					break;
				case 2:
					points.CheckForPreviewChanges();
					break;
				case 3:
					planner.CheckForPreviewChanges();
					break;
				case 4:
					healings.CheckForPreviewChanges();
					break;
				case 5:
					workshops.CheckForPreviewChanges();
					break;
			}
			currentTabIndex = tabMain.SelectedIndex;
			// Journeyer IDs go to the helpers before SetupTabChanged, so the tab being entered
			// loads the current journeyer. The Journeys tab (1) has no setup call in this switch.
			points.JourneyerID = SelectedJourneyerID;
			planner.JourneyerID = SelectedJourneyerID;
			healings.JourneyerID = SelectedJourneyerID;
			workshops.JourneyerID = SelectedJourneyerID;
			switch (currentTabIndex)
			{
				case 0:
					UpdateWelcomePage();
					break;
				case 2:
					points.SetupTabChanged();
					break;
				case 3:
					planner.SetupTabChanged();
					break;
				case 4:
					healings.SetupTabChanged();
					break;
				case 5:
					workshops.SetupTabChanged();
					break;
			}
			UpdatePreview();
		}

		/// <summary>
		/// Saves the preview of the tab shown, as its Save button does.
		/// </summary>
		private void mnuSave_Click(object sender, System.EventArgs e)
		{
			// Tab order from the designer: 0 Welcome, 1 Journeys, 2 Points, 3 Planner, 4 Healings,
			// 5 Workshops. Welcome has nothing to save, so index 0 does nothing.
			switch (tabMain.SelectedIndex)
			{
				case 1:
					btnUpdate_Click(sender, e);
					break;
				case 2:
					points.btnUpdate_Click(sender, e);
					break;
				case 3:
					planner.btnUpdate_Click(sender, e);
					break;
				case 4:
					healings.btnUpdate_Click(sender, e);
					break;
				case 5:
					workshops.btnUpdate_Click(sender, e);
					break;
			}
		}

		private void btnGoJourneys_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 1;
		}

		private void btnGoLastJourney_Click(object sender, System.EventArgs e)
		{
			// The tab switch runs first and raises tabMain_SelectedIndexChanged. Then the newest
			// journey by dteDate is selected; with no journeys the tab opens with nothing picked.
			tabMain.SelectedIndex = 1;
			DataView dvRecent = new DataView(dtJourneys, "", "dteDate DESC", DataViewRowState.CurrentRows);
			if (dvRecent.Count > 0)
				UpdateSelected((int)dvRecent[0]["intJourneyID"]);
		}

		/// <summary>
		/// The points tab opens on the point type "Promise".
		/// </summary>
		private void btnGoPromises_Click(object sender, System.EventArgs e)
		{
			// Setting SelectedIndex raises the tab change at once, so the points setup sees
			// "Promise" during that call. Resetting to "<All>" afterwards means later visits to
			// the tab are not filtered.
			points.DefaultTypeSelect = "Promise";
			tabMain.SelectedIndex = 2;
			points.DefaultTypeSelect = "<All>";
		}

		private void btnGoPlanner_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 3;
		}

		private void btnGoHealingsReceived_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 4;
			// Filter item 1 is "Received" and item 2 is "Given". Setting the index after the tab
			// switch raises healings.cmbFilter_SelectedIndexChanged on the tab already loaded.
			cmbHealingFilter.SelectedIndex = 1;
		}

		private void btnHealingsGiven_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 4;
			cmbHealingFilter.SelectedIndex = 2;
		}

		private void btnGoWorkshopsAttended_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 5;
			// Workshop filter items are "All", "Attended" and "Given", so 1 shows attended and 2
			// shows given.
			cmbWorkshopFilter.SelectedIndex = 1;
		}

		private void btnGoWorkshopsGiven_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 5;
			cmbWorkshopFilter.SelectedIndex = 2;
		}

		/// <summary>
		/// Shows the journey of a recent journeys item (its Tag holds the intJourneyID).
		/// </summary>
		private void mnuRecentJourney_Click(object sender, System.EventArgs e)
		{
			tabMain.SelectedIndex = 1;
			// The Tag is the boxed value from the intJourneyID column, set in UpdateJourneysMenu;
			// the unboxing cast needs it to be an int.
			UpdateSelected((int)((MenuItem)sender).Tag);
		}

		/// <summary>
		/// Copies the database file (strDatabaseSetting is "Data Source=file;") to the file chosen.
		/// </summary>
		private void mnuBackup_Click(object sender, System.EventArgs e)
		{
			if (saveDialog.ShowDialog() == DialogResult.OK)
				System.IO.File.Copy(strDatabaseSetting.Substring(12).TrimEnd(';'), saveDialog.FileName, true);
		}

		/// <summary>
		/// Puts the chosen backup in place of the database file and reopens it as after the upgrade.
		/// </summary>
		private void mnuRestore_Click(object sender, System.EventArgs e)
		{
			if (openFile.ShowDialog() != DialogResult.OK)
				return;
			// The old connection is disposed before the copy overwrites the database file it was
			// opened on.
			cnConnection.Dispose();
			System.IO.File.Copy(openFile.FileName, strDatabaseSetting.Substring(12).TrimEnd(';'), true);
			//keep the chosen journeyer, which InitAfterLoad reads from the settings file
			SetSetting("UserID", SelectedJourneyerID.ToString());
			// The setting is written to the file before InitAfterLoad runs, so the chosen
			// journeyer is found there again.
			WriteSettingsFile();
			// The helpers need the new connection before InitAfterLoad loads data through them.
			SetupAllConnections();
			InitAfterLoad();
		}

		private void mnuHealingTypes_Click(object sender, System.EventArgs e)
		{
			// frmSelectType gets the connection string, not the shared connection. It also gets
			// the type table and its ID column, plus the related table and the message for a type
			// that rows of that table still use.
			frmSelectType frmSelectTypeForm = new frmSelectType();
			frmSelectTypeForm.strConnection = strConnectionString;
			frmSelectTypeForm.strTable = "tblHealingType";
			frmSelectTypeForm.strIDColumn = "intHealingTypeID";
			frmSelectTypeForm.strRelatedTable = "tblHealing";
			frmSelectTypeForm.strError = "Cannot delete Healing Type, there are Healing(s) that require it.";
			frmSelectTypeForm.Text = "Healing Types";
			frmSelectTypeForm.ShowDialog();
		}

		private void mnuWorkshops_Click(object sender, System.EventArgs e)
		{
			// Same setup as the healing types dialog, with the workshop tables.
			frmSelectType frmSelectTypeForm = new frmSelectType();
			frmSelectTypeForm.strConnection = strConnectionString;
			frmSelectTypeForm.strTable = "tblWorkshopType";
			frmSelectTypeForm.strIDColumn = "intWorkshopTypeID";
			frmSelectTypeForm.strRelatedTable = "tblWorkshop";
			frmSelectTypeForm.strError = "Cannot delete Workshop Type, there are Workshop(s) that require it.";
			frmSelectTypeForm.Text = "Workshop Types";
			frmSelectTypeForm.ShowDialog();
		}

		/// <summary>
		/// Copies point types, keeping each intPointTypeID so the points copied earlier still
		/// point at the right type.
		/// </summary>
		private void CopyOldPointTypeTableToNewDB(System.Data.OleDb.OleDbConnection cnNewDBConnection)
		{
			string command;
			DataTable tblSource = new DataTable();
			try
			{
				// The source rows come from the current database through the form's shared
				// adapter. Its SelectCommand is replaced here and disposed in finally.
				this.daAdapter.SelectCommand = new OleDbCommand("SELECT * FROM tblPointType", this.cnConnection);
				this.daAdapter.Fill(tblSource);
				if (cnNewDBConnection.State == ConnectionState.Closed)
					cnNewDBConnection.Open();
				// Each row is inserted one at a time with its own ID; a source row (3, "Promise")
				// becomes (3, "Promise") in the new table. If an insert fails, the rows before it
				// stay and the error is shown.
				for (int i = 0; i < tblSource.Rows.Count; i++)
				{
					int id = (int)tblSource.Rows[i]["intPointTypeID"];

					command = "INSERT INTO tblPointType (intPointTypeID, strPointType)"
						+ " VALUES ([id], [name])";
					OleDbCommand cmdInsert = new OleDbCommand(command, cnNewDBConnection);
					// Positional OleDb binding: [id] is added before [name], as in the INSERT
					// text. A DBNull name becomes an empty string through ToString.
					cmdInsert.Parameters.Add("id", id);
					cmdInsert.Parameters.Add("name", tblSource.Rows[i]["strPointType"].ToString());
					cmdInsert.ExecuteNonQuery();
					cmdInsert.Dispose();
				}
			}
			catch (System.SystemException e1)
			{
				MessageBox.Show(e1.Message, "CopyOldPointTypeTableToNewDB Error");
			}
			finally
			{
				this.daAdapter.SelectCommand.Dispose();
				// The new database connection is closed even after an error; it was opened here
				// only if it was closed.
				cnNewDBConnection.Close();
			}
		}

		/// <summary>
		/// Copies journey types, keeping each intTypeID so the journeys copied earlier still
		/// point at the right type.
		/// </summary>
		private void CopyOldTypeTableToNewDB(System.Data.OleDb.OleDbConnection cnNewDBConnection)
		{
			string command;
			DataTable tblSource = new DataTable();
			try
			{
				// Same pattern as the point type copy, for tblType with intTypeID and strType.
				this.daAdapter.SelectCommand = new OleDbCommand("SELECT * FROM tblType", this.cnConnection);
				this.daAdapter.Fill(tblSource);
				if (cnNewDBConnection.State == ConnectionState.Closed)
					cnNewDBConnection.Open();
				for (int i = 0; i < tblSource.Rows.Count; i++)
				{
					int id = (int)tblSource.Rows[i]["intTypeID"];

					command = "INSERT INTO tblType (intTypeID, strType)"
						+ " VALUES ([id], [name])";
					OleDbCommand cmdInsert = new OleDbCommand(command, cnNewDBConnection);
					// Parameters go in the order of the VALUES list, since OleDb ignores their
					// names.
					cmdInsert.Parameters.Add("id", id);
					cmdInsert.Parameters.Add("name", tblSource.Rows[i]["strType"].ToString());
					cmdInsert.ExecuteNonQuery();
					cmdInsert.Dispose();
				}
			}
			catch (System.SystemException e1)
			{
				MessageBox.Show(e1.Message, "CopyOldTypeTableToNewDB Error");
			}
			finally
			{
				this.daAdapter.SelectCommand.Dispose();
				cnNewDBConnection.Close();
			}
		}
	}
}
