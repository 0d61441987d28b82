// Stand-in for the OpenIAB (OnePF) plug-in: the Android store names.
namespace OnePF
{
    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }
}
