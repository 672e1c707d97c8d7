// Stand-in for the client of the device-management server's message service, which can't be had
// here. It holds only the members that frmPreference calls: Connect always succeeds, and DoAction
// writes what it was sent as one line on standard output instead of sending it to a server.
using System;

namespace Intermec.DeviceManagement.SmartSystem
{
    public class SS_ApiEx
    {
        private readonly string clientName;
        private bool connected;

        public SS_ApiEx(string clientName)
        {
            this.clientName = clientName;
        }

        public void Init(byte[] key)
        {
        }

        /// <summary>Returns 0, the code for connected.</summary>
        public uint Connect(int timeout)
        {
            connected = true;
            return 0;
        }

        public void DoAction(string server, string action, string message, string subsystem)
        {
            if (!connected)
            {
                throw new InvalidOperationException("not connected");
            }
            Console.WriteLine("{0} -> {1} {2} {3}: {4}", clientName, server, action, subsystem, message);
        }

        public void Disconnect()
        {
            connected = false;
        }
    }
}
