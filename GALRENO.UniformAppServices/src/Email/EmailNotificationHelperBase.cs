using System;
using System.Web.Mail;

namespace GALRENO.UniformAppServices.Email
{
	/// <summary>
	/// Base of the helpers that send notification e-mails for an application.
	/// </summary>
	public abstract class EmailNotificationHelperBase
	{
		/// <summary>The name that the footer gives as the sender of the notification.</summary>
		public string ApplicationName = "UNI-form";

		/// <summary>Starts as the general settings' SmtpServer.</summary>
		public string SmtpServer = GeneralSettingsConfigLoader.GetConfiguration().SmtpServer;

		protected string makeFooter()
		{
			return "This message was sent automatically by " + ApplicationName + " on " +
				Environment.MachineName + ". Please do not reply to it.\n";
		}

		protected void sendMail(MailMessage msg)
		{
			SmtpMail.SmtpServer = SmtpServer;
			SmtpMail.Send(msg);
		}
	}
}
