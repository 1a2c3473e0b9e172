using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Where the dialogs read the project's data: an ADO.NET provider's invariant name, its
    /// connection string and the project's queries, of which the dialogs use the first.
    /// </summary>
    public class ProjectConnectionSettings
    {
        public string ProviderName { get; set; }

        public string ConnectionString { get; set; }

        public List<string> QueryStrings { get; set; } = new List<string>();
    }
}
