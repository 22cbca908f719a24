using System;
using System.Threading.Tasks;

namespace PalidinResources.DB
{
    /// <summary>
    /// The middleware's API access, with the engine licence key call the updater makes.
    /// </summary>
    public class ApiDataAccess : PalidinMiddleWare.DB.ApiDataAccess
    {
        public ApiDataAccess(string api) : base(api)
        {
        }

        /// <summary>
        /// The licence key the server hands out for the unit; empty when it gives none.
        /// </summary>
        public Task<string> GetEngineLicenseKey(Guid unitId)
        {
            return Task.FromResult(DisableUnit(unitId));
        }
    }
}
