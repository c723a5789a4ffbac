/*
 * VIPView adds nothing to BaseView<VIPView>; VIPControl opens it through its singleton.
 */
using com.game;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPView : BaseView<VIPView>
    {  
    }
}
