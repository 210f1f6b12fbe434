/*
 * Three billing model types, declared here without members.
 */
namespace CyviMex.Model
{
    public class dtoBilling
    {
    }

    public class dtoSubscriptionProduct
    {
    }

    public class dtoSubscriptionPrices
    {
    }
}
