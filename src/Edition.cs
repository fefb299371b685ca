/*
 * Four product editions, numbered 0 to 3 in declared order.
 */
namespace ZwAppAuthManagedWnd
{
    enum Edition    //产品版本：Trial 的 productType
    {
        kPlatform,
        kMechEdition,
        kArchEdition,
        kGeoEdition
    }
}
