namespace GALRENO.Deployment
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data.OracleClient;
	using System.Windows.Forms;
	using System.Threading;
	using System.IO;


	/// <summary>
	/// Summary description for InstallProgress.
	/// </summary>
	public class InstallProgress : System.Windows.Forms.Form {
		#region Internals & Constructor
		private OracleConnection mDbConnection;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ProgressBar progressBar1;
		private InstallationConfig mInstallConfig;
		private dbWork worker;
		private System.IO.StreamWriter logWriter;
		private string mInstallationPath;
		private System.Windows.Forms.Button CancelButton;
		private Thread workerThread;
		private System.Collections.Queue mWorkerEvents = new System.Collections.Queue();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor itself starts the installation on a background thread.
		/// </summary>
		public InstallProgress(OracleConnection databaseConnection, InstallationConfig config,string installPath,string logfilePath) {
			InitializeComponent();

			if(databaseConnection == null)
				throw new ArgumentNullException("databaseConnection", "A valid database connection must be supplied");
			if(config == null)
				throw new ArgumentNullException("config","A InstallationConfig must be supplied");
			mInstallationPath = installPath;
			mInstallConfig = config;
			mDbConnection = databaseConnection;
			
			groupBox2.Text = "";
			
			// An existing log with the same name is replaced.
			if(File.Exists(logfilePath))
				File.Delete(logfilePath);

			logWriter = File.CreateText(logfilePath);
			// The handle exists before the worker starts, so its events can be passed to this thread.
			this.CreateHandle();
			// Only failures while starting the work are caught here, logged and passed on to the
			// caller; failures inside the worker arrive through ScriptError.
			try {
				this.PerformInstallation();
			}
			catch(Exception ex) {
				LogMessageHandler(ex.Message, LogLevel.ERROR);
				this.DialogResult = DialogResult.Abort;
				this.Close();
				throw;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
					logWriter.Close();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Progress and logging event handlers.
		/// <summary>
		/// Each ProgressMessage advances one step: one for the version check and two per successful
		/// script, which is the maximum. The worker raises its events on its own thread, so each
		/// handler passes itself to the form's thread.
		/// </summary>
		private void dispMessage(string message) {
			if(InvokeRequired) { PassToFormThread(new dbWork.EventMessage(dispMessage), message); return; }
			groupBox2.Text = message;
			progressBar1.PerformStep();
			this.Refresh();
		}

		private void WorkComplete(string message) {
			if(InvokeRequired) { PassToFormThread(new dbWork.EventMessage(WorkComplete), message); return; }
			groupBox2.Text = message;
			// The log is written first: setting DialogResult closes the dialog, and closing closes
			// the log.
			try {
				logWriter.WriteLine("Installation of database components complete");
				logWriter.Flush();
			}
			catch(ObjectDisposedException) {
				// A script error has already ended the run and closed the log.
			}
			// An Abort set earlier by a script error is kept, so a run with a failed script ends
			// as Abort, not OK.
			if(DialogResult != DialogResult.Abort)
				DialogResult = DialogResult.OK;
			this.Close();
		}

		private void LogMessageHandler(String message, LogLevel level) {
			if(InvokeRequired) { PassToFormThread(new dbWork.LogMessage(LogMessageHandler), message, level); return; }
			try {
				logWriter.WriteLine(DecodeLogLevel(level) + message);
				logWriter.Flush();
			}
			catch(ObjectDisposedException) {
				// A script error has already ended the run and closed the log.
			}
		}

		private void ScriptErrorHandler(String message) {
			if(InvokeRequired) { PassToFormThread(new dbWork.EventMessage(ScriptErrorHandler), message); return; }
			// Abort is set first so the result survives even if closing throws below.
			this.DialogResult = DialogResult.Abort;
			// Close the application cleanly.

			try {
				logWriter.Close();
				this.Close();							
			}
			catch {
				// Ignore exceptions caused if the user
				// has already closed the form, which implicity
				// closes the log file, but leaves the abort result.
			}

		}
		#endregion
		#region Private helpers
		/// <summary>
		/// Queues a worker event for the form's thread, which takes the queue in order, so the
		/// handlers run one at a time in the order the worker raised them. Once the form is gone
		/// the event is dropped.
		/// </summary>
		private void PassToFormThread(Delegate handler, params object[] args) {
			lock(mWorkerEvents)
				mWorkerEvents.Enqueue(new object[] {handler, args});
			if(IsHandleCreated)
				BeginInvoke(new MethodInvoker(RunWorkerEvent));
		}

		private void RunWorkerEvent() {
			object[] workerEvent;
			lock(mWorkerEvents)
				workerEvent = (object[])mWorkerEvents.Dequeue();
			((Delegate)workerEvent[0]).DynamicInvoke((object[])workerEvent[1]);
		}

		/// <summary>
		/// The prefix keeps the level visible in the log file; unknown levels get none.
		/// </summary>
		private string DecodeLogLevel(LogLevel level) {			
			switch(level) {
				case LogLevel.ERROR:
					return "ERROR: ";
				case LogLevel.WARN:
					return "WARN: ";
				case LogLevel.INFO:
					return "INFO: ";
				default:
					return "";
			}
		}
		#endregion
		#region Installation initiation
		public void PerformInstallation() {
			progressBar1.Maximum = 1 + 2 * mInstallConfig.Actions.Length;
			progressBar1.Value = 0;
			progressBar1.Step = 1;
			worker = new dbWork(mDbConnection,mInstallConfig,mInstallationPath);

			// Attach feedback events...
			worker.LogMessageEvent += new dbWork.LogMessage(LogMessageHandler);
			worker.ProgressMessage += new dbWork.EventMessage(dispMessage);			
			worker.WorkComplete += new dbWork.EventMessage(WorkComplete);
			worker.ScriptError += new dbWork.EventMessage(ScriptErrorHandler);
			

			// The handlers above must be attached before Start, because dbWork raises its events
			// without null checks.
			ThreadStart workerOp = new ThreadStart(worker.PerformInstallation);
			workerThread = new Thread(workerOp);
			workerThread.Start();
			
		}
		#endregion
		#region GUI Layout initialization
		/// <summary>
		/// Method containing logic required to initialise all graphical 
		/// components & put then in place etc.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.CancelButton = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.progressBar1);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 64);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "groupBox2";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 24);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(280, 23);
			this.progressBar1.TabIndex = 0;
			// 
			// CancelButton
			// 
			this.CancelButton.Location = new System.Drawing.Point(224, 80);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.TabIndex = 2;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// InstallProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 112);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InstallProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "InstallProgress";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.InstallProgress_Closing);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handling
		private void CancelButton_Click(object sender, System.EventArgs e) {
			workerThread.Suspend();
			// The suspended worker no longer keeps the process alive.
			workerThread.IsBackground = true;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// The log writer is closed on every close path, including those from WorkComplete and
		/// ScriptError.
		/// </summary>
		private void InstallProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			logWriter.Close();
		}

		#endregion
	}
}
