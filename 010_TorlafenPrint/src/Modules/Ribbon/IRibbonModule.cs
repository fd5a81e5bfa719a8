using Torlafen.Print.Modules.Cover;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules.Ribbon
{
    /// <summary>
    /// Functions that use status and sent commands to implement ribbon operations.
    /// </summary>
    public interface IRibbonModule
    {
        /// <summary>
        /// Print Head Cover Flag.
        /// </summary>
        SPCoverFlag CoverFlag { get; }
        IPrinterProperty<ushort> HeadResistance { get; }
        IPrinterProperty<sbyte> HorizontalOffset { get; }
        IPrinterProperty<byte> OverallBlackPrintHeat { get; }
        IPrinterProperty<byte> OverallColorPrintHeat { get; }

        /// <summary>
        /// An average value of the low and high values for Print Head Thermal Sensor.
        /// </summary>
        byte PrintHeadThermSensor { get; }

        /// <summary>
        /// Print Head Thermal Sensor High Value.
        /// </summary>
        byte PrintHeadThermSensorHigh { get; }

        /// <summary>
        /// Print Head Thermal Sensor Low Value.
        /// </summary>
        byte PrintHeadThermSensorLow { get; }

        /// <summary>
        /// An average value of the low and high values for Print Head Voltage.
        /// </summary>
        byte PrintHeadVoltage { get; }

        /// <summary>
        /// Print Head Voltage High Value.
        /// </summary>
        byte PrintHeadVoltageHigh { get; }

        /// <summary>
        /// Print Head Voltage Low Value.
        /// </summary>
        byte PrintHeadVoltageLow { get; }

        int RibbonPercentRemaining { get; }
        int RibbonRemaining { get; }
        RibbonModels RibbonType { get; }
        SmartCardSerial SerialNumber { get; }
        IPrinterProperty<sbyte> TopOfFormOffset { get; }

        Task<SmartCardMemoryData> GetFlashChipInfoAsync();
        Task<bool> ResetCalviTiasync();
        Task<bool> TogglePrintheadLifterAsync();

        byte BlueLedPwm { get;  }
        byte BlueLedSensorValue { get;  }
        byte Led1Calibration { get;  }
        byte Led2Calibration { get;  }
        byte YellowLedPwm { get; }
        byte YellowLedSensorValue { get;  }

        void CopyCalibrationResults();

        Task<bool> SendRibbonCalibrationAsync();
    }
}
