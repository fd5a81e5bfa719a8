using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// In-memory cut counter that does not talk to a device.
   /// </summary>
   public class FakeCutCounter : ICutCounter
   {
      /// <summary>
      /// The cuts since the last reset
      /// </summary>
      public int CutsSinceLastReset { get; set; }

      /// <summary>
      /// The total general cut count
      /// </summary>
      public int TotalNumberOfCuts { get; set; }

      /// <summary>
      /// Resets the cuts since the last reset.
      /// </summary>
      /// <returns>Always true</returns>
      public Task<bool> ResetCutCounterAsync()
      {
         CutsSinceLastReset = 0;
         return Task.FromResult(true);
      }
   }
}
