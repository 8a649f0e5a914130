/*
 * Checks the main window's start-up state, the settings file, the locked healings and workshops
 * tabs, the planner, the upgrade of an older database, and the refusals and prompts that guard the
 * data. Tests write rows with Seed and Exec, and settings with Setting, before Main opens the
 * window, because the window reads both when it opens. Dialogs are answered by queued Dialogs
 * actions, and results are read back from controls by field name and from the SQLite file with
 * Scalar.
 */
extern alias journal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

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
		// Adds to Seed one point, one planned journey and one healing for journeyer 1, plus a
		// second journeyer who has a journey of his own, so that the counts and the recent-journey
		// menu can be checked for each journeyer.
		Exec("INSERT INTO tblPoint VALUES (1, 1, 1, 1, 'Drum', 'drum daily', 0, 0); INSERT INTO tblFutureJourney VALUES (1, 1, 'Plan', 'go', 0, '2026-02-01', '');"
			+ "INSERT INTO tblHealing VALUES (1, 1, 'Healing', '2026-01-02', '', '', 1, 1, 1); INSERT INTO tblJourneyer (intJourneyerID, strFirstName, strLastName) VALUES (2, 'Carl', 'Dahl');"
			+ "INSERT INTO tblJourney VALUES (3, 2, 'Wolf journey', 1, 1, '', '', 0, 0, '2026-03-01', '')");
		// With UserID 1 in the settings and Main(false) choosing nobody, the window must open on
		// Anna by itself.
		Setting("UserID", "1");
		var main = Main(false);
		Assert.Equal("Welcome Anna Berg", ((Label)Get(main, "lblWelcome")).Text);
		var counts = new[] { "lblJourneyCount", "lblJourneyDays", "lblPromiseCount", "lblPlannerCount", "lblHealingsReceived", "lblHealingsGiven", "lblWorkshopsAttended", "lblWorkshopsGiven" };
		// Expected counts: two journeys; the days since the latest journey, 2026-01-05 (10 on
		// 2026-01-15); one point, one plan and one healing received; nothing given and no
		// workshops.
		Assert.Equal(new[] { "2", (DateTime.Today - new DateTime(2026, 1, 5)).Days.ToString(), "1", "1", "1", "0", "0", "0" }, counts.Select(l => ((Label)Get(main, l)).Text));
		var menu = (MenuItem)Get(main, "mnuJourneys");
		// The first four Journeys menu items are skipped; the rest name the chosen journeyer's
		// journeys, and picking Carl replaces them with his one journey.
		Assert.Equal(new[] { "Bear journey", "Owl journey" }, menu.MenuItems.Cast<MenuItem>().Skip(4).Select(m => m.Text));
		Pick(main, "cmbJourneyer", 1);
		Assert.Equal(new[] { "Wolf journey" }, menu.MenuItems.Cast<MenuItem>().Skip(4).Select(m => m.Text));
	}

	[Fact]
	public void FontAndJourneyerAreStoredInTheSettings()
	{
		Seed();
		var main = Main();
		// The font dialog is closed without a choice, yet after the window closes Settings.xml
		// must hold UserID 1 and the font name the preview box uses.
		Dialogs(f => f.Close());
		Handler(main, "mnuFont_Click");
		main.Close();
		DataSet ds = new DataSet();
		ds.ReadXml(Dir + "/Settings.xml");
		Func<string, object> value = k => ds.Tables[0].Select("Key = '" + k + "'")[0]["Value"];
		Assert.Equal("1", value("UserID"));
		Assert.Equal(((TextBox)Get(main, "txtIntention")).Font.Name, value("Font"));
	}

	/// <summary>
	/// Journeys > Add, Edit and Delete are clicked as a user would, where they are enabled.
	/// </summary>
	[Fact]
	public void HealingsAndWorkshopsStayLockedWhateverTheStoredCodeAndTheJourneysMenuChangesNothingThere()
	{
		Seed();
		Exec("INSERT INTO tblHealingType VALUES (1, 'Reiki'); INSERT INTO tblHealing VALUES (1, 1, 'Healing', '2026-01-02', '', '', 1, 1, 1);"
			+ "INSERT INTO tblWorkshopType VALUES (1, 'Drum'); INSERT INTO tblWorkshop VALUES (1, 1, 'Workshop', '2026-01-02', '', '', 1, 1, 1)");
		// A registration code is stored so the test can show that the helper tabs stay locked
		// whatever code is stored.
		Setting("RegCode", "1234-5678-ABCD");
		var main = Main();
		var tabs = (TabControl)Get(main, "tabMain");
		// Every control on tabs 4 and 5 must be disabled, while all controls on the journeys tab
		// stay enabled.
		Assert.All(tabs.TabPages[4].Controls.Cast<Control>().Concat(tabs.TabPages[5].Controls.Cast<Control>()), c => Assert.False(c.Enabled));
		Assert.True(tabs.TabPages[1].Controls.Cast<Control>().All(c => c.Enabled));
		// On each locked tab, only the Add, Edit and Delete menu items that are enabled are
		// clicked. No dialogs are queued, so any dialog they opened would fail the test in
		// Dispose.
		foreach (int intTab in new[] { 4, 5 })
		{
			tabs.SelectedIndex = intTab;
			foreach (MenuItem item in new[] { "mnuAdd", "mnuEdit", "mnuDel" }.Select(m => (MenuItem)Get(main, m)).Where(m => m.Enabled))
				item.PerformClick();
		}
		// group_concat shows that each table still holds just its one seeded row, with its name
		// unchanged.
		Assert.Equal(new[] { "Healing", "Workshop" }, new[] { Scalar("SELECT group_concat(strName) FROM tblHealing"), Scalar("SELECT group_concat(strName) FROM tblWorkshop") });
	}

	[Fact]
	public void PlannedJourneyIsAddedEditedAndDeleted()
	{
		Seed();
		var main = Main();
		var planner = (journal::Journey.Planner)Get(main, "planner");
		// The planner is pointed at journeyer 1 and refreshed directly, without a tab change.
		planner.JourneyerID = 1;
		planner.SetupTabChanged();
		Dialogs(f => { Text(f, "txtIntention", "visit the cave"); Click(f, "btnOK"); });
		Handler(main, "btnPlannerAdd_Click");
		// tblFutureJourney starts empty, so the first plan gets the default name numbered 00001.
		Assert.Equal(new[] { "Future Journey No. 00001" }, Items(main, "lstPlannerMain"));
		Dialogs(f => { Text(f, "txtName", "Cave visit"); Click(f, "btnOK"); });
		Handler(main, "btnPlannerEdit_Click");
		// The plan is looked up by its intention, since the test does not fix its ID.
		Assert.Equal("Cave visit", Scalar("SELECT strName FROM tblFutureJourney WHERE strIntention = 'visit the cave'"));
		Dialogs(Answer("Yes"));
		Handler(main, "btnPlannerDel_Click");
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblFutureJourney"));
	}

	[Theory]
	[InlineData("healings", "btnHealingNew_Click", "btnHealingEdit_Click", "btnHealingDel_Click", "tblHealing", "lstHealingMain", "Healing No. 00001")]
	[InlineData("workshops", "btnNewWorkshop_Click", "btnEditWorkshop_Click", "btnDelWorkshop_Click", "tblWorkshop", "lstWorkshopMain", "Workshop No. 00001")]
	public void HealingAndWorkshopAreAddedEditedAndDeletedBehindTheLock(string strHelper, string strAdd, string strEdit, string strDel, string strTable, string strList, string strName)
	{
		Seed();
		// The type table's name is the entity table plus Type (tblHealing gives tblHealingType),
		// and it gets one type for the dialog to pick.
		Exec("INSERT INTO " + strTable + "Type VALUES (1, 'Reiki')");
		var main = Main();
		// The helper is found by the field name from the row and set up through reflection, as the
		// helper's tab itself is locked.
		var helper = Get(main, strHelper);
		Set(helper, "JourneyerID", 1);
		Call(helper, "SetupTabChanged");
		Dialogs(f => { Pick(f, "cmbType", 0); Pick(f, "cmbPartner", 0); Click(f, "btnOK"); });
		Handler(main, strAdd);
		Assert.Equal(new[] { strName }, Items(main, strList));
		Dialogs(f => { Text(f, "txtName", "Renamed"); Click(f, "btnOK"); });
		Handler(main, strEdit);
		// Picking row 0 in cmbPartner stores journeyer 1 as the partner, which is how the query
		// finds the renamed row.
		Assert.Equal("Renamed", Scalar("SELECT strName FROM " + strTable + " WHERE intPartnerID = 1 AND intJourneyerID = 1"));
		Dialogs(Answer("Yes"));
		Handler(main, strDel);
		Assert.Empty(Items(main, strList));
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM " + strTable));
	}

	[Fact]
	public void UpgradeOfA100DatabaseMovesItToBackupsAndCopiesEveryTableIntoTheBlankOne()
	{
		Seed();
		// Turns the seeded file back into the older layout. It adds a closed point, a second point
		// type and a member link, drops tblSystem and the newer columns, and rebuilds tblLocation
		// with CREATE TABLE AS, adding a row whose last value is NULL.
		Exec("INSERT INTO tblPoint VALUES (1, 1, 1, 1, 'Drum', 'drum daily', 1, 0); INSERT INTO tblPointType VALUES (2, 'Dream'); INSERT INTO tblLink_Journey_Cast VALUES (1, 1); DROP TABLE tblSystem;"
			+ "ALTER TABLE tblPoint DROP COLUMN blnImportant; ALTER TABLE tblJourneyer DROP COLUMN blnHealer;"
			+ "ALTER TABLE tblJourneyer DROP COLUMN blnTeacher; ALTER TABLE tblJourneyer DROP COLUMN blnClient;"
			+ "CREATE TABLE tblOldLocation AS SELECT * FROM tblLocation; DROP TABLE tblLocation; ALTER TABLE tblOldLocation RENAME TO tblLocation; INSERT INTO tblLocation VALUES (2, 'Lake', NULL)");
		File.Copy(Dir + "/built/Journey_blank.mdb", Dir + "/Journey_blank.mdb", true);
		// Any earlier Journey100.mdb is removed, so the later File.Exists check proves this run
		// made it.
		File.Delete(Directory.CreateDirectory(Dir + "/Backups").FullName + "/Journey100.mdb");
		// The program itself, started beside the 1.0.0 file, upgrades it at start; it is ended once
		// the filled blank file has taken the old one's place.
		var psi = new ProcessStartInfo("mono", "Journey.exe") { WorkingDirectory = Dir, UseShellExecute = false };
		// MONO_IOMAP=all makes Mono match file paths without regard to case or slash direction,
		// which the program's Windows-style paths need.
		psi.EnvironmentVariables["MONO_IOMAP"] = "all";
		using (Process journal = Process.Start(psi))
		{
			// Polls every 200 ms, up to 300 times (about a minute); the test carries on either
			// way, and the asserts then show whether the upgrade finished.
			for (int i = 0; i < 300 && File.Exists(Dir + "/Journey_blank.mdb"); i++)
				System.Threading.Thread.Sleep(200);
			journal.Kill();
		}
		Assert.True(File.Exists(Dir + "/Backups/Journey100.mdb"));
		Assert.Equal("1.1.0", Scalar("SELECT strValue FROM tblSystem"));
		// Each count pairs with a filter: two locations (Cave and Lake), two point types, two
		// members, and the closed point kept closed with blnImportant set to 0; the Owl journey
		// keeps its date and follow-up flag.
		Assert.Equal(new[] { 1L, 2L, 2L, 1L, 2L, 1L, 1L, 1L, 2L, 1L }, new[] { "tblJourneyer WHERE blnJourneyer = 1", "tblJourney", "tblLocation", "tblType", "tblCast",
			"tblCastType", "tblLink_Journey_Cast", "tblPoint WHERE blnClosed = 1 AND blnImportant = 0", "tblPointType", "tblJourney WHERE dteDate = '2025-06-01' AND blnFollowUp = 1" }
			.Select(t => (long)Scalar("SELECT COUNT(*) FROM " + t)));
	}

	[Theory]
	[InlineData("mnuLocations_Click", "btnDel", "btnExit", "Cannot delete Location")]
	[InlineData("mnuTypes_Click", "btnDel", "btnExit", "Cannot delete Type")]
	[InlineData("mnuAnimals_Click", "btnDelAnimal", "btnOk", "Cannot delete Spirit Helper")]
	[InlineData("mnuJourneyers_Click", "btnDel", "btnOk", "Cannot delete Journeyer")]
	public void DeleteIsRefusedWhileAJourneyUsesTheRow(string strMenu, string strDel, string strExit, string strError)
	{
		Seed();
		// Linking journey 1 to cast 1 puts every seeded row in use: location, type, member and
		// journeyer.
		Exec("INSERT INTO tblLink_Journey_Cast VALUES (1, 1)");
		var main = Main();
		var messages = new List<string>();
		// Row 0 is deleted and confirmed with Yes; the refusal box that follows is answered with
		// OK and its text is kept, then the exit button closes the list.
		Dialogs(f => { Pick(f, "lstMain", 0); Click(f, strDel); Click(f, strExit); }, Answer("Yes"), Answer("OK", messages));
		Handler(main, strMenu);
		Assert.StartsWith(strError, messages.Single());
		// All four seeded rows must still be there, whichever menu refused.
		Assert.All(new[] { "tblLocation", "tblType", "tblCast WHERE intCastID = 1", "tblJourneyer" }, t => Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM " + t)));
	}

	[Fact]
	public void LeavingAnEditedPreviewAsksAndSavesIt()
	{
		Seed();
		var main = Main();
		// Editing Bear's description and then picking Owl brings up the modified prompt; Yes saves
		// Bear before the preview shows Owl's text.
		Text(main, "txtDesc", "by the wide river");
		var messages = new List<string>();
		Dialogs(Answer("Yes", messages));
		Pick(main, "lstMain", 1);
		Assert.Contains("'Bear journey' has been modified", messages.Single());
		Assert.Equal("by the wide river", Scalar("SELECT strDescription FROM tblJourney WHERE intJourneyID = 1"));
		Assert.Equal("in the tree", ((TextBox)Get(main, "txtDesc")).Text);
	}
}
