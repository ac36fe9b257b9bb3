using System;
using System.IO;
using System.Web;
using GALRENO.Web.Connectors.Common;
using GALRENO.Web.Connectors.Planning;
using Xunit;

namespace GALRENO.Tests
{
	public class PlanningConnectorTests
	{
		[Fact]
		public void EmailHelperWithoutEmailSettingsSendsNothing()
		{
			// HttpContext turns the configuration over to System.Web, so this runs in a domain of its own.
			AppDomain domain = AppDomain.CreateDomain("web", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				domain.DoCallBack(makeEmailHelperWithoutEmailSettings);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		private static void makeEmailHelperWithoutEmailSettings()
		{
			// The e-mail settings of the base class are read before there is a context.
			GALRENO.UniformAppServices.GeneralSettingsConfigLoader.GetConfiguration();
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
			HttpApplicationConfigurationStore.SaveConnectorConfiguration(new PlanningConnectorConfiguration());
			Type helperType = typeof(PlanningConnectorConfiguration).Assembly.GetType("GALRENO.Web.Connectors.Planning.PlanningConnectorEmailHelper");
			object helper = Activator.CreateInstance(helperType, true);
			helperType.GetMethod("SendErrorNotification").Invoke(helper, new object[] { new Exception("no mail") });
		}
	}
}
