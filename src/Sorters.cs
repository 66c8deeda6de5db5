using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Signature_Explorer
{
	/// <summary>
	/// Orders the lbEntries rows by their text, the entry's name, with the same comparison as
	/// MyXmlNodeSorter, so that row i shows SortedNodes[i].
	/// </summary>
	public class MyListViewSorter : IComparer
	{
		private int Counter = 0;

		public int Compare(object x, object y)
		{
			this.Counter++;
			return String.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text);
		}

		public void ResetCounter()
		{
			this.Counter = 0;
		}
	}

	/// <summary>
	/// Orders ENTRY nodes by the text of their NAME child, with the same comparison as
	/// MyListViewSorter.
	/// </summary>
	public class MyXmlNodeSorter : IComparer
	{
		private int Counter = 0;

		public int Compare(object x, object y)
		{
			this.Counter++;
			return String.Compare(((XmlNode)x)["NAME"].InnerText, ((XmlNode)y)["NAME"].InnerText);
		}

		public void ResetCounter()
		{
			this.Counter = 0;
		}
	}
}
