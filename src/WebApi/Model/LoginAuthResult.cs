/*
 * Outcomes of a login authentication step: success, code error, or unparseable data.
 */
namespace WebApi.Model
{
    public enum LoginAuthResult
    {
        Success, // 0
        CodeError, // 1
        DataParseError, // 2
    }
}
