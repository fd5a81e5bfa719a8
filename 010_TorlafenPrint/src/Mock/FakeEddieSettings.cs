/*
 * Implements printer module interfaces with in-memory properties, so callers can read and write
 * module state without a device. Plain properties hold values directly, and IPrinterProperty
 * members are backed by FakePrinterProperty instances, some seeded with an initial value.
 * Command-like methods return a fixed result, throw NotSupportedException, or hand an ordered
 * object array to FakeHelper. Where a method carries PrinterSettingAttribute, each value in that
 * array sits at the same index as the name of the setting it belongs to. Extra settable members
 * such as NextState or NextLoopCalibration decide what later calls hand back.
 */
using Torlafen.FileSystem;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Mock;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Mixes plain settable values, seeded with defaults such as a carousel reported as connected,
	/// with IPrinterProperty members and commands that report success. Only SetCabinetLedMode
	/// routes its arguments through FakeHelper.
	/// </summary>
	public class FakeEddieSettings : IEddieSettings
	{
		public CabinetLedMode BlueLedMode { get; set; } = CabinetLedMode.OnDuringPrinting;

		public int CarouselHomeSensorHighValue { get; set; } = 220;

		public int CarouselHomeSensorLowValue { get; set; } = 15;

		public int CarouselHomeSensorValue { get; set; } = 100;

		public int CarrierPosition { get; set; }

		public DateWithExpiration CartridgeShelfLife { get; set; } = null;

		public IPrinterProperty<byte> ConsecutiveCookiesBeforePrinting { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<bool> EnableFullTrayScan { get; } = new FakePrinterProperty<bool>();

		public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(0));

		public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfCookieOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(0));

		public IPrinterProperty<ushort> FactoryTrayRotationOffset { get; } = new FakePrinterProperty<ushort>();

		public IPrinterProperty<byte> FanOnTime { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> FeedSpeed { get; } = new FakePrinterProperty<byte>();

		public CabinetLedMode GreenLedMode { get; set; } = CabinetLedMode.OnDuringPrinting;

		public IPrinterProperty<bool> HalfSpeedPrintingEnabled { get; } = new FakePrinterProperty<bool>();

		public IPrinterProperty<bool> InitializeCarouselPositionOnReset { get; } = new FakePrinterProperty<bool>();

		public bool IsCarouselConnected { get; set; } = true;

		public IPrinterProperty<byte> LedBlueCabinetIntensity { get; } = new FakePrinterProperty<byte>();

		public bool LedBlueFlashOnError { get; set; } = true;

		public IPrinterProperty<byte> LedGreenCabinetIntensity { get; } = new FakePrinterProperty<byte>();

		public bool LedGreenFlashOnError { get; set; } = true;

		public IPrinterProperty<byte> LedPauseIntensity { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> LedPowerIntensity { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> PositionsOnRotationTray { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> ReverseSpeed { get; } = new FakePrinterProperty<byte>();

		/// <summary>
		/// These four test commands, like ToggleTongueUpDownPosition below, report success at once
		/// and change no property of this object.
		/// </summary>
		public bool SendTongueUpDownTest() => true;

		public bool SendTopOfCookieTest() => true;

		public bool SendTrayRotation() => true;

		public bool SendTrayRotationCalibration() => true;

		/// <summary>
		/// The four values are passed in the attribute's order: blueLedMode pairs with BlueLedMode,
		/// greenLedMode with GreenLedMode, blueFlash with LedBlueFlashOnError and greenFlash with
		/// LedGreenFlashOnError. Reordering either list breaks that pairing.
		/// </summary>
		[PrinterSetting(
			nameof(BlueLedMode),
			nameof(GreenLedMode),
			nameof(LedBlueFlashOnError),
			nameof(LedGreenFlashOnError)
		)]
		public bool SetCabinetLedMode(
			CabinetLedMode blueLedMode,
			CabinetLedMode greenLedMode,
			bool blueFlash,
			bool greenFlash
		) => FakeHelper.SetterMethod(this, new object[] { blueLedMode, greenLedMode, blueFlash, greenFlash });

		public int TopOfCookieSensorValue { get; set; }

		public IPrinterProperty<TongueInOutPositions> TongueInOutPosition { get; } = new FakePrinterProperty<TongueInOutPositions>();

		public IPrinterProperty<sbyte> TopOfCookieLiftOffset { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<bool> TopOfCookieScanEnabled { get; } = new FakePrinterProperty<bool>();

		public int TrayPosition { get; set; }

		public int TrayRotationSizeSensor { get; set; } = 255;

		public bool ToggleTongueUpDownPosition() => true;

		public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

		public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfCookieOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

		public IPrinterProperty<sbyte> UserTrayOffset { get; } = new FakePrinterProperty<sbyte>();

		public int WarningStatus { get; set; }
	}

	public class FakeEdgeScan : IEdgeScan
	{
		public int AutoAlignmentSensorCalibration { get; set; }

		public int AutoAlignmentSensorValue { get; set; }

		public IPrinterProperty<bool> EdgeScanEnabled { get; } = new FakePrinterProperty<bool>();

		public IPrinterProperty<byte> EdgeScanSkipCount { get; } = new FakePrinterProperty<byte>();
	}

	public class FakeFeedRateCalibrations : IFeedRateCalibration
	{
		public IPrinterProperty<sbyte> Horizontal { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<sbyte> Vertical { get; } = new FakePrinterProperty<sbyte>();
	}

	public class FakeInkBottleCartridge : IInkBottleCartridge
	{
		public SimpleCartridgeState CartridgeState { get; set; }

		public InkBottleInfo CyanBottle { get; set; }

		public byte CyanChangesForPrinthead { get; set; }

		/// <summary>
		/// True only when all three bottle properties are non-null, so leaving MagentaBottle unset,
		/// for example, makes it false. The per-colour change counters play no part.
		/// </summary>
		public bool IsEveryBottlePresent
			=> !(CyanBottle is null) && !(MagentaBottle is null) && !(YellowBottle is null);

		public InkBottleInfo MagentaBottle { get; set; }

		public byte MagentaChangesForPrinthead { get; set; }

		public InkBottleInfo YellowBottle { get; set; }

		public byte YellowChangesForPrinthead { get; set; }
	}

	public class FakeInkCartridge : IInkCartridge
	{
		public InkCartridgeState Cartridge { get; set; }

		public InkStates InkState { get; set; } = InkStates.Normal;

		public int NumCartridgeChanges { get; set; } = 0;

		/// <summary>
		/// Builds the cartridge state from the given pen model, with a pigment ink type and fixed
		/// remaining arguments. InkState starts at Normal and the change count at zero.
		/// </summary>
		public FakeInkCartridge(PenModels model)
		{
			Cartridge = new InkCartridgeState(model, InkJetType.Pigment, 10, 0, 0, 0);
		}
	}

	public class FakeInkLowValues : IInkLowValues
	{
		public long DyeLowValue { get; set; }

		public long PigmentLowValue { get; set; }

		/// <summary>
		/// Returns true without touching DyeLowValue, unlike the pigment setter below.
		/// </summary>
		public bool SetDyeLowValue(InkLowValue dyeLowValue) => true;

		/// <summary>
		/// Only the Decoded value of the argument is passed on, paired with PigmentLowValue.
		/// </summary>
		[PrinterSetting(
			nameof(PigmentLowValue)
		)]
		public bool SetPigmentLowValue(InkLowValue pigmentLowValue) =>
			FakeHelper.SetterMethod(this, new object[] { pigmentLowValue.Decoded });
	}

	public class FakeInterfaceChip : IInterfaceChip
	{
		public DatedVersion FirmwareVersion { get; set; } = new DatedVersion(new Version(1, 0, 0), new DateTime(2020, 1, 1));
	}

	public class FakeLabelSensor : ILabelSensor
	{
		public int TofSensorCalibration { get; set; }

		public int TopOfFormSensorHigh { get; set; } = 255;

		public int TopOfFormSensorLow { get; set; } = 10;

		public IPrinterProperty<TopOfFormSensorModes> TopOfFormSensorMode { get; }
			= new FakePrinterProperty<TopOfFormSensorModes>(TopOfFormSensorModes.ContinuousMode);
	}

	public class FakeLoopSensor : ILoopSensor
	{
		public int MaxLoopCalibration { get; set; }

		public int MidLoopCalibration { get; set; }

		public int MinLoopCalibration { get; set; }

		/// <summary>
		/// Holds the values that the next CalibrateLoop call passes on; set it before calling to
		/// choose them.
		/// </summary>
		public Tuple<int, int, int> NextLoopCalibration { get; set; } = new Tuple<int, int, int>(5, 25, 100);

		/// <summary>
		/// Item1, Item2 and Item3 line up with Min, Mid and Max in that order. With the default
		/// tuple, the values 5, 25 and 100 pair with MinLoopCalibration, MidLoopCalibration and
		/// MaxLoopCalibration.
		/// </summary>
		[PrinterSetting(
			nameof(MinLoopCalibration),
			nameof(MidLoopCalibration),
			nameof(MaxLoopCalibration)
		)]
		public bool CalibrateLoop() => FakeHelper.SetterMethod(this, new object[] {
				NextLoopCalibration.Item1,
				NextLoopCalibration.Item2,
				NextLoopCalibration.Item3
			});
	}

	public class FakeLoopUnwinder : ILoopUnwinder
	{
		public IPrinterProperty<bool> EnableLoopCreation { get; } = new FakePrinterProperty<bool>();
	}

	/// <summary>
	/// Keeps one NetworkConfiguration in StoredConfig, shared by the three methods: set and clear
	/// overwrite it, and get returns it.
	/// </summary>
	public class FakeNetworkConnection : INetworkConnection
	{
		public Restricted<Func<MacAddress, Task<bool>>> MacAddressAsyncSetter
		{
			get;
		}

		public MacAddress MacAddressValue
		{
			get;
		}

		/// <summary>
		/// Clearing does not leave StoredConfig empty: it replaces it with a dynamic-IP
		/// configuration whose other three fields are null, and always reports true. The
		/// ignorePrinterErrors flag has no effect in any of these methods.
		/// </summary>
		public Task<bool> ClearNetworkConfigAsync(bool ignorePrinterErrors = false)
		{
			StoredConfig = new NetworkConfiguration(DhcpModes.DynamicIp, null, null, null);
			return Task.FromResult(true);
		}

		/// <summary>
		/// Completes at once with the current StoredConfig, so a configuration passed to
		/// SetNetworkConfiguration reads back as given.
		/// </summary>
		public Task<NetworkConfiguration> GetNetworkConfiguration(bool ignorePrinterErrors = false)
		{
			return Task.FromResult(StoredConfig);
		}

		public Task<bool> SetNetworkConfiguration(NetworkConfiguration configuration, bool ignorePrinterErrors = false)
		{
			StoredConfig = configuration;
			return Task.FromResult(true);
		}

		public NetworkConfiguration StoredConfig { get; set; }
	}

	public class FakePaperChipReader : IPaperChipReader
	{
		public bool IsRollInstalled { get; set; }

		public double MediaPercentRemaining { get; set; }

		public LengthResolution<ushort, Count1> MediaInchesFull { get; set; } = new LengthResolution<ushort, Count1>(100);

		public LengthResolution<Int32, Count100> MediaInchesRemaining { get; set; } = new LengthResolution<Int32, Count100>(900);

		public ContinuousMedia PaperInstalled { get; set; } = ContinuousMedia.Unknown;
	}

	public class FakePrintHead : IPrintHead
	{
		public bool CanChangeCartridge { get; set; }

		public CartridgeInstallStates CartridgeInstallState { get; set; }

		public AllowedCartridgeID InstalledCartridgeOemID { get; set; }

		public bool IsAlignmentNeeded { get; set; }

		public IPrinterProperty<byte> PagesBetweenMaintenanceWipes { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<ushort> PenCapTimeout { get; } = new FakePrinterProperty<ushort>();

		public IPrinterProperty<TimeResolution<byte, Count2>> SecondsBetweenMaintenanceSpits { get; } = new FakePrinterProperty<TimeResolution<byte, Count2>>(new TimeResolution<byte, Count2>(4));

		public bool SuppressAlignmentWarning { get; set; }

		/// <summary>
		/// Only shouldSuppress is passed on, paired with SuppressAlignmentWarning; force is
		/// ignored.
		/// </summary>
		[PrinterSetting(
			nameof(SuppressAlignmentWarning)
		)]
		public bool SetSuppressAlignmentWarning(bool shouldSuppress, bool force = false)
			=> FakeHelper.SetterMethod(this, new object[] { shouldSuppress });

		public AllowedCartridgeID AllowedCartridgeOemID { get; set; } = AllowedCartridgeID.Torlafen;
	}

	public class FakeProductionTests : IProductionTests
	{
		public int CarrierAverageSpeed { get; set; }

		public int CarrierNominalPWM { get; set; }

		public int CarrierVariationPWM { get; set; }

		public int FeedAverageSpeed { get; set; }

		public int FeedNominalPWM { get; set; }

		public int FeedVariationPWM { get; set; }

		/// <summary>
		/// The three FakeNext tuples feed the test flow. A Start*Test call passes its carrier or
		/// feed tuple against FakeNextCommonResults. A Copy*Results call then passes the three
		/// items of FakeNextCommonResults against the matching average speed, nominal PWM and
		/// variation PWM properties; both copy methods read FakeNextCommonResults.
		/// </summary>
		public Tuple<int, int, int> FakeNextCarrierResults { get; set; } = new Tuple<int, int, int>(0, 0, 0);

		public Tuple<int, int, int> FakeNextCommonResults { get; set; } = new Tuple<int, int, int>(0, 0, 0);

		public Tuple<int, int, int> FakeNextFeedResults { get; set; } = new Tuple<int, int, int>(0, 0, 0);

		/// <summary>
		/// Items 1 to 3 of FakeNextCommonResults pair, in order, with CarrierAverageSpeed,
		/// CarrierNominalPWM and CarrierVariationPWM.
		/// </summary>
		[PrinterSetting(
			nameof(CarrierAverageSpeed),
			nameof(CarrierNominalPWM),
			nameof(CarrierVariationPWM)
		)]
		public void CopyCarrierResults() => FakeHelper.SetterMethod(this, new object[] {
				FakeNextCommonResults.Item1,
				FakeNextCommonResults.Item2,
				FakeNextCommonResults.Item3
			});

		/// <summary>
		/// The same pattern applies to the feed properties: Items 1, 2 and 3 pair with
		/// FeedAverageSpeed, FeedNominalPWM and FeedVariationPWM.
		/// </summary>
		[PrinterSetting(
			nameof(FeedAverageSpeed),
			nameof(FeedNominalPWM),
			nameof(FeedVariationPWM)
		)]
		public void CopyFeedResults() => FakeHelper.SetterMethod(this, new object[] {
				FakeNextCommonResults.Item1,
				FakeNextCommonResults.Item2,
				FakeNextCommonResults.Item3
			});

		/// <summary>
		/// Returns true; no counter is held here to reset.
		/// </summary>
		public bool ResetTotalPrints()
		{
			return true;
		}

		/// <summary>
		/// The whole FakeNextCarrierResults tuple is passed as one value, paired with
		/// FakeNextCommonResults; StartFeedTest below does the same with FakeNextFeedResults.
		/// </summary>
		[PrinterSetting(
			nameof(FakeNextCommonResults)
		)]
		public bool StartCarrierTest() => FakeHelper.SetterMethod(this, new object[] { FakeNextCarrierResults });

		[PrinterSetting(
			nameof(FakeNextCommonResults)
		)]
		public bool StartFeedTest() => FakeHelper.SetterMethod(this, new object[] { FakeNextFeedResults });
	}

	public class FakeQueueController : IQueueController
	{
		/// <summary>
		/// GetState hands this back unchanged, so set it to the queue state a test expects to
		/// observe. CancelAllJobs never changes it and always reports no error.
		/// </summary>
		public PrintQueueState NextState { get; set; }

		public PrintQueueErrors CancelAllJobs()
		{
			return PrintQueueErrors.None;
		}

		public PrintQueueState GetState()
		{
			return NextState;
		}
	}

	public class FakeRfidModule : IRfidModule
	{
		public double AntennaPosition { get; set; }

		public int FieldStrength_Fake { get; set; }

		public bool IsStockAtTopOfForm { get; set; }

		public bool IsStockFed { get; set; }

		public bool IsStockPresented { get; set; }

		public double RelativeTagLocation { get; set; }

		/// <summary>
		/// Every ShouldSucceed attribute in this class names this flag, so one value governs all
		/// RFID calls. It is a public field rather than a property, and it starts true.
		/// </summary>
		public bool shouldRfidCommandsSucceed = true;

		public event EventHandler FieldStrengthChanged;

		/// <summary>
		/// The read methods name RfidException in their ShouldSucceed attribute, while the
		/// movement, present and write commands give only the flag.
		/// </summary>
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed), typeof(RfidException))]
		public Task<int> GetFieldStrength() => FakeHelper.GetterMethodAsync(this, FieldStrength_Fake);

		/// <summary>
		/// The feed distance is relative: with RelativeTagLocation at 1.5 and inchesToFeed at 0.5,
		/// the value passed for RelativeTagLocation is 2.0. MoveTagTo passes its argument as is,
		/// and MoveTagToRfidLocation passes the current AntennaPosition.
		/// </summary>
		[PrinterSetting(
			nameof(RelativeTagLocation)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> MoveTag(double inchesToFeed) => FakeHelper.SetterMethodAsync(this, new object[] { RelativeTagLocation + inchesToFeed });

		[PrinterSetting(
			nameof(RelativeTagLocation)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> MoveTagTo(double relativeLocation) => FakeHelper.SetterMethodAsync(this, new object[] { relativeLocation });

		[PrinterSetting(
			nameof(RelativeTagLocation)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> MoveTagToRfidLocation() => FakeHelper.SetterMethodAsync(this, new object[] { AntennaPosition });

		/// <summary>
		/// Both reads pass the full TagContents_Fake sequence; attempts, segment, startByte and
		/// numberOfBytes do not narrow it.
		/// </summary>
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed), typeof(RfidException))]
		public Task<IEnumerable<HexString>> ReadEpcTag(int attempts) => FakeHelper.GetterMethodAsync(this, TagContents_Fake);

		[ShouldSucceed(nameof(shouldRfidCommandsSucceed), typeof(RfidException))]
		public Task<IEnumerable<HexString>> ReadTag(Segment segment, int startByte, int numberOfBytes, int attempts) => FakeHelper.GetterMethodAsync(this, TagContents_Fake);

		/// <summary>
		/// Presenting pairs true with IsStockPresented and false with IsStockAtTopOfForm;
		/// SendUnpresentCommand passes the reverse pair.
		/// </summary>
		[PrinterSetting(
			nameof(IsStockPresented),
			nameof(IsStockAtTopOfForm)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> SendPresentCommand() => FakeHelper.SetterMethodAsync(this, new object[] {
				true,
				false
			});

		[PrinterSetting(
			nameof(IsStockPresented),
			nameof(IsStockAtTopOfForm)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> SendUnpresentCommand() => FakeHelper.SetterMethodAsync(this, new object[] {
				false,
				true
			});

		[PrinterSetting(
			nameof(AntennaPosition)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> SetAntennaPosition(double inchOffset) => FakeHelper.SetterMethodAsync(this, new object[] { inchOffset });

		[PrinterSetting(
			nameof(FieldStrength_Fake)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> SetFieldStrength(int value) => FakeHelper.SetterMethodAsync(this, new object[] { value });

		/// <summary>
		/// Each write wraps the single HexString in a one-element array and passes it as the whole
		/// new value for TagContents_Fake, not as a range within it. Segment, offsets and attempts
		/// are ignored.
		/// </summary>
		[PrinterSetting(
			nameof(TagContents_Fake)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> WriteEpcTag(HexString hexDataToWrite, int attempts) => FakeHelper.SetterMethodAsync(this, new object[] { new HexString[] { hexDataToWrite } });

		[PrinterSetting(
			nameof(TagContents_Fake)
		)]
		[ShouldSucceed(nameof(shouldRfidCommandsSucceed))]
		public Task<bool> WriteTag(Segment segment, HexString hexDataToWrite, int startByte, int numberOfBytes, int attempts) => FakeHelper.SetterMethodAsync(this, new object[] { new HexString[] { hexDataToWrite } });

		/// <summary>
		/// Starts as an empty sequence rather than null.
		/// </summary>
		public IEnumerable<HexString> TagContents_Fake { get; set; } = Enumerable.Empty<HexString>();
	}

	public class FakeStockFeed : IStockFeed
	{
		public int PaperOutCalibration { get; set; }

		public int PaperOutSensorValue { get; set; }

		/// <summary>
		/// The three command methods here throw NotSupportedException, as does
		/// StartKnifeDownCalibration on FakeXyCutter, so code under test must not call them on
		/// these fakes.
		/// </summary>
		public IMatchedCommand CalibratePaperOut()
		{
			throw new NotSupportedException();
		}

		public IMatchedCommand PerformCut()
		{
			throw new NotSupportedException();
		}

		public IMatchedCommand SendFeedMovement(LengthResolution<ushort, Count1200> inchDistance, FeedDirection direction)
		{
			throw new NotSupportedException();
		}

		public IPrinterProperty<bool> CutterEnabled { get; } = new FakePrinterProperty<bool>();

		public IPrinterProperty<byte> FeedSpeed { get; } = new FakePrinterProperty<byte>();

		public bool IsCutterModel { get; set; } = true;

		public bool IsPaperInstalled { get; set; } = true;

		public IPrinterProperty<LengthResolution<byte, Count2>> MaxSearchLength { get; } = new FakePrinterProperty<LengthResolution<byte, Count2>>(new LengthResolution<byte, Count2>(10));

		public IPrinterProperty<PresentMode> PresentMode { get; } = new FakePrinterProperty<PresentMode>(Modules.PresentMode.PresentAfterNoActivity);

		public IPrinterProperty<byte> PrintsBeforePresenting { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> PrintSpeed { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> ReverseSpeed { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<byte> RollFeedSpeed { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<TimeResolution<byte, Count10>> SecondsBeforePresenting { get; } = new FakePrinterProperty<TimeResolution<byte, Count10>>(new TimeResolution<byte, Count10>(30));
	}

	public class FakeUsbSerialNumber : IUsbSerialNumber
	{
		/// <summary>
		/// Unlike the other fakes' properties, this one has a setter, so a whole new
		/// FakePrinterProperty can replace the one seeded with "001".
		/// </summary>
		public IPrinterProperty<string> StatusValue { get; set; } = new FakePrinterProperty<string>("001");
	}

	public class FakeVirtualButtons : IVirtualButtons
	{
		/// <summary>
		/// Each button press reports success at once.
		/// </summary>
		public bool Feed() => true;

		public bool TogglePause() => true;

		public bool Unload() => true;
	}

	public class FakeXyCutter : IXyCutter
	{
		public IPrinterProperty<bool> AbortCutOnCoverOpen { get; } = new FakePrinterProperty<bool>();

		public IPrinterProperty<sbyte> FactoryAdjustmentFactor { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(0));

		public IPrinterProperty<byte> FactoryCuttingPressure { get; } = new FakePrinterProperty<byte>();

		public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(0));

		public IPrinterProperty<sbyte> ForwardPressureOffset { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<LengthResolution<sbyte, Count300>> HpglHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

		public IPrinterProperty<LengthResolution<sbyte, Count300>> HpglVerticalOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

		public IPrinterProperty<LengthResolution<byte, Count300>> LabelGap { get; } = new FakePrinterProperty<LengthResolution<byte, Count300>>();

		public IPrinterProperty<sbyte> LeftToRightPressureOffset { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<sbyte> ReversePressureOffset { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<sbyte> RightToLeftPressureOffset { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<bool> SideCutEnabled { get; } = new FakePrinterProperty<bool>();

		public Task<bool> StartKnifeDownCalibration() => throw new NotSupportedException();

		public IPrinterProperty<sbyte> UserAdjustmentFactor { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

		public IPrinterProperty<sbyte> UserCuttingPressure { get; } = new FakePrinterProperty<sbyte>();

		public IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));
	}

	/// <summary>
	/// Lists, in order, the property names that a fake method's values go with. The params
	/// constructor stores the array as given, so a call with no names yields an empty array.
	/// </summary>
	public class PrinterSettingAttribute : Attribute
	{
		public PrinterSettingAttribute(params string[] associatedSetting)
		{
			AssociatedSettings = associatedSetting;
		}

		public string[] AssociatedSettings { get; }
	}
}
