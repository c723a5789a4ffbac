/*
 * Draws a small green sphere at the object's position as an editor gizmo.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class ShowGizmos : MonoBehaviour {

	void Start () {
		
	}
	
	void OnDrawGizmos() {
        Gizmos.color = Color.green; // 设置Gizmos颜色
        Gizmos.DrawSphere(transform.position, 0.05f); // 在对象位置绘制一个半径为0.05的球体
    }
}
