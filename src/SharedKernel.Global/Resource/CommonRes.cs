/*
 * A shared, English-only message for lookups that find no data.
 */
namespace SharedKernel.Global.Resource
{
    public static class CommonRes
    {
        public static string MsgNoData => "No data found.";
    }
}
