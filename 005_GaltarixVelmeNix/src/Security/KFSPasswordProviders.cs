using System.Linq;

namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// Values are 0 to 3 in declaration order and are passed to the Windows LogonUser call, so the
    /// order must match the Windows constants.
    /// </summary>
    internal enum LogonProviders : uint /// The requested logon provider. See https://msdn.microsoft.com/en-us/library/windows/desktop/aa378184(v=vs.85).aspx
    {
        Default         // This will use Logon32 (recommended, especially when dwLogonType is Logon32_LogonNetwork.
        , WinNT35        // Uses the NT 3.5 logon provider. This provider uses the Microsoft NT 3.5 logon mechanism.
        , WinNT40        // Uses the NT 4.0 logon provider. This provider uses the Microsoft NT 4.0 logon mechanism.
        , WinNT50        // Uses the Microsoft Windows NT 5.0 logon provider. This provider uses the Microsoft Windows NT 5.0 logon mechanism.
    }

    internal enum LogonTypes : uint // https://msdn.microsoft.com/en-us/library/windows/desktop/aa378184(v=vs.85).aspx
    {
        /// <summary>
        /// The explicit 2 sets the start; Network, Batch and Service follow as 3, 4 and 5.
        /// </summary>
        Interactive = 2, //This logon type is intended for users who will be interactively using the computer, such as a user being logged on  
        // by a terminal server, remote shell, or similar process.
        // This logon type has the additional expense of caching logon information for disconnected operations; 
        // therefore, it is inappropriate for some client/server applications,
        // such as a mail server.
        Network,            //This logon type is intended for high performance servers to authenticate plaintext passwords.

        // The LogonUser function does not cache credentials for this logon type.
        Batch,              //This logon type is intended for batch servers, where processes may be executing on behalf of a user without 
        // their direct intervention. This type is also for higher performance servers that process many plaintext
        // authentication attempts at a time, such as mail or Web servers. 
        // The LogonUser function does not cache credentials for this logon type.
        Service,            //Indicates a service-type logon. The account provided must have the service privilege enabled.
        /// <summary>
        /// Explicit 8 because 6 and 7 are skipped; NewCredentials follows as 9.
        /// </summary>
        NetworkCleartext = 8,   //This logon type preserves the name and password in the authentication package, which allows the server to make 
        //connections to other network servers while impersonating the client. A server can accept plaintext credentials 
        //from a client, call LogonUser, verify that the user can access the system across the network, and still 
        //communicate with other servers.
        NewCredentials,     //This logon type allows the caller to clone its current token and specify new credentials for outbound connections.
        // The new logon session has the same local identifier but uses different credentials for other network connections. 
        //This logon type is supported only by the LOGON32_PROVIDER_WINNT50 logon provider.
    }
}
