/*
 * Declares the callback signatures and state enums that handset code uses to report protocol
 * messages, request responses, connection and scan changes, discovered addresses and RSSI
 * readings. Handlers receive raw byte arrays, and HandsetConnectionState uses -1 for Unknown
 * outside its zero-based states.
 */
using System;

namespace HandsetMimic
{
    public delegate void RequestResponseUpdateHandler(int intLength, byte message, byte[] data);
    public delegate void GumshieldProtocolMessageUpdateHandler(UInt16 msgID, byte[] pload);
    public delegate void GumshieldRequestResponseUpdateHandler(int intLength, byte message, byte[] data);
    public delegate void ConnectionEventHandler(HandsetConnectionState myConnectionState);
    public delegate void ScanEventHandler(HandsetScanningState myScanState);
    public delegate void ScanAddressFoundHandler(byte[] address);
    public delegate void RssiValueUpdateHandler(byte[] rssiData);
    public enum HandsetConnectionState
    {
        Disconnected = 0,
        Connecting,
        Connected,
        Disconnecting,
        ConnectedDfu,
        Unknown = -1,
    }
    public enum HandsetScanningState
    {
        Idle = 0,
        Scanning,
    }
}
