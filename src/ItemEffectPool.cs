/*
 * Loads five UI item-frame effect prefabs from asset bundles and gives each one its own SpawnPool,
 * so item frames can reuse effect instances instead of creating new ones. Init requests all five
 * loads, and every load reports back through AssetLoadCB. That callback matches the loaded
 * object's name against the five prefab names, stores the prefab and builds its pool. Pop and Push
 * take a short key, which is the prefab name without the "_eff_1" suffix, and use it to pick the
 * pool. Pop spawns an instance off-screen and renames it to that key, and Push reads that name to
 * return the instance to the right pool. A color can be popped only after its load has finished,
 * because its prefab and pool fields stay null until then.
 */
using com.game.Public.PoolManager;
using UnityEngine;
using com.game.manager;

/// <summary>
/// 道具框特效缓存池
/// </summary>
public class ItemEffectPool
{
    /// <summary>
    /// At static initialization the field is still null, so the ?? always yields a new instance,
    /// and every caller shares that one object.
    /// </summary>
    public static ItemEffectPool Instance = Instance ?? new ItemEffectPool();

    //ICON无素
    #region

    private SpawnPool frame_item_BPool;
    /// <summary>
    /// Each of these constants serves three purposes: the asset file name, the pool name passed to
    /// PoolManager, and the switch label in Pop and Push.
    /// </summary>
    private const string frame_item_BURL = "frame_item_B_eff_1";
    /// <summary>
    /// Holds the loaded prefab. AssetLoadCB sets it, and Pop passes its transform to Spawn as the
    /// source of new instances.
    /// </summary>
    private GameObject frame_item_B;
    private SpawnPool frame_item_PPool;
    private const string frame_item_PURL = "frame_item_P_eff_1";
    private GameObject frame_item_P;
    private SpawnPool frame_item_OPool;
    private const string frame_item_OURL = "frame_item_O_eff_1";
    private GameObject frame_item_O;
    private SpawnPool frame_item_RPool;
    private const string frame_item_RURL = "frame_item_R_eff_1";
    private GameObject frame_item_R;
    private SpawnPool frame_item_YPool;
    private const string frame_item_YURL = "frame_item_Y_eff_1";
    private GameObject frame_item_Y;
    #endregion

    /// <summary>
    /// Built into a load path as root + name + ext, for example
    /// "Effect/UI/frame_item_B_eff_1.assetbundle".
    /// </summary>
    private string pathRoot = "Effect/UI/";
    private string ext = ".assetbundle";


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // All five requests share one callback, so the callback tells the prefabs apart by the
        // name of the loaded object rather than by the request.
        AssetManager.Instance.LoadAsset<GameObject>(pathRoot + frame_item_BURL + ext, AssetLoadCB, null, true, true, Priority.defalt);
        AssetManager.Instance.LoadAsset<GameObject>(pathRoot + frame_item_PURL + ext, AssetLoadCB, null, true, true, Priority.defalt);
        AssetManager.Instance.LoadAsset<GameObject>(pathRoot + frame_item_OURL + ext, AssetLoadCB, null, true, true, Priority.defalt);
        AssetManager.Instance.LoadAsset<GameObject>(pathRoot + frame_item_RURL + ext, AssetLoadCB, null, true, true, Priority.defalt);
        AssetManager.Instance.LoadAsset<GameObject>(pathRoot + frame_item_YURL + ext, AssetLoadCB, null, true, true, Priority.defalt);
    }

    /// <summary>
    /// 资源加载后的回调
    /// </summary>
    private void AssetLoadCB(GameObject go)
    {
        // A null result is ignored, which leaves that color's prefab and pool unset.
        if (go != null)
        {
            string prefabName = go.name;
            // The match uses Contains rather than equality, so a name that only includes the
            // prefab name still matches. The checks run in the order B, P, O, R, Y, and the first
            // match wins.
            if (prefabName.Contains(frame_item_BURL))
            {
                frame_item_B = go;
                CreatePool(ref frame_item_BPool, frame_item_BURL, frame_item_B);
            }
            else if (prefabName.Contains(frame_item_PURL))
            {
                frame_item_P = go;
                CreatePool(ref frame_item_PPool, frame_item_PURL, frame_item_P);
            }
            else if (prefabName.Contains(frame_item_OURL))
            {
                frame_item_O = go;
                CreatePool(ref frame_item_OPool, frame_item_OURL, frame_item_O);
            }
            else if (prefabName.Contains(frame_item_RURL))
            {
                frame_item_R = go;
                CreatePool(ref frame_item_RPool, frame_item_RURL, frame_item_R);
            }
            else if (prefabName.Contains(frame_item_YURL))
            {
                frame_item_Y = go;
                CreatePool(ref frame_item_YPool, frame_item_YURL, frame_item_Y);
            }
        }
    }


    #region private
    /// <summary>
    /// Assigns through ref into the caller's field. It registers a named pool under
    /// PoolManager.PoolParent with zero local offset and no rotation, then adds one prefab pool
    /// that preloads 15 instances and caps them at 15. With limitFIFO on, reaching the cap reuses
    /// the oldest spawned instance instead of refusing to spawn.
    /// </summary>
    private void CreatePool(ref SpawnPool pool, string poolName, GameObject obj)
    {
        pool = PoolManager.Pools.Create(poolName);
        pool.group.parent = PoolManager.PoolParent;
        pool.group.localPosition = new Vector3(0, 0, 0);
        pool.group.localRotation = Quaternion.identity;
        var prefabPool = (new PrefabPool(obj.transform) { preloadAmount = 15 });
        prefabPool.limitInstances = true;
        prefabPool.limitAmount = 15;
        prefabPool.limitFIFO = true;
        pool.CreatePrefabPool(prefabPool);
    }

    /// <summary>
    /// 从特效缓存池取出特效
    /// </summary>
    /// <param name="poolName">缓存池名</param>
    /// <returns>资源实例</returns>
    public Transform Pop(string poolName)
    {
        Transform item = null;
        // The key is turned back into the full prefab name, so Pop("frame_item_B") becomes
        // "frame_item_B_eff_1" and matches frame_item_BURL. Any other key matches no case, and the
        // method returns null.
        switch (poolName + "_eff_1")
        {
            case frame_item_BURL:
                // The instance is spawned at _swapPos, which is far below the view, so the caller
                // must reposition or reparent it.
                item = frame_item_BPool.Spawn(frame_item_B.transform, _swapPos, Quaternion.identity);
                break;
            case frame_item_PURL:
                item = frame_item_PPool.Spawn(frame_item_P.transform, _swapPos, Quaternion.identity);
                break;
            case frame_item_OURL:
                item = frame_item_OPool.Spawn(frame_item_O.transform, _swapPos, Quaternion.identity);
                break;
            case frame_item_RURL:
                item = frame_item_RPool.Spawn(frame_item_R.transform, _swapPos, Quaternion.identity);
                break;
            case frame_item_YURL:
                item = frame_item_YPool.Spawn(frame_item_Y.transform, _swapPos, Quaternion.identity);
                break;
        }
        if (item != null)
        {
            // The instance is renamed to the short key so that Push can find its pool again from
            // the name alone.
            item.name = poolName;
        }
        return item;
    }

    /// <summary>
    /// The off-screen spawn position shared by all five pools.
    /// </summary>
    private readonly Vector3 _swapPos = new Vector3(0, -2000, 0);

    /// <summary>
    /// 回收特效
    /// </summary>
    /// <param name="item"></param>
    public void Push(Transform item)
    {
        // Routing relies on the name that Pop assigned. An item whose name is not one of the five
        // keys falls through the switch and is not despawned.
        string itemName = item.name;
        switch (itemName + "_eff_1")
        {
            case frame_item_BURL:
                // The item is moved back under its pool's transform before Despawn, which takes it
                // out of whatever UI hierarchy it was placed in.
                item.parent = frame_item_BPool.transform;
                frame_item_BPool.Despawn(item);
                break;
            case frame_item_PURL:
                item.parent = frame_item_PPool.transform;
                frame_item_PPool.Despawn(item);
                break;
            case frame_item_OURL:
                item.parent = frame_item_OPool.transform;
                frame_item_OPool.Despawn(item);
                break;
            case frame_item_RURL:
                item.parent = frame_item_RPool.transform;
                frame_item_RPool.Despawn(item);
                break;
            case frame_item_YURL:
                item.parent = frame_item_YPool.transform;
                frame_item_YPool.Despawn(item);
                break;
        }
    }
    #endregion
}
