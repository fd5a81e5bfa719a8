/*
 * Discovers hosts on the local IPv4 network on Windows. GetLocalIpAddress picks a local address,
 * EnumerateSubnet turns that address and its mask into the host addresses of the subnet, and
 * MultiThreadedPingSweepAsync pings that list on background threads, raising PingSweepUpdated
 * after each attempt and returning the addresses that answered. GetArpTable separately reads the
 * machine's IPv4 neighbour table through the IP Helper API and turns each row into an IP and
 * six-byte MAC pair. The trace sink given to the constructor is the only state shared across
 * calls; the sweep's counters and result list are local to each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

using Torlafen.Common.Logging;

namespace Torlafen.Print
{
    public class NetworkExplorer
    {
        public NetworkExplorer(ITrace trace)
        {
            Trace = trace;
        }

        private ITrace Trace { get; }

        #region Get ARP Table
        /// <summary>
        /// Called from GetArpTable's finally block on the buffer that method allocated.
        /// </summary>
        [DllImport("IpHlpApi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int FreeMibTable(IntPtr plpNetTable);

        /// <summary>
        /// GetArpTable calls this twice: first with a null buffer so the required size comes back
        /// in pdwSize, then with a buffer of that size. Passing false for bOrder asks for the rows
        /// unsorted.
        /// </summary>
        [DllImport("IpHlpApi.dll", EntryPoint = "GetIpNetTable")]
        [return: MarshalAs(UnmanagedType.U4)]
        static extern int GetIpNetTable(IntPtr pIpNetTable, [MarshalAs(UnmanagedType.U4)]ref int pdwSize, bool bOrder);

        const int ERROR_INSUFFICIENT_BUFFER = 122;
        const int MAXLEN_PHYSADDR = 8;

        /// <summary>
        /// Managed mirror of one table row: index, address length, eight physical-address bytes,
        /// IPv4 address and entry type. With sequential layout this is 24 bytes, and GetArpTable
        /// uses that size as the stride between rows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct MIB_IPNETROW
        {
            [MarshalAs(UnmanagedType.U4)]
            public int dwIndex;
            [MarshalAs(UnmanagedType.U4)]
            public int dwPhysAddrLen;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac0;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac1;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac2;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac3;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac4;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac5;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac6;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac7;
            [MarshalAs(UnmanagedType.U4)]
            public int dwAddr;
            [MarshalAs(UnmanagedType.U4)]
            public int dwType;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Gets the IPv4 mask and Address from the input object
        /// Uses the IPv4 Mask and Address to get all the IPs on the current subnet
        /// </summary>
        /// <param name="address">The local IP Address (Address and IPv4 Mask)</param>
        /// <returns>All the IP addresses in the local network subnet</returns>
        public IEnumerable<byte[]> EnumerateSubnet(UnicastIPAddressInformation address)
        {
            IPAddress ipv4Mask = address.IPv4Mask;
            IPAddress ipAddress = address.Address;
            byte[] maskBytes = ipv4Mask.GetAddressBytes();
            byte[] hostBytes = ipAddress.GetAddressBytes();
            
            return EnumerateSubnet(maskBytes, hostBytes);
        }

        /// <summary>
        /// Takes the subnet mask and one ip address on the subnet to find all the valid addresses
        /// </summary>
        /// <param name="maskBytes">The byte array of the subnet mask</param>
        /// <param name="hostBytes">A byte array of one address on the network</param>
        /// <returns>A collection of the addresses in this subnet (on a valid network)</returns>
        /// <example>
        ///     If the inputs are: mask = 255.255.255.252 and host=10.143.25.153
        ///     Then enumerating these 2 addresses with this function:
        ///     Output = { 10.143.25.153, 10.143.25.154 }
        /// </example>
        public IEnumerable<byte[]> EnumerateSubnet(byte[] maskBytes, byte[] hostBytes)
        {
            // BitConverter reads in machine order, so on little-endian hosts the network-order
            // bytes are reversed first to give a uint whose high byte is the first octet. The
            // arrays passed in are reversed in place, so callers see them changed afterwards.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(maskBytes);
                Array.Reverse(hostBytes);
            }

            uint mask = BitConverter.ToUInt32(maskBytes, 0);
            uint host = BitConverter.ToUInt32(hostBytes, 0);

            uint firstValidAddress = (mask & host);
            uint allBits = UInt32.MaxValue;
            uint lastValidAddress = ((~mask & allBits) | firstValidAddress);

            IList<byte[]> allValidSubnetIps = new List<byte[]>();

            // All the middle address values are the valid subnet range
            for (uint i = firstValidAddress + 1; i < lastValidAddress; i++)
            {
                // Each value goes back to big-endian bytes, the order IPAddress expects, in a new
                // array per address.
                byte[] writeBytes = BitConverter.GetBytes(i);

                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(writeBytes);
                }

                allValidSubnetIps.Add(writeBytes);
            }

            return allValidSubnetIps;
        }

        /// <summary>
        /// Retrieves the first (Dhcp) or second (Manual) valid IPv4 address on the machine
        /// </summary>
        public UnicastIPAddressInformation GetLocalIpAddress()
        {
            // Holds the best non-DHCP candidate seen so far. A DNS-eligible address replaces one
            // that is not DNS-eligible; otherwise the first one found is kept.
            UnicastIPAddressInformation validCandidateIp = null;

            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface iface in networkInterfaces)
            {
                // Only interfaces that are up and have at least one gateway are considered.
                if (iface.OperationalStatus != OperationalStatus.Up)
                    continue;

                IPInterfaceProperties properties = iface.GetIPProperties();
                if (properties.GatewayAddresses.Count == 0)
                    continue;

                foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                {
                    // Non-IPv4 and loopback addresses are skipped, so the method returns null when
                    // no interface offers a usable IPv4 address.
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    if (IPAddress.IsLoopback(address.Address))
                        continue;

                    // The first DNS-eligible address with a DHCP prefix origin ends the search
                    // across all interfaces at once; non-eligible addresses are only a fallback
                    // when nothing else has been found.
                    if (address.IsDnsEligible == false)
                    {
                        if (validCandidateIp == null)
                        {
                            validCandidateIp = address;
                        }
                    }
                    else if (address.PrefixOrigin == PrefixOrigin.Dhcp)
                    {
                        // DHCP is is the prefered IP Address
                        return address;
                    }
                    else if (validCandidateIp == null || validCandidateIp.IsDnsEligible == false)
                    {
                        validCandidateIp = address;
                    }
                }
            }
            // If no DHCP addresses we will get here
            return validCandidateIp;
        }

        /// <summary>
        /// Raised on the ping worker threads, not in the caller's context, once per finished
        /// address, with the total count and the running count of processed addresses. Handlers
        /// that touch a UI need to marshal the call themselves.
        /// </summary>
        public event EventHandler<PingSweepProgress> PingSweepUpdated;

        /// <summary>
        /// Runs at most 40 pings at once, each on its own background thread with a one-second
        /// timeout. The sequence is enumerated twice: once to count it for progress and once to
        /// start the pings. Cancellation only stops new pings from starting; running ones are still
        /// awaited, and the addresses found so far are returned.
        /// </summary>
        public async Task<IEnumerable<IPAddress>> MultiThreadedPingSweepAsync(IEnumerable<byte[]> allIpAddresses, CancellationToken cancelToken)
        {
            var onlineIps = new List<IPAddress>();
            const int maxThreads = 40;

            int ipcount = allIpAddresses.Count();
            int runningCount = 0;
            int processedCount = 0;

            foreach (byte[] ipAddressBytes in allIpAddresses)
            {
                if (cancelToken.IsCancellationRequested)
                    break;

                // Polls every 250 ms for a free slot instead of blocking a thread.
                while (runningCount >= maxThreads)
                    await Task.Delay(250).ConfigureAwait(false);

                IPAddress nextIpObject = new IPAddress(ipAddressBytes);
                Thread nextThread = new Thread(() => AttemptPing(nextIpObject)) { IsBackground = true };
                // The counter is raised before Start, so a thread that finishes quickly cannot
                // decrement it before it was counted. The final wait loop depends on this.
                Interlocked.Increment(ref runningCount);
                nextThread.Start();

                void AttemptPing(IPAddress toPing)
                {
                    try
                    {
                        using (Ping ping = new Ping())
                        {
                            Trace.Verbose($"Sending ping. [Ip: {toPing}]");

                            PingReply reply = ping.Send(toPing, 1000);

                            if (reply.Status == IPStatus.Success)
                            {
                                Trace.Verbose($"Ping replied successfully. Device online. [Ip: {toPing}] [Time: {reply.RoundtripTime}]");
                                // The list is shared by all worker threads, so additions are
                                // serialized by locking the list itself.
                                lock (onlineIps)
                                {
                                    onlineIps.Add(toPing);
                                }
                            }
                            else
                            {
                                Trace.Verbose($"Ping Failure. [Ip: {toPing}] [Status: {reply.Status}]");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.Verbose($"Ping Failure. [Ip: {toPing}] [Error: {e.Message}]");
                    }
                    finally
                    {
                        // The finally block runs on success, failure and exception alike. Each
                        // started thread therefore frees its slot and counts as processed exactly
                        // once, which lets the wait below reach zero.
                        Interlocked.Decrement(ref runningCount);
                        int processed = Interlocked.Increment(ref processedCount);

                        PingSweepUpdated?.Invoke(this, new PingSweepProgress(ipcount, processed));
                    }
                }
            }

            // If there are still running threads wait for them to finish before returning
            while (runningCount != 0)
            {
                // Polls every half second until every worker has released its slot, so the
                // returned list is complete.
                await Task.Delay(500).ConfigureAwait(false);
            }
            return onlineIps;
        }

        public IEnumerable<ArpEntry> GetArpTable()
        {
            int size = 0;

            // The first call with size 0 is expected to return ERROR_INSUFFICIENT_BUFFER and write
            // the required byte count into size. Any other result, including success, is thrown as
            // a Win32Exception.
            int InsufficientBuffer = GetIpNetTable(IntPtr.Zero, ref size, false);

            if (InsufficientBuffer != ERROR_INSUFFICIENT_BUFFER)
            {
                Console.WriteLine("ERROR_INSUFFICIENT_BUFFER");
                throw new Win32Exception(InsufficientBuffer);
            }

            IntPtr pTcpTable = IntPtr.Zero;
            try
            {
                pTcpTable = Marshal.AllocCoTaskMem(size);
                int status = GetIpNetTable(pTcpTable, ref size, false);
                if (status != 0)
                {
                    Console.WriteLine(string.Format("GetIpNetTable error: {0}", status));
                    throw new Win32Exception(status);
                }
                // The buffer holds a 32-bit row count followed directly by the rows. Rows
                // therefore begin 4 bytes in and are read at the struct's stride; for example, row
                // 2 starts at offset 4 + 2 * 24 = 52.
                int entryCount = Marshal.ReadInt32(pTcpTable);
                Console.WriteLine(string.Format("Entries: {0}", entryCount));

                IntPtr rowPtr = (IntPtr)((long)pTcpTable + Marshal.SizeOf(typeof(Int32)));

                MIB_IPNETROW[] table = new MIB_IPNETROW[entryCount];

                for (int i = 0; i < entryCount; i++)
                {
                    table[i] = (MIB_IPNETROW)Marshal.PtrToStructure(new IntPtr((long)rowPtr + (i * Marshal.SizeOf(typeof(MIB_IPNETROW)))),
                                                                    typeof(MIB_IPNETROW));
                }

                var entries = new List<ArpEntry>();
                for (int i = 0; i < entryCount; i++)
                {
                    MIB_IPNETROW row = table[i];
                    // dwAddr holds the address bytes in network order. On a little-endian machine,
                    // GetBytes returns them in their stored order, so the octets come out first to
                    // last.
                    var ipAddress = new IPAddress(BitConverter.GetBytes(row.dwAddr));

                    // Only the first six physical-address bytes are used; dwPhysAddrLen is not
                    // consulted.
                    var macAddress = new MacAddress(row.mac0, row.mac1, row.mac2, row.mac3, row.mac4, row.mac5);

                    entries.Add(new ArpEntry(ipAddress, macAddress));
                }

                Console.WriteLine($"Returning {entries.Count} arp entries found");
                return entries;
            }
            finally
            {
                Console.WriteLine("FreeMibTable");
                FreeMibTable(pTcpTable);
            }
        }

        #endregion
    }
}
