/*
 * Declares an empty class with no fields, methods or behaviour of its own.
 */
using UnityEngine;

public class GunUpgrades
{
}
