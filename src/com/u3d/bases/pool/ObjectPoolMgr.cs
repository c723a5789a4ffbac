/*
 * Keeps one ObjectPool per class name in a static dictionary and creates each pool on its first
 * request. get takes an instance from that pool and calls getBefore before returning it, and put
 * hands an instance back to it.
 */
using System.Collections.Generic;
using com.bases.utils;
using com.u3d.bases.interfaces;

namespace com.u3d.bases.pool {

public class ObjectPoolMgr {

	/**********************静态方法********************/

    public static IPoolable get(string className) {
		IPoolable ins = getPool(className).get();
		ins.getBefore();
		return ins;
    }

    public static void put(string className, IPoolable poolable) {
        // Null instances and blank names are dropped silently, so nothing is pooled for them.
        if (poolable == null) {
            
            return;
        }

        if (StringUtils.isEmpty(className)) {
            
            return;
        }

        getPool(className).put(poolable);
    }

    private static ObjectPool getPool(string className) {
        ObjectPool ins = pool.ContainsKey(className) ? pool[className] : null;
		if (ins == null) {
            ins = new ObjectPool(className);
			pool[className] = ins;
		}
        return ins;
    }

	/**********************静态属性********************/

	private static Dictionary<string,ObjectPool> pool = new Dictionary<string, ObjectPool>();
}

}
