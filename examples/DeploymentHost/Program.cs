// Does the host installer's part: asks the deployment library to install the database
// components, with no connection given, so that its credentials dialog asks for one.
using System;
using GALRENO.Deployment;

class Program
{
	[STAThread]
	static int Main()
	{
		DeploymentController controller = new DeploymentController();
		try
		{
			controller.InstallDatabaseComponents();
			Console.WriteLine("Database components installed; log: " + controller.LogfilePath);
			return 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
			return 1;
		}
	}
}
