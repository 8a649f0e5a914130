extern alias journal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;
using frmJourneyList = journal::Journey.frmJourneyList;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test works on fresh copies of the built database and Settings.xml in the test folder. The
/// dialogs the program opens are answered in turn by the actions given to Dialogs; any other
/// dialog is closed and fails the test.
/// </summary>
public abstract class JournalTest : IDisposable
{
	protected static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
	protected static readonly string Db = Dir + "/Journey.mdb";
	protected static readonly string Cn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Dir + "\\Journey.mdb;";
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	readonly Queue<Action<Form>> acts = new Queue<Action<Form>>();
	readonly List<Form> answered = new List<Form>();
	readonly List<string> unexpected = new List<string>();
	readonly Timer timer = new Timer { Interval = 30 };

	protected JournalTest()
	{
		Environment.CurrentDirectory = Dir;
		File.Copy(Dir + "/built/Journey_blank.mdb", Db, true);
		File.Copy(Dir + "/built/Settings.xml", Dir + "/Settings.xml", true);
		timer.Tick += delegate
		{
			answered.RemoveAll(o => !o.Visible);
			Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && o.Visible && !answered.Contains(o));
			if (f == null)
				return;
			answered.Add(f);
			Action<Form> act = acts.Count > 0 ? acts.Dequeue() : o => { unexpected.Add(Texts(o)); o.Close(); };
			f.BeginInvoke(act, f);
		};
		timer.Start();
	}

	public void Dispose()
	{
		timer.Dispose();
		foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			f.Dispose();
		Assert.Empty(unexpected);
		Assert.Empty(acts);
	}

	protected void Dialogs(params Action<Form>[] actions)
	{
		foreach (Action<Form> a in actions)
			acts.Enqueue(a);
	}

	protected static string Texts(Control c)
	{
		return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Texts));
	}

	static MemberInfo Member(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			MemberInfo[] m = t.GetMember(name, All);
			if (m.Length > 0)
				return m[0];
		}
		throw new MissingMemberException(o.GetType().Name, name);
	}

	protected static object Get(object o, string name) { return ((FieldInfo)Member(o, name)).GetValue(o); }
	protected static void Set(object o, string name, object value) { ((FieldInfo)Member(o, name)).SetValue(o, value); }
	protected static object Call(object o, string name, params object[] args) { return ((MethodInfo)Member(o, name)).Invoke(o, args); }
	protected static void Handler(object o, string name) { Call(o, name, null, EventArgs.Empty); }
	protected static void Click(object o, string button) { ((Button)Get(o, button)).PerformClick(); }
	protected static void Text(object o, string box, string text) { ((Control)Get(o, box)).Text = text; }
	protected static void Pick(object o, string list, int index) { ((ListControl)Get(o, list)).SelectedIndex = index; }
	protected static string[] Items(object o, string list) { return ((ListBox)Get(o, list)).Items.Cast<object>().Select(i => ((ListBox)Get(o, list)).GetItemText(i)).ToArray(); }

	/// <summary>
	/// Answers a message box with the button of that text, after noting its message (Mono's
	/// message box keeps it in msgbox_text).
	/// </summary>
	protected static Action<Form> Answer(string button, List<string> messages = null)
	{
		return f =>
		{
			if (messages != null)
				messages.Add((string)Get(f, "msgbox_text"));
			f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
		};
	}

	protected static object Scalar(string sql)
	{
		using (SqliteConnection c = new SqliteConnection("Data Source=" + Db))
		{
			c.Open();
			using (SqliteCommand cmd = new SqliteCommand(sql, c))
				return cmd.ExecuteScalar();
		}
	}

	protected static void Exec(string sql) { Scalar(sql); }

	/// <summary>
	/// Journeyer 1 with a location, a journey type, a member (with its type) and two journeys,
	/// written as the program writes them; the point type Promise ships with the database.
	/// </summary>
	protected static void Seed()
	{
		Exec("INSERT INTO tblJourneyer (intJourneyerID, strFirstName, strLastName) VALUES (1, 'Anna', 'Berg');"
			+ "INSERT INTO tblLocation VALUES (1, 'Cave', ''); INSERT INTO tblType VALUES (1, 'Power Animal');"
			+ "INSERT INTO tblCastType VALUES (1, 'Animal'); INSERT INTO tblCast VALUES (1, 1, 'Bear', '', 'M', '', 1, 0);"
			+ "INSERT INTO tblJourney VALUES (1, 1, 'Bear journey', 1, 1, 'meet the bear', 'by the river', 0, 0, '2026-01-05', '');"
			+ "INSERT INTO tblJourney VALUES (2, 1, 'Owl journey', 1, 1, 'ask the owl', 'in the tree', 0, 1, '2025-06-01', '')");
	}

	/// <summary>
	/// The main window on the test copy of the database (its own path is the test host's folder),
	/// with the first journeyer chosen when there is one.
	/// </summary>
	protected static frmJourneyList Main(bool blnChoose = true)
	{
		frmJourneyList f = new frmJourneyList();
		Set(f, "strConnectionString", Cn);
		f.Show();
		ComboBox cmb = (ComboBox)Get(f, "cmbJourneyer");
		if (blnChoose && cmb.Items.Count > 0)
			cmb.SelectedIndex = 0;
		return f;
	}

	protected static void Setting(string strKey, string strValue)
	{
		System.Data.DataSet ds = new System.Data.DataSet();
		ds.ReadXml(Dir + "/Settings.xml");
		ds.Tables[0].Select("Key = '" + strKey + "'")[0]["Value"] = strValue;
		ds.WriteXml(Dir + "/Settings.xml");
	}
}
