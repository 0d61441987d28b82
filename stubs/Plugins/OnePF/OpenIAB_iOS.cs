// Stand-in for the OpenIAB (OnePF) plug-in: the iOS store name.
namespace OnePF
{
    public static class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }
}
