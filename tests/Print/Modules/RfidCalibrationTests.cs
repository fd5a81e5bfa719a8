/*
 * Checks RfidCalibration against TagRoll, an IRfidModule whose reads depend only on its stored tag
 * location and field strength, with tags at 0 to 3 in. The calibration moves the tag, sets
 * strength and antenna position, and reads through ReadEpcTag, so the expected strengths and dead
 * zones follow from its reach rule. A second test makes every move fail and expects an
 * RfidException instead of a hang.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.Mock;
using Torlafen.Print.Modules;
using Xunit;

namespace Torlafen.Tests.Print.Modules
{
    public class RfidCalibrationTests
    {
        /// <summary>Stand-in for the RFID reader over a roll: a tag every inch, readable within strength/64 in of its centre.</summary>
        private sealed class TagRoll : IRfidModule
        {
            public event EventHandler FieldStrengthChanged;
            public int Strength { get; private set; } = 20;
            public double AntennaPosition { get; private set; }
            public bool IsStockAtTopOfForm => true;
            public bool IsStockFed => true;
            public bool IsStockPresented => false;
            public double RelativeTagLocation { get; private set; }
            public int SettingDelay { get; set; }
            public bool RefuseMoves { get; set; }

            public Task<IEnumerable<HexString>> ReadEpcTag(int attempts)
            {
                // Reach grows by 1/64 in per strength step. In 0.125 in steps between tags 0 and
                // 1, strength 24 reaches 0.375, so only 0.5 reads nothing (dead zone 0.125).
                // Strength 23 reaches about 0.359, leaving 0.375 to 0.625 unread (0.375). Strength
                // 25 reaches about 0.391, so every step reads a tag.
                var reach = Strength / 64.0;
                var tags = new[] { 0, 1, 2, 3 }.Where(t => Math.Abs(RelativeTagLocation - t) <= reach)
                    .Select(t => HexString.FromRawHex("E200" + t.ToString("X4")));
                // ToList takes the reads now, because the Where lambda reads RelativeTagLocation
                // lazily and a later move would otherwise change the returned tags.
                return Task.FromResult(tags.ToList().AsEnumerable());
            }

            public Task<bool> MoveTag(double inchesToFeed) => MoveTagTo(RelativeTagLocation + inchesToFeed);
            /// <summary>
            /// With RefuseMoves set the location stays where it was and false is returned, which
            /// the second test relies on.
            /// </summary>
            public Task<bool> MoveTagTo(double relativeLocation) { if (!RefuseMoves) RelativeTagLocation = relativeLocation; return Task.FromResult(!RefuseMoves); }
            public async Task<bool> SetAntennaPosition(double inchOffset) { await Task.Delay(SettingDelay); AntennaPosition = inchOffset; return true; }
            public async Task<bool> SetFieldStrength(int value) { await Task.Delay(SettingDelay); Strength = value; FieldStrengthChanged?.Invoke(this, EventArgs.Empty); return true; }
            public Task<int> GetFieldStrength() => Task.FromResult(Strength);
            public Task<bool> MoveTagToRfidLocation() => MoveTagTo(AntennaPosition);
            public Task<IEnumerable<HexString>> ReadTag(Segment segment, int startByte, int numberOfBytes, int attempts) => ReadEpcTag(attempts);
            public Task<bool> SendPresentCommand() => Task.FromResult(true);
            public Task<bool> SendUnpresentCommand() => Task.FromResult(true);
            public Task<bool> WriteEpcTag(HexString hexDataToWrite, int attempts) => Task.FromResult(true);
            public Task<bool> WriteTag(Segment segment, HexString hexDataToWrite, int startByte, int numberOfBytes, int attempts) => Task.FromResult(true);
        }

        [Fact]
        public async Task CalibrationRaisesTheFieldUntilTheGapBetweenTagsClosesAndKeepsTheStrongestWithAGap()
        {
            // Settings take a while on the reader; Calibrate returns only once the best ones are set.
            var roll = new TagRoll { SettingDelay = 50 };
            var printer = new FakeRX500Printer("RX500") { RfidModule = roll };

            var result = await new RfidCalibration(printer).Calibrate(0.125, 2.0, 20);

            Assert.Equal(new[] { 20, 21, 22, 23, 24 }, result.StoredStrengths.OrderBy(s => s));
            Assert.Equal(0.125, result.GetStrengthData(24).DeadZone, 6);
            Assert.Equal(0.375, result.GetStrengthData(23).DeadZone, 6);
            Assert.Equal(23, result.CalibratedStrength);
            Assert.Equal(0.125, result.CalibratedOffset, 6);
            // These final values on the roll show that Calibrate awaited the 50 ms settings before
            // returning.
            Assert.Equal(23, roll.Strength);
            Assert.Equal(0.125, roll.AntennaPosition, 6);
        }

        [Fact]
        public async Task CalibrationStopsWithAnRfidErrorWhenThePrinterRefusesToMoveTheTag()
        {
            var roll = new TagRoll { RefuseMoves = true };
            var printer = new FakeRX500Printer("RX500") { RfidModule = roll };

            var run = Task.Run(() => new RfidCalibration(printer).Calibrate(0.125, 2.0, 20));

            // WhenAny against a 5 s delay turns a hang into a test failure.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
            await Assert.ThrowsAsync<RfidException>(() => run);
        }
    }
}
