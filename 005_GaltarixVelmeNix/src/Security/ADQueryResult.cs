namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// One directory object found by ADQueryHelper (or read from a local account).
    /// </summary>
    internal class ADQueryResult
    {
        public string CommonName { get; set; }

        public string Description { get; set; }

        public string UserName { get; set; }

        public string ObjectID { get; set; }

        public string Domain { get; set; }

        public string ObjectSID { get; set; }

        public bool IsLocal { get; set; }
    }
}
