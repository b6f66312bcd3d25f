// Stand-in for the suite's application server client (DG.Utils.Net.DGClient). The real server
// hands out leases, the SQL passwords and the licence's feature data; it is a licence server and
// is not rebuilt. This stand-in refuses every call: it does not connect, gives no SQL password and
// no lease, and asking for the feature data (the licence) fails.
using System;

namespace DG.Utils.Net
{
    public class DGClient
    {
        private static readonly DGClient _instance = new DGClient();

        public static DGClient Instance
        {
            get { return _instance; }
        }

        public DGClientConnection Connection { get; private set; }

        public void CreateConnectionInstance(int appID, string clientRef, string dgServer, int port, string sqlServer, string user, string company)
        {
            Connection = new DGClientConnection(dgServer, port);
        }

        public void KillConnectionInstance()
        {
            Connection = null;
        }
    }

    public class DGClientConnection
    {
        private readonly string _server;
        private readonly int _port;

        internal DGClientConnection(string server, int port)
        {
            _server = server;
            _port = port;
        }

        public bool Connect(int appID, int major, int minor)
        {
            return false;
        }

        public void GetInfo(ref string sqlPassword, ref string sqlReadPassword)
        {
            sqlPassword = "";
            sqlReadPassword = "";
        }

        public int GetLeaseID()
        {
            return 0;
        }

        public string GetFeatureData()
        {
            throw new InvalidOperationException("the application server at " + _server + ":" + _port.ToString() + " refused the request.");
        }
    }
}
