/*
 * Reports whether the game runs on iOS, and here it always returns false.
 */
using UnityEngine;

public static class NativePlugin {

    public static bool IsOnIOS()
    {

        return false;

    }

}
