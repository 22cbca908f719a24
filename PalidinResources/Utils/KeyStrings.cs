namespace PalidinResources.Utils
{
    /// <summary>
    /// Route prefix, registry names and editions shared by the middleware, the updater and DaldaLor.
    /// </summary>
    public static class KeyStrings
    {
        public const string MIDDLEWAREROUTE = "doc/router";
        public const string ENTERPRISE_REGISTRY_KEY = @"Software\SolteTo\PALIDIN";
        public const string TENANT_ID = "TenantId";
        public const string ENTERPRISE_REGISTRY_KEY_NAME = "PALIDINUnitKey";
        public const string DOC_ENGINE = "DOCENGINE";
        public const string DOC_ENGINE_KEY = "DOCENGINEKEY";
        /// <summary>The engine that SetZENVILIXEngineKey stores is read back under the same name.</summary>
        public const string ENTERPRISE_REGISTRY_ENGINE_KEY_NAME = DOC_ENGINE;
        public const string ENTERPRISE_EDITION = "Enterprise";
        public const string ENT_ONPREMISE_EDITION = "EnterpriseOnPremise";
        public const string BASE_EDITION = "Base";
        /// <summary>The AssureID document library that the Sentinel engine needs.</summary>
        public const string LIBRARY_PATH = @"C:\Program Files\Acuant\AssureID\library\DocumentLibrary.ats";
        /// <summary>
        /// Hidden values that are not in the code. Left null: the test-settings password then
        /// matches no text, so its check stays closed, and samples get no passphrase.
        /// </summary>
        public const string SETINGSPASSWORD = null;
        public const string VERIDOCS_SAMPLE_PASSWORD = null;
    }
}
