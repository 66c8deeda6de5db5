/*
 * Edits XML signature databases in a tabbed form. The list of databases comes from the *.xml files
 * in a signatures folder. A worker thread loads the chosen one into an XmlDocument. lbEntries
 * shows entry names, and SortedNodes holds the matching ENTRY nodes in the same order, so a row
 * index is also a node index; add, modify, delete and merge must update both. Node events set
 * bDBModified, which drives the save prompts on switching databases and on close. Other tabs group
 * colliding signatures, merge entries from a downloaded or chosen file, and build a shared byte
 * pattern from several PE files. Long jobs run on a thread behind a modal WaitForm, pass control
 * updates through Invoke, and call EndWait to finish.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Portable_Executable;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace Signature_Explorer
{
	public class SignatureExplorerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl MainTab;
		private System.Windows.Forms.TabPage tabPage1;
		private Glass.GlassButton btnAddSignature;
		private System.Windows.Forms.TextBox tbEntirePE;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbEntryPoint;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbComments;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labNSignatures;
		private System.Windows.Forms.TextBox tbFilter;
		private System.Windows.Forms.Label label1;
		private Glass.GlassButton btnDBRefresh;
		private System.Windows.Forms.ComboBox cbDatabase;
		private System.Windows.Forms.TabPage tabPage2;
		private Glass.GlassButton btnCheckCollisions;
		private System.Windows.Forms.CheckBox cbExactMatch;
		private System.Windows.Forms.CheckBox cbCheckPE;
		private System.Windows.Forms.CheckBox cbCheckEP;
		private System.Windows.Forms.TextBox tbInfoEntirePE;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbInfoEntryPoint;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbInfoComments;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbInfoName;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.CheckBox cbAllowWildcards;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label11;
		private Glass.GlassButton btnGetSignOnline;
		private System.Windows.Forms.CheckBox cbExtendUnknown;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private Glass.GlassButton btnExDelete;
		private Glass.GlassButton btnExClear;
		private System.Windows.Forms.TextBox tbExEntirePE;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox tbExEntryPoint;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox tbExComments;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox tbExName;
		private System.Windows.Forms.Label label19;
		private Glass.GlassButton btnGetSignFromFile;
		private Glass.GlassButton btnExtendDatabase;
		private System.Windows.Forms.CheckBox cbSignExistence;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private Glass.GlassButton btnSaveChanges;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private Glass.GlassButton btnInfoDelSignature;
		private Glass.GlassButton btnClearSigInfo;
		private System.Windows.Forms.CheckBox cbSortItems;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.LinkLabel linkMail;
		private System.Windows.Forms.LinkLabel linkWebPage;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private Glass.GlassButton btnRetRemFile;
		private Glass.GlassButton btnRetAddFile;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private Glass.GlassButton btnRetCopySignature;
		private Glass.GlassButton btnRetRetSignature;
		private Glass.GlassButton btnRetClearList;
		private Glass.GlassButton btnModifySignature;
		private Glass.GlassButton btnDeleteSignature;
		private Glass.GlassButton btnClearSignature;
		private Glass.GlassButton btnExDefaultURL;
		private System.Windows.Forms.TextBox tbExURL;
		private System.Windows.Forms.Label label24;
		private Glass.GlassButton btnDBOpenDir;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvSignRetr;
		private System.Windows.Forms.ListView lvGroups;
		private System.Windows.Forms.ListView lvCollisions;
		private System.Windows.Forms.ListView lvExtend;
		private System.Windows.Forms.ListView lbEntries;
		private System.Windows.Forms.TextBox tbRetSignature;
		private System.Windows.Forms.TextBox tbRetStartRVA;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox tbRetSignLen;
		private System.Windows.Forms.Label label23;
		private Glass.GlassButton btnRetSaveRVA;
		/// <summary>
		/// Pairs a loaded PE file with the RVA that signature retrieval starts from. RetPEList
		/// keeps one of these per row of lvSignRetr, at the same index, and StartAddr starts out as
		/// the file's entry point.
		/// </summary>
		private class RetPEFile
		{
			public PEFile	PE			= null;
			public uint		StartAddr	= 0;
		}
		private System.Windows.Forms.ToolTip toolTip1;
		
		
		/// <summary>
		/// GetSpecialFolderPath - shell32
		/// </summary>
		[ System.Runtime.InteropServices.DllImport("shell32.dll",
			 EntryPoint="SHGetSpecialFolderPathW",
			  CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		static extern bool SHGetSpecialFolderPathW(	
			IntPtr hwndOwner,  
			[System.Runtime.InteropServices.Out] Char[] lpszPath,
			Int32 nFolder, 
			bool fCreate
			);
		/// <summary>
		/// Folder id passed to SHGetSpecialFolderPathW by GetDatabasePath when the local Signatures
		/// folder is missing.
		/// </summary>
		public int CSIDL_COMMON_DOCUMENTS= 46;

		/// <summary>
		/// The loaded database. It is null until OpenDatabaseThread loads one, and null again after
		/// ClearDatabase or a parse failure; most handlers return early while it is null.
		/// </summary>
		private XmlDocument dbxml = null;
		/// <summary>
		/// ENTRY nodes in the same order as the rows of lbEntries, so row i shows node i. Every
		/// insert, removal or re-sort of one has to be matched on the other, or selections open the
		/// wrong entry.
		/// </summary>
		private ArrayList SortedNodes = new ArrayList();
		/// <summary>
		/// Name of the loaded database, without folder or extension; SaveDatabase rebuilds the file
		/// path from it.
		/// </summary>
		private string CurDBName = "";

		/// <summary>
		/// The row sorter and the node sorter are reset together before each fill, and the
		/// row-to-node pairing depends on both putting the same names in the same order.
		/// </summary>
		private MyListViewSorter lv_sorter = new MyListViewSorter();
		private MyXmlNodeSorter xml_sorter = new MyXmlNodeSorter();

		/// <summary>
		/// Set by the document's change, insert and remove events; cleared by SaveDatabase and
		/// ClearDatabase.
		/// </summary>
		private bool bDBModified = false;
		/// <summary>
		/// One ArrayList of ENTRY nodes per collision group, indexed like the rows of lvGroups. It
		/// is rebuilt on every collision check.
		/// </summary>
		private ArrayList CollisionGroups = null;
		/// <summary>
		/// Wait dialog of the running background job; EndWait closes whichever one was last
		/// assigned here.
		/// </summary>
		private WaitForm waitform = null;
		/// <summary>
		/// Entries read from an extension file that are waiting to be merged, kept at the same
		/// indices as the rows of lvExtend.
		/// </summary>
		private ArrayList ExtendedItems = new ArrayList();
		/// <summary>
		/// Path picked in btnGetSignFromFile_Click, handed this way to the GetSignFromFile thread.
		/// </summary>
		private string ExtendedDBName = "";
		/// <summary>
		/// RetPEFile objects in the same order as the rows of lvSignRetr.
		/// </summary>
		private ArrayList RetPEList = new ArrayList();


		public SignatureExplorerForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens the settings key, creating it if it is absent, and copies it into the controls.
		/// Checkbox values are ints where 1 means checked. A missing value falls back to the
		/// default in the call, so a first run checks every box except Respect Wildcards.
		/// </summary>
		private void LoadSettings()
		{
			RegistryKey key	= Registry.CurrentUser.OpenSubKey(@"SOFTWARE\BrinoZo\SignatureExplorer", true);
			if (key == null)
			{
				key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\BrinoZo\SignatureExplorer");
				// If the key can't be created, the controls keep their designer values.
				if (key == null)
					return;
			}

			int val;
			val = (int)key.GetValue("SortItems", 1);
			this.cbSortItems.Checked = val==1?(true):(false);
			val = (int)key.GetValue("CheckSignExistence", 1);
			this.cbSignExistence.Checked = val==1?(true):(false);
			val = (int)key.GetValue("ExactMatch", 1);
			this.cbExactMatch.Checked = val==1?(true):(false);
			val = (int)key.GetValue("RespectWildcards", 0);
			this.cbAllowWildcards.Checked = val==1?(true):(false);
			val = (int)key.GetValue("CheckEntryPoint", 1);
			this.cbCheckEP.Checked = val==1?(true):(false);
			val = (int)key.GetValue("CheckEntirePE", 1);
			this.cbCheckPE.Checked = val==1?(true):(false);
			// A missing UpdateURL value falls back to the same address that btnExDefaultURL_Click
			// restores.
			this.tbExURL.Text = (String)key.GetValue("UpdateURL", "http://sigupdates.example/signatures/updates/");

			key.Close();
		}

		/// <summary>
		/// Mirror of LoadSettings. It writes each checkbox as 1 or 0 and the URL text exactly as
		/// typed, so LoadSettings reads back the same states.
		/// </summary>
		private void SaveSettings()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\BrinoZo\SignatureExplorer", true);
			if (key == null)
			{
				key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\BrinoZo\SignatureExplorer");
				if (key == null)
					return;
			}

			int val;
			val = this.cbSortItems.Checked?(1):(0);
			key.SetValue("SortItems", val);
			val = this.cbSignExistence.Checked?(1):(0);
			key.SetValue("CheckSignExistence", val);
			val = this.cbExactMatch.Checked?(1):(0);
			key.SetValue("ExactMatch", val);
			val = this.cbAllowWildcards.Checked?(1):(0);
			key.SetValue("RespectWildcards", val);
			val = this.cbCheckEP.Checked?(1):(0);
			key.SetValue("CheckEntryPoint", val);
			val = this.cbCheckPE.Checked?(1):(0);
			key.SetValue("CheckEntirePE", val);
			key.SetValue("UpdateURL", this.tbExURL.Text);

			key.Close();
		}

		/// <summary>
		/// Returns a path's last segment without its last four characters. Example:
		/// "C:\db\packers.xml" gives start just past the final backslash, and the copy stops four
		/// characters before the end, leaving "packers". Both '\' and '/' count as separators.
		/// </summary>
		public static string GetShortFileName(string FullName)
		{
			char[] fullName = FullName.ToCharArray();
			int start;
			for (start=fullName.Length-1;start >=0;start--)
			{
				if (fullName[start]=='\\' || fullName[start]=='/')
				{
					// Steps past the separator itself.
					start++;
					break;
				}
			}
			char[] Name = new char[fullName.Length-start-4];
			for (int i=start;i<fullName.Length-4;i++)
			{
				Name[i-start]=fullName[i];
			}
			return new string(Name);
		}

		/// <summary>
		/// Refills the database combo box from the *.xml files in the database folder. If the
		/// folder is missing or can't be read, the exception is swallowed and the box stays empty.
		/// </summary>
		private void RefreshDatabaseList()
		{
			this.cbDatabase.Items.Clear();
			string[] DBList;
			try
			{
				DBList = Directory.GetFiles(this.GetDatabasePath(), "*.xml");
			}
			catch (Exception)
			{
				return;
			}
			if (DBList.Length <=0)
				return;
			for (int i=0;i<DBList.Length;i++)
			{
				// The path and the ".xml" suffix are cut off, because OpenDatabaseThread adds both
				// back to the selected text.
				string DB = GetShortFileName(DBList[i]);
				this.cbDatabase.Items.Add(DB); 
			}
		}
		
		/// <summary>
		/// Settings load after the list is filled. Then the wildcard box gets the same enabling
		/// rule as cbExactMatch_CheckedChanged, because the loaded check state may differ from the
		/// designer's.
		/// </summary>
		private void SignatureExplorerForm_Load(object sender, System.EventArgs e)
		{
			this.RefreshDatabaseList();
			this.LoadSettings();
			if (this.cbExactMatch.Checked)
				this.cbAllowWildcards.Enabled = false;
			else
				this.cbAllowWildcards.Enabled = true;
		}

		/// <summary>
		/// Settings are saved on every close. The save prompt appears only when a database is
		/// loaded and changed. It offers only Yes and No, so the close can't be cancelled here, and
		/// No discards the edits.
		/// </summary>
		private void SignatureExplorerForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.SaveSettings();
			if (this.dbxml == null || this.bDBModified == false)
				return;
			DialogResult res = MessageBox.Show("Save changes to database before closing?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (res == DialogResult.Yes)
				this.SaveDatabase();
		}

		private void btnDBRefresh_Click(object sender, System.EventArgs e)
		{
			// ClearDatabase resets the modified flag, so unlike switching databases, this path
			// shows no save prompt before the document is dropped.
			this.ClearDatabase();
			this.RefreshDatabaseList();
		}

		private void btnDBOpenDir_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("explorer.exe", this.GetDatabasePath());	
		}

		/// <summary>
		/// OpenDatabaseThread hooks this to the node changed, inserted and removed events. Any edit
		/// to the document marks it unsaved, including add, modify, delete and merge.
		/// </summary>
		private void DatabaseChangedEvent(object source,
			XmlNodeChangedEventArgs args) 
		{
			this.bDBModified = true;
		}

		private string StrCat(Char[] a, Char[] b)
		{
			int la = a.Length;
			for (int i=0;i<(b.Length+1);i++)
			{
				a[la+i] = b[i];
			}
			return new String(a);
		}


		/// <summary>
		/// Returns the database folder with a trailing backslash, so callers can append a name and
		/// ".xml". It prefers a Signatures subfolder of the current directory. If that folder is
		/// absent or the check throws, it uses a fixed subfolder of the common documents folder,
		/// whose existence is not checked.
		/// </summary>
		private string GetDatabasePath()
		{
			string path=Directory.GetCurrentDirectory()+"\\Signatures\\";
			try 
			{
				if (Directory.Exists(path)==false)
				{
					// A 255-character buffer for the shell call. Passing true for fCreate asks the
					// shell to create the common documents folder if it is missing.
					Char[] CommonDocumentsPath = new Char[255];
					SHGetSpecialFolderPathW(
						IntPtr.Zero, 
						CommonDocumentsPath, 
						this.CSIDL_COMMON_DOCUMENTS, 
						true);
					string s = new String(CommonDocumentsPath);
					// The shell writes a NUL-terminated string into the buffer, so only the text
					// before the first '\0' is kept.
					int last = s.IndexOf('\0');
					string cd = s.Substring(0,last);
					string new_path=cd+"\\Explorer Suite Signatures\\";
					return new_path;
				}
			}
			catch (Exception)
			{
				Char[] CommonDocumentsPath = new Char[255];
				SHGetSpecialFolderPathW(
					IntPtr.Zero, 
					CommonDocumentsPath, 
					this.CSIDL_COMMON_DOCUMENTS, 
					true);
				string s = new String(CommonDocumentsPath);
				int last = s.IndexOf('\0');
				string cd = s.Substring(0,last);
				string new_path=cd+"\\Explorer Suite Signatures\\";
				return new_path;
			}
			return path;
		}

		/// <summary>
		/// Drops the loaded document and empties every list and detail box that shows it, on all
		/// tabs. OpenDatabaseThread runs it through Invoke because it touches controls.
		/// </summary>
		private void ClearDatabase()
		{
			this.bDBModified = false;
			// Clearing a non-empty filter fires tbFilter_TextChanged while dbxml still holds the
			// old document. The list clear below and the new SortedNodes at the end undo what that
			// handler fills in.
			this.tbFilter.Text = "";
			this.lbEntries.Items.Clear();
			this.labNSignatures.Text = "Number of signatures: 0";
			this.ClearSignatureInfo();
			lvGroups.Items.Clear();
			lvCollisions.Items.Clear();
			this.ClearCollisionSignInfo();
			lvExtend.Items.Clear();
			this.ClearExtendSignatureInfo();
			this.dbxml = null;
			this.SortedNodes = new ArrayList();
		}

		/// <summary>
		/// Writes the document over the loaded database file (folder + CurDBName + ".xml") and
		/// clears the modified flag. Does nothing while no database is loaded.
		/// </summary>
		private void SaveDatabase()
		{
			if (this.dbxml == null)
				return;
			string path = this.GetDatabasePath()+CurDBName+".xml";
			this.dbxml.Save(path);
			this.bDBModified = false;
		}


		/// <summary>
		/// Closes the wait form and enables the form again. A worker calls it, as it makes every
		/// change to a control, through Invoke, on the thread that owns the controls.
		/// </summary>
		private void EndWait()
		{
			this.waitform.Close();
			this.Enabled = true;
		}

		/// <summary>
		/// Runs on the worker thread that OpenDatabase starts. It clears the old state through
		/// Invoke, parses the selected file, and builds the name rows and the sorted node array.
		/// Both are handed to the UI thread, and EndWait is called on success and on a parse error.
		/// </summary>
		private void OpenDatabaseThread()
		{

			this.Invoke(new MethodInvoker(this.ClearDatabase));
			this.CurDBName = this.cbDatabase.Text;
			this.dbxml = new XmlDocument();
			// Without a resolver, the parser does not fetch external DTDs or entities named in the
			// file.
			this.dbxml.XmlResolver = null;
			string path = this.GetDatabasePath()+this.cbDatabase.Text+".xml";
			try
			{
				this.dbxml.Load(path);
			}
			catch (XmlException)
			{
				// No document is kept, so nothing can be saved over the file.
				this.dbxml = null;
				this.Invoke(new MethodInvoker(this.EndWait));
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show("Couldn't open this database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
				return;
			}
			// The handlers are attached only after Load, so parsing the file cannot set the
			// modified flag.
			this.dbxml.NodeChanged +=
				new XmlNodeChangedEventHandler(this.DatabaseChangedEvent);
			this.dbxml.NodeInserted +=
				new XmlNodeChangedEventHandler(this.DatabaseChangedEvent);
			this.dbxml.NodeRemoved +=
				new XmlNodeChangedEventHandler(this.DatabaseChangedEvent);
			// Collects NAME elements anywhere in the document; the parent of each one becomes the
			// node paired with that row.
			XmlNodeList nl_entries = this.dbxml.GetElementsByTagName("NAME");
			this.Invoke(new Action<int>(this.SetSignatureNumber), nl_entries.Count);
			this.lv_sorter.ResetCounter();
			this.xml_sorter.ResetCounter();
			// The sorter is set before the rows are added, so the list view sorts the
			// document-order rows by the same rule that Array.Sort applies to xmlns below.
			this.Invoke(new MethodInvoker(delegate { this.lbEntries.ListViewItemSorter = this.lv_sorter; }));
			ListViewItem[] lvis = new ListViewItem[nl_entries.Count];
			XmlNode[]	xmlns = new XmlNode[nl_entries.Count];
			int k=0;
			foreach (XmlNode n in nl_entries)
			{
				lvis[k] = new ListViewItem(n.InnerText);
				xmlns[k] = n.ParentNode;
				k++;
			}
			Array.Sort(xmlns, this.xml_sorter);
			this.SortedNodes.AddRange(xmlns);
			this.Invoke(new MethodInvoker(delegate { this.lbEntries.Items.AddRange(lvis); }));
			this.Invoke(new MethodInvoker(this.EndWait));
		}


		/// <summary>
		/// Disables the form and runs OpenDatabaseThread behind a modal WaitForm. ShowDialog
		/// returns once EndWait closes it. The worker's Invoke calls are served by the dialog's
		/// message loop, which is why the thread can start before ShowDialog blocks.
		/// </summary>
		private void OpenDatabase()
		{
			this.Enabled = false;
			ThreadStart start = new ThreadStart(this.OpenDatabaseThread);
			Thread thread = new Thread(start);
			this.waitform = new WaitForm();
			this.waitform.Owner = this;
			this.waitform.thread = thread;
			thread.Start();
			this.waitform.ShowDialog();
		}

		private void cbDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Offered only when there are unsaved edits. Answering No loses them, because
			// OpenDatabaseThread clears the document first.
			if (this.dbxml != null && this.bDBModified == true)
			{
				DialogResult res = MessageBox.Show("Save changes to database before closing?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res == DialogResult.Yes)
					this.SaveDatabase();
			}
			this.OpenDatabase();
		}

		/// <summary>
		/// Rebuilds the list from the names that contain the filter text, ignoring case. An empty
		/// filter matches every name, because IndexOf("") returns 0. The first pass only counts
		/// matches, so the row and node arrays can be sized exactly.
		/// </summary>
		private void tbFilter_TextChanged(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			XmlNodeList nl_entries = this.dbxml.GetElementsByTagName("NAME");
			this.lbEntries.Items.Clear();
			this.ClearSignatureInfo();
			this.SortedNodes = new ArrayList();
			this.lv_sorter.ResetCounter();
			this.xml_sorter.ResetCounter();
			string filter = this.tbFilter.Text.ToLower();

			//count matches
			int matches = 0;
			foreach (XmlNode n in nl_entries) 
			{
				int index = n.InnerText.ToLower().IndexOf(filter);
				if (index != -1)
					matches++;
			}

			ListViewItem[] lvi = new ListViewItem[matches];
			XmlNode[]	xmlns = new XmlNode[matches];
			int k=0;
			foreach (XmlNode n in nl_entries) 
			{
				int index = n.InnerText.ToLower().IndexOf(filter);
				if (index != -1)
				{
					lvi[k] = new ListViewItem(n.InnerText);
					xmlns[k] = n.ParentNode;
					k++;
				}
			}
			// Nodes are sorted here; the rows sort themselves through lv_sorter, which is still
			// set on lbEntries, so the indices line up again.
			Array.Sort(xmlns, this.xml_sorter);
			this.SortedNodes.AddRange(xmlns);
			this.lbEntries.Items.AddRange(lvi);
			this.SetSignatureNumber(matches);
		}

		private void cbSortItems_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Returns the first direct child with the given tag, or null if there is none. Callers
		/// dereference the result right away, so each ENTRY is expected to hold NAME, COMMENTS,
		/// ENTRYPOINT and ENTIREPE children.
		/// </summary>
		private XmlNode GetChildNode(XmlNode Parent, string ChildName)
		{
            int i;
			for (i=0;i<Parent.ChildNodes.Count;i++)
			{
				if (Parent.ChildNodes.Item(i).Name == ChildName)
					return Parent.ChildNodes.Item(i);
			}
			return null;
		}

		/// <summary>
		/// Turns a stored signature into space-separated byte pairs for display. A pair that starts
		/// with ':' is shown as "??", and any other pair is copied, including "??". Example:
		/// "55:0EC" gives "55 ?? EC". With an odd length the last character is dropped, so "E80"
		/// gives "E8".
		/// </summary>
		private string GetHexView(string Input)
		{
			string hx=""; 
			int hlen = Input.Length - (Input.Length%2);
			for (int i=0;i<hlen;i+=2)
			{
				if (Input[i] == ':')
				{
					hx+="??";
				}
				else
				{
					hx=hx+Input[i]+Input[i+1];
				}
				// No space after the last pair, so the text round-trips through RemoveSpaces
				// unchanged.
				if (i+2 != hlen)
				{
					hx+=" ";
				}
			}
			return hx;
		}

		private void SetSignatureNumber(int Num)
		{
			this.labNSignatures.Text = "Number of signatures: "+Num.ToString();
		}

		private void ClearSignatureInfo()
		{
			this.tbName.Text = "";
			this.tbComments.Text = "";
			this.tbEntryPoint.Text = "";
			this.tbEntirePE.Text = "";
		}

		/// <summary>
		/// Shows the selected entry through the row-to-node pairing, with the hex fields spaced for
		/// reading; add and modify strip the spaces again.
		/// </summary>
		private void lbEntries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lbEntries.SelectedItems.Count == 0)
			{
				this.ClearSignatureInfo();
				return;
			}
			int i = this.lbEntries.SelectedItems[0].Index;
			XmlNode Node = (XmlNode)this.SortedNodes[i];
			this.tbName.Text = this.GetChildNode(Node, "NAME").InnerText;
			this.tbComments.Text = this.GetChildNode(Node, "COMMENTS").InnerText;
			this.tbEntryPoint.Text = this.GetHexView(this.GetChildNode(Node, "ENTRYPOINT").InnerText);
			this.tbEntirePE.Text = this.GetHexView(this.GetChildNode(Node, "ENTIREPE").InnerText);
		}
		
		private bool ValidHexString(string HexStr)
		{
			return ValidHexString(HexStr, true);
		}
		/// <summary>
		/// Accepts only 0-9, a-f, A-F and the '?' wildcard. With bCheckLen, an empty string or an
		/// odd length fails too. Example: "E8??" passes, "E8?" fails on length, and "G1" fails on
		/// the 'G'. Without the length check, an empty string passes, so btnRetSaveRVA_Click tests
		/// for "" separately.
		/// </summary>
		private bool ValidHexString(string HexStr, bool bCheckLen)
		{
			if (bCheckLen == true)
				if (HexStr.Length == 0 || HexStr.Length%2 != 0)
					return false;
			bool bInvalid = false;
			for (int i=0;i<HexStr.Length;i++)
			{
				if (
					(HexStr[i] >= 'a' && HexStr[i] <= 'f') ||
					(HexStr[i] >= 'A' && HexStr[i] <= 'F') ||
					(HexStr[i] >= 'a' && HexStr[i] <= 'f') ||
					(HexStr[i] >= '1' && HexStr[i] <= '9') ||
					(HexStr[i] == '0' || HexStr[i]== '?') 
					)
				{
					continue;
				}
				bInvalid = true;
				break;
			}
			if (bInvalid)
				return false;
			return true;
		}

		/// <summary>
		/// Removes only ' ' characters. Line breaks and tabs typed into the multiline boxes stay,
		/// and ValidHexString then rejects them.
		/// </summary>
		private string RemoveSpaces(string str)
		{
			string nstr = "";
			char[] schar = str.ToCharArray();
			for (int i=0;i<schar.Length;i++)
			{
				if (schar[i]==' ')
					continue;
				nstr+=str.Substring(i, 1);
			}
			return nstr;
		}

		/// <summary>
		/// Returns the signature cut after the last pair whose first character is a hex digit, or
		/// null for an empty or odd-length string. Example: "E8??00??" gives "E8??00", and "????"
		/// gives "". Callers detect trailing wildcards by comparing lengths.
		/// </summary>
		private string RemoveEndingWildcards(string str)
		{
			int len = str.Length;
			if (len == 0 || len%2 != 0)
				return null;
			int last = 0;
			for (int i=0;i<len;i+=2)
			{
				if (
					(str[i] >= 'a' && str[i] <= 'f') ||
					(str[i] >= 'A' && str[i] <= 'F') ||
					(str[i] >= 'a' && str[i] <= 'f') ||
					(str[i] >= '1' && str[i] <= '9') ||
					(str[i] == '0')
					)
				{
					last=i+2;
					continue;
				}
			}
			return str.Substring(0, last);
		}

		/// <summary>
		/// Validates the edit boxes and appends a new ENTRY to the first SIGNATURES element. Fields
		/// are stripped of spaces and uppercased. At least one signature is needed, each must be
		/// valid hex, and neither may end in a wildcard. With the existence check on, an exact
		/// match with any entry's signature blocks the add.
		/// </summary>
		private void btnAddSignature_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			if (this.tbName.Text == "")
			{
				MessageBox.Show("The signature needs a name to be inserted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string ep = this.RemoveSpaces(this.tbEntryPoint.Text).ToUpper();
			string pe = this.RemoveSpaces(this.tbEntirePE.Text).ToUpper();
			if (ep == "" && pe == "")
			{
				MessageBox.Show("Both Entry Point signature and Entire PE signature are blank.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (ep.Length > 0)
			{
				if (!this.ValidHexString(ep))
				{
					MessageBox.Show("The Entry Point isn't a valid signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			if (pe.Length > 0)
			{
				if (!this.ValidHexString(pe))
				{
					MessageBox.Show("The Entire Portable Executable isn't a valid signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			// An empty field returns null and skips this test. A non-empty field got here with
			// even length, so null can't come from odd input.
			string rep=this.RemoveEndingWildcards(ep);
			if (rep != null && rep.Length != ep.Length)
			{
				MessageBox.Show("Signatures shouldn't end with wildcards.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Puts the trimmed signature back in the box, so pressing Add again succeeds.
				this.tbEntryPoint.Text = this.GetHexView(rep);
				return;
			}
			rep=this.RemoveEndingWildcards(pe);
			if (rep != null && rep.Length != pe.Length)
			{
				MessageBox.Show("Signatures shouldn't end with wildcards.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbEntirePE.Text = this.GetHexView(rep);
				return;
			}
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			int sigfound = 0; // 1 = ep signature found, 2 = pe signature found
			XmlNode curchild = null;
			if (this.cbSignExistence.Checked)
			{
				for (int i=0;i<nl_sigs.Item(0).ChildNodes.Count;i++)
				{
					curchild = nl_sigs.Item(0).ChildNodes[i];
					// Children are read by position, which assumes the order NAME, COMMENTS,
					// ENTRYPOINT, ENTIREPE that this method itself writes.
					string curep = curchild.ChildNodes.Item(2).InnerText;
					string curpe = curchild.ChildNodes.Item(3).InnerText;
					if (ep.Length != 0)
					{
						if (ep == curep)
						{
							sigfound = 1;
							break;
						}
					}
					// Only a non-empty field is compared, so two entries that both lack an
					// entire-PE signature do not count as duplicates.
					if (pe.Length > 0)
					{
						if (pe == curpe)
						{
							sigfound = 2;
							break;
						}
					}
				}
			}
			if (sigfound == 1)
			{
				MessageBox.Show("The Entry Point signature already exists under the name: \""+curchild.ChildNodes.Item(0).InnerText+"\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (sigfound == 2)
			{
				MessageBox.Show("The Entire Portable Executable signature already exists under the name: \""+curchild.ChildNodes.Item(0).InnerText+"\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The four children are appended empty first, and the loop below fills them by tag
			// name.
			XmlElement nEntry=this.dbxml.CreateElement("ENTRY");
			XmlElement cName=this.dbxml.CreateElement("NAME");
			nEntry.AppendChild(cName);
			XmlElement cComments=this.dbxml.CreateElement("COMMENTS");
			nEntry.AppendChild(cComments);
			XmlElement cEntryPoint=this.dbxml.CreateElement("ENTRYPOINT");
			nEntry.AppendChild(cEntryPoint);
			XmlElement cEntirePE=this.dbxml.CreateElement("ENTIREPE");
			nEntry.AppendChild(cEntirePE);
			XmlNode ret = nl_sigs.Item(0).AppendChild(nEntry);
			for (int i=0;i<ret.ChildNodes.Count;i++)
			{
				switch (ret.ChildNodes[i].Name)
				{
					case "NAME":
						ret.ChildNodes[i].InnerText=this.tbName.Text;
						break;
					case "COMMENTS":
						ret.ChildNodes[i].InnerText=this.tbComments.Text;
						break;
					case "ENTRYPOINT":
						ret.ChildNodes[i].InnerText=ep;
						break;
					case "ENTIREPE":
						ret.ChildNodes[i].InnerText=pe;
						break;
				}
			}
            // A row is added only if the name passes the current filter. Otherwise the entry is in
            // the document but shows up only once the filter changes.
            if (this.tbFilter.Text == "" || cName.InnerText.ToLower().IndexOf(this.tbFilter.Text.ToLower()) != -1)
            {
                // lv_sorter places the new row at its sorted position, and Index reports where it
                // landed; the node goes to the same index to keep the pairing.
                int index = this.lbEntries.Items.Add(cName.InnerText).Index;
                this.SortedNodes.Insert(index, ret);
                this.lbEntries.SelectedItems.Clear();//solves a selected item related bug
                this.lbEntries.Items[index].Selected = true;
                this.SetSignatureNumber(this.lbEntries.Items.Count);
            }
		}

		/// <summary>
		/// Writes the edit boxes into the selected entry after the same checks as
		/// btnAddSignature_Click. The duplicate search skips the selected node, so saving an entry
		/// without changing its signatures passes.
		/// </summary>
		private void btnModifySignature_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			if (this.lbEntries.SelectedItems.Count==0)
				return;
			int i = this.lbEntries.SelectedItems[0].Index;
			XmlNode Node = (XmlNode)this.SortedNodes[i];
			if (this.tbName.Text == "")
			{
				MessageBox.Show("The signature needs a name to be inserted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string ep = this.RemoveSpaces(this.tbEntryPoint.Text).ToUpper();
			string pe = this.RemoveSpaces(this.tbEntirePE.Text).ToUpper();
			if (ep == "" && pe == "")
			{
				MessageBox.Show("Both Entry Point signature and Entire PE signature are blank.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (ep.Length > 0)
			{
				if (!this.ValidHexString(ep))
				{
					MessageBox.Show("The Entry Point isn't a valid signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			if (pe.Length > 0)
			{
				if (!this.ValidHexString(pe))
				{
					MessageBox.Show("The Entire Portable Executable isn't a valid signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			string rep=this.RemoveEndingWildcards(ep);
			if (rep != null && rep.Length != ep.Length)
			{
				MessageBox.Show("Signatures shouldn't end with wildcards.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbEntryPoint.Text = this.GetHexView(rep);
				return;
			}
			rep=this.RemoveEndingWildcards(pe);
			if (rep != null && rep.Length != pe.Length)
			{
				MessageBox.Show("Signatures shouldn't end with wildcards.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbEntirePE.Text = this.GetHexView(rep);
				return;
			}
			int sigfound = 0; // 1 = ep signature found, 2 = pe signature found
			XmlNode curchild = null;
			if (this.cbSignExistence.Checked)
			{
				XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
				for (int ii=0;ii<nl_sigs.Item(0).ChildNodes.Count;ii++)
				{
					curchild = nl_sigs.Item(0).ChildNodes[ii];
					if (curchild != Node)
					{
						string curep = curchild.ChildNodes.Item(2).InnerText;
						string curpe = curchild.ChildNodes.Item(3).InnerText;
						if (ep.Length != 0)
						{
							if (ep == curep)
							{
								sigfound = 1;
								break;
							}
						}
						if (pe.Length > 0)
						{
							if (pe == curpe)
							{
								sigfound = 2;
								break;
							}
						}
					}
				}
			}
			if (sigfound == 1)
			{
				MessageBox.Show("The Entry Point signature already exists under the name: \""+curchild.ChildNodes.Item(0).InnerText+"\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (sigfound == 2)
			{
				MessageBox.Show("The Entire Portable Executable signature already exists under the name: \""+curchild.ChildNodes.Item(0).InnerText+"\".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Children are found by tag here, but the duplicate search above reads them by
			// position.
			this.GetChildNode(Node, "NAME").InnerText = this.tbName.Text;
			this.GetChildNode(Node, "COMMENTS").InnerText = this.tbComments.Text;
			this.GetChildNode(Node, "ENTRYPOINT").InnerText = ep;
			this.GetChildNode(Node, "ENTIREPE").InnerText = pe;
			this.lbEntries.Items[i].Text = this.tbName.Text;
			// A new name can move the row, so the nodes and the rows are sorted again together.
			this.SortedNodes.Sort(this.xml_sorter);
			this.lbEntries.Sort();
		}

		/// <summary>
		/// Removes the selected entry from the document, from SortedNodes and from the list, all at
		/// the same index. Collision groups built earlier may still hold the node.
		/// </summary>
		private void btnDeleteSignature_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			if (this.lbEntries.SelectedItems.Count==0)
				return;
			int i = this.lbEntries.SelectedItems[0].Index;
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			nl_sigs.Item(0).RemoveChild((XmlNode)this.SortedNodes[i]);
			this.SortedNodes.RemoveAt(i);
			this.lbEntries.Items.RemoveAt(i);
			this.SetSignatureNumber(this.lbEntries.Items.Count);
		}

		private void btnClearSignature_Click(object sender, System.EventArgs e)
		{
			this.ClearSignatureInfo();
		}

		/// <summary>
		/// Saves only after the user confirms.
		/// </summary>
		private void btnSaveChanges_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			DialogResult res = MessageBox.Show("Save changes to database?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (res == DialogResult.Yes)
				this.SaveDatabase();
		}

		private void linkWebPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The shell opens the address with the default handler.
			System.Diagnostics.Process.Start("http://sigexplorer.example");	
		}

		private void linkMail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("mailto:contact@sigexplorer.example");
		}

        /// <summary>
        /// Tells whether two entries' signatures collide. nIndex picks the child by position: 2 for
        /// the entry-point signature, 3 for the entire-PE one. Exact mode needs equal strings.
        /// Prefix mode compares the first min(length) characters, so "E8000000" and "E800" collide.
        /// Two empty signatures collide in both of those modes, and one empty one never does.
        /// </summary>
        private bool IsCollision(XmlNode A, XmlNode B, int nIndex, bool bExactMatch, bool bAllowWildcards)
		{
			if (bExactMatch)
			{
				if (A.ChildNodes.Item(nIndex).InnerText == B.ChildNodes.Item(nIndex).InnerText)
				{
					return true;
				}
			}
			else
			{
				if (!bAllowWildcards)
				{
					string A_sig = A.ChildNodes.Item(nIndex).InnerText;
					string B_sig = B.ChildNodes.Item(nIndex).InnerText;
					int len = A_sig.Length <= B_sig.Length ? A_sig.Length : B_sig.Length;
					if (len == 0)
					{
						if (A_sig.Length == 0 && B_sig.Length == 0)
							return true;
						else
							return false;
					}
					if (String.Compare(A_sig, 0, B_sig, 0, len) == 0)
					{
						return true;
					}
				}
				else
				{
					string A_sig = A.ChildNodes.Item(nIndex).InnerText;
					string B_sig = B.ChildNodes.Item(nIndex).InnerText;
					int len = A_sig.Length <= B_sig.Length ? A_sig.Length : B_sig.Length;
					if (len == 0)
					{
						if (A_sig.Length == 0 && B_sig.Length == 0)
							return true;
						else
							return false;
					}
					// Rounded down to whole pairs, since the pairs are compared two characters at
					// a time.
					len = (len/2)*2;
					bool valid = true;
					int good = 0;
					for (int istr=0;istr<len;istr+=2)
					{
						// A pair that is a wildcard in either signature is skipped. The loop stops
						// at the first pair that differs in either character, and at least one
						// matching concrete pair is needed. Example: "E8??00" against "E8FF01"
						// matches E8, skips ??, then 00 differs from 01, so it is no collision.
						// "E8??" against "??00" has no concrete pair, so good stays 0 and it is no
						// collision.
						if (
							A_sig[istr]=='?' || 
							B_sig[istr]=='?'
							)
						{
							continue;
						}
						if (
							A_sig[istr] != B_sig[istr] ||
							A_sig[istr+1] != B_sig[istr+1]
							)
						{
							valid = false;
							break;
						}
						good++;
					}
					if (valid && good>0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Puts a colliding pair into a group. The first group found holding A or B gets the other
		/// node, unless it is already there. Otherwise a new two-member group is made. Groups are
		/// never merged: if A and B already sit in different groups, one of them joins the other's
		/// group as well, so a node can end up in more than one group.
		/// </summary>
		private void AddCollision(XmlNode A, XmlNode B)
		{
			//search all groups
			int gi;
			for (gi=0;gi<this.CollisionGroups.Count;gi++)
			{
				ArrayList gnodes = (ArrayList)this.CollisionGroups[gi];
				int mi;
				for (mi=0;mi<gnodes.Count;mi++)
				{
					XmlNode m = (XmlNode)gnodes[mi];
                    if (m == A)
					{
						bool bfound = false;
						int fi;
						for (fi=0;fi<gnodes.Count;fi++)
						{
							if (B == gnodes[fi])
							{
								bfound = true;
								break;
							}
						}
						if (bfound == false)
							gnodes.Add(B);
					    return;
					}
					else if (m == B)
					{
						bool bfound = false;
						int fi;
						for (fi=0;fi<gnodes.Count;fi++)
						{
							if (A == gnodes[fi])
							{
								bfound = true;
								break;
							}
						}
						if (bfound == false)
							gnodes.Add(A);
						return;
					}
				}
			}
			//insert new collision group
			ArrayList xnodes = new ArrayList();
			xnodes.Add(A);
			xnodes.Add(B);
			this.CollisionGroups.Add(xnodes);
		}


		/// <summary>
		/// Runs on the worker thread. It tests every ordered pair of distinct entries with the
		/// options ticked on the Check Collisions tab and fills CollisionGroups through
		/// AddCollision. The work grows with the square of the entry count. At the end it adds one
		/// row per group and calls EndWait.
		/// </summary>
		private void CheckCollisionsThread()
		{
			XmlNodeList nl_entries = this.dbxml.GetElementsByTagName("ENTRY");
			this.Invoke(new MethodInvoker(this.lvGroups.Items.Clear));
			this.Invoke(new MethodInvoker(this.lvCollisions.Items.Clear));
			this.CollisionGroups = new ArrayList();
			bool exact_match = this.cbExactMatch.Checked;
			bool allow_wildcards = this.cbAllowWildcards.Checked;
			bool ep = this.cbCheckEP.Checked;
			bool pe = this.cbCheckPE.Checked;
			for (int i=0;i<nl_entries.Count;i++)
			{
				XmlNode main_node = nl_entries.Item(i); //main
				for (int j=0;j<nl_entries.Count;j++)
				{
					if (i == j)
						continue;
					if (ep)
					{
						// The main entry's field must be non-empty. Otherwise two entries that
						// both lack that signature would collide, since every mode treats two
						// empty strings as equal.
						if (main_node.ChildNodes[2].InnerText.Length != 0)
						{
							if (this.IsCollision(main_node, nl_entries.Item(j), 2, exact_match, allow_wildcards))
							{
								this.AddCollision(main_node, nl_entries.Item(j));
							}
						}
					}
					if (pe)
					{
						if (main_node.ChildNodes[3].InnerText.Length != 0)
						{
							if (this.IsCollision(main_node, nl_entries.Item(j), 3, exact_match, allow_wildcards))
							{
								this.AddCollision(main_node, nl_entries.Item(j));
							}
						}
					}
				}
			}
			for (int i=0;i<this.CollisionGroups.Count;i++)
			{
				// Invoke runs the delegate before returning, so the captured i still holds this
				// pass's value; groups are numbered from 1.
				this.Invoke(new MethodInvoker(delegate { this.lvGroups.Items.Add("Collision Group "+(i+1).ToString()); }));
			}
			this.Invoke(new MethodInvoker(this.EndWait));
		}

		private void btnCheckCollisions_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			XmlNodeList nl_entries = this.dbxml.GetElementsByTagName("ENTRY");
			// A collision needs at least two entries.
			if (nl_entries == null || nl_entries.Count<2)
				return;
			this.Enabled = false;
			ThreadStart start = new ThreadStart(this.CheckCollisionsThread);
			Thread thread = new Thread(start);
			this.waitform = new WaitForm();
			this.waitform.thread = thread;
			this.waitform.Owner = this;
			thread.Start();
			this.waitform.ShowDialog();
		}

		/// <summary>
		/// Lists the names of the selected group's members, in group order, so a row index in
		/// lvCollisions is also an index into that group.
		/// </summary>
		private void lvGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lvCollisions.Items.Clear();
			this.ClearCollisionSignInfo();
			if (this.lvGroups.SelectedItems.Count == 0)
			{
				return;
			}
			ArrayList gnodes = (ArrayList)this.CollisionGroups[this.lvGroups.SelectedItems[0].Index];
			for (int i=0;i<gnodes.Count;i++)
			{
				XmlNode node = (XmlNode)gnodes[i];
				// FirstChild is taken as the NAME element.
				this.lvCollisions.Items.Add(node.FirstChild.InnerText);
			}
		}

		private void ClearCollisionSignInfo()
		{
			this.tbInfoName.Text = "";
			this.tbInfoComments.Text = "";
			this.tbInfoEntryPoint.Text = "";
			this.tbInfoEntirePE.Text = "";
		}

		/// <summary>
		/// Shows the selected member and colours every other member of the group by how it collides
		/// with it. Pink means entry point only, LightSkyBlue entire PE only, YellowGreen both.
		/// White means neither, which happens when a member joined the group through a third entry.
		/// The checkboxes are read again now, so a changed option changes the colours.
		/// </summary>
		private void lvCollisions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvGroups.SelectedItems.Count == 0 || this.lvCollisions.SelectedItems.Count == 0)
			{
				this.ClearCollisionSignInfo();
				if (this.lvCollisions.Items.Count > 0)
				{
					for (int i=0;i<this.lvCollisions.Items.Count;i++)
						this.lvCollisions.Items[i].BackColor = Color.White;
				}
				return;
			}
			ArrayList gnodes = (ArrayList)this.CollisionGroups[this.lvGroups.SelectedItems[0].Index];
			int cindex = this.lvCollisions.SelectedItems[0].Index;
			XmlNode node = (XmlNode)gnodes[cindex];
			this.tbInfoName.Text = this.GetChildNode(node, "NAME").InnerText;
			this.tbInfoComments.Text = this.GetChildNode(node, "COMMENTS").InnerText;
			this.tbInfoEntryPoint.Text = this.GetHexView(this.GetChildNode(node, "ENTRYPOINT").InnerText);
			this.tbInfoEntirePE.Text = this.GetHexView(this.GetChildNode(node, "ENTIREPE").InnerText);
			bool exact_match = this.cbExactMatch.Checked;
			bool allow_wildcards = this.cbAllowWildcards.Checked;
			bool ep = this.cbCheckEP.Checked;
			bool pe = this.cbCheckPE.Checked;
			for (int i=0;i<gnodes.Count;i++)
			{
				if (i != cindex)
				{
					bool bep = false, bpe = false;
					if (ep)
					{
						if (node.ChildNodes[2].InnerText.Length != 0)
						{
							if (this.IsCollision(node, (XmlNode)gnodes[i], 2, exact_match, allow_wildcards))
							{
								bep = true;
							}
						}
					}
					if (pe)
					{
						if (node.ChildNodes[3].InnerText.Length != 0)
						{
							if (this.IsCollision(node, (XmlNode)gnodes[i], 3, exact_match, allow_wildcards))
							{
								bpe = true;
							}
						}
					}
					if (!bep && !bpe)
					{
						this.lvCollisions.Items[i].BackColor = Color.White;
						continue;
					}
					if (bep && !bpe)
					{
						this.lvCollisions.Items[i].BackColor = Color.LightPink;
						continue;
					}
					if (!bep && bpe)
					{
						this.lvCollisions.Items[i].BackColor = Color.LightSkyBlue;
						continue;
					}
					this.lvCollisions.Items[i].BackColor = Color.YellowGreen;
				}
			}
		}

		private void cbExactMatch_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cbExactMatch.Checked)
				this.cbAllowWildcards.Enabled = false;
			else
				this.cbAllowWildcards.Enabled = true;
		}

		private void btnClearSigInfo_Click(object sender, System.EventArgs e)
		{
			this.ClearCollisionSignInfo();
		}

		/// <summary>
		/// Deletes the selected group member from the collision views and the document. If it is
		/// not among the rows that pass the current filter, the linear search finds nothing, so
		/// only the collision views and the document change.
		/// </summary>
		private void btnInfoDelSignature_Click(object sender, System.EventArgs e)
		{
			if (this.lvCollisions.SelectedItems.Count == 0)
				return;
			ArrayList gnodes = (ArrayList)this.CollisionGroups[this.lvGroups.SelectedItems[0].Index];
			int cindex = this.lvCollisions.SelectedItems[0].Index;
			XmlNode node = (XmlNode)gnodes[cindex];
			for (int i=0;i<this.SortedNodes.Count;i++)
			{
				if (node == this.SortedNodes[i])
				{
					this.SortedNodes.RemoveAt(i);
					this.lbEntries.Items.RemoveAt(i);
					this.SetSignatureNumber(this.lbEntries.Items.Count);
					break;
				}
			}
			this.lvCollisions.Items.RemoveAt(cindex);
			gnodes.RemoveAt(cindex);
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			// An entry in two groups may already be gone from the document.
			if (node.ParentNode != null)
				nl_sigs.Item(0).RemoveChild(node);
		}

		/// <summary>
		/// Parses an extension file on the worker thread and lists its entries in lvExtend, keeping
		/// the nodes in ExtendedItems at matching indices. With the unknown-only box ticked, an
		/// entry is skipped only when one existing entry has the same name, entry-point and
		/// entire-PE text. Its early exits call EndWait itself; on success the caller does.
		/// </summary>
		private void OpenDBExtension(string DBName)
		{
			this.ExtendedItems = new ArrayList();
			this.Invoke(new MethodInvoker(this.lvExtend.Items.Clear));
			if (!System.IO.File.Exists(DBName))
			{
				this.Invoke(new MethodInvoker(this.EndWait));
				return;
			}
			XmlDocument ext_xml = new XmlDocument();
			// As with the main database, external DTDs and entities in the downloaded or chosen
			// file are not fetched.
			ext_xml.XmlResolver = null;
			try
			{
				ext_xml.Load(DBName);
			}
			catch (XmlException)
			{
				this.Invoke(new MethodInvoker(this.EndWait));
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show("Couldn't retrieve updates for this database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
				return;
			}
			XmlNodeList nl_entries = ext_xml.GetElementsByTagName("ENTRY");
			if (nl_entries == null || nl_entries.Count == 0)
			{
				this.Invoke(new MethodInvoker(this.EndWait));
				ext_xml = null;
				return;
			}
			bool bextunk = this.cbExtendUnknown.Checked;
			XmlNodeList nl_dbentries = null;
			if (bextunk)
				nl_dbentries = this.dbxml.GetElementsByTagName("ENTRY");
			this.ExtendedItems = new ArrayList();
			for (int i=0; i<nl_entries.Count; i++)
			{
				string entname = nl_entries.Item(i).ChildNodes.Item(0).InnerText;
				if (bextunk) //check for unknown signatures
				{
					string epstr = nl_entries.Item(i).ChildNodes.Item(2).InnerText;
					string strpe = nl_entries.Item(i).ChildNodes.Item(3).InnerText;
					bool skip = false;
					for (int k=0; k<nl_dbentries.Count;k++)
					{
						if (entname == nl_dbentries.Item(k).ChildNodes.Item(0).InnerText)
							if (epstr == nl_dbentries.Item(k).ChildNodes.Item(2).InnerText)
								if (strpe == nl_dbentries.Item(k).ChildNodes.Item(3).InnerText)
								{
									skip = true;
									break;
								}
					}
					if (skip)
						continue;
				}
				// lvExtend is sorted ascending, so Add returns the row's sorted position; the Func
				// runs on the UI thread and hands that index back so the node can go to the same
				// slot.
				int index = (int)this.Invoke(new Func<int>(delegate { return this.lvExtend.Items.Add(entname).Index; }));
				this.ExtendedItems.Insert(index, nl_entries.Item(i));
			}
		}

		/// <summary>
		/// Runs on the worker thread. It downloads the update file into a fresh temp file and
		/// merges nothing yet: OpenDBExtension only lists the entries. The name fetched is the URL
		/// box text followed by the database name and ".xml"; for a database named packers it is
		/// the URL plus "packers.xml". An empty file is reported like a failed download.
		/// </summary>
		private void GetSignOnline()
		{
			//create the temporary file
			string tmpfile = System.IO.Path.GetTempFileName();
			try 
			{
				WebClient wc = new WebClient();
				wc.DownloadFile(this.tbExURL.Text+this.cbDatabase.Text+".xml", tmpfile);
			}
			catch (Exception)
			{
				System.IO.File.Delete(tmpfile);
				this.Invoke(new MethodInvoker(this.EndWait));
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show("Couldn't retrieve updates for this database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
				return;
			}
			if (System.IO.File.Exists(tmpfile))
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(tmpfile);
				if (fi.Length == 0)
				{
					System.IO.File.Delete(tmpfile);
					this.Invoke(new MethodInvoker(this.EndWait));
					this.Invoke(new MethodInvoker(delegate { MessageBox.Show("Couldn't retrieve updates for this database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
					return;
				}
			}
			else
			{
				this.Invoke(new MethodInvoker(this.EndWait));
				this.Invoke(new MethodInvoker(delegate { MessageBox.Show("Couldn't retrieve updates for this database", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }));
				return;
			}
			//open the file
			this.OpenDBExtension(tmpfile);
			//delete temp file
			System.IO.File.Delete(tmpfile);
			this.Invoke(new MethodInvoker(this.EndWait));
		}

		private void btnExDefaultURL_Click(object sender, System.EventArgs e)
		{
			// Restores the same default address that LoadSettings uses.
			this.tbExURL.Text = "http://sigupdates.example/signatures/updates/";
		}

		private void btnGetSignOnline_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			if (this.tbExURL.Text.Length == 0)
			{
				MessageBox.Show("You've entered an invalid URL.", "Signature Explorer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			CompareInfo myComp = CultureInfo.InvariantCulture.CompareInfo;
			if(!myComp.IsPrefix(this.tbExURL.Text, "http://") && !myComp.IsPrefix(this.tbExURL.Text, "https://"))
				this.tbExURL.Text = "http://"+this.tbExURL.Text;
			string url_expr = @"^(([a-zA-Z][0-9a-zA-Z+\-\.]*:)?/{0,2}[0-9a-zA-Z;/?:@&=+$\.\-_!~*'()%]+)?" +
				@"(#[0-9a-zA-Z;/?:@&=+$\.\-_!~*'()%]+)?$";
			Regex ur = new Regex(url_expr);
			if(!ur.IsMatch(this.tbExURL.Text))
			{
				MessageBox.Show("You've entered an invalid URL.", "Signature Explorer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (this.tbExURL.Text[this.tbExURL.Text.Length-1] != '/')
				this.tbExURL.Text = this.tbExURL.Text+"/";
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			// Requires a SIGNATURES element, which is where merged entries are appended.
			if (nl_sigs.Count == 0)
				return;
			this.Enabled = false;
			ThreadStart start = new ThreadStart(this.GetSignOnline);
			Thread thread = new Thread(start);
			this.waitform = new WaitForm();
			this.waitform.Owner = this;
			this.waitform.thread = thread;
			thread.Start();
			this.waitform.ShowDialog();
		}

		private void GetSignFromFile()
		{
			this.OpenDBExtension(this.ExtendedDBName);
			this.Invoke(new MethodInvoker(this.EndWait));
		}


		private void btnGetSignFromFile_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			if (nl_sigs.Count == 0)
				return;
			// The file is only read into the pending list; nothing joins the database until Add
			// Signatures is pressed.
			OpenFileDialog OpenDlg = new OpenFileDialog();
			OpenDlg.Filter =  "Database Files (*.xml)|*.xml";
			if (OpenDlg.ShowDialog() != DialogResult.OK)
				return;
			this.ExtendedDBName = OpenDlg.FileName;
			
			this.Enabled = false;
			ThreadStart start = new ThreadStart(this.GetSignFromFile);
			Thread thread = new Thread(start);
			this.waitform = new WaitForm();
			this.waitform.Owner = this;
			this.waitform.thread = thread;
			thread.Start();
			this.waitform.ShowDialog();
		}

		/// <summary>
		/// Runs on the worker thread and copies each pending entry into a new ENTRY of the loaded
		/// document. New elements are made with dbxml because nodes of another XmlDocument can't be
		/// appended to it. Source children are read by position 0 to 3. Rows for names that pass
		/// the filter go to their sorted index, as in btnAddSignature_Click, and then the pending
		/// list is emptied.
		/// </summary>
		private void ExtendDBThread()
		{
			XmlNodeList nl_sigs = this.dbxml.GetElementsByTagName("SIGNATURES");
			if (nl_sigs.Count == 0)
				return;
			for (int i=0; i<this.ExtendedItems.Count;i++)
			{
				XmlNode ext_node = (XmlNode)this.ExtendedItems[i];

				XmlElement nEntry=this.dbxml.CreateElement("ENTRY");
				XmlElement cName=this.dbxml.CreateElement("NAME");
				nEntry.AppendChild(cName);
				XmlElement cComments=this.dbxml.CreateElement("COMMENTS");
				nEntry.AppendChild(cComments);
				XmlElement cEntryPoint=this.dbxml.CreateElement("ENTRYPOINT");
				nEntry.AppendChild(cEntryPoint);
				XmlElement cEntirePE=this.dbxml.CreateElement("ENTIREPE");
				nEntry.AppendChild(cEntirePE);
				nl_sigs.Item(0).AppendChild(nEntry);
				this.GetChildNode(nEntry, "NAME").InnerText = ext_node.ChildNodes[0].InnerText;
				this.GetChildNode(nEntry, "COMMENTS").InnerText = ext_node.ChildNodes[1].InnerText;
				this.GetChildNode(nEntry, "ENTRYPOINT").InnerText = ext_node.ChildNodes[2].InnerText;
				this.GetChildNode(nEntry, "ENTIREPE").InnerText = ext_node.ChildNodes[3].InnerText;
				if (this.tbFilter.Text == "" || cName.InnerText.ToLower().IndexOf(this.tbFilter.Text.ToLower()) != -1)
				{
					// The UI thread returns the row's sorted position, and the node is inserted at
					// that same index in SortedNodes.
					int index = (int)this.Invoke(new Func<int>(delegate { return this.lbEntries.Items.Add(cName.InnerText).Index; }));
					this.SortedNodes.Insert(index, nEntry);
				}
			}
			this.Invoke(new MethodInvoker(delegate { this.SetSignatureNumber(this.lbEntries.Items.Count); }));
			this.Invoke(new MethodInvoker(this.ClearExtendSignatureInfo));
			this.Invoke(new MethodInvoker(this.lvExtend.Items.Clear));
			this.ExtendedItems.Clear();
			this.Invoke(new MethodInvoker(this.EndWait));
		}

		private void btnExtendDatabase_Click(object sender, System.EventArgs e)
		{
			// Nothing to merge unless entries are pending.
			if (this.dbxml == null || this.lvExtend.Items.Count == 0)
				return;
			this.Enabled = false;
			ThreadStart start = new ThreadStart(this.ExtendDBThread);
			Thread thread = new Thread(start);
			this.waitform = new WaitForm();
			this.waitform.Owner = this;
			this.waitform.thread = thread;
			thread.Start();
			this.waitform.ShowDialog();
		}

		private void ClearExtendSignatureInfo()
		{
			this.tbExName.Text = "";
			this.tbExComments.Text = "";
			this.tbExEntryPoint.Text = "";
			this.tbExEntirePE.Text = "";
		}

		/// <summary>
		/// Shows the selected pending entry through the shared index of lvExtend and ExtendedItems.
		/// </summary>
		private void lvExtend_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvExtend.SelectedItems.Count == 0)
			{
				this.ClearExtendSignatureInfo();
				return;
			}
			int i = this.lvExtend.SelectedItems[0].Index;
			XmlNode Node = (XmlNode)this.ExtendedItems[i];
			this.tbExName.Text = this.GetChildNode(Node, "NAME").InnerText;
			this.tbExComments.Text = this.GetChildNode(Node, "COMMENTS").InnerText;
			this.tbExEntryPoint.Text = this.GetHexView(this.GetChildNode(Node, "ENTRYPOINT").InnerText);
			this.tbExEntirePE.Text = this.GetHexView(this.GetChildNode(Node, "ENTIREPE").InnerText);
		}

		private void btnExClear_Click(object sender, System.EventArgs e)
		{
			this.ClearExtendSignatureInfo();
		}

		/// <summary>
		/// Drops a pending entry from both lists at the same index, so Add Signatures won't merge
		/// it.
		/// </summary>
		private void btnExDelete_Click(object sender, System.EventArgs e)
		{
			if (this.dbxml == null)
				return;
			if (this.lvExtend.SelectedItems.Count == 0)
				return;
			this.ClearExtendSignatureInfo();
			int i = this.lvExtend.SelectedItems[0].Index;
			this.lvExtend.Items.RemoveAt(i);
			this.ExtendedItems.RemoveAt(i);
		}

		private void lvSignRetr_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] LoadList = (string[])e.Data.GetData(DataFormats.FileDrop);
			foreach (string LoadFile in LoadList)
			{
				// Drops show no message, so a file that isn't a valid PE is skipped silently.
				this.AddFileToRetList(LoadFile, false);
			}
		}

		private void lvSignRetr_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				// Only file drops are accepted; other dragged data leaves the effect unset.
				e.Effect = DragDropEffects.All;
			}
		}

		/// <summary>
		/// Copies the whole spaced signature to the clipboard, then removes the selection.
		/// </summary>
		private void btnRetCopySignature_Click(object sender, System.EventArgs e)
		{
			this.tbRetSignature.SelectAll();
			this.tbRetSignature.Copy();
			this.tbRetSignature.Select(0,0);
		}

		/// <summary>
		/// Loads the file as a PE and adds it to RetPEList and lvSignRetr in the same order. Its
		/// start RVA is the entry point from the 32-bit optional header, shown as eight hex digits.
		/// Adding the same path twice makes two rows.
		/// </summary>
		private void AddFileToRetList(string FileName, bool bShowError)
		{
			PEFile pe = new PEFile();
			if (pe.LoadPE(FileName))
			{
				uint ep = pe.OptionalHeader32().AddressOfEntryPoint;
				RetPEFile pefile = new RetPEFile();
				pefile.PE = pe;
				pefile.StartAddr = ep;
				this.RetPEList.Add(pefile);
				ListViewItem lvi = this.lvSignRetr.Items.Add(FileName);
				lvi.SubItems.Add(ep.ToString("X8"));
				return;
			}
			pe = null;
			if (bShowError)
			{
				MessageBox.Show("Invalid Portable Executable file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void RemoveFileFromRetList(int Index)
		{
			this.lvSignRetr.Items.RemoveAt(Index);
			this.RetPEList.RemoveAt(Index);
		}

		private void btnRetAddFile_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openPEFile = new OpenFileDialog();
			openPEFile.Filter = "Common PE Files (*.exe; *.dll, *.sys)|*.exe;*.dll;*.sys|All Files|*.*";
			openPEFile.FilterIndex = 1;
			openPEFile.RestoreDirectory = true;
			if(openPEFile.ShowDialog() == DialogResult.OK)
			{
				this.AddFileToRetList(openPEFile.FileName, true);
			}
		}

		private void lvSignRetr_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvSignRetr.SelectedItems.Count==0)
			{
				this.tbRetStartRVA.Text = "";
				return;
			}
			RetPEFile _pefile = (RetPEFile)this.RetPEList[this.lvSignRetr.SelectedItems[0].Index];
			// Shown without zero padding; the list column uses eight digits.
			this.tbRetStartRVA.Text = _pefile.StartAddr.ToString("X");
		}

		private void btnRetRemFile_Click(object sender, System.EventArgs e)
		{
			if (this.lvSignRetr.SelectedItems.Count==0)
			{
				return;
			}
			this.RemoveFileFromRetList(this.lvSignRetr.SelectedItems[0].Index);
		}

		private void btnRetClearList_Click(object sender, System.EventArgs e)
		{
			this.tbRetStartRVA.Text = "";
			this.tbRetSignature.Text = "";
			this.lvSignRetr.Items.Clear();
			this.RetPEList.Clear();
		}

		/// <summary>
		/// Replaces the selected file's start RVA after checking it.
		/// </summary>
		private void btnRetSaveRVA_Click(object sender, System.EventArgs e)
		{
			if (this.lvSignRetr.SelectedItems.Count==0)
			{
				return;
			}
			// The length check is off here, so an RVA with any number of digits passes it, and then
			// must still read as a 32-bit hex number.
			uint new_start;
			if (this.tbRetStartRVA.Text == "" || this.ValidHexString(this.tbRetStartRVA.Text, false) == false || UInt32.TryParse(this.tbRetStartRVA.Text, NumberStyles.HexNumber, null, out new_start) == false)
			{
				MessageBox.Show("Insert a valid start RVA.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int index = this.lvSignRetr.SelectedItems[0].Index;
			RetPEFile _pefile = (RetPEFile)this.RetPEList[index];
			uint offset = _pefile.PE.RvaToOffset(new_start);
			// Zero is always accepted. Any other RVA is kept only if RvaToOffset gives a non-zero
			// file offset for it; a zero offset here is rejected.
			if (new_start == 0 || offset != 0)
			{
				_pefile.StartAddr = new_start;
				this.lvSignRetr.Items[index].SubItems[1].Text = new_start.ToString("X8");
			}
			else
			{
				MessageBox.Show("Insert a valid start RVA.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		/// <summary>
		/// Builds a signature shared by all listed files. The length asked for, up to 200 bytes, is
		/// cut to the fewest bytes any file has past its start offset. Each byte of the first file
		/// is compared with the same position in every other file: equal bytes are kept as hex and
		/// any difference gives "??". The result is cut after the last agreeing byte.
		/// </summary>
		private void btnRetRetSignature_Click(object sender, System.EventArgs e)
		{
			int SigLen;
			if (this.tbRetSignLen.Text == "" || Int32.TryParse(this.tbRetSignLen.Text, out SigLen) == false || SigLen == 0)
			{
				MessageBox.Show("Insert a valid signature length.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (SigLen > 200)
			{
				MessageBox.Show("The maximum length of a signature is 200 bytes.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Puts the maximum in the box, so retrying uses 200.
				this.tbRetSignLen.Text = "200";
				return;
			}
			if (this.lvSignRetr.Items.Count == 0)
			{
				MessageBox.Show("There are no files to check.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (this.lvSignRetr.Items.Count == 1)
			{
				MessageBox.Show("One file isn't enough to retrieve a common signature.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			uint[] StartOffsets = new uint[this.RetPEList.Count];
			//calc the smaller available range of bytes
			for (int i=0;i<this.RetPEList.Count; i++)
			{
				RetPEFile _pefile = (RetPEFile)this.RetPEList[i];
				StartOffsets[i] = _pefile.PE.RvaToOffset(_pefile.StartAddr);
				// Example: for a 100-byte request, a file of 0x1000 bytes starting at offset 0xFC0
				// has only 0x40 bytes left, so SigLen drops to 64 for every file.
				if ((_pefile.PE.PESize-StartOffsets[i]) < SigLen)
					SigLen = (int)(_pefile.PE.PESize-StartOffsets[i]);
			}
			//get the signature
			string Sig = "";
			RetPEFile _firstpe = (RetPEFile)this.RetPEList[0];
			int SigRealLen = 0;
			for (int i=0; i<SigLen; i++)
			{
				byte CurByte = _firstpe.PE.FileBuffer[StartOffsets[0]+i];
				bool err = false;
				for (int j=1; j<this.RetPEList.Count; j++)
				{
					RetPEFile _pefile = (RetPEFile)this.RetPEList[j];
					if (_pefile.PE.FileBuffer[StartOffsets[j]+i] != CurByte)
					{
						err = true;
						break;
					}
				}
				if (err)
				{
					Sig+="??";
				}
				else
				{
					Sig+=CurByte.ToString("X2");
					// Tracks how far the last agreeing byte reaches. Example: if the files share
					// 55 8B but differ at the third byte, Sig is "558B??", SigRealLen is 2, and
					// the result is "55 8B". A trailing wildcard never remains, matching the rule
					// btnAddSignature_Click enforces.
					SigRealLen = i+1;
				}
			}
			if (SigRealLen != 0)
			{
				Sig = Sig.Substring(0, SigRealLen*2);
				this.tbRetSignature.Text = this.GetHexView(Sig);
			}
			else
			{
				// Every byte in range differed, so no signature is produced.
				this.tbRetSignature.Text = "No common signature found!";
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip, which is disposed with it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region "The Infamous InitializeComponent"
		/// <summary>
		/// Builds the five tabs and their controls and wires every event handler above. The
		/// constructor runs it before Load, so the check states that LoadSettings reads override
		/// the designer values set here.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureExplorerForm));
			this.MainTab = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.btnSaveChanges = new Glass.GlassButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbSignExistence = new System.Windows.Forms.CheckBox();
			this.btnClearSignature = new Glass.GlassButton();
			this.btnDeleteSignature = new Glass.GlassButton();
			this.btnModifySignature = new Glass.GlassButton();
			this.btnAddSignature = new Glass.GlassButton();
			this.tbEntirePE = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbEntryPoint = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbComments = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbSortItems = new System.Windows.Forms.CheckBox();
			this.lbEntries = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.labNSignatures = new System.Windows.Forms.Label();
			this.tbFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDBOpenDir = new Glass.GlassButton();
			this.btnDBRefresh = new Glass.GlassButton();
			this.cbDatabase = new System.Windows.Forms.ComboBox();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.btnRetClearList = new Glass.GlassButton();
			this.btnRetCopySignature = new Glass.GlassButton();
			this.btnRetRetSignature = new Glass.GlassButton();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.tbRetSignature = new System.Windows.Forms.TextBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.tbRetSignLen = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.btnRetSaveRVA = new Glass.GlassButton();
			this.tbRetStartRVA = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.btnRetRemFile = new Glass.GlassButton();
			this.btnRetAddFile = new Glass.GlassButton();
			this.lvSignRetr = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.label21 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.btnExDefaultURL = new Glass.GlassButton();
			this.tbExURL = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.btnGetSignOnline = new Glass.GlassButton();
			this.btnExtendDatabase = new Glass.GlassButton();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.btnExDelete = new Glass.GlassButton();
			this.btnExClear = new Glass.GlassButton();
			this.tbExEntirePE = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.tbExEntryPoint = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.tbExComments = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.tbExName = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.cbExtendUnknown = new System.Windows.Forms.CheckBox();
			this.btnGetSignFromFile = new Glass.GlassButton();
			this.lvExtend = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.btnInfoDelSignature = new Glass.GlassButton();
			this.btnClearSigInfo = new Glass.GlassButton();
			this.tbInfoEntirePE = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbInfoEntryPoint = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbInfoComments = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tbInfoName = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbAllowWildcards = new System.Windows.Forms.CheckBox();
			this.cbCheckPE = new System.Windows.Forms.CheckBox();
			this.cbCheckEP = new System.Windows.Forms.CheckBox();
			this.cbExactMatch = new System.Windows.Forms.CheckBox();
			this.btnCheckCollisions = new Glass.GlassButton();
			this.lvCollisions = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.lvGroups = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.linkWebPage = new System.Windows.Forms.LinkLabel();
			this.linkMail = new System.Windows.Forms.LinkLabel();
			this.label20 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.MainTab.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// MainTab
			// 
			this.MainTab.Controls.Add(this.tabPage1);
			this.MainTab.Controls.Add(this.tabPage5);
			this.MainTab.Controls.Add(this.tabPage3);
			this.MainTab.Controls.Add(this.tabPage2);
			this.MainTab.Controls.Add(this.tabPage4);
			this.MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTab.Location = new System.Drawing.Point(0, 0);
			this.MainTab.Name = "MainTab";
			this.MainTab.SelectedIndex = 0;
			this.MainTab.Size = new System.Drawing.Size(757, 521);
			this.MainTab.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.btnSaveChanges);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(749, 495);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Edit";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// btnSaveChanges
			// 
			this.btnSaveChanges.Location = new System.Drawing.Point(7, 444);
			this.btnSaveChanges.Name = "btnSaveChanges";
			this.btnSaveChanges.Size = new System.Drawing.Size(360, 36);
			this.btnSaveChanges.TabIndex = 8;
			this.btnSaveChanges.Text = "Save Changes";
			this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbSignExistence);
			this.groupBox3.Controls.Add(this.btnClearSignature);
			this.groupBox3.Controls.Add(this.btnDeleteSignature);
			this.groupBox3.Controls.Add(this.btnModifySignature);
			this.groupBox3.Controls.Add(this.btnAddSignature);
			this.groupBox3.Controls.Add(this.tbEntirePE);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.tbEntryPoint);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.tbComments);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.tbName);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Location = new System.Drawing.Point(378, 6);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(360, 474);
			this.groupBox3.TabIndex = 7;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Signature";
			// 
			// cbSignExistence
			// 
			this.cbSignExistence.AutoSize = true;
			this.cbSignExistence.Checked = true;
			this.cbSignExistence.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSignExistence.Location = new System.Drawing.Point(26, 410);
			this.cbSignExistence.Name = "cbSignExistence";
			this.cbSignExistence.Size = new System.Drawing.Size(240, 17);
			this.cbSignExistence.TabIndex = 8;
			this.cbSignExistence.Text = "Check that the signature doesn\'t already exist";
			this.cbSignExistence.UseVisualStyleBackColor = true;
			// 
			// btnClearSignature
			// 
			this.btnClearSignature.Location = new System.Drawing.Point(273, 437);
			this.btnClearSignature.Name = "btnClearSignature";
			this.btnClearSignature.Size = new System.Drawing.Size(75, 23);
			this.btnClearSignature.TabIndex = 12;
			this.btnClearSignature.Text = "Clear";
			this.btnClearSignature.Click += new System.EventHandler(this.btnClearSignature_Click);
			// 
			// btnDeleteSignature
			// 
			this.btnDeleteSignature.Location = new System.Drawing.Point(184, 437);
			this.btnDeleteSignature.Name = "btnDeleteSignature";
			this.btnDeleteSignature.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteSignature.TabIndex = 11;
			this.btnDeleteSignature.Text = "Delete";
			this.btnDeleteSignature.Click += new System.EventHandler(this.btnDeleteSignature_Click);
			// 
			// btnModifySignature
			// 
			this.btnModifySignature.Location = new System.Drawing.Point(99, 437);
			this.btnModifySignature.Name = "btnModifySignature";
			this.btnModifySignature.Size = new System.Drawing.Size(75, 23);
			this.btnModifySignature.TabIndex = 10;
			this.btnModifySignature.Text = "Modify";
			this.btnModifySignature.Click += new System.EventHandler(this.btnModifySignature_Click);
			// 
			// btnAddSignature
			// 
			this.btnAddSignature.Location = new System.Drawing.Point(11, 437);
			this.btnAddSignature.Name = "btnAddSignature";
			this.btnAddSignature.Size = new System.Drawing.Size(75, 23);
			this.btnAddSignature.TabIndex = 9;
			this.btnAddSignature.Text = "Add";
			this.btnAddSignature.Click += new System.EventHandler(this.btnAddSignature_Click);
			// 
			// tbEntirePE
			// 
			this.tbEntirePE.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbEntirePE.Location = new System.Drawing.Point(11, 302);
			this.tbEntirePE.Multiline = true;
			this.tbEntirePE.Name = "tbEntirePE";
			this.tbEntirePE.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbEntirePE.Size = new System.Drawing.Size(337, 97);
			this.tbEntirePE.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 284);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(135, 13);
			this.label5.TabIndex = 6;
			this.label5.Text = "Entire Portable Executable:";
			// 
			// tbEntryPoint
			// 
			this.tbEntryPoint.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbEntryPoint.Location = new System.Drawing.Point(11, 176);
			this.tbEntryPoint.Multiline = true;
			this.tbEntryPoint.Name = "tbEntryPoint";
			this.tbEntryPoint.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbEntryPoint.Size = new System.Drawing.Size(337, 97);
			this.tbEntryPoint.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(13, 158);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Entry Point:";
			// 
			// tbComments
			// 
			this.tbComments.Location = new System.Drawing.Point(11, 83);
			this.tbComments.Multiline = true;
			this.tbComments.Name = "tbComments";
			this.tbComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbComments.Size = new System.Drawing.Size(337, 66);
			this.tbComments.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Comments:";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(11, 36);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(337, 20);
			this.tbName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Name:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbSortItems);
			this.groupBox2.Controls.Add(this.lbEntries);
			this.groupBox2.Controls.Add(this.labNSignatures);
			this.groupBox2.Controls.Add(this.tbFilter);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(7, 71);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(360, 362);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Signatures";
			// 
			// cbSortItems
			// 
			this.cbSortItems.AutoSize = true;
			this.cbSortItems.Location = new System.Drawing.Point(271, 338);
			this.cbSortItems.Name = "cbSortItems";
			this.cbSortItems.Size = new System.Drawing.Size(72, 17);
			this.cbSortItems.TabIndex = 3;
			this.cbSortItems.Text = "Sort items";
			this.cbSortItems.UseVisualStyleBackColor = true;
			this.cbSortItems.Visible = false;
			this.cbSortItems.CheckedChanged += new System.EventHandler(this.cbSortItems_CheckedChanged);
			// 
			// lbEntries
			// 
			this.lbEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
			this.lbEntries.FullRowSelect = true;
			this.lbEntries.HideSelection = false;
			this.lbEntries.Location = new System.Drawing.Point(10, 52);
			this.lbEntries.MultiSelect = false;
			this.lbEntries.Name = "lbEntries";
			this.lbEntries.ShowItemToolTips = true;
			this.lbEntries.Size = new System.Drawing.Size(336, 277);
			this.lbEntries.TabIndex = 2;
			this.lbEntries.UseCompatibleStateImageBehavior = false;
			this.lbEntries.View = System.Windows.Forms.View.Details;
			this.lbEntries.SelectedIndexChanged += new System.EventHandler(this.lbEntries_SelectedIndexChanged);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Name";
			this.columnHeader4.Width = 300;
			// 
			// labNSignatures
			// 
			this.labNSignatures.AutoSize = true;
			this.labNSignatures.Location = new System.Drawing.Point(13, 339);
			this.labNSignatures.Name = "labNSignatures";
			this.labNSignatures.Size = new System.Drawing.Size(119, 13);
			this.labNSignatures.TabIndex = 5;
			this.labNSignatures.Text = "Number of signatures: 0";
			// 
			// tbFilter
			// 
			this.tbFilter.Location = new System.Drawing.Point(124, 19);
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.Size = new System.Drawing.Size(222, 20);
			this.tbFilter.TabIndex = 1;
			this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(86, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Filter:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnDBOpenDir);
			this.groupBox1.Controls.Add(this.btnDBRefresh);
			this.groupBox1.Controls.Add(this.cbDatabase);
			this.groupBox1.Location = new System.Drawing.Point(7, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 54);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Signature Database";
			// 
			// btnDBOpenDir
			// 
			this.btnDBOpenDir.Location = new System.Drawing.Point(318, 19);
			this.btnDBOpenDir.Name = "btnDBOpenDir";
			this.btnDBOpenDir.Size = new System.Drawing.Size(28, 23);
			this.btnDBOpenDir.TabIndex = 2;
			this.btnDBOpenDir.Text = "...";
			this.toolTip1.SetToolTip(this.btnDBOpenDir, "Open Signatures Directory");
			this.btnDBOpenDir.Click += new System.EventHandler(this.btnDBOpenDir_Click);
			// 
			// btnDBRefresh
			// 
			this.btnDBRefresh.Location = new System.Drawing.Point(236, 19);
			this.btnDBRefresh.Name = "btnDBRefresh";
			this.btnDBRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnDBRefresh.TabIndex = 1;
			this.btnDBRefresh.Text = "Refresh";
			this.btnDBRefresh.Click += new System.EventHandler(this.btnDBRefresh_Click);
			// 
			// cbDatabase
			// 
			this.cbDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDatabase.FormattingEnabled = true;
			this.cbDatabase.Location = new System.Drawing.Point(16, 20);
			this.cbDatabase.Name = "cbDatabase";
			this.cbDatabase.Size = new System.Drawing.Size(211, 21);
			this.cbDatabase.TabIndex = 0;
			this.cbDatabase.SelectedIndexChanged += new System.EventHandler(this.cbDatabase_SelectedIndexChanged);
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.btnRetClearList);
			this.tabPage5.Controls.Add(this.btnRetCopySignature);
			this.tabPage5.Controls.Add(this.btnRetRetSignature);
			this.tabPage5.Controls.Add(this.groupBox10);
			this.tabPage5.Controls.Add(this.groupBox9);
			this.tabPage5.Controls.Add(this.groupBox8);
			this.tabPage5.Controls.Add(this.btnRetRemFile);
			this.tabPage5.Controls.Add(this.btnRetAddFile);
			this.tabPage5.Controls.Add(this.lvSignRetr);
			this.tabPage5.Controls.Add(this.label21);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(749, 495);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Retrieve Signature";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// btnRetClearList
			// 
			this.btnRetClearList.Location = new System.Drawing.Point(610, 111);
			this.btnRetClearList.Name = "btnRetClearList";
			this.btnRetClearList.Size = new System.Drawing.Size(131, 30);
			this.btnRetClearList.TabIndex = 4;
			this.btnRetClearList.Text = "Clear List";
			this.btnRetClearList.Click += new System.EventHandler(this.btnRetClearList_Click);
			// 
			// btnRetCopySignature
			// 
			this.btnRetCopySignature.Location = new System.Drawing.Point(610, 429);
			this.btnRetCopySignature.Name = "btnRetCopySignature";
			this.btnRetCopySignature.Size = new System.Drawing.Size(131, 48);
			this.btnRetCopySignature.TabIndex = 8;
			this.btnRetCopySignature.Text = "Copy Signature";
			this.btnRetCopySignature.Click += new System.EventHandler(this.btnRetCopySignature_Click);
			// 
			// btnRetRetSignature
			// 
			this.btnRetRetSignature.Location = new System.Drawing.Point(610, 344);
			this.btnRetRetSignature.Name = "btnRetRetSignature";
			this.btnRetRetSignature.Size = new System.Drawing.Size(131, 79);
			this.btnRetRetSignature.TabIndex = 7;
			this.btnRetRetSignature.Text = "Retrieve Common Signature";
			this.btnRetRetSignature.Click += new System.EventHandler(this.btnRetRetSignature_Click);
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.tbRetSignature);
			this.groupBox10.Location = new System.Drawing.Point(12, 295);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(592, 192);
			this.groupBox10.TabIndex = 6;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Common Signature";
			// 
			// tbRetSignature
			// 
			this.tbRetSignature.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbRetSignature.Location = new System.Drawing.Point(12, 19);
			this.tbRetSignature.Multiline = true;
			this.tbRetSignature.Name = "tbRetSignature";
			this.tbRetSignature.ReadOnly = true;
			this.tbRetSignature.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbRetSignature.Size = new System.Drawing.Size(568, 163);
			this.tbRetSignature.TabIndex = 12;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.tbRetSignLen);
			this.groupBox9.Controls.Add(this.label23);
			this.groupBox9.Location = new System.Drawing.Point(610, 261);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(131, 74);
			this.groupBox9.TabIndex = 5;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Options";
			// 
			// tbRetSignLen
			// 
			this.tbRetSignLen.Location = new System.Drawing.Point(6, 41);
			this.tbRetSignLen.Name = "tbRetSignLen";
			this.tbRetSignLen.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tbRetSignLen.Size = new System.Drawing.Size(119, 20);
			this.tbRetSignLen.TabIndex = 1;
			this.tbRetSignLen.Text = "100";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(10, 20);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(106, 14);
			this.label23.TabIndex = 0;
			this.label23.Text = "Signature length:";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.btnRetSaveRVA);
			this.groupBox8.Controls.Add(this.tbRetStartRVA);
			this.groupBox8.Controls.Add(this.label22);
			this.groupBox8.Location = new System.Drawing.Point(610, 145);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(131, 110);
			this.groupBox8.TabIndex = 4;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "File Options";
			// 
			// btnRetSaveRVA
			// 
			this.btnRetSaveRVA.Location = new System.Drawing.Point(6, 80);
			this.btnRetSaveRVA.Name = "btnRetSaveRVA";
			this.btnRetSaveRVA.Size = new System.Drawing.Size(119, 23);
			this.btnRetSaveRVA.TabIndex = 2;
			this.btnRetSaveRVA.Text = "Save";
			this.btnRetSaveRVA.Click += new System.EventHandler(this.btnRetSaveRVA_Click);
			// 
			// tbRetStartRVA
			// 
			this.tbRetStartRVA.Location = new System.Drawing.Point(6, 54);
			this.tbRetStartRVA.Name = "tbRetStartRVA";
			this.tbRetStartRVA.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tbRetStartRVA.Size = new System.Drawing.Size(119, 20);
			this.tbRetStartRVA.TabIndex = 1;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(7, 20);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(109, 31);
			this.label22.TabIndex = 0;
			this.label22.Text = "Start RVA:              (default = Entry Point)";
			// 
			// btnRetRemFile
			// 
			this.btnRetRemFile.Location = new System.Drawing.Point(610, 74);
			this.btnRetRemFile.Name = "btnRetRemFile";
			this.btnRetRemFile.Size = new System.Drawing.Size(131, 30);
			this.btnRetRemFile.TabIndex = 3;
			this.btnRetRemFile.Text = "Remove File";
			this.btnRetRemFile.Click += new System.EventHandler(this.btnRetRemFile_Click);
			// 
			// btnRetAddFile
			// 
			this.btnRetAddFile.Location = new System.Drawing.Point(610, 37);
			this.btnRetAddFile.Name = "btnRetAddFile";
			this.btnRetAddFile.Size = new System.Drawing.Size(131, 30);
			this.btnRetAddFile.TabIndex = 2;
			this.btnRetAddFile.Text = "Add File";
			this.btnRetAddFile.Click += new System.EventHandler(this.btnRetAddFile_Click);
			// 
			// lvSignRetr
			// 
			this.lvSignRetr.AllowDrop = true;
			this.lvSignRetr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6});
			this.lvSignRetr.FullRowSelect = true;
			this.lvSignRetr.HideSelection = false;
			this.lvSignRetr.Location = new System.Drawing.Point(12, 37);
			this.lvSignRetr.MultiSelect = false;
			this.lvSignRetr.Name = "lvSignRetr";
			this.lvSignRetr.ShowItemToolTips = true;
			this.lvSignRetr.Size = new System.Drawing.Size(592, 251);
			this.lvSignRetr.TabIndex = 1;
			this.lvSignRetr.UseCompatibleStateImageBehavior = false;
			this.lvSignRetr.View = System.Windows.Forms.View.Details;
			this.lvSignRetr.SelectedIndexChanged += new System.EventHandler(this.lvSignRetr_SelectedIndexChanged);
			this.lvSignRetr.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSignRetr_DragDrop);
			this.lvSignRetr.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSignRetr_DragEnter);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Path";
			this.columnHeader5.Width = 445;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Address";
			this.columnHeader6.Width = 80;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(12, 12);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(389, 13);
			this.label21.TabIndex = 0;
			this.label21.Text = "Here you can retrieve a common signature from various Portable Executable files.";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupBox11);
			this.tabPage3.Controls.Add(this.btnExtendDatabase);
			this.tabPage3.Controls.Add(this.groupBox7);
			this.tabPage3.Controls.Add(this.cbExtendUnknown);
			this.tabPage3.Controls.Add(this.btnGetSignFromFile);
			this.tabPage3.Controls.Add(this.lvExtend);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(749, 495);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Update";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.btnExDefaultURL);
			this.groupBox11.Controls.Add(this.tbExURL);
			this.groupBox11.Controls.Add(this.label24);
			this.groupBox11.Controls.Add(this.btnGetSignOnline);
			this.groupBox11.Location = new System.Drawing.Point(402, 13);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(339, 100);
			this.groupBox11.TabIndex = 6;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Online Updates";
			// 
			// btnExDefaultURL
			// 
			this.btnExDefaultURL.Location = new System.Drawing.Point(197, 53);
			this.btnExDefaultURL.Name = "btnExDefaultURL";
			this.btnExDefaultURL.Size = new System.Drawing.Size(130, 31);
			this.btnExDefaultURL.TabIndex = 3;
			this.btnExDefaultURL.Text = "Restore Default";
			this.btnExDefaultURL.Click += new System.EventHandler(this.btnExDefaultURL_Click);
			// 
			// tbExURL
			// 
			this.tbExURL.Location = new System.Drawing.Point(50, 20);
			this.tbExURL.Name = "tbExURL";
			this.tbExURL.Size = new System.Drawing.Size(277, 20);
			this.tbExURL.TabIndex = 1;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(12, 24);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(32, 13);
			this.label24.TabIndex = 0;
			this.label24.Text = "URL:";
			// 
			// btnGetSignOnline
			// 
			this.btnGetSignOnline.Location = new System.Drawing.Point(15, 53);
			this.btnGetSignOnline.Name = "btnGetSignOnline";
			this.btnGetSignOnline.Size = new System.Drawing.Size(130, 31);
			this.btnGetSignOnline.TabIndex = 2;
			this.btnGetSignOnline.Text = "Get Signatures Online";
			this.btnGetSignOnline.Click += new System.EventHandler(this.btnGetSignOnline_Click);
			// 
			// btnExtendDatabase
			// 
			this.btnExtendDatabase.Location = new System.Drawing.Point(401, 217);
			this.btnExtendDatabase.Name = "btnExtendDatabase";
			this.btnExtendDatabase.Size = new System.Drawing.Size(130, 31);
			this.btnExtendDatabase.TabIndex = 4;
			this.btnExtendDatabase.Text = "Add Signatures";
			this.btnExtendDatabase.Click += new System.EventHandler(this.btnExtendDatabase_Click);
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.btnExDelete);
			this.groupBox7.Controls.Add(this.btnExClear);
			this.groupBox7.Controls.Add(this.tbExEntirePE);
			this.groupBox7.Controls.Add(this.label16);
			this.groupBox7.Controls.Add(this.tbExEntryPoint);
			this.groupBox7.Controls.Add(this.label17);
			this.groupBox7.Controls.Add(this.tbExComments);
			this.groupBox7.Controls.Add(this.label18);
			this.groupBox7.Controls.Add(this.tbExName);
			this.groupBox7.Controls.Add(this.label19);
			this.groupBox7.Location = new System.Drawing.Point(9, 277);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(732, 210);
			this.groupBox7.TabIndex = 5;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Signature";
			// 
			// btnExDelete
			// 
			this.btnExDelete.Location = new System.Drawing.Point(160, 167);
			this.btnExDelete.Name = "btnExDelete";
			this.btnExDelete.Size = new System.Drawing.Size(117, 30);
			this.btnExDelete.TabIndex = 14;
			this.btnExDelete.Text = "Delete Signature";
			this.btnExDelete.Click += new System.EventHandler(this.btnExDelete_Click);
			// 
			// btnExClear
			// 
			this.btnExClear.Location = new System.Drawing.Point(25, 167);
			this.btnExClear.Name = "btnExClear";
			this.btnExClear.Size = new System.Drawing.Size(117, 30);
			this.btnExClear.TabIndex = 13;
			this.btnExClear.Text = "Clear";
			this.btnExClear.Click += new System.EventHandler(this.btnExClear_Click);
			// 
			// tbExEntirePE
			// 
			this.tbExEntirePE.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbExEntirePE.Location = new System.Drawing.Point(373, 130);
			this.tbExEntirePE.Multiline = true;
			this.tbExEntirePE.Name = "tbExEntirePE";
			this.tbExEntirePE.ReadOnly = true;
			this.tbExEntirePE.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbExEntirePE.Size = new System.Drawing.Size(347, 67);
			this.tbExEntirePE.TabIndex = 12;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(376, 114);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(135, 13);
			this.label16.TabIndex = 11;
			this.label16.Text = "Entire Portable Executable:";
			// 
			// tbExEntryPoint
			// 
			this.tbExEntryPoint.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbExEntryPoint.Location = new System.Drawing.Point(373, 37);
			this.tbExEntryPoint.Multiline = true;
			this.tbExEntryPoint.Name = "tbExEntryPoint";
			this.tbExEntryPoint.ReadOnly = true;
			this.tbExEntryPoint.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbExEntryPoint.Size = new System.Drawing.Size(347, 67);
			this.tbExEntryPoint.TabIndex = 10;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(376, 20);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(61, 13);
			this.label17.TabIndex = 9;
			this.label17.Text = "Entry Point:";
			// 
			// tbExComments
			// 
			this.tbExComments.Location = new System.Drawing.Point(11, 83);
			this.tbExComments.Multiline = true;
			this.tbExComments.Name = "tbExComments";
			this.tbExComments.ReadOnly = true;
			this.tbExComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbExComments.Size = new System.Drawing.Size(347, 67);
			this.tbExComments.TabIndex = 8;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(14, 67);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(59, 13);
			this.label18.TabIndex = 7;
			this.label18.Text = "Comments:";
			// 
			// tbExName
			// 
			this.tbExName.Location = new System.Drawing.Point(11, 37);
			this.tbExName.Name = "tbExName";
			this.tbExName.ReadOnly = true;
			this.tbExName.Size = new System.Drawing.Size(347, 20);
			this.tbExName.TabIndex = 6;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(14, 20);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(38, 13);
			this.label19.TabIndex = 5;
			this.label19.Text = "Name:";
			// 
			// cbExtendUnknown
			// 
			this.cbExtendUnknown.AutoSize = true;
			this.cbExtendUnknown.Checked = true;
			this.cbExtendUnknown.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExtendUnknown.Location = new System.Drawing.Point(21, 255);
			this.cbExtendUnknown.Name = "cbExtendUnknown";
			this.cbExtendUnknown.Size = new System.Drawing.Size(331, 17);
			this.cbExtendUnknown.TabIndex = 1;
			this.cbExtendUnknown.Text = "Load only signatures that are not already present in the database";
			this.cbExtendUnknown.UseVisualStyleBackColor = true;
			// 
			// btnGetSignFromFile
			// 
			this.btnGetSignFromFile.Location = new System.Drawing.Point(401, 137);
			this.btnGetSignFromFile.Name = "btnGetSignFromFile";
			this.btnGetSignFromFile.Size = new System.Drawing.Size(130, 31);
			this.btnGetSignFromFile.TabIndex = 3;
			this.btnGetSignFromFile.Text = "Get Signatures From File";
			this.btnGetSignFromFile.Click += new System.EventHandler(this.btnGetSignFromFile_Click);
			// 
			// lvExtend
			// 
			this.lvExtend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
			this.lvExtend.FullRowSelect = true;
			this.lvExtend.HideSelection = false;
			this.lvExtend.Location = new System.Drawing.Point(9, 13);
			this.lvExtend.MultiSelect = false;
			this.lvExtend.Name = "lvExtend";
			this.lvExtend.ShowItemToolTips = true;
			this.lvExtend.Size = new System.Drawing.Size(386, 235);
			this.lvExtend.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvExtend.TabIndex = 0;
			this.lvExtend.UseCompatibleStateImageBehavior = false;
			this.lvExtend.View = System.Windows.Forms.View.Details;
			this.lvExtend.SelectedIndexChanged += new System.EventHandler(this.lvExtend_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Signatures";
			this.columnHeader3.Width = 350;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Controls.Add(this.groupBox4);
			this.tabPage2.Controls.Add(this.btnCheckCollisions);
			this.tabPage2.Controls.Add(this.lvCollisions);
			this.tabPage2.Controls.Add(this.lvGroups);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(749, 495);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Check Collisions";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Controls.Add(this.label15);
			this.groupBox6.Controls.Add(this.label12);
			this.groupBox6.Controls.Add(this.label13);
			this.groupBox6.Controls.Add(this.label11);
			this.groupBox6.Controls.Add(this.label10);
			this.groupBox6.Location = new System.Drawing.Point(544, 176);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(193, 95);
			this.groupBox6.TabIndex = 5;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Collision Types";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(38, 72);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(29, 13);
			this.label14.TabIndex = 5;
			this.label14.Text = "Both";
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.YellowGreen;
			this.label15.Location = new System.Drawing.Point(10, 69);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(19, 19);
			this.label15.TabIndex = 4;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(38, 47);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(132, 13);
			this.label12.TabIndex = 3;
			this.label12.Text = "Entire Portable Executable";
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.LightBlue;
			this.label13.Location = new System.Drawing.Point(10, 44);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(19, 19);
			this.label13.TabIndex = 2;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(38, 21);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(55, 13);
			this.label11.TabIndex = 1;
			this.label11.Text = "EntryPoint";
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.LightPink;
			this.label10.Location = new System.Drawing.Point(10, 18);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(19, 19);
			this.label10.TabIndex = 0;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.btnInfoDelSignature);
			this.groupBox5.Controls.Add(this.btnClearSigInfo);
			this.groupBox5.Controls.Add(this.tbInfoEntirePE);
			this.groupBox5.Controls.Add(this.label6);
			this.groupBox5.Controls.Add(this.tbInfoEntryPoint);
			this.groupBox5.Controls.Add(this.label9);
			this.groupBox5.Controls.Add(this.tbInfoComments);
			this.groupBox5.Controls.Add(this.label7);
			this.groupBox5.Controls.Add(this.tbInfoName);
			this.groupBox5.Controls.Add(this.label8);
			this.groupBox5.Location = new System.Drawing.Point(9, 277);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(732, 210);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Signature";
			// 
			// btnInfoDelSignature
			// 
			this.btnInfoDelSignature.Location = new System.Drawing.Point(160, 167);
			this.btnInfoDelSignature.Name = "btnInfoDelSignature";
			this.btnInfoDelSignature.Size = new System.Drawing.Size(117, 30);
			this.btnInfoDelSignature.TabIndex = 14;
			this.btnInfoDelSignature.Text = "Delete Signature";
			this.btnInfoDelSignature.Click += new System.EventHandler(this.btnInfoDelSignature_Click);
			// 
			// btnClearSigInfo
			// 
			this.btnClearSigInfo.Location = new System.Drawing.Point(25, 167);
			this.btnClearSigInfo.Name = "btnClearSigInfo";
			this.btnClearSigInfo.Size = new System.Drawing.Size(117, 30);
			this.btnClearSigInfo.TabIndex = 13;
			this.btnClearSigInfo.Text = "Clear";
			this.btnClearSigInfo.Click += new System.EventHandler(this.btnClearSigInfo_Click);
			// 
			// tbInfoEntirePE
			// 
			this.tbInfoEntirePE.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbInfoEntirePE.Location = new System.Drawing.Point(373, 130);
			this.tbInfoEntirePE.Multiline = true;
			this.tbInfoEntirePE.Name = "tbInfoEntirePE";
			this.tbInfoEntirePE.ReadOnly = true;
			this.tbInfoEntirePE.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbInfoEntirePE.Size = new System.Drawing.Size(347, 67);
			this.tbInfoEntirePE.TabIndex = 12;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(376, 114);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(135, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "Entire Portable Executable:";
			// 
			// tbInfoEntryPoint
			// 
			this.tbInfoEntryPoint.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbInfoEntryPoint.Location = new System.Drawing.Point(373, 37);
			this.tbInfoEntryPoint.Multiline = true;
			this.tbInfoEntryPoint.Name = "tbInfoEntryPoint";
			this.tbInfoEntryPoint.ReadOnly = true;
			this.tbInfoEntryPoint.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbInfoEntryPoint.Size = new System.Drawing.Size(347, 67);
			this.tbInfoEntryPoint.TabIndex = 10;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(376, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(61, 13);
			this.label9.TabIndex = 9;
			this.label9.Text = "Entry Point:";
			// 
			// tbInfoComments
			// 
			this.tbInfoComments.Location = new System.Drawing.Point(11, 83);
			this.tbInfoComments.Multiline = true;
			this.tbInfoComments.Name = "tbInfoComments";
			this.tbInfoComments.ReadOnly = true;
			this.tbInfoComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbInfoComments.Size = new System.Drawing.Size(347, 67);
			this.tbInfoComments.TabIndex = 8;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(14, 67);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 13);
			this.label7.TabIndex = 7;
			this.label7.Text = "Comments:";
			// 
			// tbInfoName
			// 
			this.tbInfoName.Location = new System.Drawing.Point(11, 37);
			this.tbInfoName.Name = "tbInfoName";
			this.tbInfoName.ReadOnly = true;
			this.tbInfoName.Size = new System.Drawing.Size(347, 20);
			this.tbInfoName.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(14, 20);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(38, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Name:";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbAllowWildcards);
			this.groupBox4.Controls.Add(this.cbCheckPE);
			this.groupBox4.Controls.Add(this.cbCheckEP);
			this.groupBox4.Controls.Add(this.cbExactMatch);
			this.groupBox4.Location = new System.Drawing.Point(544, 51);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(193, 119);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Options";
			// 
			// cbAllowWildcards
			// 
			this.cbAllowWildcards.AutoSize = true;
			this.cbAllowWildcards.Location = new System.Drawing.Point(10, 44);
			this.cbAllowWildcards.Name = "cbAllowWildcards";
			this.cbAllowWildcards.Size = new System.Drawing.Size(116, 17);
			this.cbAllowWildcards.TabIndex = 1;
			this.cbAllowWildcards.Text = "Respect Wildcards";
			this.cbAllowWildcards.UseVisualStyleBackColor = true;
			// 
			// cbCheckPE
			// 
			this.cbCheckPE.AutoSize = true;
			this.cbCheckPE.Checked = true;
			this.cbCheckPE.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCheckPE.Location = new System.Drawing.Point(10, 92);
			this.cbCheckPE.Name = "cbCheckPE";
			this.cbCheckPE.Size = new System.Drawing.Size(152, 17);
			this.cbCheckPE.TabIndex = 3;
			this.cbCheckPE.Text = "Check Entire PE Signature";
			this.cbCheckPE.UseVisualStyleBackColor = true;
			// 
			// cbCheckEP
			// 
			this.cbCheckEP.AutoSize = true;
			this.cbCheckEP.Checked = true;
			this.cbCheckEP.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCheckEP.Location = new System.Drawing.Point(10, 68);
			this.cbCheckEP.Name = "cbCheckEP";
			this.cbCheckEP.Size = new System.Drawing.Size(159, 17);
			this.cbCheckEP.TabIndex = 2;
			this.cbCheckEP.Text = "Check Entry Point Signature";
			this.cbCheckEP.UseVisualStyleBackColor = true;
			// 
			// cbExactMatch
			// 
			this.cbExactMatch.AutoSize = true;
			this.cbExactMatch.Checked = true;
			this.cbExactMatch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExactMatch.Location = new System.Drawing.Point(10, 20);
			this.cbExactMatch.Name = "cbExactMatch";
			this.cbExactMatch.Size = new System.Drawing.Size(86, 17);
			this.cbExactMatch.TabIndex = 0;
			this.cbExactMatch.Text = "Exact Match";
			this.cbExactMatch.UseVisualStyleBackColor = true;
			this.cbExactMatch.CheckedChanged += new System.EventHandler(this.cbExactMatch_CheckedChanged);
			// 
			// btnCheckCollisions
			// 
			this.btnCheckCollisions.Location = new System.Drawing.Point(544, 13);
			this.btnCheckCollisions.Name = "btnCheckCollisions";
			this.btnCheckCollisions.Size = new System.Drawing.Size(193, 30);
			this.btnCheckCollisions.TabIndex = 2;
			this.btnCheckCollisions.Text = "Check All Collisions";
			this.btnCheckCollisions.Click += new System.EventHandler(this.btnCheckCollisions_Click);
			// 
			// lvCollisions
			// 
			this.lvCollisions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.lvCollisions.FullRowSelect = true;
			this.lvCollisions.HideSelection = false;
			this.lvCollisions.Location = new System.Drawing.Point(281, 13);
			this.lvCollisions.MultiSelect = false;
			this.lvCollisions.Name = "lvCollisions";
			this.lvCollisions.ShowItemToolTips = true;
			this.lvCollisions.Size = new System.Drawing.Size(252, 258);
			this.lvCollisions.TabIndex = 1;
			this.lvCollisions.UseCompatibleStateImageBehavior = false;
			this.lvCollisions.View = System.Windows.Forms.View.Details;
			this.lvCollisions.SelectedIndexChanged += new System.EventHandler(this.lvCollisions_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Collisions";
			this.columnHeader1.Width = 240;
			// 
			// lvGroups
			// 
			this.lvGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			this.lvGroups.FullRowSelect = true;
			this.lvGroups.HideSelection = false;
			this.lvGroups.Location = new System.Drawing.Point(12, 13);
			this.lvGroups.MultiSelect = false;
			this.lvGroups.Name = "lvGroups";
			this.lvGroups.ShowItemToolTips = true;
			this.lvGroups.Size = new System.Drawing.Size(252, 258);
			this.lvGroups.TabIndex = 0;
			this.lvGroups.UseCompatibleStateImageBehavior = false;
			this.lvGroups.View = System.Windows.Forms.View.Details;
			this.lvGroups.SelectedIndexChanged += new System.EventHandler(this.lvGroups_SelectedIndexChanged);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Group";
			this.columnHeader2.Width = 240;
			// 
			// tabPage4
			// 
			this.tabPage4.BackColor = System.Drawing.Color.Transparent;
			this.tabPage4.Controls.Add(this.linkWebPage);
			this.tabPage4.Controls.Add(this.linkMail);
			this.tabPage4.Controls.Add(this.label20);
			this.tabPage4.Controls.Add(this.pictureBox1);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(749, 495);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "About";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// linkWebPage
			// 
			this.linkWebPage.ActiveLinkColor = System.Drawing.Color.Blue;
			this.linkWebPage.AutoSize = true;
			this.linkWebPage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkWebPage.Location = new System.Drawing.Point(196, 112);
			this.linkWebPage.Name = "linkWebPage";
			this.linkWebPage.Size = new System.Drawing.Size(88, 17);
			this.linkWebPage.TabIndex = 3;
			this.linkWebPage.TabStop = true;
			this.linkWebPage.Text = "www.sigexplorer.example";
			this.linkWebPage.UseCompatibleTextRendering = true;
			this.linkWebPage.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkWebPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebPage_LinkClicked);
			// 
			// linkMail
			// 
			this.linkMail.ActiveLinkColor = System.Drawing.Color.Blue;
			this.linkMail.AutoSize = true;
			this.linkMail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkMail.Location = new System.Drawing.Point(196, 91);
			this.linkMail.Name = "linkMail";
			this.linkMail.Size = new System.Drawing.Size(99, 17);
			this.linkMail.TabIndex = 2;
			this.linkMail.TabStop = true;
			this.linkMail.Text = "contact@sigexplorer.example";
			this.linkMail.UseCompatibleTextRendering = true;
			this.linkMail.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMail_LinkClicked);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(193, 48);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(203, 29);
			this.label20.TabIndex = 1;
			this.label20.Text = "Signature Explorer © 2008 Example Author. All rights reserved";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(30, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(135, 119);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// SignatureExplorerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(757, 521);
			this.Controls.Add(this.MainTab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SignatureExplorerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Signature Explorer II";
			this.Load += new System.EventHandler(this.SignatureExplorerForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignatureExplorerForm_FormClosing);
			this.MainTab.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
