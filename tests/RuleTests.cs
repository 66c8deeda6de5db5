/*
 * Checks the rules behind the form's jobs by calling its private helpers on one form per test,
 * with ENTRY nodes built in a document of their own. PEFile is run on this program's own assembly
 * and on files that are not PE images, and WaitForm is shown on a thread of its own to see that it
 * closes once its worker has ended.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using Portable_Executable;
using Signature_Explorer;
using Xunit;

namespace SecurityTests
{
	/// <summary>
	/// The rules that the jobs rest on: signature comparison and checks, names, PE reading and
	/// the wait form.
	/// </summary>
	public class RuleTests : IDisposable
	{
		private readonly SignatureExplorerForm form = Ui.NewForm();
		private readonly XmlDocument doc = new XmlDocument();

		public void Dispose()
		{
			this.form.Dispose();
		}

		/// <summary>
		/// Builds an ENTRY with the four children the form reads, fills in only ENTRYPOINT, and
		/// leaves the node unattached to the document.
		/// </summary>
		private XmlNode Entry(string ep)
		{
			XmlElement entry = this.doc.CreateElement("ENTRY");
			foreach (string child in new[] { "NAME", "COMMENTS", "ENTRYPOINT", "ENTIREPE" })
				entry.AppendChild(this.doc.CreateElement(child));
			entry["ENTRYPOINT"].InnerText = ep;
			return entry;
		}

		private bool Collide(string a, string b, bool exact, bool wildcards)
		{
			return (bool)Ui.Call(this.form, "IsCollision", this.Entry(a), this.Entry(b), 2, exact, wildcards);
		}

		[Fact]
		public void IsCollisionInExactPrefixAndWildcardModes()
		{
			// Exact mode needs equal strings; even with wildcards allowed, "E8??" doesn't match
			// "E855".
			Assert.True(this.Collide("E855", "E855", true, false));
			Assert.False(this.Collide("E855", "E8558BEC", true, false));
			Assert.False(this.Collide("E8??", "E855", true, true));
			// Without exact mode, an entry collides when it is a prefix of the other; "E855"
			// against "E8568B" differs at the second byte.
			Assert.True(this.Collide("E855", "E8558BEC", false, false));
			Assert.False(this.Collide("E855", "E8568B", false, false));
			// "??" matches any byte only when wildcards are allowed, and "E8??55" against "E8FF56"
			// still fails at 55.
			Assert.False(this.Collide("E8??55", "E8FF55AA", false, false));
			Assert.True(this.Collide("E8??55", "E8FF55AA", false, true));
			Assert.False(this.Collide("E8??55", "E8FF56", false, true));
			Assert.False(this.Collide("????", "E855", false, true));
			// Two empty entries collide, but an empty entry against a non-empty one does not.
			Assert.True(this.Collide("", "", false, false));
			Assert.True(this.Collide("", "", false, true));
			Assert.False(this.Collide("", "E8", false, false));
			Assert.False(this.Collide("E8", "", false, true));
		}

		[Fact]
		public void AddCollisionJoinsAPairToTheGroupOfEitherMember()
		{
			ArrayList groups = new ArrayList();
			Ui.Set(this.form, "CollisionGroups", groups);
			XmlNode a = this.Entry("A"), b = this.Entry("B"), c = this.Entry("C"), d = this.Entry("D"), e = this.Entry("E");
			Ui.Call(this.form, "AddCollision", a, b);
			Ui.Call(this.form, "AddCollision", c, b);
			// A and C are already in the same group, so this adds nothing; D and E, with neither
			// grouped, start a second group.
			Ui.Call(this.form, "AddCollision", a, c);
			Ui.Call(this.form, "AddCollision", d, e);
			Assert.Equal(2, groups.Count);
			Assert.Equal(new[] { a, b, c }, ((ArrayList)groups[0]).ToArray());
			Assert.Equal(new[] { d, e }, ((ArrayList)groups[1]).ToArray());
		}

		[Fact]
		public void RemoveEndingWildcardsCutsAfterTheLastRealByte()
		{
			Assert.Equal("E8??55", Ui.Call(this.form, "RemoveEndingWildcards", "E8??55??"));
			Assert.Equal("E855", Ui.Call(this.form, "RemoveEndingWildcards", "E855"));
			// Trailing "??" pairs are cut, so an all-wildcard string becomes empty, while empty or
			// odd-length input gives null.
			Assert.Equal("", Ui.Call(this.form, "RemoveEndingWildcards", "????"));
			Assert.Null(Ui.Call(this.form, "RemoveEndingWildcards", ""));
			Assert.Null(Ui.Call(this.form, "RemoveEndingWildcards", "E85"));
		}

		[Fact]
		public void ValidHexStringWithAndWithoutTheLengthCheck()
		{
			Assert.True((bool)Ui.Call(this.form, "ValidHexString", "e8??0A"));
			Assert.False((bool)Ui.Call(this.form, "ValidHexString", "E8?"));
			Assert.False((bool)Ui.Call(this.form, "ValidHexString", ""));
			Assert.False((bool)Ui.Call(this.form, "ValidHexString", "E8G1"));
			// With the length check off, odd and empty strings pass, but "0x10" still fails on the
			// x.
			Assert.True((bool)Ui.Call(this.form, "ValidHexString", "7B9", false));
			Assert.True((bool)Ui.Call(this.form, "ValidHexString", "", false));
			Assert.False((bool)Ui.Call(this.form, "ValidHexString", "0x10", false));
		}

		[Fact]
		public void GetHexViewSpacesThePairsAndShowsWildcards()
		{
			Assert.Equal("E8 ?? 55", Ui.Call(this.form, "GetHexView", "E8??55"));
			// "::" is shown as "??", and a trailing odd digit is dropped.
			Assert.Equal("E8 ?? 55", Ui.Call(this.form, "GetHexView", "E8::55"));
			Assert.Equal("E8 55", Ui.Call(this.form, "GetHexView", "E855F"));
			Assert.Equal("", Ui.Call(this.form, "GetHexView", ""));
		}

		[Fact]
		public void GetShortFileNameCutsAtEitherSeparator()
		{
			// Cuts at either slash or backslash and drops the extension.
			Assert.Equal("sigs", SignatureExplorerForm.GetShortFileName("C:\\db\\sigs.xml"));
			Assert.Equal("Packers", SignatureExplorerForm.GetShortFileName("/home/u/Signatures\\/Packers.xml"));
			Assert.Equal("Packers", SignatureExplorerForm.GetShortFileName("/home/u/Packers.xml"));
		}

		[Fact]
		public void LoadPERefusesWhatIsNotAPEImage()
		{
			string text = Path.GetTempFileName();
			// Nineteen bytes are fewer than the 64 that LoadPE needs, so it returns false; after
			// deletion the read throws, and that is caught as false too.
			File.WriteAllText(text, "MZ but nothing more");
			Assert.False(new PEFile().LoadPE(text));
			File.Delete(text);
			Assert.False(new PEFile().LoadPE(text));
		}

		[Fact]
		public void RvaToOffsetMapsHeadersSectionsAndNothingElse()
		{
			string exe = typeof(SignatureExplorerForm).Assembly.Location;
			PEFile pe = new PEFile();
			Assert.True(pe.LoadPE(exe));
			Assert.Equal(File.ReadAllBytes(exe), pe.FileBuffer);
			Assert.Equal((uint)new FileInfo(exe).Length, pe.PESize);
			// 0x3C lies inside the headers and maps to itself; the entry point lies in a section,
			// so its offset differs, and 0x7FFFFFF0 is in neither, giving 0.
			Assert.Equal(0x3Cu, pe.RvaToOffset(0x3C));
			uint ep = pe.OptionalHeader32().AddressOfEntryPoint;
			uint offset = pe.RvaToOffset(ep);
			Assert.NotEqual(ep, offset);
			Assert.Equal(0xFF, pe.FileBuffer[offset]);
			Assert.Equal(0x25, pe.FileBuffer[offset + 1]);
			Assert.Equal(0u, pe.RvaToOffset(0x7FFFFFF0));
		}

		[Fact]
		public void WaitFormClosesItselfWhenItsWorkerHasAlreadyEnded()
		{
			// The worker has already ended before the form opens, so the first timer tick must
			// close the dialog.
			Thread worker = new Thread(() => { });
			worker.Start();
			worker.Join();
			Thread ui = new Thread(() =>
			{
				WaitForm wait = new WaitForm();
				wait.thread = worker;
				wait.ShowDialog();
			});
			// The dialog runs on an STA background thread, and Join's 10 s limit turns a hang into
			// a failure instead of a stuck run.
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			Assert.True(ui.Join(10000));
		}
	}
}
