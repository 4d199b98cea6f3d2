// Referenced by ProfileWriter (using StringUtility;) though nothing in it is used; the
// declaration alone makes the namespace exist.
namespace StringUtility
{
}
