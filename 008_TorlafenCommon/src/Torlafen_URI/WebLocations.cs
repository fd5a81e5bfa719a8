/*
 * Exposes three fixed store base addresses as static read-only properties; each getter returns the
 * same constant plain-HTTP string on every call.
 */
namespace Torlafen.Common.Torlafen_URI {
    internal static class WebLocations {
        public static string AuStore {
            get {
                return "http://store.shop-au.example";
            }
        }

        public static string EuStore {
            get {
                return "http://shop-eu.example";
            }
        }

        public static string UsStore {
            get {
                return "http://shop-us.example";
            }
        }
    }
}
