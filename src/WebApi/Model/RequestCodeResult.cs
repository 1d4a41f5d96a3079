/*
 * Outcomes of requesting a code: success, bad phone number, or unparseable data.
 */
namespace WebApi.Model
{
    public enum RequestCodeResult
    {
        Success, // 0
        PhoneNumberError, // 1
        DataParseError, // 2
    }
}
