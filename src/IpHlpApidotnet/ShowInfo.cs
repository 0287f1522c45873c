/*
 * Declares ShowInfo, an enumeration with the single member Costs.
 */
namespace IpHlpApidotnet
{
    public enum ShowInfo
    {
        Costs
    }
}
