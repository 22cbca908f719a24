/*
 * Carries an ID string and a list of role names returned at login.
 */
using System.Collections.Generic;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Login Response
    /// </summary>
    public class LoginResponse
    {
        public string ID { get; set; }

        public List<string> Roles { get; set; }
    }
}
