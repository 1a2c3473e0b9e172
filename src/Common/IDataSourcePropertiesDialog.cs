namespace Common
{
    /// <summary>
    /// A dialog that edits data-source properties: the caller hands it the properties set and the
    /// connection settings, and may set its caption and filter.
    /// </summary>
    public interface IDataSourcePropertiesDialog
    {
        DataSourceProperties FilterExpression { get; set; }

        string CaptionText { set; }

        DataSourceProperties DataSourceProperties { get; set; }

        ProjectConnectionSettings ConnectionSettings { set; }
    }
}
