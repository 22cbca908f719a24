/*
 * Snapshot of a newly connected client, taken at construction: its id, executable version, SDK
 * version and executable name, each null when its lookup fails.
 */
using System;

namespace ELDAVAN
{
    internal class ClientConnectedEventArgs
    {
        public Guid Id { get; set; }
        public string ClientVersion { get; set; }
        public string SdkVersion { get; set; }
        public string ClientExecutableName { get; set; }
        internal ClientConnectedEventArgs(Client client)
        {
            Id = client.Id;
            ClientVersion = client.GetClientVersion();
            SdkVersion = client.GetSDKVersion();
            ClientExecutableName = client.GetExecutableName();
        }
    }
}
