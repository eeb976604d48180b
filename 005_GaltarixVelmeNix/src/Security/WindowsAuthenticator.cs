using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// Simple wrapper class for authenticating a windows user.
    /// </summary>
    class WindowsAuthenticator
    {
        //  These methods are located in advapi32.dll, use p/invoke
        #region Support functions for authentication

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool LogonUser(
            [MarshalAs(UnmanagedType.LPWStr)] string principal,
            [MarshalAs(UnmanagedType.LPWStr)] string authority,
            [MarshalAs(UnmanagedType.LPWStr)] string password,
            LogonTypes logonType,
            LogonProviders logonProvider,
            out IntPtr token);

        #endregion

        /// <summary>
        /// Releases the token returned by LogonUser; each handle must be closed exactly once.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr handle);   
    }
}
