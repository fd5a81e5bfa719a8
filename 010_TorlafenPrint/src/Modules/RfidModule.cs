using Torlafen.Common;
using Torlafen.Common.Logging;
using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
    public class RfidModule : CachedStateModule<LX500Status, LX500ByteCommand>, IRfidModule
	{

		/// <summary>
		/// The last time a command was sent to the RFID of the printer
		/// Used to wait appropriate times in between commands
		/// </summary>
		private DateTime _lastRfidCommand;

		/// <summary>
		/// in case we need to adjust the amount of milliseconds to wait between attempts communicating with the RFID
		/// </summary>
		private readonly int _rfidWaitMilliseconds = 150;

		/// <summary>
		/// Relative offset of tag location based on actual printer sensor location
		/// RelativeTagLocation = Printer.RfidAntennaPosition + physical movement of the RFID
		/// Starting value assumes that we will be reading from the defined tag location Printer.RfidAntennaPosition
		/// </summary>
		public double RelativeTagLocation { get; private set; } = 0.0d;

		// Sort of a junk pile, but constructor injection needed to avoid circular references
		internal RfidModule(IRfidStatus<LX500Status, LX500ByteCommand> status,
			IRfidCommands<LX500ByteCommand> commands, RX500Printer printer, ITrace trace) : base(printer.DeviceInterface, trace)
		{
			Contract = status;
			RX500 = printer;
			Command = commands;
		}

		private IRfidCommands<LX500ByteCommand> Command { get; }

		private IRfidStatus<LX500Status, LX500ByteCommand> Contract { get; }

		private RX500Printer RX500 { get; }

		/// <summary>
		/// Calculates the distance to the tag based on the RFIDAntennaPosition and the Relative Tag Location
		/// </summary>
		public double AntennaPosition => UnitHelper.ToUnits(Contract.RfidAntennaPosition(GetStatus()), 1200);

        public bool IsStockAtTopOfForm => Contract.IsStockAtTopOfForm(GetStatus());

        public bool IsStockFed => Contract.IsStockFed(GetStatus());

        public bool IsStockPresented => Contract.IsPaperPresented(GetStatus());

		public event EventHandler FieldStrengthChanged;

        #region Utility functions
        /// <summary>
        /// Applies the "00" rule:
        /// This rule states that HEX can have an extra "00" appended to the end if it is a regular character,
        /// or an extra "00" appended to the beginning if it is not a regular character.
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static HexString FixHexData(HexString hexString)
		{
			if (IsCharacterCountValid(hexString))
			{
				return hexString;
			}

			string hex = hexString.Hex;
			int numHexChars = hex.Length / 2;

			// Assume it is a valid character in hex
			bool validCharacter = true;
			for (int i = 0; i < numHexChars; i++)
			{
				string currentCharacter = hex.Substring(i * 2, 2);
				int currentIntValue = 0;
				if (int.TryParse(currentCharacter, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out currentIntValue))
				{
					if (currentIntValue < 32)
						validCharacter = false;
					if (!(currentIntValue < 127))
						validCharacter = false;
				}
				else
				{
					validCharacter = false;
				}
				if (!validCharacter)
				{
					break;
				}
			}
			if (validCharacter)
			{
				hex = hex + "00";
			}
			else
			{
				hex = "00" + hex;
			}
			return HexString.FromRawHex(hex);
		}

		/// <summary>
		/// Character count must be equal to 2X zero.
		/// </summary>
		/// <returns>Is data ready for writing to tag.</returns>
		public static bool IsCharacterCountValid(HexString hexData) => hexData.Hex.Length % 4 == 0;
		#endregion

		#region RFID Methods in Alphabetical order

		public async Task<int> GetFieldStrength()
		{
			Trace.Info("-- GetFieldStrength() --");
			await WaitForRfidCommand().ConfigureAwait(false);

			for (var attempts = 3; attempts > 0; attempts--)
			{
				var response = new AntennaStrengthResponse("OK>", Trace);

				if (await RX500.SendRfidCommandAsync(Command.RfidMessage($"ATTRIBUTE FIELDSTRENGTH"), response, TimeSpan.FromSeconds(0.15)).ConfigureAwait(false))
				{
					int antennaStrength = 0;
					try
					{
						antennaStrength = response.AntennaStrength;
					}
					catch
					{
						// Conversion Failed.
					}
					if (antennaStrength != 0)
					{
						Trace.Info($"Field Strength = {response.AntennaStrength}");
						return response.AntennaStrength;
					}
				}
				else
				{
					Trace.Info($"Field Strength could not be gotten");
					return 0;
				}
				await Task.Delay(50).ConfigureAwait(false);
			}

			Trace.Error($"Field Strength could not be gotten - return 0");
			return 0;
		}

		/// <summary>
		/// Moves RFID tag location by a relative amount
		/// Accounts for actual inches of movement as well as direction
		/// </summary>
		/// <param name="inchesToFeed"></param>
		/// <returns></returns>
		public async Task<bool> MoveTag(double inchesToFeed)
		{
			Trace.Info($"-- {nameof(MoveTag)}({inchesToFeed}) --");

			int directionMultiplier = inchesToFeed < 0 ? -1 : 1;
			inchesToFeed *= directionMultiplier;

			while (inchesToFeed > 0)
			{
				// Can only move 0.25 inches at a time
				double valueToSend;
				if (inchesToFeed > 0.25)
				{
					valueToSend = 0.25 * directionMultiplier;
					inchesToFeed -= 0.25;
				}
				else
				{
					valueToSend = inchesToFeed * directionMultiplier;
					inchesToFeed = 0;
				}

				var retries = 3;
				var stepsToMove = UnitHelper.FromUnits(valueToSend, 1200);
				while (!await Printer.SafeSendByteCommandAsync(Command.MoveTag(stepsToMove)).ConfigureAwait(false) && --retries > 0)
				{
					Trace.Info($"Failed to jog tag. Retries left = {retries}");
					Thread.Sleep(500); // issues with bursting commands
				}
				if (retries == 0)
				{
					Trace.Info("Failed to jog tag.");
					return false;
				}
				RelativeTagLocation += valueToSend;
				Thread.Sleep(500); // issues with bursting commands
			}

			return true;
		}

		public async Task<bool> MoveTagTo(double relativeLocation)
		{
			Trace.Verbose($"-- {nameof(MoveTagTo)}({relativeLocation}) --");
			return await MoveTag(relativeLocation - RelativeTagLocation).ConfigureAwait(false);
		}

		public async Task<bool> MoveTagToRfidLocation()
		{
			Trace.Info("-- MoveTagToRfidLocation() --");
			var success = await Printer.SafeSendByteCommandAsync(Command.MoveToRfidRead()).ConfigureAwait(false);
			if (success)
			{
				await Task.Delay(1000).ConfigureAwait(false); // give printer time to guarantee that tag has moved
				RelativeTagLocation = AntennaPosition; // by definition: still relative to the physical antenna position
				Trace.Verbose("MoveTagToRfidLocation success.");
			}
			else
				Trace.Verbose("MoveTagToRfidLocation fail.");
			return success;
		}

		public async Task<IEnumerable<HexString>> ReadEpcTag(int attempts)
		{
			Trace.Info("-- ReadEpcTag() --");
			await WaitForRfidCommand().ConfigureAwait(false);

			// Attempt until success
			//          what user wants    >     what is left.
			while (attempts-- > 0)
			{
				var response = new RfidReadResponse("OK>", Trace);

				if (await RX500.ForceRfidCommandAsync(Command.RfidMessage("READ"), response, TimeSpan.FromSeconds(0.15)).ConfigureAwait(false))
				{
					if (response.TagData.Count > 0 || attempts == 0)
						return response.TagData;
				}
				
				await Task.Delay(50).ConfigureAwait(false);
			}
			throw new ConnectionErrorException("There was an issue reading from the tag.");
		}

		public async Task<IEnumerable<HexString>> ReadTag(Segment segment, int startByte, int numberOfBytes, int attempts)
		{
			Trace.Info($"-- {nameof(ReadTag)}({segment}, {startByte}, {numberOfBytes}) --");

			// If it's too soon, wait until sending the command
			await WaitForRfidCommand().ConfigureAwait(false);

			string message = "";

			// Auto set the command protocol
			switch (segment)
			{
				case Segment.EPC:
					message = "READ";
					break;
				case Segment.USER:
				case Segment.RESERVED:
					message = $"READ HEX({(int)segment}:{startByte},{numberOfBytes})";
					break;
			}

			// Attempt until success
			//          what user wants    >     what is left.
			while (attempts-- > 0)
			{
				var response = new RfidReadResponse("OK>", Trace);

				if (await RX500.ForceRfidCommandAsync(Command.RfidMessage(message), response, TimeSpan.FromSeconds(0.15)).ConfigureAwait(false))
				{
					if (response.TagData.Count > 0 || attempts == 0)
						return response.TagData;
				}

				await Task.Delay(50).ConfigureAwait(false);
			}
			throw new ConnectionErrorException("There was an issue reading from the tag.");
		}

		public async Task<bool> SendPresentCommand()
		{
			Trace.Info("Sending Present Command");
			if (!await Printer.SafeSendByteCommandAsync(Command.PresentLabel()).ConfigureAwait(false))
			{
				Trace.Info("Failed to send Present command");
				return false;
			}
			return true;
		}

		public async Task<bool> SendUnpresentCommand()
		{
			Trace.Info("Sending Unpresent Command");
			if (!await Printer.SafeSendByteCommandAsync(Command.UnpresentLabel()).ConfigureAwait(false))
			{
				Trace.Info("Failed to send Unpresent command");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Defines where the "RfidAntennaPosition" captures data.
		/// This may be issue if the antenna is not installed in factory spec locaiton.
		/// </summary>
		/// <param name="inchOffset"></param>
		/// <returns>Was Command Successfully Sent</returns>
		public async Task<bool> SetAntennaPosition(double inchOffset)
		{
			Trace.Info($"-- {nameof(SetAntennaPosition)}({inchOffset}) --");
			return await Printer.SafeSendByteCommandAsync(Command.AntennaPosition(UnitHelper.FromUnits(inchOffset, 1200))).ConfigureAwait(false);
		}


		public async Task<bool> SetFieldStrength(int value)
		{
            Trace.Info($"-- {nameof(SetFieldStrength)}({value}) --");
			if (value > 99)
				throw new ArgumentException("value must be below 100");
			if (value < 0)
				throw new ArgumentException("value must be non-negative");

			await WaitForRfidCommand().ConfigureAwait(false);

			for (var attempts = 3; attempts > 0; attempts--)
			{
				var response = new RfidResponse("OK>", Trace);

				if (await RX500.SendRfidCommandAsync(Command.RfidMessage($"ATTRIBUTE FIELDSTRENGTH={value}DB,{value}DB"), response, TimeSpan.FromSeconds(0.15)).ConfigureAwait(false))
				{
					Trace.Verbose("Antenna Strength set");
					FieldStrengthChanged?.Invoke(this, new EventArgs());
					return true;
				}
				else
				{
					Trace.Info("Field Strength set failed.");
				}
				await Task.Delay(50).ConfigureAwait(false);
			}
			return false;
		}

		public async Task<bool> WriteEpcTag(HexString hexDataToWrite, int attempts)
		{
			Trace.Info("-- WriteEpcTag(" + hexDataToWrite.English + " | " + hexDataToWrite.Hex + ") --");

			if (!IsCharacterCountValid(hexDataToWrite))
				throw new FormatException("Hex data must have an even number of ASCII characters. See FixHexData to automatically pad data.");

			// If it's too soon, wait until sending the command
			await WaitForRfidCommand().ConfigureAwait(false);

			string finalHexData = hexDataToWrite.Hex;
			string message = "WRITE EPCID= H";
			message = message + finalHexData;

			// Attempt until success
			//          what user wants    >     what is left.
			while (attempts-- > 0)
			{
				var response = new RfidWriteResponse("OK>", Trace);

				if (await RX500.ForceRfidCommandAsync(Command.RfidMessage(message), response, TimeSpan.FromSeconds(0.3)).ConfigureAwait(false))
				{
					if (response.WasWriteSuccessful)
						return true;
					else if (attempts == 0)
						return false;
				}

				await Task.Delay(_rfidWaitMilliseconds).ConfigureAwait(false);
			}

			throw new ConnectionErrorException("There was an issue writing to the tag.");
		}

		public async Task<bool> WriteTag(Segment segment, HexString hexDataToWrite, int startByte, int numberOfBytes, int attempts)
		{
			if (!IsCharacterCountValid(hexDataToWrite))
				throw new FormatException("Hex data must have an even number of ASCII characters. See FixHexData to automatically pad data.");

			Trace.Info($"-- {nameof(WriteTag)}({segment}, {hexDataToWrite.English} | {hexDataToWrite.Hex}, start:{startByte} bytes:{numberOfBytes} attempts:{attempts}) --");

			// If it's too soon, wait until sending the command
			await WaitForRfidCommand().ConfigureAwait(false);

			string message = "";

			// Auto set the command protocol
			switch (segment)
			{
				case Segment.EPC:
					message = "WRITE EPCID= H";
					break;
				case Segment.USER:
				case Segment.RESERVED:
					message = $"WRITE HEX({(int)segment}:{startByte},{numberOfBytes}) = H";
					break;
			}
			string finalHexData = hexDataToWrite.Hex;
			message = message + finalHexData;

			// Attempt until success
			//          what user wants    >     what is left.
			while (attempts-- > 0)
			{
				var response = new RfidWriteResponse("OK>", Trace);

				if (await RX500.ForceRfidCommandAsync(Command.RfidMessage(message), response, TimeSpan.FromSeconds(0.3)).ConfigureAwait(false))
				{
					if (response.WasWriteSuccessful)
						return true;
					else if (attempts == 0)
						return false;
				}

				await Task.Delay(_rfidWaitMilliseconds).ConfigureAwait(false);
			}
			throw new ConnectionErrorException("There was an issue writing to the tag.");
		}

		#region Private methods
		private static string NormalizeString(string tag)
		{
			// Remove leading "H"
			string retVal = tag;
			if (retVal.StartsWith("H"))
				retVal = retVal.Remove(0, 1);

			return retVal;
		}

		private static string RFIDDataToString(string rfidData)
		{
			string retVal = "";

			string stageOne = NormalizeString(rfidData);

			if (stageOne.Length % 2 == 0)
			{
				for (int i = 0; i < stageOne.Length; i += 2)
				{
					string hexChar = stageOne.Substring(i, 2);
					try
					{
						uint value = Convert.ToUInt32(hexChar, 16);
						if ((value < 32) || (value > 127))
							retVal += " ";
						else
							retVal += ((char)value).ToString();
					}
					// ReSharper disable once EmptyGeneralCatchClause
					catch
					{
					}
				}
			}
			return retVal;
		}

		private static string StringToRFIDData(string value)
		{
			string retVal = "";

			foreach (char c in value.ToCharArray())
			{
				retVal += ((byte)c).ToString("X");
			}
			return retVal;
		}

		private async Task WaitForRfidCommand()
		{
			int millsecondsBetween = 300;
			if (_lastRfidCommand != null)
			{
				TimeSpan time = DateTime.Now - _lastRfidCommand;
				if (time < TimeSpan.FromMilliseconds(millsecondsBetween))
				{
					int sleepTime = Convert.ToInt32(millsecondsBetween - time.TotalMilliseconds);

					Trace.Verbose($"WaitForRfidCommand waiting for {sleepTime} ms");
					await Task.Delay(sleepTime).ConfigureAwait(false);
				}
			}
			_lastRfidCommand = DateTime.Now;
		}
		#endregion

		#endregion
	}
	public static class MyEnumerableExtensions
	{
		public static IEnumerable<T> MaybeAppend<T>(this IEnumerable<T> collection, T value, bool condition) =>
			!condition ? collection : collection.Append(value);
	}
}
