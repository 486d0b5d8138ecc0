/*
 * Shared static brick grid of object names, plus a naming counter and stop flag.
 */
using UnityEngine;

public class GlobalMono : MonoBehaviour {

    public static string[,] bk_ay = new string[5, 12] ;

    public static int nbrick;
    public static bool brickstop;

    void Start() {
        nbrick = 0;
        brickstop = false;
    }
}
