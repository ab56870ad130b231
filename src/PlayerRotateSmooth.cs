/*
 * Adds nothing to PlayerLook; it is a separately named component with the same look behaviour.
 */
using UnityEngine;

public class PlayerRotateSmooth : PlayerLook
{


}
