// The GameplayScene scene as the editor holds it: its objects, components, inspector values and wiring.
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    public static void Create()
    {
    }
}
