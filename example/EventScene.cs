// The EventScene scene as the editor holds it: its objects, components, inspector values and wiring.
using UnityEngine;
using UnityEngine.UI;

public static class EventScene
{
    public static void Create()
    {
    }
}
