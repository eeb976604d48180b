using System;
using System.Runtime.Remoting.Lifetime;

namespace Galtarix.VelmeNix
{
    /// <summary>
    /// This class provides a base for other KFS Framework classes.
    /// </summary>
    /// <remarks>
    /// This class overrides marshal-by-reference lifetime behavior to eliminate
    /// indefinite lifespans.</remarks>
    public class KFSObject : MarshalByRefObject
    {
        /// <summary>
        /// Overrides marshal-by-reference lifetime behavior to eliminate
        /// indefinite lifespans.
        /// </summary>
        /// <remarks>
        /// The default indefinite lifespan means that when an object is marshaled
        /// via <see cref="System.MarshalByRefObject">.NET MarshalByRefObject</see>,
        /// it will be held in memory indefinitely until it is released by unmanaged
        /// code (specifically the <see cref="System.__ComObject._Release()"/>
        /// destructor on the external com object).  Because the <see cref="GaltarixKFS"/>
        /// object is never released this can create a memory leak.
        /// This method reassigns all classes that extend the <see cref="KFSObject"/>
        /// to a lifespan determined by <see cref="System.Runtime.Remoting.Lifetime.ISponsor">Sponsors</see>.
        /// By default the object will last for 1 minute, with attempts being made
        /// to refresh the object renewed every time the object is called
        /// (<see cref="System.Runtime.Remoting.Lifetime.ILease.RenewOnCallTime"/>).
        /// <para/>
        /// If when registered with a Sponsor an object's lifetime has expired, the client will
        /// throw an exception when it attempts to use the object. (This only occurs when a
        /// disruption to the client connection has been detected.)
        ///</remarks>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease settings can only be changed while the lease is still in the Initial state,
            // because the setters throw after that. A null lease is passed through unchanged.
            if ((lease != null) && (lease.CurrentState == LeaseState.Initial))
            {
                // The object lives one minute after creation. Each call then extends the remaining
                // time to at least one minute from that call.
                lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(1);
                // With a zero timeout, no time is spent waiting for a sponsor's reply once the
                // lease runs out.
                lease.SponsorshipTimeout = TimeSpan.FromSeconds(0);
            }
            return lease;
        }
    }
}
