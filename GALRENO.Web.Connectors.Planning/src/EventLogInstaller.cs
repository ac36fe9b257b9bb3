namespace GALRENO.Web.Connectors.Planning
{
	using System.ComponentModel;
	using System.Configuration.Install;
	
	/// <summary>
	/// RunInstaller(true) lets installation tools find this class, so the event source is
	/// registered under the Application log at install time instead of when the connector runs.
	/// </summary>
	[RunInstaller(true)]
	public class EventLogInstaller : System.Configuration.Install.Installer
	{
		private System.Diagnostics.EventLogInstaller connectorEventLogInstaller;
		private System.ComponentModel.Container components = null;
		public EventLogInstaller()
		{
			// This call is required by the Designer.			
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// Creates an Event Log.
		/// </summary>
		private void InitializeComponent()
		{			
			this.connectorEventLogInstaller = new System.Diagnostics.EventLogInstaller();
			// 
			// connectorEventLogInstaller
			// 			 			
			this.connectorEventLogInstaller.Log = "Application";
			this.connectorEventLogInstaller.Source="UNI-form Planning Connector 1.0";
			
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {this.connectorEventLogInstaller});
		}
		#endregion
	}
}
