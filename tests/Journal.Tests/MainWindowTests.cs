extern alias journal;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using OleDbConnection = journal::System.Data.OleDb.OleDbConnection;

/// <summary>
/// The main window's start, settings and helper tabs, the 1.0.0 upgrade, and the rules the jobs
/// rest on.
/// </summary>
public class MainWindowTests : JournalTest
{
	[Fact]
	public void OpensOnTheSavedJourneyerWithTheWelcomeCountsAndRecentJourneys()
	{
		Seed();
		Exec("INSERT INTO tblPoint VALUES (1, 1, 1, 1, 'Drum', 'drum daily', 0, 0); INSERT INTO tblFutureJourney VALUES (1, 1, 'Plan', 'go', 0, '2026-02-01', '');"
			+ "INSERT INTO tblHealing VALUES (1, 1, 'Healing', '2026-01-02', '', '', 1, 1, 1)");
		Setting("UserID", "1");
		var main = Main(false);
		Assert.Equal(new[] { "Welcome", "Journeys", "Points", "Planner", "Healings", "Workshops" }, ((TabControl)Get(main, "tabMain")).TabPages.Cast<TabPage>().Select(t => t.Text));
		Assert.Equal("Welcome Anna Berg", ((Label)Get(main, "lblWelcome")).Text);
		var counts = new[] { "lblJourneyCount", "lblJourneyDays", "lblPromiseCount", "lblPlannerCount", "lblHealingsReceived", "lblHealingsGiven", "lblWorkshopsAttended", "lblWorkshopsGiven" };
		Assert.Equal(new[] { "2", (DateTime.Today - new DateTime(2026, 1, 5)).Days.ToString(), "1", "1", "1", "0", "0", "0" }, counts.Select(l => ((Label)Get(main, l)).Text));
		var menu = (MenuItem)Get(main, "mnuJourneys");
		Assert.Equal(new[] { "Bear journey", "Owl journey" }, menu.MenuItems.Cast<MenuItem>().Skip(4).Select(m => m.Text));
	}

	[Fact]
	public void FontAndJourneyerAreStoredInTheSettings()
	{
		Seed();
		var main = Main();
		Dialogs(f => f.Close());
		Handler(main, "mnuFont_Click");
		main.Close();
		DataSet ds = new DataSet();
		ds.ReadXml(Dir + "/Settings.xml");
		Func<string, object> value = k => ds.Tables[0].Select("Key = '" + k + "'")[0]["Value"];
		Assert.Equal("1", value("UserID"));
		Assert.Equal(((TextBox)Get(main, "txtIntention")).Font.Name, value("Font"));
		Assert.Equal(7, ds.Tables[0].Rows.Count);
	}

	[Fact]
	public void HealingsAndWorkshopsStayLockedWhateverTheStoredCode()
	{
		Setting("RegCode", "1234-5678-ABCD");
		var main = Main();
		var tabs = ((TabControl)Get(main, "tabMain")).TabPages;
		Assert.All(tabs[4].Controls.Cast<Control>().Concat(tabs[5].Controls.Cast<Control>()), c => Assert.False(c.Enabled));
		Assert.True(tabs[1].Controls.Cast<Control>().All(c => c.Enabled));
	}

	[Fact]
	public void PlannedJourneyIsAddedEditedAndDeleted()
	{
		Seed();
		var main = Main();
		var planner = (journal::Journey.Planner)Get(main, "planner");
		planner.JourneyerID = 1;
		planner.SetupTabChanged();
		Dialogs(f => { Text(f, "txtIntention", "visit the cave"); Click(f, "btnOK"); });
		Handler(main, "btnPlannerAdd_Click");
		Assert.Equal(new[] { "Future Journey No. 00001" }, Items(main, "lstPlannerMain"));
		Dialogs(f => { Text(f, "txtName", "Cave visit"); Click(f, "btnOK"); });
		Handler(main, "btnPlannerEdit_Click");
		Assert.Equal("Cave visit", Scalar("SELECT strName FROM tblFutureJourney WHERE strIntention = 'visit the cave'"));
		Dialogs(Answer("Yes"));
		Handler(main, "btnPlannerDel_Click");
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblFutureJourney"));
	}

	[Theory]
	[InlineData("healings", "btnHealingNew_Click", "btnHealingEdit_Click", "brnHealingDel_Click", "tblHealing", "lstHealingMain", "Healing No. 00001")]
	[InlineData("workshops", "btnNewWorkshop_Click", "btnEditWorkshop_Click", "btnDelWorkshop_Click", "tblWorkshop", "lstWorkshopMain", "Workshop No. 00001")]
	public void HealingAndWorkshopAreAddedEditedAndDeletedBehindTheLock(string strHelper, string strAdd, string strEdit, string strDel, string strTable, string strList, string strName)
	{
		Seed();
		Exec("INSERT INTO " + strTable + "Type VALUES (1, 'Reiki')");
		var main = Main();
		var helper = Get(main, strHelper);
		Set(helper, "JourneyerID", 1);
		Call(helper, "SetupTabChanged");
		Dialogs(f => { Pick(f, "cmbType", 0); Pick(f, "cmbPartner", 0); Click(f, "btnOK"); });
		Handler(main, strAdd);
		Assert.Equal(new[] { strName }, Items(main, strList));
		Dialogs(f => { Text(f, "txtName", "Renamed"); Click(f, "btnOK"); });
		Handler(main, strEdit);
		Assert.Equal("Renamed", Scalar("SELECT strName FROM " + strTable + " WHERE intPartnerID = 1 AND intJourneyerID = 1"));
		Dialogs(Answer("Yes"));
		Handler(main, strDel);
		Assert.Empty(Items(main, strList));
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM " + strTable));
	}

	[Fact]
	public void UpgradeCopiesEveryTableOfA100DatabaseIntoTheBlankOne()
	{
		Seed();
		Exec("INSERT INTO tblPoint VALUES (1, 1, 1, 1, 'Drum', 'drum daily', 1, 0); INSERT INTO tblLink_Journey_Cast VALUES (1, 1); DROP TABLE tblSystem;"
			+ "ALTER TABLE tblPoint DROP COLUMN blnImportant; ALTER TABLE tblJourneyer DROP COLUMN blnJourneyer; ALTER TABLE tblJourneyer DROP COLUMN blnHealer;"
			+ "ALTER TABLE tblJourneyer DROP COLUMN blnTeacher; ALTER TABLE tblJourneyer DROP COLUMN blnClient");
		var main = new journal::Journey.frmJourneyList();
		Set(main, "strConnectionString", Cn);
		Call(main, "SetupAllConnections");
		Assert.Equal("1.0.0", Call(main, "GetDatabaseVersion"));
		File.Copy(Dir + "/built/Journey_blank.mdb", Dir + "/Journey_blank.mdb", true);
		var cnNew = new OleDbConnection("Data Source=" + Dir + "\\Journey_blank.mdb;");
		foreach (MethodInfo m in typeof(journal::Journey.frmJourneyList).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("CopyOld")))
			m.Invoke(main, new object[] { cnNew });
		File.Copy(Dir + "/Journey_blank.mdb", Db, true);
		Set(main, "cnConnection", new OleDbConnection(Cn));
		Assert.Equal("1.1.0", Call(main, "GetDatabaseVersion"));
		Assert.Equal(new[] { 1L, 2L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L }, new[] { "tblJourneyer WHERE blnJourneyer = 1", "tblJourney", "tblLocation", "tblType", "tblCast",
			"tblCastType", "tblLink_Journey_Cast", "tblPoint WHERE blnClosed = 1 AND blnImportant = 0", "tblPointType", "tblJourney WHERE dteDate = '2025-06-01' AND blnFollowUp = 1" }
			.Select(t => (long)Scalar("SELECT COUNT(*) FROM " + t)));
	}

	[Theory]
	[InlineData("mnuLocations_Click", "btnDel", "btnExit", "Cannot delete Location")]
	[InlineData("mnuTypes_Click", "btnDel", "btnExit", "Cannot delete Type")]
	[InlineData("mnuMemberTypes_Click", "btnDel", "btnExit", "Cannot delete Member Type")]
	[InlineData("mnuAnimals_Click", "btnDelAnimal", "btnOk", "Cannot delete Spirit Helper")]
	[InlineData("mnuJourneyers_Click", "btnDel", "btnOk", "Cannot delete Journeyer")]
	public void DeleteIsRefusedWhileAJourneyUsesTheRow(string strMenu, string strDel, string strExit, string strError)
	{
		Seed();
		Exec("INSERT INTO tblLink_Journey_Cast VALUES (1, 1)");
		var main = Main();
		var messages = new List<string>();
		Dialogs(f => { Pick(f, "lstMain", 0); Click(f, strDel); Click(f, strExit); }, Answer("Yes"), Answer("OK", messages));
		Handler(main, strMenu);
		Assert.StartsWith(strError, messages.Single());
		Assert.All(new[] { "tblLocation", "tblType", "tblCastType", "tblCast", "tblJourneyer" }, t => Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM " + t)));
	}

	[Fact]
	public void LeavingAnEditedPreviewAsksAndSavesIt()
	{
		Seed();
		var main = Main();
		Text(main, "txtDesc", "by the wide river");
		var messages = new List<string>();
		Dialogs(Answer("Yes", messages));
		Pick(main, "lstMain", 1);
		Assert.Contains("'Bear journey' has been modified", messages.Single());
		Assert.Equal("by the wide river", Scalar("SELECT strDescription FROM tblJourney WHERE intJourneyID = 1"));
		Assert.Equal("in the tree", ((TextBox)Get(main, "txtDesc")).Text);
	}
}
