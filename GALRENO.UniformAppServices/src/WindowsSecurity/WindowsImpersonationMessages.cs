/*
 * Looks up the system's text for a Win32 error code through FormatMessage, and returns "Unknown
 * error" with the code when the lookup returns zero.
 */
using System;

namespace GALRENO.UniformAppServices.WindowsSecurity
{
	public partial class WindowsImpersonation
	{
		private const int FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
		private const int FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
		private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

		/// <summary>
		/// The system's text for a Win32 error code.
		/// </summary>
		public unsafe static string GetErrorMessage(int iErrorCode)
		{
			// The flags ask the system to allocate the message buffer, take the text from the
			// system message table and leave any %n insert markers as they are.
			int iFlags = FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS;
			IntPtr ptrSource = IntPtr.Zero;
			IntPtr ptrArguments = IntPtr.Zero;
			string strMessage = "";
			// FormatMessage returns zero on failure, so a code the system doesn't know gives
			// "Unknown error" plus the number, for example "Unknown error 12345".
			if (FormatMessage(iFlags, ref ptrSource, iErrorCode, 0, ref strMessage, 255, &ptrArguments) == 0)
				return "Unknown error " + iErrorCode;
			return strMessage;
		}
	}
}
