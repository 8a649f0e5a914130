/*
 * Drives the main window's Journeys tab and its list menus through the program's own event
 * handlers, then checks the result on the window and in the SQLite test copy of the database. Each
 * test first queues the answers for the modal dialogs it expects with Dialogs, and only then calls
 * the handler that opens them. The base class's timer gives each new dialog the next queued
 * action, so the actions must be listed in the order the dialogs open, including dialogs opened
 * from inside an earlier action. Where a test needs data, Seed supplies journeyer 1 with two
 * journeys before Main opens the window.
 */
extern alias journal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The jobs of the main window's Journeys tab and its menus, each through the program's own
/// handlers and dialogs.
/// </summary>
public class JourneyTests : JournalTest
{
	[Fact]
	public void JourneyerIsAddedEditedChosenAndDeletedFromTheJourneyersMenu()
	{
		var main = Main();
		// Three dialogs, in the order they open: the journeyer list, whose New opens the second
		// (first and last name), and whose Edit, after row 0 is picked, opens the third (a new
		// last name); Ok then closes the list.
		Dialogs(f => { Click(f, "btnNew"); Pick(f, "lstMain", 0); Click(f, "btnEdit"); Click(f, "btnOk"); },
			f => { Text(f, "txtFirstName", "Anna"); Text(f, "txtLastName", "Berg"); Click(f, "btnOK"); },
			f => { Text(f, "txtLastName", "Wolf"); Click(f, "btnOK"); });
		// The menu handler returns only after all three actions have run; picking row 0 afterwards
		// makes the new journeyer the chosen one.
		Handler(main, "mnuJourneyers_Click");
		Pick(main, "cmbJourneyer", 0);
		// Wolf rather than Berg shows that the third dialog's edit took effect.
		Assert.Equal("Welcome Anna Wolf", ((Label)Get(main, "lblWelcome")).Text);
		Assert.Equal(1, Get(main, "SelectedJourneyerID"));

		// Delete asks for confirmation in a message box opened from inside the list dialog, so
		// Answer("Yes") is queued after the list's own action.
		Dialogs(f => { Pick(f, "lstMain", 0); Click(f, "btnDel"); Click(f, "btnOk"); }, Answer("Yes"));
		Handler(main, "mnuJourneyers_Click");
		Assert.Empty(((ComboBox)Get(main, "cmbJourneyer")).Items);
		// SQLite returns COUNT(*) as a long, hence 0L; a plain int 0 would not be equal to it.
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblJourneyer"));
	}

	[Fact]
	public void JourneyWithMemberAndPointIsAddedEditedAndDeleted()
	{
		Seed();
		var main = Main();
		// The journey dialog fills intention and description, adds a member (the second dialog
		// picks row 0, Bear), and opens the point dialog (the third) before OK saves the journey.
		Dialogs(f => { Text(f, "txtIntention", "find a guide"); Text(f, "txtDesc", "a deer"); Click(f, "btnAddAnimal"); Click(f, "btnNewPoint"); Click(f, "btnOK"); },
			f => { Pick(f, "lstMain", 0); Click(f, "btnOk"); },
			f => { Text(f, "txtName", "Drum"); Text(f, "txtPoint", "drum daily"); Click(f, "btnOK"); });
		// Seed already has two journeys, so the new one is the third: its row is intJourneyID 3
		// and its default name carries 00003.
		Handler(main, "btnAdd_Click_1");
		Assert.Equal("Journey No. 00003", ((ListBox)Get(main, "lstMain")).Text);
		// The date is expected back as a DateTime equal to today, so a new journey is dated on the
		// day it is made.
		Assert.Equal(DateTime.Today, Scalar("SELECT dteDate FROM tblJourney WHERE intJourneyID = 3"));
		Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM tblLink_Journey_Cast WHERE intJourneyID = 3 AND intCastID = 1"));
		Assert.Equal("drum daily", Scalar("SELECT strPoint FROM tblPoint WHERE intJourneyID = 3 AND intCastID = 1 AND intPointTypeID = 1"));

		Dialogs(f => { Text(f, "txtName", "2026-01-05"); Click(f, "btnOK"); });
		Handler(main, "btnEdit_Click");
		Assert.Equal("2026-01-05", ((ListBox)Get(main, "lstMain")).Text);
		// The intention is edited so that Update has a change to save; the stored name checked
		// next must still be the one set in the edit dialog.
		Text(main, "txtIntention", "find a guide again");
		Handler(main, "btnUpdate_Click");
		Assert.Equal("2026-01-05", Scalar("SELECT strName FROM tblJourney WHERE intJourneyID = 3"));

		// Seed makes no member links or points, so the zero counts afterwards show that deleting
		// journey 3 also removed its own link and point.
		Dialogs(Answer("Yes"));
		Handler(main, "btnDel_Click_1");
		// The [*] mark goes with Owl journey, the journey that Seed stores with blnFollowUp set.
		Assert.Equal(new[] { "Bear journey", "Owl journey [*]" }, Items(main, "lstMain"));
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblLink_Journey_Cast"));
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblPoint"));
	}

	[Fact]
	public void CancelledNewJourneyLeavesNoMemberLinkOrPoint()
	{
		Seed();
		var main = Main();
		// These are the same dialogs as in the add test, but the journey dialog is left with Exit
		// after the member and the point were made, so both must be undone.
		Dialogs(f => { Click(f, "btnAddAnimal"); Click(f, "btnNewPoint"); Click(f, "btnExit"); },
			f => { Pick(f, "lstMain", 0); Click(f, "btnOk"); },
			f => { Text(f, "txtName", "Drum"); Text(f, "txtPoint", "drum daily"); Click(f, "btnOK"); });
		Handler(main, "btnAdd_Click_1");
		Assert.Equal(new[] { 0L, 0L }, new[] { "tblLink_Journey_Cast", "tblPoint" }.Select(t => (long)Scalar("SELECT COUNT(*) FROM " + t)));
	}

	[Fact]
	public void PointDialogStaysOpenOnOkWhileThereIsNoPointType()
	{
		Seed();
		// With tblPointType empty, the point dialog has no type to store the point under.
		Exec("DELETE FROM tblPointType");
		var main = Main();
		bool blnOpen = false;
		// The third action records whether the point dialog is still visible just after OK, then
		// cancels it so that the queue still runs to its end.
		Dialogs(f => { Click(f, "btnAddAnimal"); Click(f, "btnNewPoint"); Click(f, "btnExit"); },
			f => { Pick(f, "lstMain", 0); Click(f, "btnOk"); },
			f => { Text(f, "txtName", "Drum"); Text(f, "txtPoint", "drum daily"); Click(f, "btnOK"); blnOpen = f.Visible; Click(f, "btnCancel"); });
		Handler(main, "btnAdd_Click_1");
		Assert.True(blnOpen);
	}

	[Fact]
	public void EditedPreviewIsSaved()
	{
		Seed();
		var main = Main();
		// Typing in the preview enables Update; saving writes the selected journey, Bear, and
		// disables Update again.
		Text(main, "txtIntention", "meet the bear again");
		Assert.True(((Button)Get(main, "btnUpdate")).Enabled);
		Handler(main, "btnUpdate_Click");
		Assert.Equal("meet the bear again", Scalar("SELECT strIntention FROM tblJourney WHERE intJourneyID = 1"));
		Assert.False(((Button)Get(main, "btnUpdate")).Enabled);
	}

	[Fact]
	public void SortOrdersByNameOrDate()
	{
		Seed();
		var main = Main();
		// By default the list is in name order; cmbSort index 2 orders by date, which puts Owl
		// (2025-06-01) before Bear (2026-01-05).
		Assert.Equal(new[] { "Bear journey", "Owl journey [*]" }, Items(main, "lstMain"));
		Pick(main, "cmbSort", 2);
		Assert.Equal(new[] { "Owl journey [*]", "Bear journey" }, Items(main, "lstMain"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FilterKeepsTheJourneysOfTheDateRangeAndClearBringsAllBack(bool blnChoose)
	{
		Seed();
		// The filter runs both with and without a chosen journeyer, and it must give the same
		// result either way.
		var main = Main(blnChoose);
		// Only Bear journey, dated 2026-01-05, falls in 2026-01-01 to 2026-01-05, so the end date
		// counts as inside the range; Owl (2025-06-01) is left out.
		Dialogs(f =>
		{
			((CheckBox)Get(f, "chkDate")).Checked = true;
			((DateTimePicker)Get(f, "dteStart")).Value = new DateTime(2026, 1, 1);
			((DateTimePicker)Get(f, "dteEnd")).Value = new DateTime(2026, 1, 5);
			Click(f, "btnOK");
		});
		Handler(main, "btnFilter_Click");
		Assert.Equal(new[] { "Bear journey" }, Items(main, "lstMain"));
		Handler(main, "btnClear_Click");
		Assert.Equal(2, Items(main, "lstMain").Length);
	}

	[Fact]
	public void FindSelectsTheMatchThenSaysWhenThereAreNoMore()
	{
		Seed();
		var main = Main();
		((TabControl)Get(main, "tabMain")).SelectedIndex = 1;
		// The search window stays open after the handler returns and is kept in frmSearchForm, so
		// no dialog is queued for it and it is driven through its fields.
		Handler(main, "btnSearch_Click");
		var search = Get(main, "frmSearchForm");
		// Upper-case TREE matches "in the tree" in Owl journey, the second row, so the match
		// ignores case and the matched text is selected in txtDesc.
		Text(search, "txtSearch", "TREE");
		Pick(search, "cmbLocation", 1);
		Click(search, "btnFind");
		Assert.Equal(1, ((ListBox)Get(main, "lstMain")).SelectedIndex);
		Assert.Equal("tree", ((TextBox)Get(main, "txtDesc")).SelectedText);

		var messages = new List<string>();
		// A second Find has no further match and says so in a message box; Answer records the
		// message before pressing OK.
		Dialogs(Answer("OK", messages));
		Click(search, "btnFind");
		Assert.Contains("No more matches", messages.Single());
	}

	[Fact]
	public void LocationIsAddedEditedAndDeleted()
	{
		var main = Main();
		var names = new List<object>();
		// Each Scalar reads the single location row while the list dialog is still open, so it
		// sees the new name and then the edited one. Delete is then confirmed by the fourth
		// action.
		Dialogs(f => { Click(f, "btnNew"); names.Add(Scalar("SELECT strLocation FROM tblLocation")); Click(f, "btnEdit"); names.Add(Scalar("SELECT strLocation FROM tblLocation")); Click(f, "btnDel"); Click(f, "btnExit"); },
			f => { Text(f, "txtLocation", "Cave"); Click(f, "btnOK"); },
			f => { Text(f, "txtLocation", "Deep cave"); Click(f, "btnOK"); },
			Answer("Yes"));
		Handler(main, "mnuLocations_Click");
		Assert.Equal(new object[] { "Cave", "Deep cave" }, names);
		Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM tblLocation"));
	}

	/// <summary>
	/// Each row gives a menu handler and a query for the one row that menu writes; point types are
	/// read at ID 2 because the blank database already holds a point type.
	/// </summary>
	[Theory]
	[InlineData("mnuTypes_Click", "SELECT strType FROM tblType")]
	[InlineData("mnuPoints_Click", "SELECT strPointType FROM tblPointType WHERE intPointTypeID = 2")]
	[InlineData("mnuMemberTypes_Click", "SELECT strCastType FROM tblCastType")]
	[InlineData("mnuHealingTypes_Click", "SELECT strType FROM tblHealingType")]
	[InlineData("mnuWorkshops_Click", "SELECT strType FROM tblWorkshopType")]
	public void TypeIsAddedRenamedAndDeleted(string strMenu, string strSelect)
	{
		var main = Main();
		var names = new List<object>();
		Dialogs(f =>
		{
			// Type dialogs take the name straight from txtType, with no second dialog, so one
			// action adds, renames and deletes; only Delete's confirmation is queued after it.
			Text(f, "txtType", "Gift");
			Click(f, "btnNew");
			names.Add(Scalar(strSelect));
			Text(f, "txtType", "Gifts");
			Click(f, "btnEdit");
			names.Add(Scalar(strSelect));
			Click(f, "btnDel");
			Click(f, "btnExit");
		}, Answer("Yes"));
		Handler(main, strMenu);
		Assert.Equal(new object[] { "Gift", "Gifts" }, names);
		// ExecuteScalar returns null when the query finds no row, which shows the delete removed
		// it.
		Assert.Null(Scalar(strSelect));
	}

	[Fact]
	public void JourneyMemberIsAddedEditedAndDeleted()
	{
		Seed();
		var main = Main();
		var names = new List<string[]>();
		// New and Edit each open a name dialog and Delete opens a confirmation; the next three
		// actions answer them in that order, and the list is read after each step while the
		// members dialog stays open.
		Dialogs(f =>
		{
			Click(f, "btnNewAnimal");
			names.Add(Items(f, "lstMain"));
			Click(f, "btnEditAnimal");
			names.Add(Items(f, "lstMain"));
			Click(f, "btnDelAnimal");
			names.Add(Items(f, "lstMain"));
			Click(f, "btnOk");
		}, f => { Text(f, "txtName", "Owl"); Click(f, "btnOK"); },
			f => { Text(f, "txtName", "Snowy owl"); Click(f, "btnOK"); },
			Answer("Yes"));
		Handler(main, "mnuAnimals_Click");
		// Seed's Bear stays first in each reading; the new member is added after it, renamed, then
		// removed.
		Assert.Equal(new[] { new[] { "Bear", "Owl" }, new[] { "Bear", "Snowy owl" }, new[] { "Bear" } }, names);
	}
}
