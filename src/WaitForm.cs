using System;
using System.Threading;
using System.Windows.Forms;

namespace Signature_Explorer
{
	/// <summary>
	/// The modal "Please wait" form shown while a worker thread runs. The worker closes it when
	/// done, and it also closes itself once its thread has ended, so a worker that ends without
	/// closing it does not leave it up.
	/// </summary>
	public class WaitForm : System.Windows.Forms.Form
	{
		public Thread thread = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer1;

		public WaitForm()
		{
			InitializeComponent();
		}

		private void WaitForm_Load(object sender, System.EventArgs e)
		{
			this.timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (this.thread != null && this.thread.IsAlive)
				return;
			this.timer1.Stop();
			this.Close();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Name = "label1";
			this.label1.Text = "Please wait...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timer1
			// 
			this.timer1.Interval = 100;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// WaitForm
			// 
			this.ClientSize = new System.Drawing.Size(200, 60);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Please wait";
			this.Load += new System.EventHandler(this.WaitForm_Load);
			this.ResumeLayout(false);
		}
	}
}
