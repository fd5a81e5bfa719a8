/*
 * Holds the single shared product registration application, which the static constructor creates
 * the first time the class is used.
 */
namespace Torlafen.Zoho
{
    public static class TorlafenZohoApplications
    {
        static TorlafenZohoApplications()
        {
            ProductRegistrations = new ProductRegistrationApplication();
        }

        public static ProductRegistrationApplication ProductRegistrations { get; }
    }
}
