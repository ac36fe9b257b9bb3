using System;
using System.Web.Mail;

namespace GALRENO.UniformAppServices.Email
{
	/// <summary>
	/// An e-mail message that can be configured in XML (a configuration section, for example) and
	/// turned into a System.Web.Mail message to send.
	/// </summary>
	[Serializable]
	public class SerializableMailMessage
	{
		public string From;
		public string To;
		public string Cc;
		public string Bcc;
		public string Subject;
		public string Body;
		public SerializableMailBodyFormat BodyFormat = SerializableMailBodyFormat.Text;
		public SerializableMailPriority Priority = SerializableMailPriority.Normal;
		/// <summary>Paths of the files to attach.</summary>
		public string[] Attachments;
		public SerializableMailEncodingEnum AttachmentEncoding = SerializableMailEncodingEnum.Base64;

		public MailMessage MakeCDOMailMessage()
		{
			MailMessage msg = new MailMessage();
			msg.From = From;
			msg.To = To;
			msg.Cc = Cc;
			msg.Bcc = Bcc;
			msg.Subject = Subject;
			msg.Body = Body;
			msg.BodyFormat = BodyFormat == SerializableMailBodyFormat.Html ? MailFormat.Html : MailFormat.Text;
			msg.Priority = Priority == SerializableMailPriority.High ? MailPriority.High
				: Priority == SerializableMailPriority.Low ? MailPriority.Low : MailPriority.Normal;
			if (Attachments != null)
			{
				MailEncoding encoding = AttachmentEncoding == SerializableMailEncodingEnum.UUEncode ? MailEncoding.UUEncode : MailEncoding.Base64;
				foreach (string strPath in Attachments)
					msg.Attachments.Add(new MailAttachment(strPath, encoding));
			}
			return msg;
		}
	}
}
