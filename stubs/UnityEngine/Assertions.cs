// Stand-in for Unity's UnityEngine.Assertions (no Unity here): the game only names the namespace (testDailyBonus's
// using directive) and asserts nothing, so Assert holds no members.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
