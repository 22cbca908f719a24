/*
 * Pairs an email address with a password as login credentials.
 */
namespace DaldaLor.Code.Entities
{
    public class LoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
