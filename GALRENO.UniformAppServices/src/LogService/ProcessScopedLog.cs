using System;
using log4net;

namespace GALRENO.UniformAppServices.LogService
{
	/// <summary>
	/// The log of the whole process, backed by log4net. The appenders come from the log4net
	/// section of the host's configuration file, read once on first use; without one, nothing is
	/// logged.
	/// </summary>
	public class ProcessScopedLog
	{
		private static readonly ILog m_log;

		static ProcessScopedLog()
		{
			if (System.Configuration.ConfigurationManager.GetSection("log4net") != null)
				log4net.Config.XmlConfigurator.Configure();
			m_log = LogManager.GetLogger("GALRENO.Uniform");
		}

		private ProcessScopedLog() { }

		public static void Debug(string strMessage) { m_log.Debug(strMessage); }

		public static void Info(string strMessage) { m_log.Info(strMessage); }

		public static void Error(string strMessage) { m_log.Error(strMessage); }

		public static void Error(string strMessage, Exception ex) { m_log.Error(strMessage, ex); }

		public static void Error(Exception ex) { m_log.Error(ex.Message, ex); }
	}
}

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Marks the log lines of an ASP.NET request with the session it belongs to (log4net's NDC,
	/// shown by %ndc in a layout).
	/// </summary>
	public class AspLogUtils
	{
		private AspLogUtils() { }

		public static void SetAspSessionNdc(string strSessionID)
		{
			ClearAspSessionNdc();
			ThreadContext.Stacks["NDC"].Push(strSessionID);
		}

		public static void ClearAspSessionNdc()
		{
			ThreadContext.Stacks["NDC"].Clear();
		}
	}
}
