// A stand-in for the StartApp plug-in's StartAppWrapper; it is not StartApp. It shows no exit ad,
// so Back is never taken by it.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
