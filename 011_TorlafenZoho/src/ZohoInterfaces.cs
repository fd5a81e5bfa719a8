using System.Collections.Generic;

namespace Torlafen.Zoho
{
    public interface IAmQueryValue
    {
        string Key { get; }
        bool HasValue { get; }
        string GetQuerySegment();
    }

    public interface IBuildRecords
    {
        string BuildQueryString();
        IZohoForm SourceForm { get; }
    }

    /// <summary>
    /// represents an reports-and-dashboard application as defined by
    /// https://www.zoho.com/creator/help/api/v2/rest-api-v2-overview.html
    /// </summary>
    /// <remarks>
    /// is the collection of forms, report, whatever that has an OwnerName and AppLinkName
    /// </remarks>
    public interface IZohoApplication
    {
        string OwnerName { get; }
        string ViewName { get; }
        IEnumerable<IZohoForm> Forms { get; }
        IEnumerable<IZohoReport> Reports { get; }
    }

    public interface IZohoForm
    {
        string FormName { get; }
        IZohoApplication SourceView { get; }
    }

    /// <summary>
    /// represents a single zoho report
    /// </summary>
    /// <remarks>
    /// note that a report is not the data in the report, but the ZohoReport itself.
    /// see: https://www.zoho.com/creator/help/api/v2/rest-api-v2-overview.html
    /// </remarks>
    public interface IZohoReport
    {
        string ReportName { get; }

        IZohoApplication SourceView { get; }
    }

    
}
