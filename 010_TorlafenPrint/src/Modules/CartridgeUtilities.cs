using System;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Utilities and helper methods for cartridge commands/statuses.
   /// </summary>
   public static class CartridgeUtilities
   {
      /// <summary>
      /// Gets the <see cref="CartridgeInstallStates"/> based on the provided parameters.
      /// </summary>
      /// <param name="isPrinterIdle">true if the printer is idle</param>
      /// <param name="cartridgeStatus">Status reported by the cartridge slot</param>
      /// <param name="id">ID reported by the cartridge slot</param>
      /// <returns>The install state of the cartridge slot.</returns>
      public static CartridgeInstallStates
         GetInstallStatus(bool isPrinterIdle, CarrierStatus cartridgeStatus, LogicalCartridgeID id)
      {
         if (!isPrinterIdle)
         {
            return CartridgeInstallStates.Normal;
         }
         if (cartridgeStatus.HasFlag(CarrierStatus.Busy))
         {
            return CartridgeInstallStates.Normal;
         }
         if (id == LogicalCartridgeID.MissingCartridge)
         {
            return CartridgeInstallStates.Missing;
         }
         if (GetBrand(id) == null)
         {
            return CartridgeInstallStates.Invalid;
         }
         return CartridgeInstallStates.Normal;
      }

#pragma warning disable
      /// <summary>
      /// Extension method to get an <see cref="InkJetType"/> from a cartridge ID.
      /// </summary>
      /// <param name="id">ID to get the InkJetType from</param>
      /// <returns>The <see cref="InkJetType"/> of the ID</returns>
      /// <exception cref="System.NotImplementedException"></exception>
      public static InkJetType GetInkType(this LogicalCartridgeID id) => id switch
      {
         LogicalCartridgeID.CartridgeLotusBW => InkJetType.Dye,
         LogicalCartridgeID.CartridgeRushmoreBW => InkJetType.Dye,
         LogicalCartridgeID.CartridgeLotusColor => InkJetType.Dye,
         LogicalCartridgeID.CartridgeDXLColor => InkJetType.Dye,
         LogicalCartridgeID.CartridgeRushmoreColor => InkJetType.Dye,
         LogicalCartridgeID.CartridgeJunoColor => InkJetType.Dye,
         LogicalCartridgeID.KaoJunoColor => InkJetType.Dye,
         LogicalCartridgeID.CartridgeLotusVaritronicsPigmentColor => InkJetType.Pigment,
         LogicalCartridgeID.CartridgeLotusDXLPigmentColor => InkJetType.Pigment,
         LogicalCartridgeID.CartridgeJunoPigment => InkJetType.Pigment,
         _ => throw new NotImplementedException()
      };
#pragma warning restore

      /// <summary>
      /// Extension method to get the PenModel for a cartridge ID. This is best approximately as it did
      /// not exist prior to this version and may be inaccurate
      /// </summary>
      /// <param name="id">ID to convert</param>
      /// <returns>PenModel for this ID, or null if we could not determine it</returns>
      public static PenModels? GetBrand(this LogicalCartridgeID id) => id switch
      {
         LogicalCartridgeID.CartridgeJunoColor => PenModels.Juno,
         LogicalCartridgeID.KaoJunoColor => PenModels.Juno,
         LogicalCartridgeID.CartridgeJunoPigment => PenModels.Juno,
         LogicalCartridgeID.CartridgeLotusBW => PenModels.Lotus,
         LogicalCartridgeID.CartridgeLotusColor => PenModels.Lotus,
         LogicalCartridgeID.CartridgeLotusVaritronicsPigmentColor => PenModels.Lotus,
         LogicalCartridgeID.CartridgeRushmoreBW => PenModels.Rushmore,
         LogicalCartridgeID.CartridgeRushmoreColor => PenModels.Rushmore,
         LogicalCartridgeID.CartridgeDXLColor => PenModels.DXL,
         LogicalCartridgeID.CartridgeLotusDXLPigmentColor => PenModels.DXL,
         _ => null
      };
   }
}
