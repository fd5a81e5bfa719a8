/*
 * The installer's settings, read from InstallerSettings.json beside the program; command-line
 * arguments of the form name=value (models=LX500,RX500 vendor=General registration=true
 * mode=LocalNetwork location=D:\Store logs=folder settings=path zohoaccounts=http://127.0.0.1:8090
 * zohocreator=http://127.0.0.1:8090 zohoemail=... zohopassword=...) take their place. Location is
 * the file store folder or address for the transfer mode; when empty, the vendor's own location
 * is used. The Zoho settings point the registration at other Zoho hosts and account; each one left
 * empty keeps Zoho's own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Torlafen.Common;
using Torlafen.FileSystem;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using Torlafen.Zoho;

namespace Torlafen.Installer.Application
{
    public class InstallerSettings
    {
        private const string FileName = "InstallerSettings.json";

        public List<PrinterModel> Models { get; set; } = new List<PrinterModel>();
        public Vendor Vendor { get; set; } = Vendor.General;
        public bool ShowRegistrationPage { get; set; }
        public FileStoreTransferMode Mode { get; set; } = FileStoreTransferMode.Web;
        public string Location { get; set; }
        public string LogFolder { get; set; } = Path.Combine(ComputerLocations.TorlafenApplicationData("Installer"), "Logs");
        public string ZohoAccountsHost { get; set; }
        public string ZohoCreatorHost { get; set; }
        public string ZohoEmail { get; set; }
        public string ZohoPassword { get; set; }

        public static InstallerSettings Load(string[] args)
        {
            var settingsPath = GetArgument(args, "settings") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            var settings = JsonSettingsFileHelper.Load<InstallerSettings>(settingsPath);

            var models = GetArgument(args, "models");
            if (models != null)
            {
                settings.Models = models.Split(',').Select(PrinterModelExtensions.Parse).ToList();
            }

            var vendor = GetArgument(args, "vendor");
            if (vendor != null)
            {
                settings.Vendor = (Vendor)Enum.Parse(typeof(Vendor), vendor);
            }

            var registration = GetArgument(args, "registration");
            if (registration != null)
            {
                settings.ShowRegistrationPage = bool.Parse(registration);
            }

            var mode = GetArgument(args, "mode");
            if (mode != null)
            {
                settings.Mode = (FileStoreTransferMode)Enum.Parse(typeof(FileStoreTransferMode), mode);
            }

            settings.Location = GetArgument(args, "location") ?? settings.Location;
            settings.LogFolder = GetArgument(args, "logs") ?? settings.LogFolder;
            settings.ZohoAccountsHost = GetArgument(args, "zohoaccounts") ?? settings.ZohoAccountsHost;
            settings.ZohoCreatorHost = GetArgument(args, "zohocreator") ?? settings.ZohoCreatorHost;
            settings.ZohoEmail = GetArgument(args, "zohoemail") ?? settings.ZohoEmail;
            settings.ZohoPassword = GetArgument(args, "zohopassword") ?? settings.ZohoPassword;
            return settings;
        }

        /// <summary>
        /// The vendor's file store locations, with Location in place of the one the mode uses.
        /// </summary>
        public IFileStoreLocations GetFileStoreLocations()
        {
            if (Vendor == Vendor.Syranex)
            {
                var syranex = new SyranexFileStoreLocations();
                if (!string.IsNullOrEmpty(Location))
                {
                    if (Mode == FileStoreTransferMode.Web) syranex.DownloadLocation = Location; else syranex.NetworkLocation = Location;
                }

                return syranex;
            }

            var locations = new TorlafenFileStoreLocations();
            if (!string.IsNullOrEmpty(Location))
            {
                if (Mode == FileStoreTransferMode.Web) locations.DownloadLocation = Location; else locations.NetworkLocation = Location;
            }

            return locations;
        }

        /// <summary>
        /// The registration's Zoho Creator API, with the Zoho settings that are set in place of its hosts and account.
        /// </summary>
        public ZohoCreatorApi GetZohoApi()
        {
            var api = new ZohoCreatorApi(new HttpClient());
            if (!string.IsNullOrEmpty(ZohoAccountsHost)) api.UrlBuilder.AccountsHost = ZohoAccountsHost;
            if (!string.IsNullOrEmpty(ZohoCreatorHost)) api.UrlBuilder.CreatorHost = ZohoCreatorHost;
            if (!string.IsNullOrEmpty(ZohoEmail)) api.Email = ZohoEmail;
            if (!string.IsNullOrEmpty(ZohoPassword)) api.Password = ZohoPassword;
            return api;
        }

        private static string GetArgument(string[] args, string name)
        {
            var prefix = name + "=";
            return args.FirstOrDefault(a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))?.Substring(prefix.Length);
        }
    }
}
