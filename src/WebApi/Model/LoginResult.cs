/*
 * Outcomes of a login: success, failed authentication, expired token, or unparseable data.
 */
namespace WebApi.Model
{
    public enum LoginResult
    {
        Success, // 0
        AuthFailed, // 1
        TokenExpires, // 2
        DataParseError, // 3
    }
}
