using System;
using System.Security.Principal;

namespace Galtarix.VelmeNix.Security
{
/// <summary>
/// When logon succeeds, the constructing thread runs as that account until Dispose.
/// </summary>
public class KFSUserToken : IDisposable
{
 
    IntPtr userToken;
    WindowsImpersonationContext impersonationContext;

    public KFSUserToken(string domain, string username, string password)
    {
        // Zero marks that no handle is held; Dispose closes the token only when it is nonzero.
        this.userToken = IntPtr.Zero;

        bool loggedOn = WindowsAuthenticator.LogonUser(
                        username,
                        domain,
                        password, 
                        LogonTypes.Network, 
                        LogonProviders.Default,
                        out this.userToken);

        if (true == loggedOn)
        {
            // Impersonation starts only after a successful logon, so IsLinked also reports whether
            // the logon worked.
            this.impersonationContext = WindowsIdentity.Impersonate(this.userToken);    
        }

    }

    public bool IsLinked
    {
        get
        {
            return (null != this.impersonationContext ? true : false);
        }
    }
 
    #region IDisposable Members

    public void Dispose()
    {
        // Clean up any managed resources, as we are explicitly called by the user
        this.Dispose(true);

        // Suppress finalization since resources have been released/cleaned up
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Impersonation is undone before the logon handle it was started from is closed. Both fields
    /// are reset after release, so a second call does nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (true == disposing)
        {
            // Dispose of impersonation obect
            if (null != this.impersonationContext)
            {
                // If impersonating end it
                this.impersonationContext.Undo();
                
                // Relase resources
                this.impersonationContext.Dispose();
                // Mark impersonation as inactive
                this.impersonationContext = null;
            }
        }

        // Dispose of impersonating token object; an unmanaged handle, so the finalizer releases it too
        if (IntPtr.Zero != this.userToken)
        {
            // If a handle to the logon token exists, release it
            WindowsAuthenticator.CloseHandle(this.userToken);
            // Mark token as released
            this.userToken = IntPtr.Zero;
        }
    }

    ~KFSUserToken()
    {
        // Dispose(false) is called in this case because managed resources and references are no longer
        // valid. Such and invalid call to an object therefore we must protect ourselves from executing 
        // bad code or referencing an object that no longer exists.  Only unmanaged resource should be 
        // released at this point.
        Dispose(false);
    }

    #endregion
}
}
