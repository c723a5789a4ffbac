/*
 * Declares an empty internal class with no fields or methods.
 */
using com.game.module.test;
using UnityEngine;


namespace Assets.Scripts.com.game.module.copy
{
    class CopyDamageRate
    {
    }
}
