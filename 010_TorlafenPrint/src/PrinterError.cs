namespace Torlafen.Print
{
    public enum PrinterError
    {
        DisplayInkLow,
        CoverOpenWarning,
        InvalidCartridge,
        EncoderFenceDirty,
        DisplayInkEmpty,
        AirBurstPumpError = 15,
        AlignmentNeeded,
        AmbientTempOutOfRange,
        ArmPositionError,
        BadLaser,
        SyranexMediaError,
        BufferOverrunError,
        CamLiftError,
        CarrierMovementError,
        CarouselRotationError,
        CarrierStall,
        CarrierServoError,
        CassetteLost,
        CassetteStuckOnTiltTableError,
        CoverIsOpen,
        CutterError,
        DoorMovementError,
        EndOfRoll,
        FactoryValuesOutOfRange,
        FeedStall,
        FeedPaper,
        FeedServoError,
        HeadLoadingError,
        HeadLifterError,
        InkEmpty,
        InkLow,
        LaserCalibrationError,
        LaserVoltageOrInterlockOpen,
        LifterSystemError,
        MediaChipError,
        MissingPaperRoll,
        MissingCartridge,
        ModelNumberError,
        OldEdibleCartridge,
        OutputFull,
        PaperEdgeScanError,
        PaperJam,
        PaperOut,
        ReplaceChippedRoll,
        PenDataError,
        PenShort,
        PenTypeError,
        PrintImageOutOfBounds,
        RemoveCookieError,
        RibbonAdvanceError,
        RibbonBreakDetected,
        RibbonJam,
        RibbonNotValid,
        RibbonOut,
        RibbonPwmError,
        RibbonSmartChipConnectionError,
        RobotCommunicationError,
        SlideCartridgeContactError,
        TiltTableMovementError,
        TankLow,
        TankEmpty,
        TankMemoryError,
        TankMissing,
        TankPenMismatch,
        TofEdgeSensingError,
        TopOfCookieError,
        TrayErrorInOut,
        TrayErrorUpDown,
        StallDuringXYCutting,
        STMicroSystemError,
        WiperError,
        //Robotic errors
        /// <summary>
        /// A Flipper Arm (arm with bumper) of Robot is off its position while making an upright from the home position.
        /// </summary>
        ArmFlipper,
        /// <summary>
        /// Arm lifter was supposed to put the arm to some position by going up and down, but the arm went beyond of its range.
        /// </summary>
        ArmVerticalMovement,
        /// <summary>
        /// The arm swing was accomplished, but the arm was not on desired position.
        /// </summary>
        ArmSwingError,
        /// <summary>
        /// Pickup arm equipped on Robot has failed to pickup a tag from the printer.
        /// </summary>
        PickError,
        /// <summary>
        /// The Arm is stuck while moving towards Homepost to pickup a Tray
        /// </summary>
        ArmStall,
        /// <summary>
        /// Cassette or one of its dynamic components were dropped during transit
        /// </summary>
        DroppedCassette,
        /// <summary>
        /// The media hopper passed to the system has run out of media.
        /// </summary>
        HopperOut,
        /// <summary>
        /// The type of media hopper passed to the system doesn't match one in the media recepie.
        /// </summary>
        HopperTypeNotInstalled,
        /// <summary>
        /// The system cannot communicate with a cassette's chip. Thus it cannot identify the cassette's type. This error is emitted by the printer.
        /// </summary>
        CassetteUnknown,
        /// <summary>
        /// The type of cassette passed to the system doesn't match the one in the media recipe.
        /// </summary>
        CassetteMismatch,
        /// <summary>
        /// The tray carrier does not have the passed recipe's it's target bin installed.
        /// </summary>
        BinNotInstalled,
        /// <summary>
        /// A cassette has been picked up by a Robot, but the cassette was not loaded into a printer.
        /// </summary>
        CassetteLostRobot
    }
}
