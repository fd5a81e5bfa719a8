/*
 * Polls a device connection for status bytes and tracks whether the device is online. Each
 * UpdateStatusAsync call reads up to ReadBufferSize bytes. On success it marks the device online
 * and raises DataReceived with the bytes. On failure it maps the connection issue to a
 * byte-reading issue and marks the device offline, unless the issue is a locked resource or
 * missing status data. Changes to IsOnline raise OnlineStatusChanged, and CurrentState is derived
 * from IsOnline alone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.StatusParsing;
using Optional;

namespace Torlafen.Print.DeviceInterface.DataInput
{
    public class SimpleConnectionMonitor : IForwardReadData, IReadDevice
    {
        /// <summary>
        /// Backing field for IsOnline; it starts false, so the device counts as offline until a
        /// read succeeds.
        /// </summary>
        private bool _isConnected;
        #region Constructor
        public SimpleConnectionMonitor(IConnectToDevice connection, ITrace trace)
        {
            Connection = connection;
            Trace = trace;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Largest byte count requested per status read; 1024 unless it is changed before polling.
        /// </summary>
        public int ReadBufferSize { get; set; } = 1024;

        public IConnectToDevice Connection { get; }
        /// <summary>
        /// Yields only Idle or Offline, never a busy state, because it is derived from the
        /// connection flag alone.
        /// </summary>
        public SystemStatus CurrentState => IsOnline ? SystemStatus.Idle : SystemStatus.Offline;

        public IDevice DeviceDetail { get; private set; }
        /// <summary>
        /// Get-only with no assignment, so it stays at its default of zero.
        /// </summary>
        public TimeSpan DeviceOnTime { get; }

        public bool IsOnline
        {
            get => _isConnected;
            set
            {
                // Skips both the assignment and the event when the value is unchanged, so
                // OnlineStatusChanged fires only on real transitions.
                if (object.Equals(_isConnected, value)) return;
                _isConnected = value;
                OnlineStatusChanged?.Invoke(this, _isConnected);
            }
        }

        public ITrace Trace { get; }

        #endregion

        #region Events

        /// <summary>
        /// Event that is fired every time bytes are read from the connection.
        /// Sender will be this class, and the event data will be the contents
        /// read from the connection.
        /// </summary>
        public event EventHandler<IReadOnlyList<byte>> DataReceived;

        public event EventHandler<bool> OnlineStatusChanged;

        #endregion

        #region Methods

        public void UpdateDeviceDetail(IDevice device)
        {
            DeviceDetail = device;
        }

        public async Task<bool> UpdateStatusAsync()
        {
            Either<ConnectionIssues, byte[]> maybeBytes = await Connection
                                                                .ReadStatusOutputAsync(ReadBufferSize)
                                                                .ConfigureAwait(false);
            // Turns the read result into an option holding either the bytes or the connection
            // issue, logging each failure. ResourceLocked maps to ResourceLocked, NoDataAvailable
            // to NoStatusFound, and any other issue to ReadFailed.
            Option<byte[], ByteReadingIssues> coerceErrorBytes = maybeBytes.ToOption()
                                                                           .Flip()
                                                                           .MapException(none =>
                                                                           {
                                                                               Trace.Verbose($"Failed to receive status update. [Issue: {none}] [Connection: {Connection}]");
                                                                               return none switch
                                                                               {
                                                                                   ConnectionIssues.ResourceLocked => ByteReadingIssues.ResourceLocked,
                                                                                   ConnectionIssues.NoDataAvailable => ByteReadingIssues.NoStatusFound,
                                                                                   _ => ByteReadingIssues.ReadFailed
                                                                               };
                                                                           })
                                                                           ;
            return coerceErrorBytes.Match(data =>
                                          {
                                              // The device is marked online before DataReceived is
                                              // raised, so handlers already see IsOnline as true.
                                              IsOnline = true;
                                              DataReceived?.Invoke(this, data);
                                              return true;
                                          },
                                          left =>
                                          {
                                              // A locked resource or missing status data leaves
                                              // IsOnline as it was; only ReadFailed, the remaining
                                              // mapped issue, marks the device offline.
                                              if (left != ByteReadingIssues.ResourceLocked && left != ByteReadingIssues.NoStatusFound)
                                              {
                                                  IsOnline = false;
                                              }

                                              // Every failure returns false, whether or not the
                                              // online flag changed.
                                              return false;
                                          });
        }
        #endregion
    }
}
