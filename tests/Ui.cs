using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Signature_Explorer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SecurityTests
{
	/// <summary>
	/// Reaches the form's private handlers and fields, and makes forms ready for them.
	/// </summary>
	internal static class Ui
	{
		private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static SignatureExplorerForm NewForm()
		{
			// Finalizers of earlier forms' drawing objects run now, not while this one paints.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			SignatureExplorerForm form = new SignatureExplorerForm();
			form.Show();
			// Mono's lists sort and select only once they have a handle.
			CreateHandles(form);
			return form;
		}

		private static void CreateHandles(Control control)
		{
			IntPtr handle = control.Handle;
			foreach (Control child in control.Controls)
				CreateHandles(child);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
		}

		public static void Click(object o, string handler)
		{
			Call(o, handler, null, EventArgs.Empty);
		}

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, All).GetValue(o);
		}

		public static void Set(object o, string name, object value)
		{
			o.GetType().GetField(name, All).SetValue(o, value);
		}
	}
}
