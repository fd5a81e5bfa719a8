using System.Threading.Tasks;
using Optional;
using Torlafen.Common.Ini;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Fabulous, robust, overly complicated property implementation for the CTR Settings file.
   /// This should not be used by anyone outside of the Print region.
   /// This should not be used to access anything other than the CTR Settings file. If you need to do that,
   /// you should write command/data definitions to do so.
   /// </summary>
   public class IniProperty : IPrinterProperty<string>
   {
      public IniProperty(string name, string path, string iniSection, string iniSetting, ITrace trace)
      {
         Name = name;
         Path = path;
         Section = iniSection;
         Key = iniSetting;
         Trace = trace;
      }
      /// <summary>
      /// Name of this property
      /// </summary>
      public string Name { get; }

      /// <summary>
      /// Our output tracing object
      /// </summary>
      public ITrace Trace { get; }

      /// <summary>
      /// Value of the property in the printer. May be stale depending on state and/or implementation.
      /// </summary>
      public string Value => new IniFile(Path).IniReadValue(Section, Key);
      private string Key { get; }
      private string Path { get; }
      private string Section { get; }

      /// <summary>
      /// Sets the value of the setting file.
      /// </summary>
      /// <param name="value"></param>
      /// <param name="ignoreValueEquals">True to have this request also write, even if value is equal.</param>
      /// <returns>True if the write was successful, false if write failed or was not executed</returns>
      public async Task<bool> SetValueAsync(string value, bool ignoreValueEquals = false)
      {
         var logDetails = $"[Name: {Name}] [Value: {value}] [Current: {Value}]";
         if (Equals(value, Value))
         {
            if (!ignoreValueEquals)
            {
               Trace.Info($"Ignoring write to Ini property because value is already equal.{logDetails}");
               return true;
            }
            Trace.Info($"Value equals for Ini property but writing anyways.{logDetails}");
         }
         Trace.Info($"Writing property to Ini File.{logDetails}");
         try
         {
            new IniFile(Path).IniWriteValue(Section, Key, value);
            return true;
         }
         catch (System.Exception e)
         {
            Trace.Error(ExceptionMessage.Handled(e, $"Failed to write to Ini File.{logDetails}"));
            return false;
         }
      }
   }
}
