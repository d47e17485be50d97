namespace SharePointSecurityCommon
{
    /// <summary>
    /// A site address, connection type and credentials, as OpenSiteUserControl hands them over.
    /// </summary>
    public class QueryInfo
    {
        public string Domain { get; set; }

        public bool HasCustomCredentials { get; set; }

        public bool IsClientConnection { get; set; }

        public bool IsCustomCredentials { get; set; }

        public string Password { get; set; }

        public string SharePointUri { get; set; }

        public string UserName { get; set; }
    }
}
