/*
 * Drives SignatureExplorerForm through its private handlers and fields, each job on a fresh copy
 * of Packers.xml in a random temp folder that is made the current directory. The constructor
 * builds that folder, creates the form, records the thread of every change to the form's Enabled
 * state and to the count label, and starts a timer that notes and closes message boxes. Dispose
 * clears the modified flag, disposes the form, leaves the folder and deletes it. Jobs that run on
 * a worker go through Run or OpenDb, which wait for the wait form's thread and then check where
 * those changes happened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Signature_Explorer;
using Xunit;

namespace SecurityTests
{
	/// <summary>
	/// One test a job, each on a fresh copy of the shipped database in a folder of its own.
	/// </summary>
	public class FormTests : IDisposable
	{
		private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly string UpdateFile = Path.Combine(Bin, "updates", "Packers.xml");
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder and database
		/// copy.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly SignatureExplorerForm form;
		/// <summary>
		/// Filled by the two handlers below and read by JoinWorker, which asserts that each entry
		/// is the test thread.
		/// </summary>
		private readonly List<Thread> changedOn = new List<Thread>();
		private readonly List<string> messages = new List<string>();
		/// <summary>
		/// A Windows Forms timer ticks on this thread whenever messages are pumped, including
		/// inside a message box's own modal loop, so boxes the form opens are closed without
		/// blocking the test.
		/// </summary>
		private readonly System.Windows.Forms.Timer boxCloser = new System.Windows.Forms.Timer();

		public FormTests()
		{
			Directory.CreateDirectory(Path.Combine(this.dir, "Signatures"));
			// The Signatures folder must exist before the copy is made.
			File.Copy(Path.Combine(Bin, "Packers.xml"), this.DbFile);
			// The current directory is switched before the form is built, so a form that resolves
			// Signatures relative to it sees this copy.
			Directory.SetCurrentDirectory(this.dir);
			this.form = Ui.NewForm();
			this.form.EnabledChanged += (s, e) => this.changedOn.Add(Thread.CurrentThread);
			this.Ctl<Label>("labNSignatures").TextChanged += (s, e) => this.changedOn.Add(Thread.CurrentThread);
			// Each message box is noted and closed.
			this.boxCloser.Interval = 50;
			this.boxCloser.Tick += (s, e) =>
			{
				// ToArray takes a snapshot first, because closing a box removes it from
				// Application.OpenForms during the loop.
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
				{
					// Reads the box's private text field so tests can assert the exact messages
					// and their order.
					this.messages.Add(Ui.Get<string>(box, "msgbox_text"));
					box.Close();
				}
			};
			this.boxCloser.Start();
		}

		public void Dispose()
		{
			this.boxCloser.Dispose();
			// The modified flag is cleared before disposal, so the form is disposed as if nothing
			// were left unsaved.
			Ui.Set(this.form, "bDBModified", false);
			this.form.Dispose();
			// The folder is left before it is deleted, since Windows won't remove a process's
			// current directory.
			Directory.SetCurrentDirectory(Bin);
			Directory.Delete(this.dir, true);
		}

		private string DbFile
		{
			get { return Path.Combine(this.dir, "Signatures", "Packers.xml"); }
		}

		private T Ctl<T>(string name)
		{
			return Ui.Get<T>(this.form, name);
		}

		/// <summary>
		/// Setting SelectedIndex raises the change handler, which starts the worker that is then
		/// joined; a name not in the list gives IndexOf -1.
		/// </summary>
		private void OpenDb(string name = "Packers")
		{
			ComboBox cb = this.Ctl<ComboBox>("cbDatabase");
			cb.SelectedIndex = cb.Items.IndexOf(name);
			this.JoinWorker();
		}

		/// <summary>
		/// The worker may go on once the wait form is closed, so a test waits for it to end, and
		/// then checks that the form and its count changed on this thread alone.
		/// </summary>
		private void JoinWorker()
		{
			// The handler has stored the worker on the wait form, so that field is read only after
			// a job has started.
			Thread worker = this.Ctl<WaitForm>("waitform").thread;
			// Waiting 10 ms at a time with DoEvents in between lets work that the worker posts
			// back to this thread run; a plain Join would block it.
			while (!worker.Join(10))
				Application.DoEvents();
			Assert.All(this.changedOn, t => Assert.Same(Thread.CurrentThread, t));
		}

		private void Run(string launcher)
		{
			Ui.Click(this.form, launcher);
			this.JoinWorker();
		}

		private string[] Names(string list)
		{
			return this.Ctl<ListView>(list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		/// <summary>
		/// Gives -1 when the name is not listed, which tests use to assert that an entry was
		/// removed.
		/// </summary>
		private int Row(string name)
		{
			return Array.IndexOf(this.Names("lbEntries"), name);
		}

		/// <summary>
		/// Setting Selected raises the list's selection events, as a click would.
		/// </summary>
		private void Select(string list, int index)
		{
			this.Ctl<ListView>(list).Items[index].Selected = true;
		}

		private XmlDocument Doc()
		{
			return this.Ctl<XmlDocument>("dbxml");
		}

		/// <summary>
		/// The rows are in name order and row i shows the name of SortedNodes[i].
		/// </summary>
		private void AssertPaired()
		{
			string[] rows = this.Names("lbEntries");
			string[] nodes = this.Ctl<ArrayList>("SortedNodes").Cast<XmlNode>().Select(n => n["NAME"].InnerText).ToArray();
			Assert.Equal(rows, nodes);
			// A plain String.Compare, as used by both sorters, is culture-sensitive, so the
			// expected order uses CurrentCulture rather than ordinal comparison.
			Assert.Equal(rows.OrderBy(r => r, StringComparer.CurrentCulture).ToArray(), rows);
		}

		/// <summary>
		/// Entry-point and whole-PE checks are always on here; only the match mode changes between
		/// calls.
		/// </summary>
		private void SetOptions(bool exact, bool wildcards)
		{
			this.Ctl<CheckBox>("cbExactMatch").Checked = exact;
			this.Ctl<CheckBox>("cbAllowWildcards").Checked = wildcards;
			this.Ctl<CheckBox>("cbCheckEP").Checked = true;
			this.Ctl<CheckBox>("cbCheckPE").Checked = true;
		}

		[Fact]
		public void OpeningListsTheEntriesSortedAndPairedWithTheirNodes()
		{
			this.OpenDb();
			Assert.Equal(new[] { "Alpha Packer 1.0", "Alpha Packer 1.1", "Alpha Stub", "Beta Crypter", "Beta Crypter Lite", "Delta Linker", "Gamma Protector" }, this.Names("lbEntries"));
			this.AssertPaired();
			Assert.Equal("Number of signatures: 7", this.Ctl<Label>("labNSignatures").Text);
			// Opening again, at once, returns and leaves the same list.
			this.Run("cbDatabase_SelectedIndexChanged");
			this.Run("cbDatabase_SelectedIndexChanged");
			Assert.Equal(7, this.Names("lbEntries").Length);
			this.AssertPaired();
			// A file that isn't well-formed XML is reported, and no document is kept to save.
			File.WriteAllText(Path.Combine(this.dir, "Signatures", "Broken.xml"), "<SIGNATURES><ENTRY>");
			// Refreshing first adds Broken to the combo's items; without it IndexOf gives -1 and
			// nothing opens.
			Ui.Click(this.form, "btnDBRefresh_Click");
			this.OpenDb("Broken");
			Assert.Equal(new[] { "Couldn't open this database" }, this.messages);
			// A null document shows that the earlier database was not kept once this open failed.
			Assert.Null(this.Doc());
			Assert.True(this.form.Enabled);
		}

		[Fact]
		public void FilterKeepsTheMatchingNamesWhateverTheirCase()
		{
			this.OpenDb();
			// The filter reacts to TextChanged on this thread, so no worker is joined; "BETA"
			// still matches "Beta".
			this.Ctl<TextBox>("tbFilter").Text = "BETA";
			Assert.Equal(new[] { "Beta Crypter", "Beta Crypter Lite" }, this.Names("lbEntries"));
			this.AssertPaired();
			Assert.Equal("Number of signatures: 2", this.Ctl<Label>("labNSignatures").Text);
		}

		[Fact]
		public void SelectingARowShowsItsFieldsWithTheHexView()
		{
			this.OpenDb();
			this.Select("lbEntries", this.Row("Gamma Protector"));
			Assert.Equal("Gamma Protector", this.Ctl<TextBox>("tbName").Text);
			Assert.Equal("Matches Delta Linker once wildcards count.", this.Ctl<TextBox>("tbComments").Text);
			Assert.Equal("55 ?? EC 6A", this.Ctl<TextBox>("tbEntryPoint").Text);
		}

		[Fact]
		public void AddStoresTheSignatureAndListsItInOrder()
		{
			this.OpenDb();
			this.Ctl<TextBox>("tbName").Text = "Aardvark";
			// Lower case and spaces are given on purpose; the stored value is checked below as
			// upper case without spaces.
			this.Ctl<TextBox>("tbEntryPoint").Text = "e8 ?? 55";
			Ui.Click(this.form, "btnAddSignature_Click");
			// "Aardvark" sorts before every "Alpha" entry, so the new row is first and selected.
			Assert.Equal(0, this.Row("Aardvark"));
			Assert.True(this.Ctl<ListView>("lbEntries").Items[0].Selected);
			this.AssertPaired();
			// The new ENTRY is appended at the end of the document, not in sorted order.
			XmlNode added = this.Doc().DocumentElement.LastChild;
			Assert.Equal("Aardvark", added["NAME"].InnerText);
			Assert.Equal("E8??55", added["ENTRYPOINT"].InnerText);
		}

		[Fact]
		public void ModifyRenamesAndKeepsRowsAndNodesTogether()
		{
			this.OpenDb();
			this.Select("lbEntries", this.Row("Beta Crypter"));
			this.Ctl<TextBox>("tbName").Text = "Zeta Crypter";
			Ui.Click(this.form, "btnModifySignature_Click");
			// "Zeta" sorts after every other name, so the renamed row moves from its old place to
			// the end.
			Assert.Equal("Zeta Crypter", this.Names("lbEntries").Last());
			this.AssertPaired();
			// A later add sorts the rows again, and each must still show its own node.
			this.Ctl<TextBox>("tbName").Text = "Mango";
			this.Ctl<TextBox>("tbEntryPoint").Text = "AA";
			Ui.Click(this.form, "btnAddSignature_Click");
			this.AssertPaired();
		}

		[Fact]
		public void DeleteRemovesTheSelectedEntry()
		{
			this.OpenDb();
			this.Select("lbEntries", this.Row("Delta Linker"));
			Ui.Click(this.form, "btnDeleteSignature_Click");
			Assert.Equal(-1, this.Row("Delta Linker"));
			// Seven entries minus the deleted one.
			Assert.Equal(6, this.Doc().GetElementsByTagName("ENTRY").Count);
			this.AssertPaired();
		}

		[Fact]
		public void SaveWritesTheChangesToTheFile()
		{
			this.OpenDb();
			this.Select("lbEntries", this.Row("Delta Linker"));
			Ui.Click(this.form, "btnDeleteSignature_Click");
			Assert.True(Ui.Get<bool>(this.form, "bDBModified"));
			// Saving is called directly; it writes to DbFile and clears the flag that the delete
			// set.
			Ui.Call(this.form, "SaveDatabase");
			Assert.False(Ui.Get<bool>(this.form, "bDBModified"));
			string saved = File.ReadAllText(this.DbFile);
			Assert.DoesNotContain("<NAME>Delta Linker</NAME>", saved);
			Assert.Contains("<NAME>Gamma Protector</NAME>", saved);
		}

		private string[][] Groups()
		{
			// One array of names per collision group, in the order the group holds its nodes.
			return this.Ctl<ArrayList>("CollisionGroups").Cast<ArrayList>().Select(g => g.Cast<XmlNode>().Select(n => n["NAME"].InnerText).ToArray()).ToArray();
		}

		[Fact]
		public void CheckAllCollisionsGroupsTheEntriesInEachMode()
		{
			this.OpenDb();
			this.SetOptions(true, false);
			this.Run("btnCheckCollisions_Click");
			// In exact mode without wildcards, only the three Alpha entries form a group.
			Assert.Equal(new[] { new[] { "Alpha Packer 1.0", "Alpha Packer 1.1", "Alpha Stub" } }, this.Groups());
			Assert.Equal(new[] { "Collision Group 1" }, this.Names("lvGroups"));
			this.SetOptions(false, false);
			this.Run("btnCheckCollisions_Click");
			// Prefix mode adds a second group, the Beta pair, and no more.
			Assert.Equal(new[] { "Beta Crypter", "Beta Crypter Lite" }, this.Groups()[1]);
			Assert.Equal(2, this.Groups().Length);
			this.SetOptions(false, true);
			this.Run("btnCheckCollisions_Click");
			// Allowing wildcards adds a third group, with Gamma Protector listed before Delta
			// Linker.
			Assert.Equal(new[] { "Gamma Protector", "Delta Linker" }, this.Groups()[2]);
		}

		[Fact]
		public void AGroupShowsItsMembersColouredByWhatCollides()
		{
			this.OpenDb();
			this.SetOptions(true, false);
			this.Run("btnCheckCollisions_Click");
			this.Select("lvGroups", 0);
			Assert.Equal(new[] { "Alpha Packer 1.0", "Alpha Packer 1.1", "Alpha Stub" }, this.Names("lvCollisions"));
			this.Select("lvCollisions", 0);
			Assert.Equal("Alpha Packer 1.0", this.Ctl<TextBox>("tbInfoName").Text);
			ListView.ListViewItemCollection rows = this.Ctl<ListView>("lvCollisions").Items;
			// Colours are set relative to the selected row; the other two rows get different
			// colours here.
			Assert.Equal(Color.YellowGreen, rows[1].BackColor);
			Assert.Equal(Color.LightSkyBlue, rows[2].BackColor);
			// Unchecking PE is followed by a new selection, which recolours rows 0 and 2 under the
			// changed option.
			this.Ctl<CheckBox>("cbCheckPE").Checked = false;
			this.Select("lvCollisions", 1);
			Assert.Equal(Color.LightPink, rows[0].BackColor);
			Assert.Equal(Color.White, rows[2].BackColor);
		}

		[Fact]
		public void DeleteSignatureRemovesAGroupMemberEverywhere()
		{
			this.OpenDb();
			this.SetOptions(true, false);
			this.Run("btnCheckCollisions_Click");
			this.Select("lvGroups", 0);
			this.Select("lvCollisions", 2);
			// Deleting from the group view also removes the entry from the main list and from the
			// document.
			Ui.Click(this.form, "btnInfoDelSignature_Click");
			Assert.Equal(new[] { "Alpha Packer 1.0", "Alpha Packer 1.1" }, this.Names("lvCollisions"));
			Assert.Equal(-1, this.Row("Alpha Stub"));
			Assert.Equal(6, this.Doc().GetElementsByTagName("ENTRY").Count);
			this.AssertPaired();
		}

		[Fact]
		public void GetSignaturesOnlineOffersOnlyUnknownEntries()
		{
			// Binding to port 0 makes the system pick a free port; it is read and released for
			// HttpListener to take.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			string asked = null;
			// Answers exactly one request with the update file and records the path asked for.
			Thread serve = new Thread(() =>
			{
				HttpListenerContext c = server.GetContext();
				asked = c.Request.Url.AbsolutePath;
				byte[] body = File.ReadAllBytes(UpdateFile);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			});
			serve.Start();
			try
			{
				this.OpenDb();
				this.Ctl<CheckBox>("cbExtendUnknown").Checked = true;
				// Given without a scheme or path; the request asks for /Packers.xml, named after
				// the open database.
				this.Ctl<TextBox>("tbExURL").Text = "127.0.0.1:" + port;
				this.Run("btnGetSignOnline_Click");
				Assert.Equal("/Packers.xml", asked);
				// Only entries absent from the open database are offered, and ExtendedItems stays
				// in the same order as the rows.
				Assert.Equal(new[] { "Eta Packer 2.0", "Theta Wrapper" }, this.Names("lvExtend"));
				Assert.Equal("Eta Packer 2.0", ((XmlNode)this.Ctl<ArrayList>("ExtendedItems")[0])["NAME"].InnerText);
				// A secure address is kept as it is, and one that can't be reached is reported.
				this.Ctl<TextBox>("tbExURL").Text = "https://127.0.0.1:" + port + "/updates";
				// Closing the server before the second run makes that fetch fail.
				server.Close();
				this.Run("btnGetSignOnline_Click");
				// The https scheme is kept and a trailing slash is added.
				Assert.Equal("https://127.0.0.1:" + port + "/updates/", this.Ctl<TextBox>("tbExURL").Text);
				Assert.Equal(new[] { "Couldn't retrieve updates for this database" }, this.messages);
			}
			finally
			{
				server.Close();
			}
		}

		/// <summary>
		/// Sets the update file name on the private field and calls the loader directly.
		/// </summary>
		private void LoadFromFile(bool unknownOnly)
		{
			this.OpenDb();
			this.Ctl<CheckBox>("cbExtendUnknown").Checked = unknownOnly;
			Ui.Set(this.form, "ExtendedDBName", UpdateFile);
			Ui.Call(this.form, "GetSignFromFile");
		}

		[Fact]
		public void GetSignaturesFromFileOffersAllItsEntries()
		{
			this.LoadFromFile(false);
			// With the unknown-only box cleared, Alpha Packer 1.0 is offered even though the
			// database already holds it.
			Assert.Equal(new[] { "Alpha Packer 1.0", "Eta Packer 2.0", "Theta Wrapper" }, this.Names("lvExtend"));
			this.Select("lvExtend", 2);
			Assert.Equal("EB 10 ?? ?? 90", this.Ctl<TextBox>("tbExEntryPoint").Text);
			// A file that isn't well-formed XML is reported and offers nothing.
			Ui.Set(this.form, "ExtendedDBName", this.DbFile);
			// The database copy itself is overwritten to serve as a broken update file; Dispose
			// deletes it later.
			File.WriteAllText(this.DbFile, "<SIGNATURES><ENTRY>");
			Ui.Call(this.form, "GetSignFromFile");
			Assert.Equal(new[] { "Couldn't retrieve updates for this database" }, this.messages);
			Assert.Empty(this.Names("lvExtend"));
		}

		[Fact]
		public void DeleteRemovesAnEntryFromTheUpdateList()
		{
			this.LoadFromFile(false);
			this.Select("lvExtend", 1);
			Ui.Click(this.form, "btnExDelete_Click");
			Assert.Equal(new[] { "Alpha Packer 1.0", "Theta Wrapper" }, this.Names("lvExtend"));
			// Deleting row 1 shifts both the list and ExtendedItems, so Theta Wrapper is second in
			// each.
			Assert.Equal("Theta Wrapper", ((XmlNode)this.Ctl<ArrayList>("ExtendedItems")[1])["NAME"].InnerText);
		}

		[Fact]
		public void AddSignaturesPutsTheUpdateIntoTheDatabase()
		{
			this.LoadFromFile(true);
			this.Run("btnExtendDatabase_Click");
			// Seven entries plus the two unknown ones; the update list is emptied afterwards.
			Assert.Equal(9, this.Doc().GetElementsByTagName("ENTRY").Count);
			Assert.Contains("Theta Wrapper", this.Names("lbEntries"));
			Assert.Contains("Eta Packer 2.0", this.Names("lbEntries"));
			this.AssertPaired();
			Assert.Empty(this.Names("lvExtend"));
			Assert.Equal("Number of signatures: 9", this.Ctl<Label>("labNSignatures").Text);
		}

		[Fact]
		public void RetrieveSignatureFindsTheBytesCommonToDroppedFiles()
		{
			// Both assemblies start at a jump through their import table: FF 25, then an address.
			string[] files = { typeof(SignatureExplorerForm).Assembly.Location, typeof(FormTests).Assembly.Location, UpdateFile };
			// Three files are dropped, with a null sender; the XML file is not a PE image, so only
			// two rows are listed.
			DataObject data = new DataObject(DataFormats.FileDrop, files);
			Ui.Call(this.form, "lvSignRetr_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
			Assert.Equal(2, this.Ctl<ListView>("lvSignRetr").Items.Count);
			this.Ctl<TextBox>("tbRetSignLen").Text = "4";
			Ui.Click(this.form, "btnRetRetSignature_Click");
			// Four bytes common to both files, shown as spaced hex pairs.
			Assert.Equal("FF 25 00 20", this.Ctl<TextBox>("tbRetSignature").Text);
			this.Select("lvSignRetr", 0);
			this.Ctl<TextBox>("tbRetStartRVA").Text = "2000";
			Ui.Click(this.form, "btnRetSaveRVA_Click");
			// The saved RVA is shown in the second column padded to eight hex digits.
			Assert.Equal("00002000", this.Ctl<ListView>("lvSignRetr").Items[0].SubItems[1].Text);
			// A wildcard or too many digits in the RVA, and a length that isn't a number, are
			// refused with a message and change nothing.
			foreach (string rva in new[] { "12?4", "100000000" })
			{
				this.Ctl<TextBox>("tbRetStartRVA").Text = rva;
				Ui.Click(this.form, "btnRetSaveRVA_Click");
			}
			Assert.Equal("00002000", this.Ctl<ListView>("lvSignRetr").Items[0].SubItems[1].Text);
			this.Ctl<TextBox>("tbRetSignLen").Text = "4x";
			Ui.Click(this.form, "btnRetRetSignature_Click");
			// A length that isn't a number leaves the last signature in place.
			Assert.Equal("FF 25 00 20", this.Ctl<TextBox>("tbRetSignature").Text);
			Assert.Equal(new[] { "Insert a valid start RVA.", "Insert a valid start RVA.", "Insert a valid signature length." }, this.messages);
		}

		[Fact]
		public void OptionsAreSavedOnCloseAndLoadedAtTheNextStart()
		{
			this.Ctl<CheckBox>("cbExactMatch").Checked = false;
			this.Ctl<CheckBox>("cbAllowWildcards").Checked = true;
			this.Ctl<CheckBox>("cbSignExistence").Checked = false;
			this.Ctl<TextBox>("tbExURL").Text = "http://127.0.0.1:1/updates/";
			// The form is shown and then closed, and a fresh form is built to read back what the
			// closing form stored.
			this.form.Show();
			this.form.Close();
			SignatureExplorerForm next = Ui.NewForm();
			try
			{
				Assert.False(Ui.Get<CheckBox>(next, "cbExactMatch").Checked);
				Assert.True(Ui.Get<CheckBox>(next, "cbAllowWildcards").Checked);
				// Enabled is checked as well as Checked: the wildcards box can be used in the new
				// form.
				Assert.True(Ui.Get<CheckBox>(next, "cbAllowWildcards").Enabled);
				Assert.False(Ui.Get<CheckBox>(next, "cbSignExistence").Checked);
				Assert.Equal("http://127.0.0.1:1/updates/", Ui.Get<TextBox>(next, "tbExURL").Text);
			}
			finally
			{
				// This second form is not covered by Dispose, so it is disposed here.
				next.Dispose();
			}
		}
	}
}
