/*
 * Covers the main window's tab change, its planner and points tabs, the Save menu, the welcome
 * buttons, and Backup and Restore, driving each through the handler or control a user would
 * trigger. Dialogs opened along the way are answered by queued actions, and ChooseFile builds the
 * action that types a path into Mono's file dialog.
 */
extern alias journal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The main window's tab change, Save menu, welcome buttons and Backup/Restore, each through the
/// handler its control runs.
/// </summary>
public class TabsAndMenusTests : JournalTest
{
	static TabControl Tabs(object main) { return (TabControl)Get(main, "tabMain"); }

	/// <summary>
	/// Types the path into Mono's file dialog (its second combo box is the file name) and presses
	/// Save or Open.
	/// </summary>
	static Action<Form> ChooseFile(string strPath)
	{
		return f =>
		{
			f.Controls.OfType<ComboBox>().ElementAt(1).Text = strPath;
			// The first button reading Save or Open is pressed, so one action serves both kinds of
			// file dialog.
			f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
		};
	}

	[Fact]
	public void TabChangeOffersTheEditedPreviewOfTheTabLeftAndFillsThePlannerOfTheJourneyer()
	{
		Seed();
		Exec("INSERT INTO tblJourneyer (intJourneyerID, strFirstName, strLastName) VALUES (2, 'Carl', 'Dahl');"
			+ "INSERT INTO tblFutureJourney VALUES (1, 1, 'Plan', 'go', 0, '2026-02-01', ''); INSERT INTO tblFutureJourney VALUES (2, 2, 'Other plan', 'go', 0, '2026-02-01', '')");
		var main = Main();
		// Leaving tab 1 with an edited preview brings up the save prompt; tab 3 is the planner,
		// which then lists only journeyer 1's plan and not Carl's.
		Tabs(main).SelectedIndex = 1;
		Text(main, "txtIntention", "meet the bear again");
		var messages = new List<string>();
		Dialogs(Answer("Yes", messages));
		Tabs(main).SelectedIndex = 3;
		Assert.Contains("'Bear journey' has been modified", messages.Single());
		Assert.Equal("meet the bear again", Scalar("SELECT strIntention FROM tblJourney WHERE intJourneyID = 1"));
		Assert.Equal(new[] { "Plan" }, Items(main, "lstPlannerMain"));
	}

	[Fact]
	public void PlanActionedUnderTheNotActionedFilterLeavesTheListAndTheNextSaveGoesToTheShownPlan()
	{
		Seed();
		Exec("INSERT INTO tblFutureJourney VALUES (1, 1, 'A plan', 'go', 0, '2026-02-01', ''); INSERT INTO tblFutureJourney VALUES (2, 1, 'B plan', 'go', 0, '2026-02-01', '');"
			+ "INSERT INTO tblFutureJourney VALUES (3, 1, 'C plan', 'go', 0, '2026-02-01', '')");
		var main = Main();
		Tabs(main).SelectedIndex = 3;
		// Filter row 1 keeps plans not yet actioned; marking B plan as actioned and saving removes
		// it from the list.
		Pick(main, "cmbPlannerFilter", 1);
		Pick(main, "lstPlannerMain", 1);
		((CheckBox)Get(main, "chkPlannerActioned")).Checked = true;
		Click(main, "btnPlannerSave");
		Assert.Equal(new[] { "A plan", "C plan" }, Items(main, "lstPlannerMain"));
		// After B is gone the shown plan is A, so the next save writes "go now" to plan 1 and
		// leaves B and C unchanged.
		Text(main, "txtPlannerIntention", "go now");
		Click(main, "btnPlannerSave");
		Assert.Equal(new[] { "go now", "go", "go" }, new[] { 1, 2, 3 }.Select(i => (string)Scalar("SELECT strIntention FROM tblFutureJourney WHERE intFutureJourneyID = " + i)));
	}

	[Fact]
	public void PointsTabListsThePointWithNoMemberUnderItsFilterAndSaveMenuSavesAnEditedPoint()
	{
		Seed();
		// Rattle is stored with 0 where Drum has cast 1: a point with no member, the only one
		// cmbPointCast row 1 keeps.
		Exec("INSERT INTO tblPoint VALUES (1, 1, 1, 1, 'Drum', 'drum daily', 0, 0); INSERT INTO tblPoint VALUES (2, 1, 0, 1, 'Rattle', 'rattle at night', 0, 0)");
		var main = Main();
		Tabs(main).SelectedIndex = 2;
		Assert.Equal(new[] { "Drum", "Rattle" }, Items(main, "lstPointMain"));
		Pick(main, "cmbPointCast", 1);
		Assert.Equal(new[] { "Rattle" }, Items(main, "lstPointMain"));
		Pick(main, "cmbPointCast", 0);
		Pick(main, "lstPointMain", 0);
		Text(main, "txtPointDesc", "drum at dawn");
		// Editing the point text enables the Save menu, whose handler saves the point shown on
		// this tab.
		Assert.True(((MenuItem)Get(main, "mnuSave")).Enabled);
		Handler(main, "mnuSave_Click");
		Assert.Equal("drum at dawn", Scalar("SELECT strPoint FROM tblPoint WHERE intPointID = 1"));
	}

	[Fact]
	public void WelcomeButtonOpensTheHealingsTabOnTheGivenOnes()
	{
		Seed();
		// The two healings differ in the value that the welcome counts treat as received: 1 for
		// Received and 0 for Given.
		Exec("INSERT INTO tblHealingType VALUES (1, 'Reiki'); INSERT INTO tblHealing VALUES (1, 1, 'Received', '2026-01-02', '', '', 1, 1, 1);"
			+ "INSERT INTO tblHealing VALUES (2, 1, 'Given', '2026-01-03', '', '', 0, 1, 1)");
		var main = Main();
		// The given-healings button switches to tab 4 and lists only the given healing.
		Click(main, "btnHealingsGiven");
		Assert.Equal(4, Tabs(main).SelectedIndex);
		Assert.Equal(new[] { "Given" }, Items(main, "lstHealingMain"));
	}

	[Fact]
	public void RestoreBringsBackTheJourneysOfTheBackup()
	{
		Seed();
		var main = Main();
		// Backup and Restore are given the test copy's path through strDatabaseSetting.
		Set(main, "strDatabaseSetting", "Data Source=" + Db + ";");
		string strBackup = Dir + "/backup.mdb";
		// An earlier backup is removed, so the file found later must be the one this run wrote.
		File.Delete(strBackup);
		// Mono's dialog otherwise opens in the folder it last saw, and a path typed there is not
		// taken when that folder is gone.
		((FileDialog)Get(main, "saveDialog")).InitialDirectory = ((FileDialog)Get(main, "openFile")).InitialDirectory = Dir;
		Dialogs(ChooseFile(strBackup));
		Handler(main, "mnuBackup_Click");
		Dialogs(Answer("Yes"));
		Handler(main, "btnDel_Click_1");
		// Deleting Bear after the backup makes the effect of Restore visible.
		Assert.Equal(new[] { "Owl journey [*]" }, Items(main, "lstMain"));
		Dialogs(ChooseFile(strBackup));
		Handler(main, "mnuRestore_Click");
		Assert.Equal(new[] { "Bear journey", "Owl journey [*]" }, Items(main, "lstMain"));
		Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM tblJourney"));
		// After Restore, journeyer 1 is still the chosen journeyer.
		Assert.Equal(1, Get(main, "SelectedJourneyerID"));
	}
}
