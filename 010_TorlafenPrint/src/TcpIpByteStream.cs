/*
 * Lets one holder at a time use a printer host over TCP by taking a named system semaphore per
 * host address. TryCreateStreamAsync acquires that semaphore and returns an instance, or null when
 * someone else holds it. Dispose releases the semaphore, so each instance must be disposed when
 * its work is done. While the semaphore is held, RequestResponseAsync sends a request to a given
 * port and gathers the reply. WriteBytesAsync and WriteStreamAsync push data to port 9100 and
 * report failure as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

namespace Torlafen.Print {

    class TcpIpByteStream: IDisposable
    {
        private int HttpPort { get; } = 80;

        private int WritePort { get; } = 9100;

        private TcpIpByteStream(string hostAddress, Semaphore toRelease, string semaphoreName, ITrace trace)
        {
            HostAddress = hostAddress;
            SemaphoreToRelease = toRelease;
            SemaphoreName = semaphoreName;
            Trace = trace;
        }

        private string HostAddress { get; }

        private string SemaphoreName { get; }
        private Semaphore SemaphoreToRelease { get; }
        private ITrace Trace { get; }

        public void Dispose()
        {
            // Release comes before Dispose because a disposed handle can no longer be released. An
            // instance that is never disposed keeps the host's semaphore taken.
            SemaphoreToRelease.Release();
            SemaphoreToRelease.Dispose();
            
            Trace.Verbose("Releasing Semaphore. [Name: " + SemaphoreName + "]");
        }
        
        public async Task<byte[]> RequestResponseAsync(byte[] requestBytes, int readPort, CancellationToken token = default)
        {
            var logDetail = $" [Address: {HostAddress}] [Port: {readPort}]";
            try
            {
                using (var tcp = new TcpClient())
                {
                    // Only the connect attempt is bound to the token. The write and flush below
                    // run without it.
                    await tcp.ConnectAsync(HostAddress, readPort).WithCancellation(token).ConfigureAwait(false);
                        
                    using (var tcpStream = tcp.GetStream())
                    {
                        Trace.Verbose("Writing request to TCP Port." + logDetail);
                        await tcpStream.WriteAsync(requestBytes, 0, requestBytes.Length).ConfigureAwait(false);
                            
                        await tcpStream.MyFlushAsync().ConfigureAwait(false);
                            
                        // Polls every 25 ms until the first bytes arrive, checking the token on
                        // each pass.
                        while(!tcpStream.DataAvailable)
                        {
                            if(token.IsCancellationRequested) throw new OperationCanceledException("Operation cancelled while awaiting response data.", token);
                            await Task.Delay(25).ConfigureAwait(false);                                
                        }

                        var asciiResponseBytes = new List<byte>();
                        var bufferSize = 1024;
                        // Reads in 1024-byte chunks. After a read that drains the socket, it waits
                        // 25 ms once more, and the loop ends only when no data has arrived after
                        // that pause. This lets a reply split across packets be collected in one
                        // result.
                        while(tcpStream.DataAvailable)
                        {
                            byte[] buffer = new byte[bufferSize];
                            int count = await tcpStream.ReadAsync(buffer, 0, bufferSize).ConfigureAwait(false);
                            // Shrinks the buffer to the bytes actually read, so no zero padding
                            // enters the result. For example, a 300-byte read keeps 300 of the
                            // 1024 bytes.
                            Array.Resize(ref buffer, count);
                            asciiResponseBytes.AddRange(buffer);
                            if(!tcpStream.DataAvailable) await Task.Delay(25).ConfigureAwait(false);
                        }

                        logDetail += $" [ResponseSize: {asciiResponseBytes.Count}]";
                        
                        Trace.Verbose("Response from TCP Port received." + logDetail);
                            
                        return asciiResponseBytes.ToArray();
                    }
                }
            }
            catch(OperationCanceledException e)
            {
                // Cancellation from either the connect or the polling loop is reported as
                // ConnectionErrorException, with the original kept as the inner exception.
                throw new ConnectionErrorException("Connection operation was cancelled", e);
            }
            catch(Exception e)
            {
                throw new ConnectionErrorException("Failed to request or receive TCP response.", e);
            }
        }

        public async Task<bool> WriteBytesAsync(byte[] bytes)
        {
            try
            {
                // Logs the payload as space-separated hex, so {0x1B, 0x40} becomes "1B 40".
                // Aggregate throws on an empty array, and the catch turns that into false.
                Trace.Verbose("Writing bytes to TCP/IP port. [IpAddress: " + HostAddress + "]" + $" [Port: {WritePort}]" + 
                              " [Bytes: " + bytes.Select(b => b.ToString("X2")).Aggregate((a, b) => a + " " + b) + 
                              "]");
                
                using (var client = new TcpClient(HostAddress, WritePort))
                {
                    using(var stream = client.GetStream())
                    {
                        await stream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
                            
                        await stream.MyFlushAsync().ConfigureAwait(false);
                            
                        stream.Close();
                        client.Close();
                        
                        // Delays the return by 50 ms after closing, so the semaphore stays held at
                        // least that long past the close.
                        await Task.Delay(50).ConfigureAwait(false);
                            
                        return true;
                    }
                }
            }
            catch(Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Failed to write bytes to TCP Client [IpAddress: " + HostAddress + "]" + $" [Port: {WritePort}]"));
                return false;
            }
        }

        public async Task<bool> WriteStreamAsync(Stream sourceStream)
        {
            try
            {
                using (var client = new TcpClient(HostAddress, WritePort))
                {
                    using (var networkStream = client.GetStream())
                    {
                        await sourceStream.CopyToAsync(networkStream).ConfigureAwait(false);
                            
                        await sourceStream.MyFlushAsync().ConfigureAwait(false);
                            
                        networkStream.Close();
                        client.Close();
                        
                        await Task.Delay(50).ConfigureAwait(false);
                            
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Failed to write stream to TCP Client [IpAddress: " + HostAddress + "]" + $" [Port: {WritePort}]"));
                return false;
            }
        }

        internal static async Task<TcpIpByteStream> TryCreateStreamAsync(string hostAddress, ITrace trace)
        {
            Semaphore semaphore;

            // The semaphore name is built from the host address string. An IP address and a
            // hostname for the same printer therefore get separate semaphores.
            var semaphoreName = "Torlafen.Print.TcpIpAccess." + hostAddress;
            try
            {
                // A named semaphore is shared system-wide. If one with this name already exists,
                // the counts given here are ignored and the existing count applies.
                semaphore = new Semaphore(1, 1, semaphoreName);
                    
                // WaitOne blocks, so it runs on a pool thread. It gives up after 1100 ms and
                // returns false.
                var hasAccess = await Task.Run(() => semaphore.WaitOne(1100))
                    .ConfigureAwait(false);
                        
                if(!hasAccess)
                {
                    trace.Warning("Semaphore in use. TCP stream should not be created. " + "[HostAddress: " + hostAddress + "] " + "[Semaphore: " + semaphoreName + "]");
                    semaphore.Dispose();
                    return null;
                }

                trace.Verbose("Accessed semaphore. [Name: " + semaphoreName + "]");
            }
            catch (IOException e)
            {
                trace.Error(ExceptionMessage.Handled(e, "Failed to create semaphore. [Name: " + semaphoreName + "]"));
                throw;
            }

            // Ownership of the acquired semaphore passes to the new instance, and its Dispose
            // releases it.
            return new TcpIpByteStream(hostAddress, semaphore, semaphoreName, trace);
        }
    }
}
