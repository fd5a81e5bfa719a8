/*
 * Holds a device interface's startup wait and initialization trigger, and stores them as JSON at
 * one fixed path through JsonSettingsFileHelper.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Torlafen.Common.Logging;
using Torlafen.FileSystem;

namespace Torlafen.Print.DeviceInterface;

public record DeviceInterfaceSettings
{
    public DeviceInterfaceSettings()
    {
    }

    /// <summary>
    /// Newtonsoft.Json deserializes through this constructor, matching JSON property names to the
    /// parameter names.
    /// </summary>
    [JsonConstructor]
    public DeviceInterfaceSettings(int dependentDeviceStartupSeconds, OnlineTriggers initializationTrigger)
    {
        DependentDeviceStartupSeconds = dependentDeviceStartupSeconds;
        InitializationTrigger = initializationTrigger;
    }

    public int DependentDeviceStartupSeconds { get; set; }

    public OnlineTriggers InitializationTrigger { get; set; }

    /// <summary>
    /// Both Save and Load go through this property, so they use the same file name under the
    /// configuration folder.
    /// </summary>
    public static string Filepath => System.IO.Path.Combine(ConfigRoot.Locations.ConfigFolder, "InterfaceSettings.json");

    public bool Save() => JsonSettingsFileHelper.Save(Filepath, this);

    public static DeviceInterfaceSettings Load() => JsonSettingsFileHelper.Load<DeviceInterfaceSettings>(Filepath);
}
