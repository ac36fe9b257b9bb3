/*
 * Impersonates a Windows account on the current thread. ImpersonateValidUser logs the account on
 * through Win32, duplicates the token and impersonates an identity built from the duplicate,
 * keeping the returned context in a field. UndoImpersonation reverses that context, so it depends
 * on an earlier successful call. A failed logon is logged with its Win32 error code and rethrown
 * as a Win32Exception; a failed duplication throws a plain Exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ComponentModel;

namespace GALRENO.UniformAppServices.WindowsSecurity
{
	/// <summary>
	/// Used to set the user identity of threads running under Windows NT.
	/// Provides impersonation methods.
	/// </summary>
	public partial class WindowsImpersonation
	{
		/// <summary>
		/// Logon type given to LogonUser; a cleartext network logon keeps the credentials, so the
		/// impersonated thread can present them to other servers.
		/// </summary>
		public const int 	LOGON32_LOGON_NETWORK_CLEARTEXT	=	3;
		/// <summary>
		/// Used only as DuplicateToken's impersonation level, where the value 2 means
		/// SecurityImpersonation.
		/// </summary>
		public const int 	LOGON32_LOGON_INTERACTIVE		=	2;
		public const int 	LOGON32_PROVIDER_DEFAULT		=	0;

		//creates a windows identity that is impersonated
		private WindowsImpersonationContext impersonationContext;

		/// <summary>
		/// These imports return non-zero on success; SetLastError lets Marshal.GetLastWin32Error
		/// read the failure code afterwards.
		/// </summary>
		[DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern int LogonUser(string lpszUserName,	string lpszDomain,	string lpszPassword, int dwLogonType,
			int dwLogonProvider,ref IntPtr phToken);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		public static extern int RevertToSelf();

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		public static extern int ImpersonateLoggedOnUser(IntPtr phToken);

		[DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern bool CloseHandle(IntPtr handle);

		[DllImport("advapi32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

		[DllImport("kernel32", CharSet=CharSet.Auto)]
		unsafe private static extern int FormatMessage(int dwFlags, ref IntPtr lpSource, int dwMessageId, int dwLanguageId, 
			ref String lpBuffer, int nSize, IntPtr* Arguments);

		public WindowsImpersonation()
		{
		}

		public bool ImpersonateValidUser(String userName, String domain, String password)
		{
			WindowsIdentity tempWindowsIdentity;
			IntPtr token = IntPtr.Zero;
			IntPtr tokenDuplicate = IntPtr.Zero;
			bool bRetVal = false;

			if(userName == null)
				throw new ArgumentException("userName");
			if(domain == null)
				throw new ArgumentException("domain");
			if(password == null)
				throw new ArgumentException("password");

			try 
			{
				if(LogonUser(userName, domain, password, LOGON32_LOGON_NETWORK_CLEARTEXT, LOGON32_PROVIDER_DEFAULT, ref token) != 0)
				{
					if(DuplicateToken(token, LOGON32_LOGON_INTERACTIVE, ref tokenDuplicate) != 0)
					{
						tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
						// Impersonate switches the current thread to this identity; the context is
						// kept so UndoImpersonation can restore the previous one.
						impersonationContext = tempWindowsIdentity.Impersonate();
						
						if(impersonationContext != null)
						{
							bRetVal = true;
						}
					}   
					else
					{
						throw new Exception("Exception thrown in trying to duplicate token.");
					}					
				} 
				else 
				{
					// Read straight after LogonUser, before other calls can overwrite the thread's
					// last-error value.
					int iError = Marshal.GetLastWin32Error();
					LogService.ProcessScopedLog.Error("LogonUser failed with error code: " + iError + ", " + GetErrorMessage(iError));
					throw new Win32Exception(iError);
				}
			}
			finally
			{
				// Free the tokens; the impersonated identity holds its own copy.
				if(token!= IntPtr.Zero)
					CloseHandle(token);
				if(tokenDuplicate != IntPtr.Zero)
					CloseHandle(tokenDuplicate);
			}

			// False only when Impersonate gave no context; every other failure throws.
			return bRetVal;
		}

		public void UndoImpersonation()
		{
			// Throws if no impersonation succeeded, because impersonationContext is then still
			// null.
			impersonationContext.Undo();
			RevertToSelf();
		}
		
	}
}
