/*
 * Starts the carrier and feed mechanism tests by sending commands and keeps their results. Both
 * tests report through the same three status values: average speed, nominal PWM and variation PWM.
 * The caller therefore copies one test's results with its matching Copy method before starting the
 * other test, or the first set is lost. The copied results live in settable properties, separate
 * from the live status.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class ProductionTests : IProductionTests
    {
        internal ProductionTests(IProductionStatus status,
                                 IProductionCommands commands,
                                 ISendCommands connection)
        {
            Status = status;
            Commands = commands;
            Connection = connection;
        }

        /// <summary>
        /// These six properties are snapshots set by the Copy methods or by callers, and they do
        /// not track status afterwards.
        /// </summary>
        public Int32 CarrierAverageSpeed { get; set; }

        public Int32 CarrierNominalPWM { get; set; }

        public Int32 CarrierVariationPWM { get; set; }

        public Int32 FeedAverageSpeed { get; set; }

        public Int32 FeedNominalPWM { get; set; }

        public Int32 FeedVariationPWM { get; set; }

        private IProductionCommands Commands { get; }

        private ISendCommands Connection { get; }

        private IProductionStatus Status { get; }

        /// <summary>
        /// These are live reads of the shared test result fields, so they show whichever test last
        /// reported.
        /// </summary>
        private Int32 TestAverageSpeed => Status.AverageSpeed;

        private Int32 TestNominalPWM => Status.NominalPWM;

        private Int32 TestVariationPWM => Status.VariationPWM;

        #region IProductionTests

        /// <summary>
        /// Copies all three shared values together, so call it after the carrier test results are
        /// in status and before the feed test starts.
        /// </summary>
        public void CopyCarrierResults()
        {
            CarrierAverageSpeed = TestAverageSpeed;
            CarrierNominalPWM = TestNominalPWM;
            CarrierVariationPWM = TestVariationPWM;
        }

        public void CopyFeedResults()
        {
            FeedAverageSpeed = TestAverageSpeed;
            FeedNominalPWM = TestNominalPWM;
            FeedVariationPWM = TestVariationPWM;
        }

        /// <summary>
        /// Sends the clear change counts command and returns the send result.
        /// </summary>
        public Boolean ResetTotalPrints()
        {
            return Connection.SendCommand(Commands.ClearChangeCountsCommand());
        }

        public Boolean StartCarrierTest()
        {
            return Connection.SendCommand(Commands.CarrierMechanismTestCommand());
        }

        public Boolean StartFeedTest()
        {
            return Connection.SendCommand(Commands.FeedMechanismTestCommand());
        }

        #endregion
    }
}
